/*
 * Defines a four-argument spreadsheet function taking four filter values. db_type_filter and
 * status_filter are read as ints, and company_filter and dept_code_filter stay untyped objects.
 * All four go in order to GetFormulaResult, and its result is returned unchanged. The constructor
 * only forwards its dependencies to FunctionBase.
 */
using System.Collections.Generic;
using DevExpress.Spreadsheet.Functions;
using NavSmartLib.Shared.HttpClients;

namespace MiriTec.Shared.ExcelFunctions.Tiger
{
    /// <summary>
    /// It has no date slots. The two int filters sit at the two ends of the list, at positions 0
    /// and 3.
    /// </summary>
    public class DBCountFunction : FunctionBase
    {
        public override string FunctionName => "_DBCOUNT";

        /// <summary>
        /// A new array is built on each read. The four entries correspond to indices 0 to 3 in
        /// EvaluateFunction.
        /// </summary>
        public override ParameterInfo[] FunctionParameters => new[]{
            new ParameterInfo(ParameterType.Value), // db_type_filter
            new ParameterInfo(ParameterType.Value), // company_filter
            new ParameterInfo(ParameterType.Value), // dept_code_filter
            new ParameterInfo(ParameterType.Value), // status_filter
        };

        /// <summary>
        /// Passes its dependencies straight through to FunctionBase.
        /// </summary>
        public DBCountFunction(
            IBridgeFunctionsMap functionsMap,
            IBridgeServiceClient navBridge,
            string sessionId,
            string instanceName
        ) : base(functionsMap, navBridge, sessionId, instanceName)
        { }

        /// <summary>
        /// Reads all four slots by index. Only the outer two pass through the int helper.
        /// </summary>
        public override ParameterValue EvaluateFunction(IList<ParameterValue> parameters, EvaluationContext context)
        {
            // db_type_filter
            int p1 = GetIntParameterValue(parameters[0]);
            // company_filter
            object p2 = GetParameterValue(parameters[1]);
            // dept_code_filter
            object p3 = GetParameterValue(parameters[2]);
            // status_filter
            int p4 = GetIntParameterValue(parameters[3]);

            var result = GetFormulaResult(p1, p2, p3, p4);

            return result;
        }
    }
}
