/*
 * A settings object kept as JSON at FilePath. It holds the SQL Server login, an optional separate
 * login for pivot queries, the service address, ports and certificate thumbprint, and the ERP REST
 * and database credentials. Properties with initializers keep their defaults whenever the JSON
 * reader leaves them unset.
 */
using System;
using System.IO;
using NavSmartLib.Shared.Enums;

namespace NavSmartLib.DbConfig
{
    /// <summary>
    /// The connection settings that NavSmartConfig saves and every program reads, kept as one JSON file.
    /// </summary>
    public class DbConfigCls
    {
        public string SqlServerName { get; set; }
        public string DbName { get; set; }
        public string UserName { get; set; }
        public string Password { get; set; }
        /// <summary>
        /// When this is false the pivot settings below are not needed, because pivots use the main
        /// login.
        /// </summary>
        public bool PivotUseDifferentUser { get; set; }
        public string PivotSqlUser { get; set; }
        public string PivotSqlPwd { get; set; }
        public bool SaveReportsOnDatabase { get; set; }
        public bool AutoSyncBackupProcess { get; set; }
        public bool IsHttps { get; set; }
        public string Address { get; set; }
        /// <summary>
        /// This is the default service port; ErpBridgeServicePort defaults to the next number up.
        /// </summary>
        public int Port { get; set; } = 5100;
        public int ErpBridgeServicePort { get; set; } = 5101;
        public string Thumbprint { get; set; }
        public ErpType ErpType { get; set; } = ErpType.Dorlevel;
        public string ErpRestServiceAddress { get; set; }
        public string ErpUsername { get; set; }
        public string ErpPassword { get; set; }
        public string ErpDatabaseName { get; set; }
        public string ErpDatabaseUser { get; set; }
        public string ErpDatabasePassword { get; set; }
        public int ErpFirmNumber { get; set; }
        public bool WorkbookIdAutoSaved { get; set; }

        /// <summary>
        /// The settings file: NAVSMART_CONFIG when set, else NavSmart/NavSmartConfig.json under the
        /// common application-data folder.
        /// </summary>
        public static string FilePath
        {
            get
            {
                // The environment variable lets each machine or process point to another file
                // without any code change.
                var path = Environment.GetEnvironmentVariable("NAVSMART_CONFIG");
                // A blank or whitespace value counts as unset, so the path falls back to the
                // shared folder.
                return string.IsNullOrWhiteSpace(path)
                    ? Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData), "NavSmart", "NavSmartConfig.json")
                    : path;
            }
        }
    }
}
