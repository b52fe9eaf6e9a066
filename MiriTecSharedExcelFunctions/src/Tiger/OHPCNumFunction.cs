/*
 * Defines the spreadsheet function _OHPCNUM, which takes five required value arguments. It
 * converts them by position with conversion helpers inherited from FunctionBase and returns
 * whatever GetFormulaResult gives for the five converted values. The constructor only forwards its
 * four arguments to the base class, so any shared state lives there.
 */
using DevExpress.Spreadsheet.Functions;
using NavSmartLib.Shared;
using NavSmartLib.Shared.HttpClients;
using System.Collections.Generic;

namespace MiriTec.Shared.ExcelFunctions.Tiger
{
    public class OHPCNumFunction : FunctionBase
    {
        public override string FunctionName { get => "_OHPCNUM"; }

        /// <summary>
        /// The expression body builds a new array on every access. Its five entries match, by
        /// position, the reads of parameters[0] to parameters[4] in EvaluateFunction, so adding or
        /// removing an entry here needs the same change there.
        /// </summary>
        public override ParameterInfo[] FunctionParameters =>
            new ParameterInfo[] {
                new ParameterInfo(ParameterType.Value, ParameterAttributes.Required)
                ,new ParameterInfo(ParameterType.Value, ParameterAttributes.Required)
                ,new ParameterInfo(ParameterType.Value, ParameterAttributes.Required)
                ,new ParameterInfo(ParameterType.Value, ParameterAttributes.Required)
                ,new ParameterInfo(ParameterType.Value, ParameterAttributes.Required)
            };


        public OHPCNumFunction(IBridgeFunctionsMap functionsMap, IBridgeServiceClient navBridge, string sessionId, string instanceName) : base(functionsMap, navBridge, sessionId, instanceName)
        {
        }

        public override ParameterValue EvaluateFunction(IList<ParameterValue> parameters, EvaluationContext context)
        {
            // The first and fifth arguments use the integer conversion and the middle three use
            // the plain one; GetFormulaResult receives them in this same order.
            var p1 = GetIntParameterValue(parameters[0]);
            var p2 = GetParameterValue(parameters[1]);
            var p3 = GetParameterValue(parameters[2]);
            var p4 = GetParameterValue(parameters[3]);
            var p5 = GetIntParameterValue(parameters[4]);

            return GetFormulaResult(p1, p2, p3, p4, p5);
        }

    }
}
