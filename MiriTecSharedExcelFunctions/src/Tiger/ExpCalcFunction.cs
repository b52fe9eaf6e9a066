/*
 * Defines the seven-argument spreadsheet function _EXPCALC. It converts its arguments by position
 * and passes them in the same order to the inherited GetFormulaResult, returning that value as is.
 * Position for position it reads the same types as _DISCALC, and its seven arguments are read the
 * same way as the first seven of _EXPCALCLIST. No state is kept here; the constructor forwards
 * everything to FunctionBase.
 */
using DevExpress.Spreadsheet.Functions;
using NavSmartLib.Shared.HttpClients;
using System;
using System.Collections.Generic;

namespace MiriTec.Shared.ExcelFunctions.Tiger
{
    public class ExpCalcFunction : FunctionBase
    {
        public override string FunctionName => "_EXPCALC";

        /// <summary>
        /// Seven required entries backing indices 0 to 6. The property builds a new array each time
        /// it is read.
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

        public ExpCalcFunction(IBridgeFunctionsMap functionsMap, IBridgeServiceClient navBridge, string sessionId, string instanceName) : base(functionsMap, navBridge, sessionId, instanceName)
        {
        }

        public override ParameterValue EvaluateFunction(IList<ParameterValue> parameters, EvaluationContext context)
        {
            // Arguments 0 and 5 become ints, arguments 2 and 3 become DateTimes, and the rest stay
            // objects.
            int DistTypeID = GetIntParameterValue(parameters[0]);
            object varKHvz = GetParameterValue(parameters[1]);
            DateTime FromDate = GetDateTimeParameterValue(parameters[2]);
            DateTime ToDate = GetDateTimeParameterValue(parameters[3]);
            object varLevel = GetParameterValue(parameters[4]);
            int ExpPtID = GetIntParameterValue(parameters[5]);
            object addVar = GetParameterValue(parameters[6]);

            var result = GetFormulaResult(DistTypeID, varKHvz, FromDate, ToDate, varLevel, ExpPtID, addVar);

            return result;
        }
    }

}
