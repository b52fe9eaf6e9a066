/*
 * Defines RECETE_GETIR, which takes four required value arguments, converts each with
 * GetParameterValue and sends them to GetFormulaResult under the name "Nrecetegetir", returning
 * that result as the cell value.
 */
using DevExpress.Spreadsheet.Functions;
using NavSmartLib.Shared.HttpClients;
using System.Collections.Generic;

namespace MiriTec.Shared.ExcelFunctions.Dorlevel
{
    public class ReceteGetirFunction : FunctionBase
    {
        public override string FunctionName => "RECETE_GETIR";

        /// <summary>
        /// Four entries, one per argument in order, matching the indexes 0 to 3 read in
        /// EvaluateFunction.
        /// </summary>
        public override ParameterInfo[] FunctionParameters
        {
            get
            {
                var p = ParameterAttributes.Required;
                return new ParameterInfo[] {
                    new ParameterInfo(ParameterType.Value, p),
                    new ParameterInfo(ParameterType.Value, p),
                    new ParameterInfo(ParameterType.Value, p),
                    new ParameterInfo(ParameterType.Value, p)
                };
            }
        }

        public ReceteGetirFunction(IBridgeServiceClient bridgeServiceClient, string sessionId, string instanceName) : base(bridgeServiceClient, sessionId, instanceName)
        {
        }

        public override ParameterValue EvaluateFunction(IList<ParameterValue> parameters, EvaluationContext context)
        {


            var prm1 = GetParameterValue(parameters[0]);
            var prm2 = GetParameterValue(parameters[1]);
            var prm3 = GetParameterValue(parameters[2]);
            var prm4 = GetParameterValue(parameters[3]);

            // No constant is prepended, so the payload is exactly the four arguments in
            // spreadsheet order; for example, the fourth argument is prm4 at index 3.
            var result = GetFormulaResult("Nrecetegetir", new object[] { prm1, prm2, prm3, prm4 });

            return result;
        }
    }
}
