/*
 * When Excel disconnects this COM add-in, it closes the shared base connection, runs two logout
 * calls, and kills the bridge process in the XLL folder, the same process AutoClose kills.
 */
using ExcelDna.Integration;
using ExcelDna.Integration.CustomUI;
using ExcelDna.Integration.Extensibility;
using NavigatorLibInternal;
using NavSmartLib;
using System;

namespace NavSmartXLAddIn
{
    public class TaltarexCOMAddin : ExcelComAddIn
    {
        public override void OnDisconnection(ext_DisconnectMode RemoveMode, ref Array custom)
        {
            AppGlobal.closeBaseConnection();
            NaviWebUtils.logoutUserDorlevel();
            NaviWebUtils.logoutCurrentUser();
            LBridgeUtil.KillBridgeProccess(System.IO.Path.Combine(NaviWebUtils.getXllDirectory(), TorvezaNavigatorConstants.BRIDGE_EXE));
        }
    }
}
