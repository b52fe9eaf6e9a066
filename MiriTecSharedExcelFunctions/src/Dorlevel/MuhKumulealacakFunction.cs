/*
 * Exposes MUH_KUMULEALACAK, one of six functions that share the key "Nmuhasebegetir" and the same
 * three arguments. They differ only in the trailing number, and this one passes 5.
 */
using DevExpress.Spreadsheet.Functions;
using NavSmartLib.Shared.HttpClients;
using System.Collections.Generic;

namespace MiriTec.Shared.ExcelFunctions.Dorlevel
{
    public class MuhKumulealacakFunction : FunctionBase
    {
        public override string FunctionName => "MUH_KUMULEALACAK";

        public override ParameterInfo[] FunctionParameters => new ParameterInfo[]
        {
            new ParameterInfo(ParameterType.Object),
            new ParameterInfo(ParameterType.Object),
            new ParameterInfo(ParameterType.Object),
        };
        public MuhKumulealacakFunction(IBridgeServiceClient bridgeServiceClient, string sessionId, string instanceName) : base(bridgeServiceClient, sessionId, instanceName)
        {
        }

        public override ParameterValue EvaluateFunction(IList<ParameterValue> parameters, EvaluationContext context)
        {
            var hesap = GetParameterValue(parameters[0]);
            // Only the second argument is read with GetIntParameterValue, while the first and
            // third use GetParameterValue. So baslik reaches GetFormulaResult in whatever form
            // that integer reader returns.
            var baslik = GetIntParameterValue(parameters[1]);
            var dil = GetParameterValue(parameters[2]);

            // The trailing 5 separates this call from its Nmuhasebegetir siblings, which pass 6,
            // 7, 8, 10 and 12.
            var result = this.GetFormulaResult("Nmuhasebegetir", hesap, baslik, dil, 5);

            return result;
        }
    }
}
