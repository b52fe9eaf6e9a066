/*
 * Defines the spreadsheet function _ORDCALC with nine required value arguments. EvaluateFunction
 * converts each argument by position with the integer, date-time or plain helpers inherited from
 * FunctionBase. It then returns what GetFormulaResult produces from the nine values in their
 * original order. The constructor only hands its collaborators on to the base class.
 */
using DevExpress.Spreadsheet.Functions;
using NavSmartLib.Shared;
using NavSmartLib.Shared.HttpClients;
using System.Collections.Generic;

namespace MiriTec.Shared.ExcelFunctions.Tiger
{
    public class OrdCalcFunction : FunctionBase
    {
        public override string FunctionName { get => "_ORDCALC"; }

        /// <summary>
        /// Nine entries, built afresh on each access, matching the reads of parameters[0] to
        /// parameters[8]; adding an argument means adding an entry here and a read below.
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
            };


        public OrdCalcFunction(IBridgeFunctionsMap functionsMap, IBridgeServiceClient navBridge, string sessionId, string instanceName) : base(functionsMap, navBridge, sessionId, instanceName)
        {
        }

        public override ParameterValue EvaluateFunction(IList<ParameterValue> parameters, EvaluationContext context)
        {
            // The layout is one integer, one plain value, two date-times, one plain value, three
            // integers and a final plain value. This is the same layout as the first nine
            // positions of _ORDCALCLIST.
            var p1 = GetIntParameterValue(parameters[0]);
            var p2 = GetParameterValue(parameters[1]);
            var p3 = GetDateTimeParameterValue(parameters[2]);
            var p4 = GetDateTimeParameterValue(parameters[3]);
            var p5 = GetParameterValue(parameters[4]);
            var p6 = GetIntParameterValue(parameters[5]);
            var p7 = GetIntParameterValue(parameters[6]);
            var p8 = GetIntParameterValue(parameters[7]);
            var p9 = GetParameterValue(parameters[8]);

            // The nine converted values keep the order in which they were read when passed to
            // GetFormulaResult.
            return GetFormulaResult(p1, p2, p3, p4, p5, p6, p7, p8, p9);
        }

    }
}
