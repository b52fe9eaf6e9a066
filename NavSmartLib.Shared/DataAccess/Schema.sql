-- The product's database schema: every table of the meta database, run by NavSmartConfig's
-- "Tabloları Oluştur" (DbConfigHelper.CreateMetaDbObjects) batch by batch, split on GO lines.
-- Each table is created only where it is missing, so running it again keeps the data.

-- Excel reports saved by the add-in: its model (MODELTYPE, MODELNAME), the stored procedure run first
-- and the query (REPORTSQL) its query tables and pivot caches read; the portal's Excel job runs them too.
IF NOT EXISTS (SELECT * FROM dbo.sysobjects WHERE name = 'QDM_XLSMART' AND xtype = 'U')
CREATE TABLE QDM_XLSMART (
    ID int IDENTITY(1,1) NOT NULL PRIMARY KEY,
    WORKBOOKID int NULL,
    REPORTNAME nvarchar(250) NULL,
    REPORTTYPE int NULL,
    WORKBOOK nvarchar(250) NULL,
    SHEET nvarchar(250) NULL,
    MODELTYPE int NULL,
    MODELCAPTION nvarchar(250) NULL,
    COLUMNS nvarchar(max) NULL,
    FILTER nvarchar(max) NULL,
    STOREDPROC nvarchar(250) NULL,
    MODELNAME nvarchar(250) NULL,
    REPORTSQL nvarchar(max) NULL,
    PCNAME nvarchar(100) NULL,
    LASTEXECUTE_DATE datetime NULL
)
GO

-- The add-in's user models: folders (RPG_TYPE 0) and models, each a database view or table
-- (RPG_PHYSICAL_NAME) filled first by its stored procedure (RPG_STOREDPROC) where it has one; the
-- model designer edits types 2 and 6. DESIGN is the pivot layout a report of the model takes.
IF NOT EXISTS (SELECT * FROM dbo.sysobjects WHERE name = 'QDM_USERMODELS' AND xtype = 'U')
CREATE TABLE QDM_USERMODELS (
    RPG_REF int IDENTITY(1,1) NOT NULL PRIMARY KEY,
    RPG_PARENT int NOT NULL,
    RPG_NAME nvarchar(250) NOT NULL,
    RPG_PHYSICAL_NAME nvarchar(250) NULL,
    RPG_TYPE int NOT NULL,
    RPG_ISOFFLINE int NOT NULL,
    RPG_STOREDPROC nvarchar(250) NULL,
    FLG1 int NOT NULL,
    DESIGN nvarchar(max) NULL
)
GO

-- The standard models of the ERP's databases (DBTYPE 12 Logo, 32 Dorlevel), per firm and period:
-- a tree of modules and subgroups (NODETYPE 0, 1) over the models (2), each a database view
-- (PHYSICALNAME); ADMINONLY ones are listed to administrators alone.
IF NOT EXISTS (SELECT * FROM dbo.sysobjects WHERE name = 'QDM_STDMODELS' AND xtype = 'U')
CREATE TABLE QDM_STDMODELS (
    ID int IDENTITY(1,1) NOT NULL PRIMARY KEY,
    PARENTID int NOT NULL,
    DBTYPE int NOT NULL,
    DBID int NOT NULL,
    DBNAME nvarchar(250) NOT NULL,
    FIRMNR int NOT NULL,
    FIRMNAME nvarchar(250) NULL,
    PERIODNR int NOT NULL,
    PERIODTEXT nvarchar(250) NULL,
    TITLE nvarchar(250) NOT NULL,
    NODETYPE int NOT NULL,
    PHYSICALNAME nvarchar(250) NULL,
    ADMINONLY bit NOT NULL
)
GO

-- Report folders of the portal; ParentId 0 marks a main folder. The first main folder ships with
-- the product: every other folder is created under an existing one.
IF NOT EXISTS (SELECT * FROM dbo.sysobjects WHERE name = 'QDMWebReportsFolders' AND xtype = 'U')
BEGIN
    CREATE TABLE QDMWebReportsFolders (
        Id int IDENTITY(1,1) NOT NULL PRIMARY KEY,
        ParentId int NOT NULL,
        Name nvarchar(250) NOT NULL
    )
    INSERT INTO QDMWebReportsFolders (ParentId, Name) VALUES (0, N'Raporlar')
