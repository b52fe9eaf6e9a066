/*
 * Defines the three-argument spreadsheet function _ACINFO. EvaluateFunction uses FunctionBase
 * helpers to read the first argument as an int and the other two untyped. It then passes them in
 * declared order to the inherited GetFormulaResult and returns its value as is. The constructor
 * forwards its bridge-related arguments to the base class.
 */
using DevExpress.Spreadsheet;
using DevExpress.Spreadsheet.Functions;
using NavSmartLib.Shared.HttpClients;
using System.Collections.Generic;

namespace MiriTec.Shared.ExcelFunctions.Tiger
{
    public class AcInfoFunction : FunctionBase
    {
        public override string FunctionName => "_ACINFO";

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

        public AcInfoFunction(IBridgeFunctionsMap functionsMap, IBridgeServiceClient navBridge, string sessionId, string instanceName)
            : base(functionsMap, navBridge, sessionId, instanceName)
        {
        }

        public override ParameterValue EvaluateFunction(IList<ParameterValue> parameters, EvaluationContext context)
        {
            int functionCode = this.GetIntParameterValue(parameters[0]);
            object companyId = this.GetParameterValue(parameters[1]);
            object accountNo = this.GetParameterValue(parameters[2]);

            // The element order here mirrors the declared parameter order, so reordering either
            // side changes what the base call receives.
            var res = this.GetFormulaResult(new object[] { functionCode, companyId, accountNo });
            return res;
        }
    }
}
