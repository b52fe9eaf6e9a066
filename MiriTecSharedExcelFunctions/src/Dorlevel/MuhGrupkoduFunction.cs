/*
 * Exposes MUH_GRUPKODU: its two arguments are read in order and passed to GetFormulaResult under
 * the key "Ngrupkodisim", followed by a trailing 1.
 */
using DevExpress.Spreadsheet.Functions;
using NavSmartLib.Shared.HttpClients;
using System.Collections.Generic;

namespace MiriTec.Shared.ExcelFunctions.Dorlevel
{
    public class MuhGrupkoduFunction : FunctionBase
    {
        public override string FunctionName => "MUH_GRUPKODU";

        public override ParameterInfo[] FunctionParameters => new ParameterInfo[]{
            new ParameterInfo(ParameterType.Object),
            new ParameterInfo(ParameterType.Object),
        };

        public MuhGrupkoduFunction(IBridgeServiceClient bridgeServiceClient, string sessionId, string instanceName) : base(bridgeServiceClient, sessionId, instanceName)
        {
        }

        public override ParameterValue EvaluateFunction(IList<ParameterValue> parameters, EvaluationContext context)
        {
            var grupkod = GetParameterValue(parameters[0]);
            var dil = GetParameterValue(parameters[1]);

            // MUH_GRUPISIM sends the same key and arguments but passes 2 here. Changing this 1 to
            // 2 would make both functions ask for the same result.
            var result = this.GetFormulaResult("Ngrupkodisim", grupkod, dil, 1);

            return result;
        }
    }
}
