/*
 * Defines a five-argument spreadsheet function. It reads info_type, cl_type, sl_code and idx as
 * ints and leaves optional_child_cl_code as an untyped object. It passes the five in order to
 * GetFormulaResult and returns that result. The constructor only forwards its dependencies to
 * FunctionBase.
 */
using System.Collections.Generic;
using DevExpress.Spreadsheet.Functions;
using NavSmartLib.Shared.HttpClients;

namespace MiriTec.Shared.ExcelFunctions.Tiger
{
    /// <summary>
    /// Four of its five slots are converted to ints, more than in any other function shown here.
    /// </summary>
    public class DBInfoFunction : FunctionBase
    {
        public override string FunctionName => "_DBINFO";

        /// <summary>
        /// A new array is built on each read. The one untyped slot, optional_child_cl_code, sits at
        /// index 3, between sl_code and idx.
        /// </summary>
        public override ParameterInfo[] FunctionParameters => new[]{
            new ParameterInfo(ParameterType.Value), // info_type
            new ParameterInfo(ParameterType.Value), // cl_type
            new ParameterInfo(ParameterType.Value), // sl_code
            new ParameterInfo(ParameterType.Value), // optional_child_cl_code
            new ParameterInfo(ParameterType.Value), // idx
        };

        /// <summary>
        /// Forwards the four dependencies to FunctionBase.
        /// </summary>
        public DBInfoFunction(
            IBridgeFunctionsMap functionsMap,
            IBridgeServiceClient navBridge,
            string sessionId,
            string instanceName
        ) : base(functionsMap, navBridge, sessionId, instanceName)
        { }

        /// <summary>
        /// Reads parameters[0] to parameters[4] by index. parameters[3] skips the int helper, while
        /// parameters[4] (idx) goes through it.
        /// </summary>
        public override ParameterValue EvaluateFunction(IList<ParameterValue> parameters, EvaluationContext context)
        {
            // info_type
            int p1 = GetIntParameterValue(parameters[0]);
            // cl_type
            int p2 = GetIntParameterValue(parameters[1]);
            // sl_code
            int p3 = GetIntParameterValue(parameters[2]);
            // optional_child_cl_code
            object p4 = GetParameterValue(parameters[3]);
            // idx
            int p5 = GetIntParameterValue(parameters[4]);

            // The five values are passed in slot order, with idx last.
            var result = GetFormulaResult(p1, p2, p3, p4, p5);

            return result;
        }
    }
}
