/*
 * Defines the four-argument spreadsheet function _DISINFO. EvaluateFunction converts arguments 0,
 * 1 and 3 to int, leaves argument 2 as an untyped object, and passes the four values in order to
 * the inherited GetFormulaResult, returning its result unchanged. All session and bridge data goes
 * to FunctionBase through the constructor.
 */
using DevExpress.Spreadsheet.Functions;
using NavSmartLib.Shared.HttpClients;
using System.Collections.Generic;

namespace MiriTec.Shared.ExcelFunctions.Tiger
{
    public class DisInfoFunction : FunctionBase
    {
        public override string FunctionName => "_DISINFO";

        /// <summary>
        /// Four required entries, one per index read below. A new array is returned on every
        /// access.
        /// </summary>
        public override ParameterInfo[] FunctionParameters => new ParameterInfo[] {
            new ParameterInfo(ParameterType.Value, ParameterAttributes.Required),
            new ParameterInfo(ParameterType.Value, ParameterAttributes.Required),
            new ParameterInfo(ParameterType.Value, ParameterAttributes.Required),
            new ParameterInfo(ParameterType.Value, ParameterAttributes.Required)
            };

        public DisInfoFunction(IBridgeFunctionsMap functionsMap, IBridgeServiceClient navBridge, string sessionId, string instanceName) : base(functionsMap, navBridge, sessionId, instanceName)
        {
        }

        public override ParameterValue EvaluateFunction(IList<ParameterValue> parameters, EvaluationContext context)
        {
            int distTypeID = GetIntParameterValue(parameters[0]);
            int distLnID = GetIntParameterValue(parameters[1]);
            object invDtlID = GetParameterValue(parameters[2]);
            int field = GetIntParameterValue(parameters[3]);

            var result = GetFormulaResult(distTypeID, distLnID, invDtlID, field);

            return result;
        }
    }

}
