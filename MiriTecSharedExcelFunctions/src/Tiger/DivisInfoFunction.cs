/*
 * Defines the two-argument spreadsheet function _DIVISINFO. It reads an int and an untyped value
 * and forwards both, in that order, to the inherited GetFormulaResult, returning its result
 * unchanged. The constructor only passes its arguments to FunctionBase.
 */
using DevExpress.Spreadsheet.Functions;
using NavSmartLib.Shared.HttpClients;
using System.Collections.Generic;

namespace MiriTec.Shared.ExcelFunctions.Tiger
{
    public class DivisInfoFunction : FunctionBase
    {
        public override string FunctionName => "_DIVISINFO";

        /// <summary>
        /// Two required entries, matching the two indices read in EvaluateFunction.
        /// </summary>
        public override ParameterInfo[] FunctionParameters => new ParameterInfo[] {
            new ParameterInfo(ParameterType.Value, ParameterAttributes.Required),
            new ParameterInfo(ParameterType.Value, ParameterAttributes.Required)
            };

        public DivisInfoFunction(IBridgeFunctionsMap functionsMap, IBridgeServiceClient navBridge, string sessionId, string instanceName) : base(functionsMap, navBridge, sessionId, instanceName)
        {
        }

        public override ParameterValue EvaluateFunction(IList<ParameterValue> parameters, EvaluationContext context)
        {
            int infoNr = GetIntParameterValue(parameters[0]);
            object insVarVl = GetParameterValue(parameters[1]);

            var result = GetFormulaResult(infoNr, insVarVl);

            return result;
        }

    }

}
