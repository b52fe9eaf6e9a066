/*
 * Defines the spreadsheet function _ORDCALC2, which takes eleven required value arguments. Each
 * argument is converted by index with the integer, date-time or plain helper inherited from
 * FunctionBase. The eleven results are passed, in order, to GetFormulaResult, and its return value
 * is the function's result. The constructor adds nothing beyond forwarding its four arguments to
 * the base class.
 */
using DevExpress.Spreadsheet.Functions;
using NavSmartLib.Shared;
using NavSmartLib.Shared.HttpClients;
using System.Collections.Generic;

namespace MiriTec.Shared.ExcelFunctions.Tiger
{
    public class OrdCalc2Function : FunctionBase
    {
        public override string FunctionName { get => "_ORDCALC2"; }

        /// <summary>
        /// Eleven entries, recreated on every access, that correspond one-to-one with parameters[0]
        /// to parameters[10] in EvaluateFunction; the count here and the highest index read must
        /// agree.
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


        public OrdCalc2Function(IBridgeFunctionsMap functionsMap, IBridgeServiceClient navBridge, string sessionId, string instanceName) : base(functionsMap, navBridge, sessionId, instanceName)
        {
        }

        public override ParameterValue EvaluateFunction(IList<ParameterValue> parameters, EvaluationContext context)
        {
            // Here the date-time conversions fall on the third and fifth positions, with plain
            // values between and after them. The three integer conversions sit at positions 8 to
            // 10 instead of next to the dates.
            var p1 = GetIntParameterValue(parameters[0]);
            var p2 = GetParameterValue(parameters[1]);
            var p3 = GetDateTimeParameterValue(parameters[2]);
            var p4 = GetParameterValue(parameters[3]);
            var p5 = GetDateTimeParameterValue(parameters[4]);
            var p6 = GetParameterValue(parameters[5]);
            var p7 = GetParameterValue(parameters[6]);
            var p8 = GetIntParameterValue(parameters[7]);
            var p9 = GetIntParameterValue(parameters[8]);
            var p10 = GetIntParameterValue(parameters[9]);
            var p11 = GetParameterValue(parameters[10]);

            // p1 to p11 are passed in the same order in which they were read, so each converted
            // value keeps the position it had in the formula.
            return GetFormulaResult(p1, p2, p3, p4, p5, p6, p7, p8, p9, p10, p11);
        }

    }
}
