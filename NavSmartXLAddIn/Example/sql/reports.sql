-- The example's report workbook (ID 4242): one query report on its first sheet, as the report
-- designer saves it, for the backup list and web publishing.
IF NOT EXISTS (SELECT * FROM QDM_XLSMART WHERE WORKBOOKID = 4242)
INSERT INTO QDM_XLSMART (WORKBOOKID, REPORTNAME, REPORTTYPE, WORKBOOK, SHEET, MODELTYPE, MODELCAPTION, PCNAME)
VALUES (4242, N'Cari Bakiyeler', 1, N'Rapor4242.xlsx', N'Sheet1', 0, N'Cari', N'PC1')
GO
