/*
 * Defines _EMPINFO, a three-argument spreadsheet function. Arguments 0 and 2 become ints, argument
 * 1 stays an untyped object, and the three go in that order to the inherited GetFormulaResult,
 * whose value is returned as is. It follows the _DIVISINFO argument pattern with one extra int at
 * the end, and its constructor only forwards to FunctionBase.
 */
using DevExpress.Spreadsheet.Functions;
using NavSmartLib.Shared.HttpClients;
using System.Collections.Generic;

namespace MiriTec.Shared.ExcelFunctions.Tiger
{
    public class EMPInfoFunction : FunctionBase
    {
        public override string FunctionName => "_EMPINFO";

        /// <summary>
        /// Three required entries for indices 0 to 2; a new array is built each time the property
        /// is read.
        /// </summary>
        public override ParameterInfo[] FunctionParameters => new ParameterInfo[] {
            new ParameterInfo(ParameterType.Value, ParameterAttributes.Required),
            new ParameterInfo(ParameterType.Value, ParameterAttributes.Required),
            new ParameterInfo(ParameterType.Value, ParameterAttributes.Required)
            };

        public EMPInfoFunction(IBridgeFunctionsMap functionsMap, IBridgeServiceClient navBridge, string sessionId, string instanceName) : base(functionsMap, navBridge, sessionId, instanceName)
        {
        }

        public override ParameterValue EvaluateFunction(IList<ParameterValue> parameters, EvaluationContext context)
        {
            int infoNr = GetIntParameterValue(parameters[0]);
            object insVarVl = GetParameterValue(parameters[1]);
            int KeyFieldNo = GetIntParameterValue(parameters[2]);

            var result = GetFormulaResult(infoNr, insVarVl, KeyFieldNo);

            return result;
        }
    }

}
