-- Short links of cash-flow dashboards, in the DORLEVEL database (Dorlevel.CashFlow).
IF NOT EXISTS (SELECT * FROM dbo.sysobjects WHERE name = 'CASHFLOWLINKMAP')
CREATE TABLE CASHFLOWLINKMAP (
    ID INT IDENTITY(1,1) PRIMARY KEY,
    GUID VARCHAR(36) NOT NULL,
    Link VARCHAR(2000) NOT NULL
);
