/*
 * Defines _DISNUM, a four-argument spreadsheet function. It converts arguments 0 and 1 to int,
 * keeps arguments 2 and 3 as untyped objects, and forwards them in order to the inherited
 * GetFormulaResult, returning that value as is. It shares this shape with _EXPNUM and holds no
 * state beyond what FunctionBase keeps.
 */
using DevExpress.Spreadsheet.Functions;
using NavSmartLib.Shared.HttpClients;
using System.Collections.Generic;

namespace MiriTec.Shared.ExcelFunctions.Tiger
{
    public class DisNumFunction : FunctionBase
    {
        public override string FunctionName => "_DISNUM";

        public override ParameterInfo[] FunctionParameters => new ParameterInfo[] {
            new ParameterInfo(ParameterType.Value, ParameterAttributes.Required),
            new ParameterInfo(ParameterType.Value, ParameterAttributes.Required),
            new ParameterInfo(ParameterType.Value, ParameterAttributes.Required),
            new ParameterInfo(ParameterType.Value, ParameterAttributes.Required)
            };

        public DisNumFunction(IBridgeFunctionsMap functionsMap, IBridgeServiceClient navBridge, string sessionId, string instanceName) : base(functionsMap, navBridge, sessionId, instanceName)
        {
        }

        public override ParameterValue EvaluateFunction(IList<ParameterValue> parameters, EvaluationContext context)
        {

            // Indices 0 to 3 must exist, which the four required entries in FunctionParameters
            // declare.
            int distTypeID = GetIntParameterValue(parameters[0]);
            int discPtID = GetIntParameterValue(parameters[1]);
            object remChgInv = GetParameterValue(parameters[2]);
            object rang = GetParameterValue(parameters[3]);

            var result = GetFormulaResult(distTypeID, discPtID, remChgInv, rang);

            return result;
        }
    }

}
