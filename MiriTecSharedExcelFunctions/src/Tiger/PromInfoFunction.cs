/*
 * Defines the spreadsheet function _PROMINFO, which takes four required arguments. It converts the
 * first, second and fourth as integers and the third with the plain helper, then returns what
 * GetFormulaResult in FunctionBase gives for them in that order.
 */
using DevExpress.Spreadsheet.Functions;
using NavSmartLib.Shared;
using NavSmartLib.Shared.HttpClients;
using System.Collections.Generic;

namespace MiriTec.Shared.ExcelFunctions.Tiger
{
    public class PromInfoFunction : FunctionBase
    {
        public override string FunctionName { get => "_PROMINFO"; }

        /// <summary>
        /// Four entries, created anew on each access, pairing with parameters[0] to parameters[3]
        /// in EvaluateFunction.
        /// </summary>
        public override ParameterInfo[] FunctionParameters =>
            new ParameterInfo[] {
                new ParameterInfo(ParameterType.Value, ParameterAttributes.Required)
                ,new ParameterInfo(ParameterType.Value, ParameterAttributes.Required)
                ,new ParameterInfo(ParameterType.Value, ParameterAttributes.Required)
                ,new ParameterInfo(ParameterType.Value, ParameterAttributes.Required)
            };


        public PromInfoFunction(IBridgeFunctionsMap functionsMap, IBridgeServiceClient navBridge, string sessionId, string instanceName) : base(functionsMap, navBridge, sessionId, instanceName)
        {
        }

        public override ParameterValue EvaluateFunction(IList<ParameterValue> parameters, EvaluationContext context)
        {
            // The conversion pattern is integer, integer, plain, integer; GetFormulaResult gets
            // the values in this same order.
            var p1 = GetIntParameterValue(parameters[0]);
            var p2 = GetIntParameterValue(parameters[1]);
            var p3 = GetParameterValue(parameters[2]);
            var p4 = GetIntParameterValue(parameters[3]);

            return GetFormulaResult(p1, p2, p3, p4);
        }

    }
}
