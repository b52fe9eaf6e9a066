/*
 * Defines PROJE_ISIM, which takes two required arguments and calls GetFormulaResult with the same
 * name PROJE_KOD uses, "Nprojekod", but with a different payload.
 */
using NavSmartLib.Shared.HttpClients;
using System.Collections.Generic;
using DevExpress.Spreadsheet.Functions;

namespace MiriTec.Shared.ExcelFunctions.Dorlevel
{
    public class ProjeIsimFunction : FunctionBase
    {
        public override string FunctionName => "PROJE_ISIM";

        public override ParameterInfo[] FunctionParameters
        {
            get
            {
                var p = ParameterAttributes.Required;
                return new ParameterInfo[] {
                    new ParameterInfo(ParameterType.Value, p),
                    new ParameterInfo(ParameterType.Value, p)
                };
            }
        }

        public ProjeIsimFunction(IBridgeServiceClient bridgeServiceClient, string sessionId, string instanceName) : base(bridgeServiceClient, sessionId, instanceName)
        {
        }

        public override ParameterValue EvaluateFunction(IList<ParameterValue> parameters, EvaluationContext context)
        {
            var prm1 = GetParameterValue(parameters[0]);
            var prm2 = GetParameterValue(parameters[1]);

            // Four entries: a leading 2 where PROJE_KOD sends 1, then prm1, then a fixed empty
            // string in the slot where PROJE_KOD places its second argument, and prm2 in the last
            // slot.
            var result = GetFormulaResult("Nprojekod", new object[] { 2, prm1, "", prm2 });

            return result;
        }
    }
}
