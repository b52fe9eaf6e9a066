using NavSmartLib.Shared.HttpClients;

namespace MiriTec.Shared.ExcelFunctions.Dorlevel
{
    /// <summary>
    /// Spreadsheet formula STOK_TOTGIRMIK, which sends the arguments of STOK_TOTCIKMIK to
    /// the bridge "Nsttot" call with selector 1.
    /// </summary>
    public class StokTotgirmikFunction : StokTotcikmikFunction
    {
        public override string FunctionName => "STOK_TOTGIRMIK";

        protected override int Selector => 1;

        public StokTotgirmikFunction(IBridgeServiceClient bridgeServiceClient, string sessionId, string instanceName)
            : base(bridgeServiceClient, sessionId, instanceName)
        {
        }
    }
}
