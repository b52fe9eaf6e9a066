/*
 * Eleven spreadsheet cell arguments become typed values, which go to the base class's bridge call,
 * and the result goes back to the cell. FunctionName and FunctionParameters describe the formula.
 * EvaluateFunction reads each argument by index with a base-class helper and returns what
 * GetFormulaResult gives. The constructor only passes the bridge map, client, session and instance
 * name to FunctionBase.
 */
using DevExpress.Spreadsheet.Functions;
using NavSmartLib.Shared;
using NavSmartLib.Shared.HttpClients;
using System.Collections.Generic;

namespace MiriTec.Shared.ExcelFunctions.Tiger
{
    /// <summary>
    /// Spreadsheet function _PRDCALC with eleven required arguments, six of them dates.
    /// </summary>
    public class PRDCalcFunction : FunctionBase
    {
        /// <summary>
        /// This is the name typed in cell formulas, and it is separate from _ORDCALC and _ORDCALC2.
        /// </summary>
        public override string FunctionName { get => "_PRDCALC"; }

        /// <summary>
        /// Eleven positions read by index 0 to 10 below.
        /// </summary>
        public override ParameterInfo[] FunctionParameters =>
            new ParameterInfo[] {
                    new ParameterInfo(ParameterType.Value, ParameterAttributes.Required)
                    ,new ParameterInfo(ParameterType.Value, ParameterAttributes.Required)
                    ,new ParameterInfo(ParameterType.Value, ParameterAttributes.Required)
                    ,new ParameterInfo(ParameterType.Value, ParameterAttributes.Required)
                    ,new ParameterInfo(ParameterType.Value, ParameterAttributes.Required)
                    ,new ParameterInfo(ParameterType.Value, ParameterAttributes.Required)
                    ,new ParameterInfo(ParameterType.Value, ParameterAttributes.Required)
                    ,new ParameterInfo(ParameterType.Value, ParameterAttributes.Required)
                    ,new ParameterInfo(ParameterType.Value, ParameterAttributes.Required)
                    ,new ParameterInfo(ParameterType.Value, ParameterAttributes.Required)
                    ,new ParameterInfo(ParameterType.Value, ParameterAttributes.Required)
            };


        /// <summary>
        /// All four values go unchanged to FunctionBase, and this class keeps no state of its own.
        /// </summary>
        public PRDCalcFunction(IBridgeFunctionsMap functionsMap, IBridgeServiceClient navBridge, string sessionId, string instanceName) : base(functionsMap, navBridge, sessionId, instanceName)
        {
        }

        /// <summary>
        /// Indexes 0 to 10 are read directly, so the list must hold at least eleven entries. The
        /// context argument is not used.
        /// </summary>
        public override ParameterValue EvaluateFunction(IList<ParameterValue> parameters, EvaluationContext context)
        {
            // Whole numbers at 0 and 9; dates at every position from 2 to 7; plain values at 1, 8
            // and 10.
            var p1 = GetIntParameterValue(parameters[0]);
            var p2 = GetParameterValue(parameters[1]);
            // These six date reads run in a row, so moving one changes the type the bridge
            // receives at that position.
            var p3 = GetDateTimeParameterValue(parameters[2]);
            var p4 = GetDateTimeParameterValue(parameters[3]);
            var p5 = GetDateTimeParameterValue(parameters[4]);
            var p6 = GetDateTimeParameterValue(parameters[5]);
            var p7 = GetDateTimeParameterValue(parameters[6]);
            var p8 = GetDateTimeParameterValue(parameters[7]);
            var p9 = GetParameterValue(parameters[8]);
            // This is the only whole-number read after position 0.
            var p10 = GetIntParameterValue(parameters[9]);
            var p11 = GetParameterValue(parameters[10]);

            // Forwarded in sheet order, so keep the reads and this call aligned.
            return GetFormulaResult(p1, p2, p3, p4, p5, p6, p7, p8, p9, p10, p11);
        }

    }
}
