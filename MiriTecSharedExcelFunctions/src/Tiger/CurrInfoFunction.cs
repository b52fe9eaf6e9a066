/*
 * Defines a two-argument spreadsheet function. It reads currency_type as an int and currency_code
 * as an untyped object, passes both in order to GetFormulaResult, and returns the result. The
 * constructor only forwards its dependencies to FunctionBase.
 */
using System.Collections.Generic;
using DevExpress.Spreadsheet.Functions;
using NavSmartLib.Shared.HttpClients;

namespace MiriTec.Shared.ExcelFunctions.Tiger
{
    /// <summary>
    /// Its two slots are the first two of ConsInfoFunction, without info_type.
    /// </summary>
    public class CurrInfoFunction : FunctionBase
    {
        public override string FunctionName => "_CURRINFO";

        /// <summary>
        /// A new array is built on each read. Entry 0 is currency_type and entry 1 is
        /// currency_code, matching the indices in EvaluateFunction.
        /// </summary>
        public override ParameterInfo[] FunctionParameters => new[]{
            new ParameterInfo(ParameterType.Value), // currency_type
            new ParameterInfo(ParameterType.Value), // currency_code
        };

        /// <summary>
        /// Forwards the four dependencies to FunctionBase.
        /// </summary>
        public CurrInfoFunction(
            IBridgeFunctionsMap functionsMap,
            IBridgeServiceClient navBridge,
            string sessionId,
            string instanceName
        ) : base(functionsMap, navBridge, sessionId, instanceName)
        { }

        /// <summary>
        /// Reads only parameters[0] and parameters[1], so both declared slots must be present.
        /// </summary>
        public override ParameterValue EvaluateFunction(IList<ParameterValue> parameters, EvaluationContext context)
        {
            // currency_type
            int p1 = GetIntParameterValue(parameters[0]);
            // currency_code
            object p2 = GetParameterValue(parameters[1]);

            var result = GetFormulaResult(p1, p2);

            return result;
        }
    }
}
