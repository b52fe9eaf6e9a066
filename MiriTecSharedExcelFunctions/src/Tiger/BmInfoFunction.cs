/*
 * Defines the spreadsheet function _BMINFO, taking three required value arguments. On each
 * evaluation the first and third are converted to int and the second is kept untyped. The three
 * are passed in declared order to the inherited GetFormulaResult, whose result is returned
 * directly.
 */
using DevExpress.Spreadsheet;
using DevExpress.Spreadsheet.Functions;
using NavSmartLib.Shared.HttpClients;
using System.Collections.Generic;

namespace MiriTec.Shared.ExcelFunctions.Tiger
{
    public class BmInfoFunction : FunctionBase
    {
        public override string FunctionName => "_BMINFO";

        public override ParameterInfo[] FunctionParameters
        {
            get
            {
                // A new array is created on each read, and its three entries line up with indexes
                // 0 to 2 used in EvaluateFunction.
                return new ParameterInfo[] {
                    new ParameterInfo(ParameterType.Value, ParameterAttributes.Required),
                    new ParameterInfo(ParameterType.Value, ParameterAttributes.Required),
                    new ParameterInfo(ParameterType.Value, ParameterAttributes.Required)
                };
            }
        }

        public BmInfoFunction(IBridgeFunctionsMap functionsMap, IBridgeServiceClient navBridge, string sessionId, string instanceName)
            : base(functionsMap, navBridge, sessionId, instanceName)
        {
        }

        public override ParameterValue EvaluateFunction(IList<ParameterValue> parameters, EvaluationContext context)
        {
            int functionCode = this.GetIntParameterValue(parameters[0]);
            object bankAccountNo = this.GetParameterValue(parameters[1]);
            int direction = this.GetIntParameterValue(parameters[2]);

            var res = this.GetFormulaResult(new object[] { functionCode, bankAccountNo, direction });
            return res;
        }
    }
}
