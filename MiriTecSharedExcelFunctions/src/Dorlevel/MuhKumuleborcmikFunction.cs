/*
 * Exposes MUH_KUMULEBORCMIK. Like the other Nmuhasebegetir functions, it reads three arguments and
 * forwards them with a fixed number, here 8.
 */
using DevExpress.Spreadsheet.Functions;
using NavSmartLib.Shared.HttpClients;
using System.Collections.Generic;

namespace MiriTec.Shared.ExcelFunctions.Dorlevel
{
    public class MuhKumuleborcmikFunction : FunctionBase
    {
        public override string FunctionName => "MUH_KUMULEBORCMIK";

        public override ParameterInfo[] FunctionParameters => new ParameterInfo[]
        {
            new ParameterInfo(ParameterType.Object),
            new ParameterInfo(ParameterType.Object),
            new ParameterInfo(ParameterType.Object),
        };

        public MuhKumuleborcmikFunction(IBridgeServiceClient bridgeServiceClient, string sessionId, string instanceName) : base(bridgeServiceClient, sessionId, instanceName)
        {
        }

        public override ParameterValue EvaluateFunction(IList<ParameterValue> parameters, EvaluationContext context)
        {
            var hesap = GetParameterValue(parameters[0]);
            // The second argument goes through GetIntParameterValue, unlike the first and third.
            var baslik = GetIntParameterValue(parameters[1]);
            var dil = GetParameterValue(parameters[2]);

            // The value 8 keeps this call apart from MUH_KUMULEBORC's 6 and the other siblings' 5,
            // 7, 10 and 12.
            var result = this.GetFormulaResult("Nmuhasebegetir", hesap, baslik, dil, 8);

            return result;
        }
    }
}
