using System.Collections.Generic;
using NavSmartLib.DbConfig;

namespace NavSmartLib
{
    /// <summary>The ERP a desktop program works with, as the add-in's ribbon and forms look it up.</summary>
    public enum ParentErpTypeEnum
    {
        LOGO,
        DORLEVEL
    }

    /// <summary>
    /// What the ERP told about the logged-in user and its database: the database's kind and
    /// login, the licence, the user's number and admin flag, and the rights that show or hide the
    /// add-in's commands.
    /// </summary>
    public class ErpInfo
    {
        public bool isOracle;
        public bool isAdminUser;
        public bool isTuikEnabled;
        public bool isKalemActive;
        public bool isGO;
        public bool licExist;
        public int licUsrCnt;
        public int loggedinUserNr;

        /// <summary>The ERP database's server, name and login.</summary>
        public DbConfigCls ErpDBInfo = new DbConfigCls();

        public bool AllowNewReport;
        public bool AllowEditReport;
        public bool AllowRefreshReport;
        public bool AllowAutoRefresh;
        public bool AllowLinkedDBs;
        public bool AllowLinkedTables;
        public bool AllowLogoModels;
        public bool AllowUdModels;
        public bool AllowTasks;
        public bool AllowFirmTran;
        public bool AllowTuik;
        public bool AllowHelp;
        public bool AllowBackupToDB;
        public bool AllowWebPublish;
        public bool AllowWebReportManagement;
        public bool AllowLogout;

        /// <summary>
        /// Sets the rights from the user's admin flag: every user works with reports (new, edit,
        /// refresh, automatic refresh), the help and the logout; the management, transition,
        /// statistics, backup and web commands are the admin's.
        /// </summary>
        public virtual void ReadUserRights()
        {
            AllowNewReport = AllowEditReport = AllowRefreshReport = AllowAutoRefresh = AllowHelp = AllowLogout = true;
            AllowLinkedDBs = AllowLinkedTables = AllowLogoModels = AllowUdModels = AllowTasks = AllowFirmTran = isAdminUser;
            AllowTuik = AllowBackupToDB = AllowWebPublish = AllowWebReportManagement = isAdminUser;
        }
    }

    /// <summary>A Dorlevel ERP: also the ERP database instance of the session and the companies the user logged in to.</summary>
    public class ErpInfoDorlevel : ErpInfo
    {
        public string extendDbInstaceID;
        public List<string> AllowedDbNames = new List<string>();
    }
}
