using NavSmartLib.Shared.HttpClients;

namespace MiriTec.Shared.ExcelFunctions.Dorlevel
{
    /// <summary>
    /// Spreadsheet formula ESNEK_MUSSIP_BAKIYE_MIK, which sends the arguments of
    /// ESNEK_MUSSIP_SIPMIK to the bridge "Nesneksipbakmik" call.
    /// </summary>
    public class EsnekMussipBakiyeMikFunction : EsnekMussipSipmikFunction
    {
        public override string FunctionName => "ESNEK_MUSSIP_BAKIYE_MIK";

        protected override string BridgeMethod => "Nesneksipbakmik";

        public EsnekMussipBakiyeMikFunction(IBridgeServiceClient bridgeServiceClient, string sessionId, string instanceName)
            : base(bridgeServiceClient, sessionId, instanceName)
        {
        }
    }
}
