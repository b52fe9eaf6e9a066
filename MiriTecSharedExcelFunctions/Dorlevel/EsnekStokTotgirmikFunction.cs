using NavSmartLib.Shared.HttpClients;

namespace MiriTec.Shared.ExcelFunctions.Dorlevel
{
    /// <summary>
    /// Spreadsheet formula ESNEK_STOK_TOTGIRMIK, which sends the arguments of
    /// ESNEK_STOK_TOTCIKMIK to the bridge "Nesneksttot" call with selector 1.
    /// </summary>
    public class EsnekStokTotgirmikFunction : EsnekStokTotcikmikFunction
    {
        public override string FunctionName => "ESNEK_STOK_TOTGIRMIK";

        protected override int Selector => 1;

        public EsnekStokTotgirmikFunction(IBridgeServiceClient bridgeServiceClient, string sessionId, string instanceName)
            : base(bridgeServiceClient, sessionId, instanceName)
        {
        }
    }
}
