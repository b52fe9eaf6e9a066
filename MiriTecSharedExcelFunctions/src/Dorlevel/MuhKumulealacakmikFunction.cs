/*
 * Exposes MUH_KUMULEALACAKMIK. It takes the same three arguments as the other Nmuhasebegetir
 * functions and forwards them with the constant 7 at the end.
 */
using DevExpress.Spreadsheet.Functions;
using NavSmartLib.Shared.HttpClients;
using System.Collections.Generic;

namespace MiriTec.Shared.ExcelFunctions.Dorlevel
{
    public class MuhKumulealacakmikFunction : FunctionBase
    {
        public override string FunctionName => "MUH_KUMULEALACAKMIK";

        public override ParameterInfo[] FunctionParameters => new ParameterInfo[]
        {
            new ParameterInfo(ParameterType.Object),
            new ParameterInfo(ParameterType.Object),
            new ParameterInfo(ParameterType.Object),
        };

        public MuhKumulealacakmikFunction(IBridgeServiceClient bridgeServiceClient, string sessionId, string instanceName) : base(bridgeServiceClient, sessionId, instanceName)
        {
        }

        public override ParameterValue EvaluateFunction(IList<ParameterValue> parameters, EvaluationContext context)
        {
            var hesap = GetParameterValue(parameters[0]);
            // The middle argument goes through GetIntParameterValue, while hesap and dil use
            // GetParameterValue. This mirrors the other functions that call Nmuhasebegetir.
            var baslik = GetIntParameterValue(parameters[1]);
            var dil = GetParameterValue(parameters[2]);

            // The number 7 is what sets this function apart from MUH_KUMULEALACAK (5) and the
            // other siblings that pass 6, 8, 10 or 12.
            var result = this.GetFormulaResult("Nmuhasebegetir", hesap, baslik, dil, 7);

            return result;
        }
    }
}
