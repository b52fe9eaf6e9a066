/*
 * Defines the spreadsheet function _PROMNUM with four required arguments. The first two are
 * converted as integers and the last two with the plain helper. The four values are passed in
 * order to GetFormulaResult in FunctionBase, whose result is returned.
 */
using DevExpress.Spreadsheet.Functions;
using NavSmartLib.Shared;
using NavSmartLib.Shared.HttpClients;
using System.Collections.Generic;

namespace MiriTec.Shared.ExcelFunctions.Tiger
{
    public class PromNumFunction : FunctionBase
    {
        public override string FunctionName { get => "_PROMNUM"; }

        /// <summary>
        /// The expression body yields a new four-entry array on each access. It must keep the same
        /// length as the reads of indexes 0 to 3 below.
        /// </summary>
        public override ParameterInfo[] FunctionParameters =>
            new ParameterInfo[] {
                new ParameterInfo(ParameterType.Value, ParameterAttributes.Required)
                ,new ParameterInfo(ParameterType.Value, ParameterAttributes.Required)
                ,new ParameterInfo(ParameterType.Value, ParameterAttributes.Required)
                ,new ParameterInfo(ParameterType.Value, ParameterAttributes.Required)
            };


        public PromNumFunction(IBridgeFunctionsMap functionsMap, IBridgeServiceClient navBridge, string sessionId, string instanceName) : base(functionsMap, navBridge, sessionId, instanceName)
        {
        }

        public override ParameterValue EvaluateFunction(IList<ParameterValue> parameters, EvaluationContext context)
        {
            // Unlike _PROMINFO, which uses the same four-argument shape, this function reads the
            // fourth position as a plain value rather than an integer.
            var p1 = GetIntParameterValue(parameters[0]);
            var p2 = GetIntParameterValue(parameters[1]);
            var p3 = GetParameterValue(parameters[2]);
            var p4 = GetParameterValue(parameters[3]);

            return GetFormulaResult(p1, p2, p3, p4);
        }

    }
}
