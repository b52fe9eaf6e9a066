using NavSmartLib.Shared.HttpClients;

namespace MiriTec.Shared.ExcelFunctions.Dorlevel
{
    /// <summary>
    /// Spreadsheet formula ESNEK_STOK_TOTCIKTUT, which sends the arguments of
    /// ESNEK_STOK_TOTGIRTUT to the bridge "Nesneksttot" call with selector 4.
    /// </summary>
    public class EsnekStokTotciktutFunction : EsnekStokTotgirtutFunction
    {
        public override string FunctionName => "ESNEK_STOK_TOTCIKTUT";

        protected override int Selector => 4;

        public EsnekStokTotciktutFunction(IBridgeServiceClient bridgeServiceClient, string sessionId, string instanceName)
            : base(bridgeServiceClient, sessionId, instanceName)
        {
        }
    }
}
