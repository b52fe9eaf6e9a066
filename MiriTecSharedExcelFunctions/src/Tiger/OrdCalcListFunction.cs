/*
 * Defines the spreadsheet function _ORDCALCLIST, which takes twelve required value arguments.
 * EvaluateFunction reads each argument by index, converts positions 1 and 6 to 8 as integers and
 * positions 3 and 4 as date-times, and uses the plain helper for the rest. All twelve values go to
 * GetFormulaResult in FunctionBase in their original order. The constructor forwards the functions
 * map, bridge client, session id and instance name to the base class.
 */
using DevExpress.Spreadsheet.Functions;
using NavSmartLib.Shared;
using NavSmartLib.Shared.HttpClients;
using System.Collections.Generic;

namespace MiriTec.Shared.ExcelFunctions.Tiger
{
    public class OrdCalcListFunction : FunctionBase
    {
        public override string FunctionName { get => "_ORDCALCLIST"; }

        /// <summary>
        /// Twelve entries, rebuilt on every access; each one pairs with one of parameters[0] to
        /// parameters[11] below, so the two must change together.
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
                    ,new ParameterInfo(ParameterType.Value, ParameterAttributes.Required)
            };


        public OrdCalcListFunction(IBridgeFunctionsMap functionsMap, IBridgeServiceClient navBridge, string sessionId, string instanceName) : base(functionsMap, navBridge, sessionId, instanceName)
        {
        }

        public override ParameterValue EvaluateFunction(IList<ParameterValue> parameters, EvaluationContext context)
        {
            // The first nine reads match _ORDCALC position for position, and the last three add
            // plain values at indexes 9 to 11.
            var p1 = GetIntParameterValue(parameters[0]);
            var p2 = GetParameterValue(parameters[1]);
            var p3 = GetDateTimeParameterValue(parameters[2]);
            var p4 = GetDateTimeParameterValue(parameters[3]);
            var p5 = GetParameterValue(parameters[4]);
            var p6 = GetIntParameterValue(parameters[5]);
            var p7 = GetIntParameterValue(parameters[6]);
            var p8 = GetIntParameterValue(parameters[7]);
            var p9 = GetParameterValue(parameters[8]);
            var p10 = GetParameterValue(parameters[9]);
            var p11 = GetParameterValue(parameters[10]);
            var p12 = GetParameterValue(parameters[11]);

            // The argument order to GetFormulaResult mirrors the read order exactly, so p12 is
            // always the value taken from parameters[11].
            return GetFormulaResult(p1, p2, p3, p4, p5, p6, p7, p8, p9, p10, p11, p12);
        }

    }
}
