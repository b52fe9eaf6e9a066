using NavSmartLib.Shared.HttpClients;

namespace MiriTec.Shared.ExcelFunctions.Dorlevel
{
    /// <summary>
    /// Spreadsheet formula STOK_TOTCIKTUT, which sends the arguments of STOK_TOTGIRTUT to
    /// the bridge "Nsttot" call with selector 4.
    /// </summary>
    public class StokTotciktutFunction : StokTotgirtutFunction
    {
        public override string FunctionName => "STOK_TOTCIKTUT";

        protected override int Selector => 4;

        public StokTotciktutFunction(IBridgeServiceClient bridgeServiceClient, string sessionId, string instanceName)
            : base(bridgeServiceClient, sessionId, instanceName)
        {
        }
    }
}
