namespace MiriTec.Shared.Util;

/// <summary>Names of database objects the functions call through the bridge.</summary>
public static class DataBaseConstant
{
    public static class DORLEVEL
    {
        public static class STORED_PROCEDURES
        {
            public const string Nstmik = "Nstmik";
            public const string Nstokcarikarlilik = "Nstokcarikarlilik";
        }
    }
}
