/*
 * Defines the spreadsheet function _BDGTINFO with three required value arguments. EvaluateFunction
 * uses FunctionBase helpers to read the first and third as int and the second untyped. It returns
 * what the inherited GetFormulaResult gives for those three values in declared order.
 */
using DevExpress.Spreadsheet;
using DevExpress.Spreadsheet.Functions;
using NavSmartLib.Shared.HttpClients;
using System.Collections.Generic;

namespace MiriTec.Shared.ExcelFunctions.Tiger
{
    public class BdgtInfoFunction : FunctionBase
    {
        public override string FunctionName => "_BDGTINFO";

        public override ParameterInfo[] FunctionParameters
        {
            get
            {
                return new ParameterInfo[] {
                    new ParameterInfo(ParameterType.Value, ParameterAttributes.Required),
                    new ParameterInfo(ParameterType.Value, ParameterAttributes.Required),
                    new ParameterInfo(ParameterType.Value, ParameterAttributes.Required)
                };
            }
        }

        public BdgtInfoFunction(IBridgeFunctionsMap functionsMap, IBridgeServiceClient navBridge, string sessionId, string instanceName)
            : base(functionsMap, navBridge, sessionId, instanceName)
        {
        }

        public override ParameterValue EvaluateFunction(IList<ParameterValue> parameters, EvaluationContext context)
        {
            int functionCode = this.GetIntParameterValue(parameters[0]);
            object accountNo = this.GetParameterValue(parameters[1]);
            int direction = this.GetIntParameterValue(parameters[2]);

            // Elements go in the same order as the declared parameters, and the two ints travel
            // boxed inside the object array.
            var res = this.GetFormulaResult(new object[] { functionCode, accountNo, direction });
            return res;
        }
    }
}
