using System;
using NavSmartLib.Shared.Enums;

namespace NavSmartLib.LinkedTables
{
    /// <summary>The ERP kinds a linked server is made for.</summary>
    public enum ErpTypeOptions
    {
        ErpType_Logo = ErpType.Logo,
        ErpType_Dorlevel = ErpType.Dorlevel
    }

    /// <summary>A linked server's data source.</summary>
    public class DbFields
    {
        public string dbName;
        public string dbDataSource;
        public string dbCat;
        public string dbProviderName;
        public string dbProductName;
        public string dbLocation;
    }

    public class DBLoginInfo
    {
        public string userName;
        public string password;
    }

    /// <summary>Linked servers to the ERP's database (the management forms, issue 14).</summary>
    public class LinkedServerHelper
    {
        /// <summary>The OLE DB provider a linked server of the ERP kind uses: SQL Server's for both.</summary>
        public static string getProviderName(int erpType)
        {
            return "SQLNCLI";
        }

        public bool createLinkedServer(DbFields dbField, DBLoginInfo loginInfo)
        {
            throw new NotImplementedException("Linked servers come with the management forms.");
        }
    }
}
