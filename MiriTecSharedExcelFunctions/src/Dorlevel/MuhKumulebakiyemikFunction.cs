/*
 * Exposes MUH_KUMULEBAKIYEMIK: three arguments are read and passed under "Nmuhasebegetir" with the
 * constant 12. It shares this shape with five sibling functions that change only the final number.
 */
using DevExpress.Spreadsheet.Functions;
using NavSmartLib.Shared.HttpClients;
using System.Collections.Generic;

namespace MiriTec.Shared.ExcelFunctions.Dorlevel
{
    public class MuhKumulebakiyemikFunction : FunctionBase
    {
        public override string FunctionName => "MUH_KUMULEBAKIYEMIK";

        public override ParameterInfo[] FunctionParameters => new ParameterInfo[]{
            new ParameterInfo(ParameterType.Object),
            new ParameterInfo(ParameterType.Object),
            new ParameterInfo(ParameterType.Object),
        };

        public MuhKumulebakiyemikFunction(IBridgeServiceClient bridgeServiceClient, string sessionId, string instanceName) : base(bridgeServiceClient, sessionId, instanceName)
        {
        }

        public override ParameterValue EvaluateFunction(IList<ParameterValue> parameters, EvaluationContext context)
        {
            var hesap = GetParameterValue(parameters[0]);
            // The second argument is read through GetIntParameterValue, and the other two through
            // GetParameterValue.
            var baslik = GetIntParameterValue(parameters[1]);
            var dil = GetParameterValue(parameters[2]);

            // 12 is the largest of the trailing numbers used with Nmuhasebegetir (5, 6, 7, 8, 10,
            // 12), and it is what distinguishes this function's request.
            var result = this.GetFormulaResult("Nmuhasebegetir", hesap, baslik, dil, 12);

            return result;
        }
    }
}