END
GO

-- Web reports: Type a NavObjectType, Source a ReportSourceType, DataStatus a DataStatusType.
IF NOT EXISTS (SELECT * FROM dbo.sysobjects WHERE name = 'QDMWebReport' AND xtype = 'U')
CREATE TABLE QDMWebReport (
    Id int IDENTITY(1,1) NOT NULL PRIMARY KEY,
    FolderId int NOT NULL,
    Name nvarchar(250) NOT NULL,
    Published bit NOT NULL,
    CreatedDate datetime NOT NULL,
    CreatedBy int NOT NULL,
    ModifiedDate datetime NULL,
    ModifiedBy int NULL,
    TemplateJson nvarchar(max) NULL,
    AdditionalInfo nvarchar(max) NULL,
    Type int NOT NULL,
    Source int NOT NULL,
    DataStatus int NOT NULL,
    DataUpdateDate datetime NULL,
    WorkbookId int NULL
)
GO

-- Refresh schedules of web reports, each the Quartz job JobKey.
IF NOT EXISTS (SELECT * FROM dbo.sysobjects WHERE name = 'QDMWebReportTask' AND xtype = 'U')
CREATE TABLE QDMWebReportTask (
    Id int IDENTITY(1,1) NOT NULL PRIMARY KEY,
    ReportId int NOT NULL,
    UpdateFrequencyType int NOT NULL,
    StartTime datetime NOT NULL,
    CronExpression nvarchar(250) NULL,
    JobKey nvarchar(250) NOT NULL,
    JobClassType int NOT NULL,
    SelectedDays nvarchar(250) NULL,
    SelectedMonths nvarchar(250) NULL,
    DayOfMonth int NOT NULL,
    RecurringInterval int NOT NULL,
    RecurringIntervalType int NOT NULL,
    CreatedDate datetime NOT NULL,
    CreatedBy int NOT NULL
)
GO

-- Users' favourites; ItemType a FavoritesType.
IF NOT EXISTS (SELECT * FROM dbo.sysobjects WHERE name = 'QDMFavorite' AND xtype = 'U')
CREATE TABLE QDMFavorite (
    Id int IDENTITY(1,1) NOT NULL PRIMARY KEY,
    ItemId int NOT NULL,
    ItemType int NOT NULL,
    UserId int NOT NULL
)
GO

-- The ERP's users, groups and firms by their ERP ids, and whom each user belongs to and works for.
IF NOT EXISTS (SELECT * FROM dbo.sysobjects WHERE name = 'NavigatorUser' AND xtype = 'U')
CREATE TABLE NavigatorUser (
    Id int NOT NULL PRIMARY KEY,
    Username nvarchar(100) NOT NULL,
    FirstName nvarchar(100) NULL,
    LastName nvarchar(100) NULL,
    EmailAddress nvarchar(250) NULL
)
GO

IF NOT EXISTS (SELECT * FROM dbo.sysobjects WHERE name = 'NavigatorUserGroup' AND xtype = 'U')
CREATE TABLE NavigatorUserGroup (
    Id int NOT NULL PRIMARY KEY,
    Name nvarchar(100) NOT NULL,
    IsAdmin bit NOT NULL
)
GO

IF NOT EXISTS (SELECT * FROM dbo.sysobjects WHERE name = 'NavigatorUserGroupMember' AND xtype = 'U')
CREATE TABLE NavigatorUserGroupMember (
    UserId int NOT NULL,
    GroupId int NOT NULL,
    PRIMARY KEY (UserId, GroupId)
)
GO

IF NOT EXISTS (SELECT * FROM dbo.sysobjects WHERE name = 'NavigatorFirm' AND xtype = 'U')
CREATE TABLE NavigatorFirm (
    Id int NOT NULL PRIMARY KEY,
    Name nvarchar(100) NOT NULL,
    Title nvarchar(250) NULL
)
GO

