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
