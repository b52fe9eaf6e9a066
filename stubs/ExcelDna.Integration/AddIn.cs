// Stand-in for ExcelDna's add-in contracts: the add-in's open/close hooks, the COM add-in whose
// disconnection Excel reports on shutdown, and the helper that loads such a COM add-in.
using System;
using ExcelDna.Integration.CustomUI;
using ExcelDna.Integration.Extensibility;

namespace ExcelDna.Integration
{
    public interface IExcelAddIn
    {
        void AutoOpen();
        void AutoClose();
    }

    public static class ExcelComAddInHelper
    {
        /// <summary>Connects the COM add-in to Excel; it is disconnected when Excel closes the add-in.</summary>
        public static void LoadComAddIn(ExcelComAddIn addIn) => XllAddIn.Current.ComAddIns.Add(addIn);
    }
}

namespace ExcelDna.Integration.Extensibility
{
    public enum ext_DisconnectMode
    {
        ext_dm_HostShutdown,
        ext_dm_UserClosed
    }
}

namespace ExcelDna.Integration.CustomUI
{
    public class ExcelComAddIn
    {
        public virtual void OnDisconnection(ext_DisconnectMode RemoveMode, ref Array custom)
        {
        }
    }
}
