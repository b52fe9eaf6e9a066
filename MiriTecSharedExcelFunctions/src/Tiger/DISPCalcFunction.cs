/*
 * Defines the nine-argument spreadsheet function _DISPCALC. Its evaluation converts each argument
 * by position and hands all nine, in the same order, to the inherited GetFormulaResult, then
 * returns that value unchanged. The class holds no state of its own: the functions map, bridge
 * client, session id and instance name go straight to FunctionBase, so anything GetFormulaResult
 * needs from them comes from the base. The nine entries in FunctionParameters and the nine fixed
 * indices read in EvaluateFunction must stay in step.
 */
using DevExpress.Spreadsheet.Functions;
using NavSmartLib.Shared.HttpClients;
using System;
using System.Collections.Generic;

namespace MiriTec.Shared.ExcelFunctions.Tiger
{
    public class DISPCalcFunction : FunctionBase
    {
        public override string FunctionName => "_DISPCALC";

        /// <summary>
        /// Each access builds a new array of nine required value parameters. Entry n here
        /// corresponds to parameters[n] in EvaluateFunction, so the list always reaches index 8.
        /// </summary>
        public override ParameterInfo[] FunctionParameters => new ParameterInfo[] {
            new ParameterInfo(ParameterType.Value, ParameterAttributes.Required),
            new ParameterInfo(ParameterType.Value, ParameterAttributes.Required),
            new ParameterInfo(ParameterType.Value, ParameterAttributes.Required),
            new ParameterInfo(ParameterType.Value, ParameterAttributes.Required),
            new ParameterInfo(ParameterType.Value, ParameterAttributes.Required),
            new ParameterInfo(ParameterType.Value, ParameterAttributes.Required),
            new ParameterInfo(ParameterType.Value, ParameterAttributes.Required),
            new ParameterInfo(ParameterType.Value, ParameterAttributes.Required),
            new ParameterInfo(ParameterType.Value, ParameterAttributes.Required)
            };

        public DISPCalcFunction(IBridgeFunctionsMap functionsMap, IBridgeServiceClient navBridge, string sessionId, string instanceName) : base(functionsMap, navBridge, sessionId, instanceName)
        {
        }

        public override ParameterValue EvaluateFunction(IList<ParameterValue> parameters, EvaluationContext context)
        {
            // Arguments 0 and 7 go through the int converter, arguments 2 to 5 through the
            // DateTime converter, and the rest stay untyped objects. The order of the nine values
            // passed below is the order GetFormulaResult receives.
            int distTypeID = GetIntParameterValue(parameters[0]);
            object varKHvz = GetParameterValue(parameters[1]);
            DateTime fromDate = GetDateTimeParameterValue(parameters[2]);
            DateTime toDate = GetDateTimeParameterValue(parameters[3]);
            DateTime prType = GetDateTimeParameterValue(parameters[4]);
            DateTime merisID = GetDateTimeParameterValue(parameters[5]);
            object varLevel = GetParameterValue(parameters[6]);
            int discID = GetIntParameterValue(parameters[7]);
            object raning = GetParameterValue(parameters[8]);

            var result = GetFormulaResult(distTypeID, varKHvz, fromDate, toDate, prType, merisID, varLevel, discID, raning);

            return result;
        }
    }
}