IF NOT EXISTS (SELECT * FROM dbo.sysobjects WHERE name = 'NavigatorUserFirm' AND xtype = 'U')
CREATE TABLE NavigatorUserFirm (
    UserId int NOT NULL,
    FirmId int NOT NULL,
    PRIMARY KEY (UserId, FirmId)
)
GO

-- Users' profile photos (JPEG).
IF NOT EXISTS (SELECT * FROM dbo.sysobjects WHERE name = 'QDMUserProfile' AND xtype = 'U')
CREATE TABLE QDMUserProfile (
    Id int IDENTITY(1,1) NOT NULL PRIMARY KEY,
    UserId int NOT NULL,
    Photo varbinary(max) NULL
)
GO

-- Rights: one per user (LRTYP 1) or group (LRTYP 2) id, with a detail per report (RightType 4).
IF NOT EXISTS (SELECT * FROM dbo.sysobjects WHERE name = 'NSRight' AND xtype = 'U')
CREATE TABLE NSRight (
    Id int IDENTITY(1,1) NOT NULL PRIMARY KEY,
    GroupId int NOT NULL,
    LRTYP int NOT NULL
)
GO

IF NOT EXISTS (SELECT * FROM dbo.sysobjects WHERE name = 'NSRightDetail' AND xtype = 'U')
CREATE TABLE NSRightDetail (
    Id int IDENTITY(1,1) NOT NULL PRIMARY KEY,
    RightId int NOT NULL,
    ObjectRef int NOT NULL,
    RightType int NOT NULL
)
GO

-- Workbooks saved by the add-in (xlsx).
IF NOT EXISTS (SELECT * FROM dbo.sysobjects WHERE name = 'QDMBackup' AND xtype = 'U')
CREATE TABLE QDMBackup (
    Id int IDENTITY(1,1) NOT NULL PRIMARY KEY,
    WorkbookId int NOT NULL,
    CreatedDate datetime NOT NULL,
    ModifiedDate datetime NULL,
    FileData varbinary(max) NULL
)
GO

-- The agent's tasks: workbooks it opens, refreshes and saves every PERIODMIN minutes.
IF NOT EXISTS (SELECT * FROM dbo.sysobjects WHERE name = 'QDM_TASKS' AND xtype = 'U')
CREATE TABLE QDM_TASKS (
    ID int IDENTITY(1,1) NOT NULL PRIMARY KEY,
    TASKNAME nvarchar(250) NOT NULL,
    FILENAME nvarchar(500) NOT NULL,
    PERIODMIN int NOT NULL,
    LASTRUN_DATE datetime NULL
)
GO

-- The columns of the add-in's reports (QDM_XLSMART.ID).
IF NOT EXISTS (SELECT * FROM dbo.sysobjects WHERE name = 'QDMXlSmartColumn' AND xtype = 'U')
CREATE TABLE QDMXlSmartColumn (
    Id int IDENTITY(1,1) NOT NULL PRIMARY KEY,
    ReportId int NOT NULL,
    Name nvarchar(250) NOT NULL
)
GO

-- The filter fields of the web reports (QDMWebReport.Id), written from their report's columns when the add-in publishes it.
IF NOT EXISTS (SELECT * FROM dbo.sysobjects WHERE name = 'QDMXlSmartFilter' AND xtype = 'U')
CREATE TABLE QDMXlSmartFilter (
    Id int IDENTITY(1,1) NOT NULL PRIMARY KEY,
    ReportId int NOT NULL,
    Name nvarchar(250) NOT NULL,
    Caption nvarchar(250) NULL,
    FieldType int NOT NULL
)
GO

-- Report viewers: the database view behind each key.
IF NOT EXISTS (SELECT * FROM dbo.sysobjects WHERE name = 'QDMReportViewer' AND xtype = 'U')
CREATE TABLE QDMReportViewer (
    Id int IDENTITY(1,1) NOT NULL PRIMARY KEY,
    [Key] nvarchar(250) NOT NULL,
    ViewName nvarchar(250) NOT NULL
)
GO

