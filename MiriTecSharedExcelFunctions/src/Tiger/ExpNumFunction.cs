/*
 * Defines _EXPNUM, a four-argument spreadsheet function with the same conversions as _DISNUM: two
 * ints followed by two untyped objects. These are forwarded in order to the inherited
 * GetFormulaResult, whose result is returned unchanged. The class carries no state; the
 * constructor passes its arguments to FunctionBase.
 */
using DevExpress.Spreadsheet.Functions;
using NavSmartLib.Shared.HttpClients;
using System.Collections.Generic;

namespace MiriTec.Shared.ExcelFunctions.Tiger
{
    public class ExpNumFunction : FunctionBase
    {
        public override string FunctionName => "_EXPNUM";

        /// <summary>
        /// Four required entries matching indices 0 to 3; a new array is built on every access.
        /// </summary>
        public override ParameterInfo[] FunctionParameters => new ParameterInfo[] {
            new ParameterInfo(ParameterType.Value, ParameterAttributes.Required),
            new ParameterInfo(ParameterType.Value, ParameterAttributes.Required),
            new ParameterInfo(ParameterType.Value, ParameterAttributes.Required),
            new ParameterInfo(ParameterType.Value, ParameterAttributes.Required)
            };

        public ExpNumFunction(IBridgeFunctionsMap functionsMap, IBridgeServiceClient navBridge, string sessionId, string instanceName) : base(functionsMap, navBridge, sessionId, instanceName)
        {
        }

        public override ParameterValue EvaluateFunction(IList<ParameterValue> parameters, EvaluationContext context)
        {
                    // Only the first two arguments are converted; remChgInv and rang reach
                    // GetFormulaResult as the raw untyped values.
                    int expTypeID = GetIntParameterValue(parameters[0]);
                    int expPtID = GetIntParameterValue(parameters[1]);
                    object remChgInv = GetParameterValue(parameters[2]);
                    object rang = GetParameterValue(parameters[3]);

                    var result = GetFormulaResult(expTypeID, expPtID, remChgInv, rang);

                    return result;
                }
            }
}
