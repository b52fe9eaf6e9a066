-- Run and test data of the Navigator database (not shipped; run after DataAccess/Schema.sql):
-- the users of the ERP bridge stand-in (stubs/BridgeService/bridge-data.json) with the same ids,
-- admin (1) in an admin group and ayse (2) in a user group, its two firms, folders under the
-- main folder, and reports ayse sees through her group or through a right of her own, and one
-- only admin sees. Runs once: a database that has users already is left as it is.
IF NOT EXISTS (SELECT * FROM NavigatorUser)
BEGIN
    INSERT INTO NavigatorUserGroup (Id, Name, IsAdmin) VALUES (1, N'Yöneticiler', 1)
    INSERT INTO NavigatorUserGroup (Id, Name, IsAdmin) VALUES (2, N'Finans Ekibi', 0)
    INSERT INTO NavigatorUser (Id, Username, FirstName, LastName, EmailAddress) VALUES (1, N'admin', N'Sistem', N'Yöneticisi', N'admin@dorlevel.local')
    INSERT INTO NavigatorUser (Id, Username, FirstName, LastName, EmailAddress) VALUES (2, N'ayse', N'Ayşe', N'Yılmaz', N'ayse@dorlevel.local')
    INSERT INTO NavigatorUserGroupMember (UserId, GroupId) VALUES (1, 1)
    INSERT INTO NavigatorUserGroupMember (UserId, GroupId) VALUES (2, 2)
    INSERT INTO NavigatorFirm (Id, Name, Title) VALUES (1, N'DORLEVEL', N'Dorlevel Ticaret A.Ş.')
    INSERT INTO NavigatorFirm (Id, Name, Title) VALUES (2, N'DORLEVEL2', N'Dorlevel Sanayi A.Ş.')
    INSERT INTO NavigatorUserFirm (UserId, FirmId) VALUES (1, 1)
    INSERT INTO NavigatorUserFirm (UserId, FirmId) VALUES (2, 1)

    DECLARE @main int, @finance int, @sales int, @balances int, @cash int, @salesSummary int, @right int
    SET @main = (SELECT MIN(Id) FROM QDMWebReportsFolders WHERE ParentId = 0)
    INSERT INTO QDMWebReportsFolders (ParentId, Name) VALUES (@main, N'Finans')
    SET @finance = SCOPE_IDENTITY()
    INSERT INTO QDMWebReportsFolders (ParentId, Name) VALUES (@main, N'Satış')
    SET @sales = SCOPE_IDENTITY()

    -- Tables (Type 1) of workbook templates (Source 0), not loaded yet (DataStatus 2).
    INSERT INTO QDMWebReport (FolderId, Name, Published, CreatedDate, CreatedBy, TemplateJson, Type, Source, DataStatus)
    VALUES (@finance, N'Cari Hesap Bakiyeleri', 1, '2024-03-01T09:00:00', 1, N'{"ObjectType":1,"WorksheetName":"Rapor","ReportName":"Tablo1"}', 1, 0, 2)
    SET @balances = SCOPE_IDENTITY()
    INSERT INTO QDMWebReport (FolderId, Name, Published, CreatedDate, CreatedBy, TemplateJson, Type, Source, DataStatus)
    VALUES (@finance, N'Kasa Özeti', 1, '2024-03-02T09:00:00', 1, N'{"ObjectType":1,"WorksheetName":"Rapor","ReportName":"Tablo1"}', 1, 0, 2)
    SET @cash = SCOPE_IDENTITY()
    INSERT INTO QDMWebReport (FolderId, Name, Published, CreatedDate, CreatedBy, TemplateJson, Type, Source, DataStatus)
    VALUES (@sales, N'Satış Özeti', 1, '2024-03-03T09:00:00', 1, N'{"ObjectType":1,"WorksheetName":"Rapor","ReportName":"Tablo1"}', 1, 0, 2)
    SET @salesSummary = SCOPE_IDENTITY()

    -- Rights (RightType 4 = web report): the owner on each, the group on the balances, ayse on the cash summary.
    INSERT INTO NSRight (GroupId, LRTYP) VALUES (1, 1)
    SET @right = SCOPE_IDENTITY()
    INSERT INTO NSRightDetail (RightId, ObjectRef, RightType) VALUES (@right, @balances, 4)
    INSERT INTO NSRightDetail (RightId, ObjectRef, RightType) VALUES (@right, @cash, 4)
    INSERT INTO NSRightDetail (RightId, ObjectRef, RightType) VALUES (@right, @salesSummary, 4)
    INSERT INTO NSRight (GroupId, LRTYP) VALUES (2, 2)
    SET @right = SCOPE_IDENTITY()
    INSERT INTO NSRightDetail (RightId, ObjectRef, RightType) VALUES (@right, @balances, 4)
    INSERT INTO NSRight (GroupId, LRTYP) VALUES (2, 1)
    SET @right = SCOPE_IDENTITY()
    INSERT INTO NSRightDetail (RightId, ObjectRef, RightType) VALUES (@right, @cash, 4)

    -- ayse keeps the balances among her favourites (ItemType 1 = web report).
    INSERT INTO QDMFavorite (ItemId, ItemType, UserId) VALUES (@balances, 1, 2)
END
GO