-- The distributed cache (Microsoft.Extensions.Caching.SqlServer's table, named by ConfigureSqlServerCacheOptions).
IF NOT EXISTS (SELECT * FROM dbo.sysobjects WHERE name = 'NavigatorCache' AND xtype = 'U')
BEGIN
    CREATE TABLE dbo.NavigatorCache (
        Id nvarchar(449) COLLATE SQL_Latin1_General_CP1_CS_AS NOT NULL PRIMARY KEY,
        Value varbinary(max) NOT NULL,
        ExpiresAtTime datetimeoffset NOT NULL,
        SlidingExpirationInSeconds bigint NULL,
        AbsoluteExpiration datetimeoffset NULL
    )
    CREATE NONCLUSTERED INDEX Index_ExpiresAtTime ON dbo.NavigatorCache (ExpiresAtTime)
END
GO

-- Quartz.NET 3's ADO job store (SQL Server), table prefix QDM_QRTZ_. The keys stand in the table
-- definitions; the store deletes a trigger's rows of the other tables itself.
IF NOT EXISTS (SELECT * FROM dbo.sysobjects WHERE name = 'QDM_QRTZ_CALENDARS' AND xtype = 'U')
CREATE TABLE QDM_QRTZ_CALENDARS (
    SCHED_NAME nvarchar(120) NOT NULL,
    CALENDAR_NAME nvarchar(200) NOT NULL,
    CALENDAR varbinary(max) NOT NULL,
    PRIMARY KEY (SCHED_NAME, CALENDAR_NAME)
)
GO

IF NOT EXISTS (SELECT * FROM dbo.sysobjects WHERE name = 'QDM_QRTZ_CRON_TRIGGERS' AND xtype = 'U')
CREATE TABLE QDM_QRTZ_CRON_TRIGGERS (
    SCHED_NAME nvarchar(120) NOT NULL,
    TRIGGER_NAME nvarchar(150) NOT NULL,
    TRIGGER_GROUP nvarchar(150) NOT NULL,
    CRON_EXPRESSION nvarchar(120) NOT NULL,
    TIME_ZONE_ID nvarchar(80) NULL,
    PRIMARY KEY (SCHED_NAME, TRIGGER_NAME, TRIGGER_GROUP)
)
GO

IF NOT EXISTS (SELECT * FROM dbo.sysobjects WHERE name = 'QDM_QRTZ_FIRED_TRIGGERS' AND xtype = 'U')
BEGIN
    CREATE TABLE QDM_QRTZ_FIRED_TRIGGERS (
        SCHED_NAME nvarchar(120) NOT NULL,
        ENTRY_ID nvarchar(140) NOT NULL,
        TRIGGER_NAME nvarchar(150) NOT NULL,
        TRIGGER_GROUP nvarchar(150) NOT NULL,
        INSTANCE_NAME nvarchar(200) NOT NULL,
        FIRED_TIME bigint NOT NULL,
        SCHED_TIME bigint NOT NULL,
        PRIORITY int NOT NULL,
        STATE nvarchar(16) NOT NULL,
        JOB_NAME nvarchar(150) NULL,
        JOB_GROUP nvarchar(150) NULL,
        IS_NONCONCURRENT bit NULL,
        REQUESTS_RECOVERY bit NULL,
        PRIMARY KEY (SCHED_NAME, ENTRY_ID)
    )
    CREATE INDEX IDX_QDM_QRTZ_FT_INST_JOB_REQ_RCVRY ON QDM_QRTZ_FIRED_TRIGGERS (SCHED_NAME, INSTANCE_NAME, REQUESTS_RECOVERY)
    CREATE INDEX IDX_QDM_QRTZ_FT_G_J ON QDM_QRTZ_FIRED_TRIGGERS (SCHED_NAME, JOB_GROUP, JOB_NAME)
    CREATE INDEX IDX_QDM_QRTZ_FT_G_T ON QDM_QRTZ_FIRED_TRIGGERS (SCHED_NAME, TRIGGER_GROUP, TRIGGER_NAME)
END
GO

IF NOT EXISTS (SELECT * FROM dbo.sysobjects WHERE name = 'QDM_QRTZ_PAUSED_TRIGGER_GRPS' AND xtype = 'U')
CREATE TABLE QDM_QRTZ_PAUSED_TRIGGER_GRPS (
    SCHED_NAME nvarchar(120) NOT NULL,
    TRIGGER_GROUP nvarchar(150) NOT NULL,
    PRIMARY KEY (SCHED_NAME, TRIGGER_GROUP)
)
GO

IF NOT EXISTS (SELECT * FROM dbo.sysobjects WHERE name = 'QDM_QRTZ_SCHEDULER_STATE' AND xtype = 'U')
CREATE TABLE QDM_QRTZ_SCHEDULER_STATE (
    SCHED_NAME nvarchar(120) NOT NULL,
    INSTANCE_NAME nvarchar(200) NOT NULL,
    LAST_CHECKIN_TIME bigint NOT NULL,
    CHECKIN_INTERVAL bigint NOT NULL,
    PRIMARY KEY (SCHED_NAME, INSTANCE_NAME)
)
GO

IF NOT EXISTS (SELECT * FROM dbo.sysobjects WHERE name = 'QDM_QRTZ_LOCKS' AND xtype = 'U')
CREATE TABLE QDM_QRTZ_LOCKS (
    SCHED_NAME nvarchar(120) NOT NULL,
    LOCK_NAME nvarchar(40) NOT NULL,
    PRIMARY KEY (SCHED_NAME, LOCK_NAME)
)
GO

IF NOT EXISTS (SELECT * FROM dbo.sysobjects WHERE name = 'QDM_QRTZ_JOB_DETAILS' AND xtype = 'U')
CREATE TABLE QDM_QRTZ_JOB_DETAILS (
    SCHED_NAME nvarchar(120) NOT NULL,
    JOB_NAME nvarchar(150) NOT NULL,
    JOB_GROUP nvarchar(150) NOT NULL,
    DESCRIPTION nvarchar(250) NULL,
    JOB_CLASS_NAME nvarchar(250) NOT NULL,
    IS_DURABLE bit NOT NULL,
    IS_NONCONCURRENT bit NOT NULL,
    IS_UPDATE_DATA bit NOT NULL,
    REQUESTS_RECOVERY bit NOT NULL,
    JOB_DATA varbinary(max) NULL,
    PRIMARY KEY (SCHED_NAME, JOB_NAME, JOB_GROUP)
)
GO

IF NOT EXISTS (SELECT * FROM dbo.sysobjects WHERE name = 'QDM_QRTZ_SIMPLE_TRIGGERS' AND xtype = 'U')
CREATE TABLE QDM_QRTZ_SIMPLE_TRIGGERS (
    SCHED_NAME nvarchar(120) NOT NULL,
    TRIGGER_NAME nvarchar(150) NOT NULL,
    TRIGGER_GROUP nvarchar(150) NOT NULL,
    REPEAT_COUNT int NOT NULL,
    REPEAT_INTERVAL bigint NOT NULL,
    TIMES_TRIGGERED int NOT NULL,
    PRIMARY KEY (SCHED_NAME, TRIGGER_NAME, TRIGGER_GROUP)
)
GO

IF NOT EXISTS (SELECT * FROM dbo.sysobjects WHERE name = 'QDM_QRTZ_SIMPROP_TRIGGERS' AND xtype = 'U')
CREATE TABLE QDM_QRTZ_SIMPROP_TRIGGERS (
    SCHED_NAME nvarchar(120) NOT NULL,
    TRIGGER_NAME nvarchar(150) NOT NULL,
    TRIGGER_GROUP nvarchar(150) NOT NULL,
    STR_PROP_1 nvarchar(512) NULL,
    STR_PROP_2 nvarchar(512) NULL,
    STR_PROP_3 nvarchar(512) NULL,
    INT_PROP_1 int NULL,
    INT_PROP_2 int NULL,
    LONG_PROP_1 bigint NULL,
    LONG_PROP_2 bigint NULL,
    DEC_PROP_1 numeric(13,4) NULL,
    DEC_PROP_2 numeric(13,4) NULL,
    BOOL_PROP_1 bit NULL,
    BOOL_PROP_2 bit NULL,
    TIME_ZONE_ID nvarchar(80) NULL,
    PRIMARY KEY (SCHED_NAME, TRIGGER_NAME, TRIGGER_GROUP)
)
GO

IF NOT EXISTS (SELECT * FROM dbo.sysobjects WHERE name = 'QDM_QRTZ_BLOB_TRIGGERS' AND xtype = 'U')
CREATE TABLE QDM_QRTZ_BLOB_TRIGGERS (
    SCHED_NAME nvarchar(120) NOT NULL,
    TRIGGER_NAME nvarchar(150) NOT NULL,
    TRIGGER_GROUP nvarchar(150) NOT NULL,
    BLOB_DATA varbinary(max) NULL,
    PRIMARY KEY (SCHED_NAME, TRIGGER_NAME, TRIGGER_GROUP)
)
GO

IF NOT EXISTS (SELECT * FROM dbo.sysobjects WHERE name = 'QDM_QRTZ_TRIGGERS' AND xtype = 'U')
BEGIN
    CREATE TABLE QDM_QRTZ_TRIGGERS (
        SCHED_NAME nvarchar(120) NOT NULL,
        TRIGGER_NAME nvarchar(150) NOT NULL,
        TRIGGER_GROUP nvarchar(150) NOT NULL,
        JOB_NAME nvarchar(150) NOT NULL,
        JOB_GROUP nvarchar(150) NOT NULL,
        DESCRIPTION nvarchar(250) NULL,
        NEXT_FIRE_TIME bigint NULL,
        PREV_FIRE_TIME bigint NULL,
        PRIORITY int NULL,
        TRIGGER_STATE nvarchar(16) NOT NULL,
        TRIGGER_TYPE nvarchar(8) NOT NULL,
        START_TIME bigint NOT NULL,
        END_TIME bigint NULL,
        CALENDAR_NAME nvarchar(200) NULL,
        MISFIRE_INSTR int NULL,
        JOB_DATA varbinary(max) NULL,
        PRIMARY KEY (SCHED_NAME, TRIGGER_NAME, TRIGGER_GROUP)
    )
    CREATE INDEX IDX_QDM_QRTZ_T_G_J ON QDM_QRTZ_TRIGGERS (SCHED_NAME, JOB_GROUP, JOB_NAME)
    CREATE INDEX IDX_QDM_QRTZ_T_C ON QDM_QRTZ_TRIGGERS (SCHED_NAME, CALENDAR_NAME)
    CREATE INDEX IDX_QDM_QRTZ_T_N_G_STATE ON QDM_QRTZ_TRIGGERS (SCHED_NAME, TRIGGER_GROUP, TRIGGER_STATE)
    CREATE INDEX IDX_QDM_QRTZ_T_STATE ON QDM_QRTZ_TRIGGERS (SCHED_NAME, TRIGGER_STATE)
    CREATE INDEX IDX_QDM_QRTZ_T_N_STATE ON QDM_QRTZ_TRIGGERS (SCHED_NAME, TRIGGER_NAME, TRIGGER_GROUP, TRIGGER_STATE)
    CREATE INDEX IDX_QDM_QRTZ_T_NEXT_FIRE_TIME ON QDM_QRTZ_TRIGGERS (SCHED_NAME, NEXT_FIRE_TIME)
    CREATE INDEX IDX_QDM_QRTZ_T_NFT_ST ON QDM_QRTZ_TRIGGERS (SCHED_NAME, TRIGGER_STATE, NEXT_FIRE_TIME)
    CREATE INDEX IDX_QDM_QRTZ_T_NFT_ST_MISFIRE ON QDM_QRTZ_TRIGGERS (SCHED_NAME, MISFIRE_INSTR, NEXT_FIRE_TIME, TRIGGER_STATE)
    CREATE INDEX IDX_QDM_QRTZ_T_NFT_ST_MISFIRE_GRP ON QDM_QRTZ_TRIGGERS (SCHED_NAME, MISFIRE_INSTR, NEXT_FIRE_TIME, TRIGGER_GROUP, TRIGGER_STATE)
END
GO
