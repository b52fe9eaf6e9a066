/*
 * Defines PROJE_KOD, which converts three required arguments with GetParameterValue and sends them
 * to GetFormulaResult as "Nprojekod", the same name PROJE_ISIM calls.
 */
using DevExpress.Spreadsheet.Functions;
using NavSmartLib.Shared.HttpClients;
using System.Collections.Generic;

namespace MiriTec.Shared.ExcelFunctions.Dorlevel
{
    public class ProjeKodFunction : FunctionBase
    {
        public override string FunctionName => "PROJE_KOD";

        /// <summary>
        /// Three entries in argument order; EvaluateFunction reads indexes 0 to 2.
        /// </summary>
        public override ParameterInfo[] FunctionParameters
        {
            get
            {
                var p = ParameterAttributes.Required;
                return new ParameterInfo[] {
                    new ParameterInfo(ParameterType.Value, p),
                    new ParameterInfo(ParameterType.Value, p),
                    new ParameterInfo(ParameterType.Value, p)
                };
            }
        }

        public ProjeKodFunction(IBridgeServiceClient bridgeServiceClient, string sessionId, string instanceName) : base(bridgeServiceClient, sessionId, instanceName)
        {
        }

        public override ParameterValue EvaluateFunction(IList<ParameterValue> parameters, EvaluationContext context)
        {
            var prm1 = GetParameterValue(parameters[0]);
            var prm2 = GetParameterValue(parameters[1]);
            var prm3 = GetParameterValue(parameters[2]);

            // The payload is a leading 1 followed by the three arguments in order. PROJE_ISIM
            // fills the same four slots with 2, its first argument, an empty string and its second
            // argument.
            var result = GetFormulaResult("Nprojekod", new object[] { 1, prm1, prm2, prm3 });

            return result;
        }
    }
}
