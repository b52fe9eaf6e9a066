/*
 * Defines a two-argument spreadsheet function. It reads info_type as an int and dept_code as an
 * untyped object, passes both in order to GetFormulaResult, and returns the result. The
 * constructor only forwards its dependencies to FunctionBase.
 */
using System.Collections.Generic;
using DevExpress.Spreadsheet.Functions;
using NavSmartLib.Shared.HttpClients;

namespace MiriTec.Shared.ExcelFunctions.Tiger
{
    /// <summary>
    /// Here info_type comes first, before the code, which is the reverse of ConsInfoFunction where
    /// it comes last.
    /// </summary>
    public class DeptInfoFunction : FunctionBase
    {
        public override string FunctionName => "_DEPTINFO";

        /// <summary>
        /// A new array is built on each read. Entry 0 is info_type and entry 1 is dept_code,
        /// matching the indices below.
        /// </summary>
        public override ParameterInfo[] FunctionParameters => new[]{
            new ParameterInfo(ParameterType.Value), // info_type
            new ParameterInfo(ParameterType.Value), // dept_code
        };

        /// <summary>
        /// Passes the four dependencies straight to FunctionBase.
        /// </summary>
        public DeptInfoFunction(
            IBridgeFunctionsMap functionsMap,
            IBridgeServiceClient navBridge,
            string sessionId,
            string instanceName
        ) : base(functionsMap, navBridge, sessionId, instanceName)
        { }

        /// <summary>
        /// Reads parameters[0] and parameters[1] only, and just the first is converted, through the
        /// int helper.
        /// </summary>
        public override ParameterValue EvaluateFunction(IList<ParameterValue> parameters, EvaluationContext context)
        {
            // info_type
            int p1 = GetIntParameterValue(parameters[0]);
            // dept_code
            object p2 = GetParameterValue(parameters[1]);

            var result = GetFormulaResult(p1, p2);

            return result;
        }
    }
}
