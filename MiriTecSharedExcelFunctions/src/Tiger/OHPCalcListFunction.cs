/*
 * Defines the spreadsheet function _OHPCALCLIST with eleven required value arguments.
 * EvaluateFunction reads each argument by index and converts it with one of the integer, date-time
 * or plain helpers from FunctionBase. It then hands all eleven converted values, in their original
 * order, to GetFormulaResult, whose result becomes the cell value. The constructor passes the
 * functions map, bridge client, session id and instance name straight to the base class.
 */
using DevExpress.Spreadsheet.Functions;
using NavSmartLib.Shared;
using NavSmartLib.Shared.HttpClients;
using System.Collections.Generic;

namespace MiriTec.Shared.ExcelFunctions.Tiger
{
    public class OHPCalcListFunction : FunctionBase
    {
        public override string FunctionName { get => "_OHPCALCLIST"; }

        /// <summary>
        /// Eleven entries, rebuilt on each access, one for each index from parameters[0] to
        /// parameters[10]; the declared count and the reads in EvaluateFunction must stay the same
        /// length and order.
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


        public OHPCalcListFunction(IBridgeFunctionsMap functionsMap, IBridgeServiceClient navBridge, string sessionId, string instanceName) : base(functionsMap, navBridge, sessionId, instanceName)
        {
        }

        public override ParameterValue EvaluateFunction(IList<ParameterValue> parameters, EvaluationContext context)
        {
            // Positions 1, 6 and 7 are read as integers and positions 3 and 4 as date-times. The
            // other six go through the plain conversion, so the argument at each position must
            // suit the helper used for it.
            var p1 = GetIntParameterValue(parameters[0]);
            var p2 = GetParameterValue(parameters[1]);
            var p3 = GetDateTimeParameterValue(parameters[2]);
            var p4 = GetDateTimeParameterValue(parameters[3]);
            var p5 = GetParameterValue(parameters[4]);
            var p6 = GetIntParameterValue(parameters[5]);
            var p7 = GetIntParameterValue(parameters[6]);
            var p8 = GetParameterValue(parameters[7]);
            var p9 = GetParameterValue(parameters[8]);
            var p10 = GetParameterValue(parameters[9]);
            var p11 = GetParameterValue(parameters[10]);

            // The order of p1 to p11 here is the order in which the converted values reach
            // GetFormulaResult; reordering them changes which value lands in which slot.
            return GetFormulaResult(p1, p2, p3, p4, p5, p6, p7, p8, p9, p10, p11);
        }

    }
}
