-- Run and test data of the Navigator database (not shipped; run after DataAccess/Schema.sql):
-- the users of the ERP bridge stand-in (stubs/BridgeService/bridge-data.json) with the same ids,
-- admin (1) in an admin group and ayse (2) in a user group, its two firms, folders under the
-- main folder, and reports ayse sees through her group or through a right of her own, and ones
-- only admin sees (a table, and a pivot table, pivot chart, chart and query table in Satış >
-- Grafikler). Runs once: a database that has users already is left as it is. Their data:
-- run-snapshots.sql.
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

    DECLARE @main int, @finance int, @sales int, @charts int, @balances int, @cash int, @salesSummary int, @right int
    SET @main = (SELECT MIN(Id) FROM QDMWebReportsFolders WHERE ParentId = 0)
    INSERT INTO QDMWebReportsFolders (ParentId, Name) VALUES (@main, N'Finans')
    SET @finance = SCOPE_IDENTITY()
    INSERT INTO QDMWebReportsFolders (ParentId, Name) VALUES (@main, N'Satış')
    SET @sales = SCOPE_IDENTITY()
    INSERT INTO QDMWebReportsFolders (ParentId, Name) VALUES (@sales, N'Grafikler')
    SET @charts = SCOPE_IDENTITY()

    -- Workbook templates (Source 0) whose data is loaded (DataStatus 5, or 4: the last refresh failed):
    -- tables (Type 1), then a pivot table (3), pivot chart (4), chart (5) and query table (7) of the sales rows.
    INSERT INTO QDMWebReport (FolderId, Name, Published, CreatedDate, CreatedBy, TemplateJson, Type, Source, DataStatus, DataUpdateDate)
    VALUES (@finance, N'Cari Hesap Bakiyeleri', 1, '2024-03-01T09:00:00', 1, N'{"ObjectType":1,"WorksheetName":"Rapor","ReportName":"Tablo1","Columns":[{"FieldName":"CariKod","Caption":"Cari Kodu","FieldType":"System.String","Index":0},{"FieldName":"CariAdi","Caption":"Cari Adı","FieldType":"System.String","Index":1},{"FieldName":"Bakiye","Caption":"Bakiye","FieldType":"System.Double","Index":2}]}', 1, 0, 5, '2024-03-10T06:00:00')
    SET @balances = SCOPE_IDENTITY()
    INSERT INTO QDMWebReport (FolderId, Name, Published, CreatedDate, CreatedBy, TemplateJson, Type, Source, DataStatus, DataUpdateDate)
    VALUES (@finance, N'Kasa Özeti', 1, '2024-03-02T09:00:00', 1, N'{"ObjectType":1,"WorksheetName":"Rapor","ReportName":"Tablo1","Columns":[{"FieldName":"Tarih","Caption":"Tarih","FieldType":"System.DateTime","Index":0},{"FieldName":"Aciklama","Caption":"Açıklama","FieldType":"System.String","Index":1},{"FieldName":"Tutar","Caption":"Tutar","FieldType":"System.Double","Index":2}]}', 1, 0, 4, '2024-03-09T06:00:00')
    SET @cash = SCOPE_IDENTITY()
    INSERT INTO QDMWebReport (FolderId, Name, Published, CreatedDate, CreatedBy, TemplateJson, Type, Source, DataStatus, DataUpdateDate)
    VALUES (@sales, N'Satış Özeti', 1, '2024-03-03T09:00:00', 1, N'{"ObjectType":1,"WorksheetName":"Rapor","ReportName":"Tablo1","Columns":[{"FieldName":"Bolge","Caption":"Bölge","FieldType":"System.String","Index":0},{"FieldName":"Urun","Caption":"Ürün","FieldType":"System.String","Index":1},{"FieldName":"Tarih","Caption":"Tarih","FieldType":"System.DateTime","Index":2},{"FieldName":"Tutar","Caption":"Tutar","FieldType":"System.Double","Index":3}]}', 1, 0, 5, '2024-03-10T06:00:00')
    SET @salesSummary = SCOPE_IDENTITY()
    INSERT INTO QDMWebReport (FolderId, Name, Published, CreatedDate, CreatedBy, TemplateJson, Type, Source, DataStatus, DataUpdateDate)
    VALUES (@charts, N'Bölge Satışları', 1, '2024-03-04T09:00:00', 1, N'{"ObjectType":3,"WorksheetName":"Pivot","ReportName":"PivotTable1","Rows":[{"Name":"Bolge","Caption":"Bölge"}],"Columns":[{"FieldName":"Tarih","Caption":"Çeyrek","FieldType":"System.DateTime","GroupIntervalType":"DateQuarter"}],"DataFields":[{"FieldName":"Tutar","Caption":"Tutar","SummaryType":"Sum"}],"Captions":[{"Name":"Bolge","Caption":"Bölge"},{"Name":"Urun","Caption":"Ürün"},{"Name":"Tarih","Caption":"Tarih"},{"Name":"Tutar","Caption":"Tutar"}]}', 3, 0, 5, '2024-03-10T06:00:00')
    INSERT INTO QDMWebReport (FolderId, Name, Published, CreatedDate, CreatedBy, TemplateJson, Type, Source, DataStatus, DataUpdateDate)
    VALUES (@charts, N'Bölge Satış Grafiği', 1, '2024-03-05T09:00:00', 1, N'{"ObjectType":4,"WorksheetName":"Pivot","ReportName":"Chart1","Type":"Bar","Source":{"ObjectType":3,"Rows":[{"Name":"Bolge","Caption":"Bölge"}],"Columns":[{"FieldName":"Urun","Caption":"Ürün","FieldType":"System.String"}],"DataFields":[{"FieldName":"Tutar","Caption":"Tutar","SummaryType":"Sum"}],"Captions":[{"Name":"Bolge","Caption":"Bölge"},{"Name":"Urun","Caption":"Ürün"},{"Name":"Tarih","Caption":"Tarih"},{"Name":"Tutar","Caption":"Tutar"}]}}', 4, 0, 5, '2024-03-10T06:00:00')
    INSERT INTO QDMWebReport (FolderId, Name, Published, CreatedDate, CreatedBy, TemplateJson, Type, Source, DataStatus, DataUpdateDate)
    VALUES (@charts, N'Ürün Satışları', 1, '2024-03-06T09:00:00', 1, N'{"ObjectType":5,"WorksheetName":"Grafik","ReportName":"Chart2","Type":"Bar","Series":[{"Name":"Tutar","ArgumentField":"Urun","ValueField":"Tutar"}]}', 5, 0, 5, '2024-03-10T06:00:00')
    INSERT INTO QDMWebReport (FolderId, Name, Published, CreatedDate, CreatedBy, TemplateJson, Type, Source, DataStatus, DataUpdateDate)
    VALUES (@charts, N'Satış Sorgusu', 1, '2024-03-07T09:00:00', 1, N'{"ObjectType":7,"WorksheetName":"Sorgu","ReportName":"Sorgu1","Columns":[{"FieldName":"Bolge","Caption":"Bölge","FieldType":"System.String","Index":0},{"FieldName":"Urun","Caption":"Ürün","FieldType":"System.String","Index":1},{"FieldName":"Tutar","Caption":"Tutar","FieldType":"System.Double","Index":2}]}', 7, 0, 5, '2024-03-10T06:00:00')

    -- The filter fields each report offers (FieldType 2: a choice of the field's values).
    INSERT INTO QDMXlSmartFilter (ReportId, Name, Caption, FieldType) VALUES (@balances, N'CariAdi', N'Cari Adı', 0)
    INSERT INTO QDMXlSmartFilter (ReportId, Name, Caption, FieldType) VALUES (@cash, N'Aciklama', N'Açıklama', 0)
    INSERT INTO QDMXlSmartFilter (ReportId, Name, Caption, FieldType) SELECT Id, N'Bolge', N'Bölge', 2 FROM QDMWebReport WHERE FolderId <> @finance

    -- Rights (RightType 4 = web report): the owner on each, the group on the balances, ayse on the cash summary.
    INSERT INTO NSRight (GroupId, LRTYP) VALUES (1, 1)
    SET @right = SCOPE_IDENTITY()
    INSERT INTO NSRightDetail (RightId, ObjectRef, RightType) VALUES (@right, @balances, 4)
    INSERT INTO NSRightDetail (RightId, ObjectRef, RightType) VALUES (@right, @cash, 4)
    INSERT INTO NSRightDetail (RightId, ObjectRef, RightType) SELECT @right, Id, 4 FROM QDMWebReport WHERE Id <> @balances AND Id <> @cash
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
