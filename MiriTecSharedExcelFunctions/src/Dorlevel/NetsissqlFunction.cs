/*
 * Defines the NETSISSQL spreadsheet function, which takes 11 required value arguments, converts
 * each with GetParameterValue and passes them to GetFormulaResult under the name "Nnetsissqlyaz".
 * The client, session id and instance name given to the constructor go only to FunctionBase.
 * Unlike the MUSSIP functions, no leading constant is added, so argument n sits at payload index
 * n-1.
 */
using DevExpress.Spreadsheet.Functions;
using NavSmartLib.Shared.HttpClients;
using System.Collections.Generic;

namespace MiriTec.Shared.ExcelFunctions.Dorlevel
{
    public class NetsissqlFunction : FunctionBase
    {
        public override string FunctionName => "NETSISSQL";

        /// <summary>
        /// Eleven entries, one per argument in order. EvaluateFunction reads indexes 0 to 10
        /// against this list, so both must change together.
        /// </summary>
        public override ParameterInfo[] FunctionParameters
        {
            get
            {
                // All arguments share one Required attribute.
                var p = ParameterAttributes.Required;
                return new ParameterInfo[] {
                    new ParameterInfo(ParameterType.Value, p),
                    new ParameterInfo(ParameterType.Value, p),
                    new ParameterInfo(ParameterType.Value, p),
                    new ParameterInfo(ParameterType.Value, p),
                    new ParameterInfo(ParameterType.Value, p),
                    new ParameterInfo(ParameterType.Value, p),
                    new ParameterInfo(ParameterType.Value, p),
                    new ParameterInfo(ParameterType.Value, p),
                    new ParameterInfo(ParameterType.Value, p),
                    new ParameterInfo(ParameterType.Value, p),
                    new ParameterInfo(ParameterType.Value, p)
                };
            }
        }

        public NetsissqlFunction(IBridgeServiceClient bridgeServiceClient, string sessionId, string instanceName) : base(bridgeServiceClient, sessionId, instanceName)
        {
        }

        public override ParameterValue EvaluateFunction(IList<ParameterValue> parameters, EvaluationContext context)
        {
            var prm1 = GetParameterValue(parameters[0]);
            var prm2 = GetParameterValue(parameters[1]);
            var prm3 = GetParameterValue(parameters[2]);
            var prm4 = GetParameterValue(parameters[3]);
            var prm5 = GetParameterValue(parameters[4]);
            var prm6 = GetParameterValue(parameters[5]);
            var prm7 = GetParameterValue(parameters[6]);
            var prm8 = GetParameterValue(parameters[7]);
            var prm9 = GetParameterValue(parameters[8]);
            var prm10 = GetParameterValue(parameters[9]);
            var prm11 = GetParameterValue(parameters[10]);

            // An 11-entry payload in argument order; for example, the third spreadsheet argument
            // is prm3 at payload index 2.
            var result = GetFormulaResult("Nnetsissqlyaz", new object[] { 
                prm1, prm2, prm3, prm4, prm5, prm6, prm7, prm8, prm9, prm10, prm11 
            });

            // Returned unchanged as the cell value.
            return result;
        }
    }
}
