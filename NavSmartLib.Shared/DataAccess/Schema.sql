-- The product's database schema: every table of the meta database, run by NavSmartConfig's
-- "Tabloları Oluştur" (DbConfigHelper.CreateMetaDbObjects) batch by batch, split on GO lines.
-- Each table is created only where it is missing, so running it again keeps the data.

-- Excel reports saved by the add-in.
IF NOT EXISTS (SELECT * FROM dbo.sysobjects WHERE name = 'QDM_XLSMART' AND xtype = 'U')
CREATE TABLE QDM_XLSMART (
    ID int IDENTITY(1,1) NOT NULL PRIMARY KEY,
    WORKBOOKID int NULL
)
GO

-- The latest saved file of each report workbook, backed up by the add-in on save; the web portal reads it.
IF NOT EXISTS (SELECT * FROM dbo.sysobjects WHERE name = 'QDMBackup' AND xtype = 'U')
CREATE TABLE QDMBackup (
    Id int IDENTITY(1,1) NOT NULL PRIMARY KEY,
    WorkbookId int NOT NULL,
    CreatedDate datetime NOT NULL,
    ModifiedDate datetime NULL,
    FileData varbinary(max) NULL
)
GO
