/*
 * Defines the four-argument spreadsheet function _EXPINFO. Arguments 0 and 1 become ints,
 * arguments 2 and 3 stay untyped objects, and all four go in order to the inherited
 * GetFormulaResult, whose value is returned as is. Unlike _DISINFO, the last argument here is not
 * converted to int. The constructor only forwards to FunctionBase.
 */
using DevExpress.Spreadsheet.Functions;
using NavSmartLib.Shared.HttpClients;
using System.Collections.Generic;

namespace MiriTec.Shared.ExcelFunctions.Tiger
{
    public class ExpInfoFunction : FunctionBase
    {
        public override string FunctionName => "_EXPINFO";

        /// <summary>
        /// Four required entries, one per index read below; the array is rebuilt on each access.
        /// </summary>
        public override ParameterInfo[] FunctionParameters => new ParameterInfo[] {
            new ParameterInfo(ParameterType.Value, ParameterAttributes.Required),
            new ParameterInfo(ParameterType.Value, ParameterAttributes.Required),
            new ParameterInfo(ParameterType.Value, ParameterAttributes.Required),
            new ParameterInfo(ParameterType.Value, ParameterAttributes.Required)
            };

        public ExpInfoFunction(IBridgeFunctionsMap functionsMap, IBridgeServiceClient navBridge, string sessionId, string instanceName) : base(functionsMap, navBridge, sessionId, instanceName)
        {
        }

        public override ParameterValue EvaluateFunction(IList<ParameterValue> parameters, EvaluationContext context)
        {
            int infoNr = GetIntParameterValue(parameters[0]);
            int expTypeID = GetIntParameterValue(parameters[1]);
            object ExPDtlID = GetParameterValue(parameters[2]);
            object field = GetParameterValue(parameters[3]);

            var result = GetFormulaResult(infoNr, expTypeID, ExPDtlID, field);

            return result;
        }
    }
}
