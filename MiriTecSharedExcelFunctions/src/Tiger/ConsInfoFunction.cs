/*
 * Defines a three-argument spreadsheet function. It reads currency_type and info_type as ints and
 * currency_code as an untyped object. It passes the three in order to GetFormulaResult and returns
 * that result. The constructor only forwards its dependencies to FunctionBase.
 */
using System.Collections.Generic;
using DevExpress.Spreadsheet.Functions;
using NavSmartLib.Shared.HttpClients;

namespace MiriTec.Shared.ExcelFunctions.Tiger
{
    /// <summary>
    /// Here info_type is read as an int, whereas the CSCALC functions keep their info_type untyped.
    /// </summary>
    public class ConsInfoFunction : FunctionBase
    {
        public override string FunctionName => "_CONSINFO";

        /// <summary>
        /// A new array is built on each read. Its three entries map to indices 0 to 2 below.
        /// </summary>
        public override ParameterInfo[] FunctionParameters => new[]{
            new ParameterInfo(ParameterType.Value), // currency_type
            new ParameterInfo(ParameterType.Value), // currency_code
            new ParameterInfo(ParameterType.Value), // info_type
        };

        /// <summary>
        /// Passes its dependencies straight to FunctionBase.
        /// </summary>
        public ConsInfoFunction(
            IBridgeFunctionsMap functionsMap,
            IBridgeServiceClient navBridge,
            string sessionId,
            string instanceName
        ) : base(functionsMap, navBridge, sessionId, instanceName)
        { }

        /// <summary>
        /// Reads parameters[0] to parameters[2] by index. The middle value, currency_code, is not
        /// converted.
        /// </summary>
        public override ParameterValue EvaluateFunction(IList<ParameterValue> parameters, EvaluationContext context)
        {
            // currency_type
            int p1 = GetIntParameterValue(parameters[0]);
            // currency_code
            object p2 = GetParameterValue(parameters[1]);
            // info_type
            int p3 = GetIntParameterValue(parameters[2]);

            var result = GetFormulaResult(p1, p2, p3);

            return result;
        }
    }
}
