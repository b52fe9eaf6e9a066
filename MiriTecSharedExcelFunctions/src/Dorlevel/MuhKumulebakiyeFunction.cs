/*
 * Exposes MUH_KUMULEBAKIYE, which forwards three arguments to GetFormulaResult under
 * "Nmuhasebegetir" with 10 appended. This is the same call shape as its five sibling functions,
 * which differ only in that last number.
 */
using DevExpress.Spreadsheet.Functions;
using NavSmartLib.Shared.HttpClients;
using System.Collections.Generic;

namespace MiriTec.Shared.ExcelFunctions.Dorlevel
{
    public class MuhKumulebakiyeFunction : FunctionBase
    {
        public override string FunctionName => "MUH_KUMULEBAKIYE";

        public override ParameterInfo[] FunctionParameters => new ParameterInfo[]{
            new ParameterInfo(ParameterType.Object),
            new ParameterInfo(ParameterType.Object),
            new ParameterInfo(ParameterType.Object),
        };

        public MuhKumulebakiyeFunction(IBridgeServiceClient bridgeServiceClient, string sessionId, string instanceName) : base(bridgeServiceClient, sessionId, instanceName)
        {
        }

        public override ParameterValue EvaluateFunction(IList<ParameterValue> parameters, EvaluationContext context)
        {
            var hesap = GetParameterValue(parameters[0]);
            // baslik alone is read with GetIntParameterValue; the first and third arguments use
            // GetParameterValue.
            var baslik = GetIntParameterValue(parameters[1]);
            var dil = GetParameterValue(parameters[2]);

            // The constant 10 is unique among the Nmuhasebegetir callers (5, 6, 7, 8, 10, 12), so
            // reusing another value here would merge this function with a sibling.
            var result = this.GetFormulaResult("Nmuhasebegetir", hesap, baslik, dil, 10);

            return result;
        }
    }
}
