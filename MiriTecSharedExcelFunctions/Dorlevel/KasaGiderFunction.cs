using NavSmartLib.Shared.HttpClients;

namespace MiriTec.Shared.ExcelFunctions.Dorlevel
{
    /// <summary>
    /// Spreadsheet formula KASA_GIDER, which sends the arguments of KASA_GELIR to the
    /// bridge "Nkasagider" call.
    /// </summary>
    public class KasaGiderFunction : KasaGelirFunction
    {
        public override string FunctionName => "KASA_GIDER";

        protected override string BridgeMethod => "Nkasagider";

        public KasaGiderFunction(IBridgeServiceClient bridgeServiceClient, string sessionId, string instanceName)
            : base(bridgeServiceClient, sessionId, instanceName)
        {
        }
    }
}
