/*
 * Implements the spreadsheet function _ACCALCLIST. Eleven positional arguments, all declared
 * required, are read with typed helpers inherited from FunctionBase. They are passed in argument
 * order as a single object array to the inherited GetFormulaResult, whose ParameterValue is
 * returned to the sheet. Construction only forwards its four arguments to the base class.
 */
using System.Collections.Generic;
using DevExpress.Spreadsheet.Functions;
using NavSmartLib.Shared.HttpClients;

namespace MiriTec.Shared.ExcelFunctions.Tiger
{
    public class AcCalcListFunction : FunctionBase
    {
        public override string FunctionName { get => "_ACCALCLIST"; }

        public override ParameterInfo[] FunctionParameters =>
            new ParameterInfo[]
            {
                new ParameterInfo(ParameterType.Value, ParameterAttributes.Required),
                new ParameterInfo(ParameterType.Value, ParameterAttributes.Required),
                new ParameterInfo(ParameterType.Value, ParameterAttributes.Required),
                new ParameterInfo(ParameterType.Value, ParameterAttributes.Required),
                new ParameterInfo(ParameterType.Value, ParameterAttributes.Required),
                new ParameterInfo(ParameterType.Value, ParameterAttributes.Required),
                new ParameterInfo(ParameterType.Value, ParameterAttributes.Required),
                new ParameterInfo(ParameterType.Value, ParameterAttributes.Required),
                new ParameterInfo(ParameterType.Value, ParameterAttributes.Required),
                new ParameterInfo(ParameterType.Value, ParameterAttributes.Required),
                new ParameterInfo(ParameterType.Value, ParameterAttributes.Required),
            };

        public AcCalcListFunction(IBridgeFunctionsMap functionsMap, IBridgeServiceClient navBridge, string sessionId, string instanceName) : base(functionsMap, navBridge, sessionId, instanceName)
        {
        }

        /// <summary>
        /// Reads indices 0 to 10, one per ParameterInfo entry in FunctionParameters, so the
        /// declared list and these reads have to change together.
        /// </summary>
        public override ParameterValue EvaluateFunction(IList<ParameterValue> parameters, EvaluationContext context)
        {
            var AcNo = GetIntParameterValue(parameters[0]);
            var CalcField = GetParameterValue(parameters[1]);
            var StartDate = GetDateTimeParameterValue(parameters[2]);
            var EndDate = GetDateTimeParameterValue(parameters[3]);
            var GFilter = GetParameterValue(parameters[4]);
            // StartEntryNo and EndEntryNo are the only integer arguments besides AcNo; CFNo,
            // ASFilter and BlankNA are read as plain values even though they sit among them.
            var StartEntryNo = GetIntParameterValue(parameters[5]);
            var EndEntryNo = GetIntParameterValue(parameters[6]);
            var CFNo = GetParameterValue(parameters[7]);
            var ASFilter = GetParameterValue(parameters[8]);
            var BlankNA = GetParameterValue(parameters[9]);
            var SFilter = GetParameterValue(parameters[10]);

            // Order matches the parameter positions, so here CFNo is eighth in the array, unlike
            // _ACCALCBL, where it is second; a receiver reading by position depends on this exact
            // sequence.
            var result = GetFormulaResult(new object[] {AcNo, CalcField, StartDate, EndDate, GFilter, StartEntryNo, EndEntryNo, CFNo, ASFilter, BlankNA, SFilter});

            return result;
        }
    }
}
