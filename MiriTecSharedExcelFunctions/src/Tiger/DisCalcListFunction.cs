/*
 * Defines _DISCALCLIST, a ten-argument spreadsheet function. It converts each argument by position
 * and passes all ten in order to the inherited GetFormulaResult, whose value is returned
 * unchanged. Arguments 0 to 6 are read exactly as in _DISCALC, and three more untyped values
 * follow. The class keeps no state; its constructor hands everything to FunctionBase.
 */
using DevExpress.Spreadsheet.Functions;
using NavSmartLib.Shared.HttpClients;
using System;
using System.Collections.Generic;

namespace MiriTec.Shared.ExcelFunctions.Tiger
{
    public class DisCalcListFunction : FunctionBase
    {
        public override string FunctionName => "_DISCALCLIST";

        /// <summary>
        /// Ten required value entries. Their count and order must match indices 0 to 9 read in
        /// EvaluateFunction, since a shorter argument list would fail when the higher indices are
        /// read.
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
            new ParameterInfo(ParameterType.Value, ParameterAttributes.Required),
            new ParameterInfo(ParameterType.Value, ParameterAttributes.Required)
            };

        public DisCalcListFunction(IBridgeFunctionsMap functionsMap, IBridgeServiceClient navBridge, string sessionId, string instanceName) : base(functionsMap, navBridge, sessionId, instanceName)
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
            // code, invNo and seqNo stay untyped objects and are appended after the seven _DISCALC
            // values, so GetFormulaResult sees them in positions 7 to 9.
            object code = GetParameterValue(parameters[7]);
            object invNo = GetParameterValue(parameters[8]);
            object seqNo = GetParameterValue(parameters[9]);

            var result = GetFormulaResult(distTypeID, varKHvz, fromDate, toDate, varLevel, discPtID, addVar,
                        code, invNo, seqNo);

            return result;
        }
    }

}
