/*
 * Exposes MUH_GRUPISIM, which reads two arguments and returns what GetFormulaResult gives for the
 * key "Ngrupkodisim", with the constant 2 appended.
 */
using DevExpress.Spreadsheet.Functions;
using NavSmartLib.Shared.HttpClients;
using System.Collections.Generic;

namespace MiriTec.Shared.ExcelFunctions.Dorlevel
{
    public class MuhGrupisimFunction : FunctionBase
    {
        public override string FunctionName => "MUH_GRUPISIM";

        public override ParameterInfo[] FunctionParameters => new ParameterInfo[]{
            new ParameterInfo(ParameterType.Object),
            new ParameterInfo(ParameterType.Object),
        };

        public MuhGrupisimFunction(IBridgeServiceClient bridgeServiceClient, string sessionId, string instanceName) : base(bridgeServiceClient, sessionId, instanceName)
        {
        }

        public override ParameterValue EvaluateFunction(IList<ParameterValue> parameters, EvaluationContext context)
        {
            var grupkod = GetParameterValue(parameters[0]);
            var dil = GetParameterValue(parameters[1]);

            // MUH_GRUPKODU calls the same key with 1 in this last slot, so this trailing number is
            // all that tells the two functions apart.
            var result = this.GetFormulaResult("Ngrupkodisim", grupkod, dil, 2);

            return result;
        }
    }
}
