/*
 * Defines the seven-argument spreadsheet function _DISCALC. It reads its arguments by position,
 * converts them, and forwards them in the same order to the inherited GetFormulaResult, returning
 * that value as is. No state lives here: the constructor passes the functions map, bridge client,
 * session id and instance name to FunctionBase. Its arguments are read the same way as the first
 * seven of _DISCALCLIST, and its conversions match _EXPCALC position for position.
 */
using DevExpress.Spreadsheet.Functions;
using NavSmartLib.Shared.HttpClients;
using System;
using System.Collections.Generic;

namespace MiriTec.Shared.ExcelFunctions.Tiger
{
    public class DisCalcFunction : FunctionBase
    {
        public override string FunctionName => "_DISCALC";

        /// <summary>
        /// Seven required value parameters, matching indices 0 to 6 read below. A new array is
        /// built on each access.
        /// </summary>
        public override ParameterInfo[] FunctionParameters => new ParameterInfo[] {
            new ParameterInfo(ParameterType.Value, ParameterAttributes.Required),
            new ParameterInfo(ParameterType.Value, ParameterAttributes.Required),
            new ParameterInfo(ParameterType.Value, ParameterAttributes.Required),
            new ParameterInfo(ParameterType.Value, ParameterAttributes.Required),
            new ParameterInfo(ParameterType.Value, ParameterAttributes.Required),
            new ParameterInfo(ParameterType.Value, ParameterAttributes.Required),
            new ParameterInfo(ParameterType.Value, ParameterAttributes.Required)
            };

        public DisCalcFunction(IBridgeFunctionsMap functionsMap, IBridgeServiceClient navBridge, string sessionId, string instanceName) : base(functionsMap, navBridge, sessionId, instanceName)
        {
        }

        public override ParameterValue EvaluateFunction(IList<ParameterValue> parameters, EvaluationContext context)
        {
            int distTypeID = GetIntParameterValue(parameters[0]);
            object varKHvz = GetParameterValue(parameters[1]);
            DateTime fromDate = GetDateTimeParameterValue(parameters[2]);
            DateTime toDate = GetDateTimeParameterValue(parameters[3]);
            object varLevel = GetParameterValue(parameters[4]);
            int discPtID = GetIntParameterValue(parameters[5]);
            object addVar = GetParameterValue(parameters[6]);

            var result = GetFormulaResult(distTypeID, varKHvz, fromDate, toDate, varLevel, discPtID, addVar);

            return result;
        }
    }

}
