/*
 * Exposes MUH_KUMULEBORC, which sends hesap, baslik and dil to GetFormulaResult under
 * "Nmuhasebegetir", followed by 6. Its siblings use the identical call with another trailing
 * number.
 */
using DevExpress.Spreadsheet.Functions;
using NavSmartLib.Shared.HttpClients;
using System.Collections.Generic;

namespace MiriTec.Shared.ExcelFunctions.Dorlevel
{
    public class MuhKumuleborcFunction : FunctionBase
    {
        public override string FunctionName => "MUH_KUMULEBORC";

        public override ParameterInfo[] FunctionParameters => new ParameterInfo[]{
            new ParameterInfo(ParameterType.Object),
            new ParameterInfo(ParameterType.Object),
            new ParameterInfo(ParameterType.Object),
        };

        public MuhKumuleborcFunction(IBridgeServiceClient bridgeServiceClient, string sessionId, string instanceName) : base(bridgeServiceClient, sessionId, instanceName)
        {
        }

        public override ParameterValue EvaluateFunction(IList<ParameterValue> parameters, EvaluationContext context)
        {
            var hesap = GetParameterValue(parameters[0]);
            // Only baslik is read with GetIntParameterValue; hesap and dil come from
            // GetParameterValue.
            var baslik = GetIntParameterValue(parameters[1]);
            var dil = GetParameterValue(parameters[2]);

            // The trailing 6 lies between MUH_KUMULEALACAK's 5 and MUH_KUMULEALACAKMIK's 7, and it
            // is the only difference from those calls.
            var result = this.GetFormulaResult("Nmuhasebegetir", hesap, baslik, dil, 6);

            return result;
        }
    }
}
