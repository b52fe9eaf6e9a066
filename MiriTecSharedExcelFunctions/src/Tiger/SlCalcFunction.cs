/*
 * Defines the _SLCALC spreadsheet function, which takes seven required arguments. Two of them are
 * read as DateTime values, two as int and three are passed on untouched. The constructor only
 * forwards its dependencies to FunctionBase. EvaluateFunction converts each argument by position
 * and hands them in declaration order to the inherited GetFormulaResult, whose result becomes the
 * cell value.
 */
using System;
using System.Collections.Generic;
using DevExpress.Spreadsheet;
using DevExpress.Spreadsheet.Functions;
using NavSmartLib.Shared.HttpClients;

namespace MiriTec.Shared.ExcelFunctions.Tiger
{
    public class SlCalcFunction : FunctionBase
    {
        public override string FunctionName => "_SLCALC";

        /// <summary>
        /// The seven entries line up with indexes 0 to 6 in EvaluateFunction, so inserting or
        /// reordering one shifts every later read.
        /// </summary>
        public override ParameterInfo[] FunctionParameters => new[]
        {
            // TableID
            new ParameterInfo(ParameterType.Value, ParameterAttributes.Required),

            // FieldNo
            new ParameterInfo(ParameterType.Value, ParameterAttributes.Required),

            // StartDate
            new ParameterInfo(ParameterType.Value, ParameterAttributes.Required),

            // EndDate
            new ParameterInfo(ParameterType.Value, ParameterAttributes.Required),

            // IntervalInDays
            new ParameterInfo(ParameterType.Value, ParameterAttributes.Required),

            // ExtraIntervalCount
            new ParameterInfo(ParameterType.Value, ParameterAttributes.Required),

            // No Of Intervals
            new ParameterInfo(ParameterType.Value, ParameterAttributes.Required)
        };

        public SlCalcFunction(IBridgeFunctionsMap functionsMap, IBridgeServiceClient navBridge, string sessionId, string instanceName) 
            : base(functionsMap, navBridge, sessionId, instanceName) { }

        public override ParameterValue EvaluateFunction(IList<ParameterValue> parameters, EvaluationContext context)
        {
            int tableId = GetIntParameterValue(parameters[0]);
            object fieldNo = GetParameterValue(parameters[1]);
            // StartDate and EndDate are the only arguments turned into DateTime here. The
            // conversion is left to the base helper.
            DateTime startDate = GetDateTimeParameterValue(parameters[2]);
            DateTime endDate = GetDateTimeParameterValue(parameters[3]);
            // IntervalInDays and No Of Intervals stay raw objects, while ExtraIntervalCount
            // between them is converted to int.
            object intervalInDays = GetParameterValue(parameters[4]);
            int extraIntervalCount = GetIntParameterValue(parameters[5]);
            object noOfIntervals = GetParameterValue(parameters[6]);

            // The values go out in the same seven-slot order the parameters are declared in.
            return GetFormulaResult(new object[] { tableId, fieldNo, startDate, endDate, intervalInDays, extraIntervalCount, noOfIntervals });
        }
    }
}
