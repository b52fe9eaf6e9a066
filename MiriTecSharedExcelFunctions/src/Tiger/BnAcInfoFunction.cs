/*
 * Defines the four-argument spreadsheet function _BNACINFO. EvaluateFunction uses FunctionBase
 * helpers to convert the first, second and fourth arguments to int and keep the third untyped. It
 * returns what the inherited GetFormulaResult yields for the four values in declared order.
 */
using DevExpress.Spreadsheet;
using DevExpress.Spreadsheet.Functions;
using NavSmartLib.Shared.HttpClients;
using System.Collections.Generic;

namespace MiriTec.Shared.ExcelFunctions.Tiger
{
    public class BnAcInfoFunction : FunctionBase
    {
        public override string FunctionName => "_BNACINFO";

        public override ParameterInfo[] FunctionParameters
        {
            get
            {
                // The four required value slots match indexes 0 to 3 in EvaluateFunction, and the
                // array is built anew on each read.
                return new ParameterInfo[] {
                    new ParameterInfo(ParameterType.Value, ParameterAttributes.Required),
                    new ParameterInfo(ParameterType.Value, ParameterAttributes.Required),
                    new ParameterInfo(ParameterType.Value, ParameterAttributes.Required),
                    new ParameterInfo(ParameterType.Value, ParameterAttributes.Required)
                };
            }
        }

        public BnAcInfoFunction(IBridgeFunctionsMap functionsMap, IBridgeServiceClient navBridge, string sessionId, string instanceName)
            : base(functionsMap, navBridge, sessionId, instanceName)
        {
        }

        public override ParameterValue EvaluateFunction(IList<ParameterValue> parameters, EvaluationContext context)
        {
            int functionCode = this.GetIntParameterValue(parameters[0]);
            // The company argument is converted to int here, as in BnAcNumFunction and
            // BnAcCalcFunction.
            int companyId = this.GetIntParameterValue(parameters[1]);
            object accountNo = this.GetParameterValue(parameters[2]);
            int direction = this.GetIntParameterValue(parameters[3]);

            var res = this.GetFormulaResult(new object[] { functionCode, companyId, accountNo, direction });
            return res;
        }
    }
}
