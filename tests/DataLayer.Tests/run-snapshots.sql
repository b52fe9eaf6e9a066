-- Run data of the reports' stored data (not shipped; after run-data.sql): the tables
-- LMN_SNAPSHOT_{id} in PRINELIN_SNAPSHOTS that SnapshotService reads, as its SetAsync makes them,
-- for the run-data reports by the ids a fresh database gives them (1 Cari Hesap Bakiyeleri,
-- 2 Kasa Özeti, 3 Satış Özeti, 4-7 the pivot table, pivot chart, chart and query table of the
-- sales rows). Runs once: tables already there are left as they are.
IF NOT EXISTS (SELECT NAME FROM sys.databases WHERE NAME = 'PRINELIN_SNAPSHOTS')
BEGIN
CREATE DATABASE [PRINELIN_SNAPSHOTS]
END
GO
USE PRINELIN_SNAPSHOTS
GO
IF NOT EXISTS (SELECT * FROM dbo.sysobjects WHERE name = 'LMN_SNAPSHOT_1' AND xtype = 'U')
BEGIN
    -- Sixty balances, more than the grid's page of fifty.
    CREATE TABLE [LMN_SNAPSHOT_1] ([CariKod] nvarchar(255) NULL, [CariAdi] nvarchar(255) NULL, [Bakiye] float NULL)
    INSERT INTO [LMN_SNAPSHOT_1]
    SELECT N'120.' + CAST(100 + t.n * 10 + u.n AS nvarchar(3)), N'Müşteri ' + CAST(1 + t.n * 10 + u.n AS nvarchar(3)), (t.n * 10 + u.n) * 1250.5 - 30000
    FROM (SELECT 0 AS n UNION ALL SELECT 1 UNION ALL SELECT 2 UNION ALL SELECT 3 UNION ALL SELECT 4 UNION ALL SELECT 5 UNION ALL SELECT 6 UNION ALL SELECT 7 UNION ALL SELECT 8 UNION ALL SELECT 9) u
    CROSS JOIN (SELECT 0 AS n UNION ALL SELECT 1 UNION ALL SELECT 2 UNION ALL SELECT 3 UNION ALL SELECT 4 UNION ALL SELECT 5) t

    CREATE TABLE [LMN_SNAPSHOT_2] ([Tarih] datetime NULL, [Aciklama] nvarchar(255) NULL, [Tutar] float NULL)
    INSERT INTO [LMN_SNAPSHOT_2] VALUES ('2024-03-01T00:00:00', N'Devir', 15000), ('2024-03-04T00:00:00', N'Tahsilat', 4250.75),
        ('2024-03-05T00:00:00', N'Kira', -6000), ('2024-03-07T00:00:00', N'Tahsilat', 8100), ('2024-03-08T00:00:00', N'Masraf', -742.5)

    CREATE TABLE [LMN_SNAPSHOT_3] ([Bolge] nvarchar(255) NULL, [Urun] nvarchar(255) NULL, [Tarih] datetime NULL, [Tutar] float NULL)
    INSERT INTO [LMN_SNAPSHOT_3] VALUES (N'Ege', N'Masa', '2024-01-15T00:00:00', 12000), (N'Ege', N'Sandalye', '2024-02-10T00:00:00', 4800),
        (N'Ege', N'Masa', '2024-04-20T00:00:00', 9500), (N'Marmara', N'Masa', '2024-01-22T00:00:00', 18000),
        (N'Marmara', N'Sandalye', '2024-05-03T00:00:00', 7200), (N'Marmara', N'Dolap', '2024-06-11T00:00:00', 15500),
        (N'Akdeniz', N'Dolap', '2024-03-08T00:00:00', 11000), (N'Akdeniz', N'Sandalye', '2024-04-02T00:00:00', 3600)
    CREATE TABLE [LMN_SNAPSHOT_4] ([Bolge] nvarchar(255) NULL, [Urun] nvarchar(255) NULL, [Tarih] datetime NULL, [Tutar] float NULL)
    INSERT INTO [LMN_SNAPSHOT_4] SELECT * FROM [LMN_SNAPSHOT_3]
    CREATE TABLE [LMN_SNAPSHOT_5] ([Bolge] nvarchar(255) NULL, [Urun] nvarchar(255) NULL, [Tarih] datetime NULL, [Tutar] float NULL)
    INSERT INTO [LMN_SNAPSHOT_5] SELECT * FROM [LMN_SNAPSHOT_3]
    CREATE TABLE [LMN_SNAPSHOT_6] ([Bolge] nvarchar(255) NULL, [Urun] nvarchar(255) NULL, [Tarih] datetime NULL, [Tutar] float NULL)
    INSERT INTO [LMN_SNAPSHOT_6] SELECT * FROM [LMN_SNAPSHOT_3]
    CREATE TABLE [LMN_SNAPSHOT_7] ([Bolge] nvarchar(255) NULL, [Urun] nvarchar(255) NULL, [Tutar] float NULL)
    INSERT INTO [LMN_SNAPSHOT_7] SELECT [Bolge], [Urun], [Tutar] FROM [LMN_SNAPSHOT_3]
END
GO
