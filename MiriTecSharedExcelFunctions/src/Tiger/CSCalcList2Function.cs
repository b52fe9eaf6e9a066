/*
 * Defines an eleven-argument spreadsheet function. It declares eleven value slots, reads each one
 * back by index in EvaluateFunction, and passes them in that order to GetFormulaResult. Its result
 * is returned without change. currency_type and cl_code are converted to ints, the four dates go
 * through the date helper, and the other five stay untyped objects. The constructor only forwards
 * its dependencies to FunctionBase.
 */
using System.Collections.Generic;
using DevExpress.Spreadsheet.Functions;
using NavSmartLib.Shared.HttpClients;

namespace MiriTec.Shared.ExcelFunctions.Tiger
{
    /// <summary>
    /// Unlike CSCalcListFunction, this takes an extra dim2 argument and reads cl_code as an int
    /// instead of an untyped object.
    /// </summary>
    public class CSCalcList2Function : FunctionBase
    {
        /// <summary>
        /// The name differs from CSCalcListFunction's only by the trailing 2, so the two must not
        /// be confused when registering or editing.
        /// </summary>
        public override string FunctionName => "_CSCALCLIST2";

        /// <summary>
        /// A new array is built on each property read. The eleven entries must keep the same order
        /// as the indices 0 to 10 read below, since slot position decides meaning.
        /// </summary>
        public override ParameterInfo[] FunctionParameters => new[]{
            new ParameterInfo(ParameterType.Value), // currency_type
            new ParameterInfo(ParameterType.Value), // start_date
            new ParameterInfo(ParameterType.Value), // end_date
            new ParameterInfo(ParameterType.Value), // secondary_rate_start_date
            new ParameterInfo(ParameterType.Value), // secondary_rate_end_date
            new ParameterInfo(ParameterType.Value), // addt_currency
            new ParameterInfo(ParameterType.Value), // financial_class
            new ParameterInfo(ParameterType.Value), // cl_code
            new ParameterInfo(ParameterType.Value), // subl_code
            new ParameterInfo(ParameterType.Value), // dim1
            new ParameterInfo(ParameterType.Value), // dim2
        };

        /// <summary>
        /// Forwards the four dependencies unchanged to FunctionBase.
        /// </summary>
        public CSCalcList2Function(
            IBridgeFunctionsMap functionsMap,
            IBridgeServiceClient navBridge,
            string sessionId,
            string instanceName
        ) : base(functionsMap, navBridge, sessionId, instanceName)
        { }

        /// <summary>
        /// Reads parameters[0] through parameters[10] directly. For example, parameters[7] is
        /// cl_code and goes through the int helper, while parameters[10] is dim2.
        /// </summary>
        public override ParameterValue EvaluateFunction(IList<ParameterValue> parameters, EvaluationContext context)
        {
            // currency_type
            int p1 = GetIntParameterValue(parameters[0]);
            // start_date
            var p2 = GetDateTimeParameterValue(parameters[1]);
            // end_date
            var p3 = GetDateTimeParameterValue(parameters[2]);
            // secondary_rate_start_date
            var p4 = GetDateTimeParameterValue(parameters[3]);
            // secondary_rate_end_date
            var p5 = GetDateTimeParameterValue(parameters[4]);
            // addt_currency
            object p6 = GetParameterValue(parameters[5]);
            // financial_class
            object p7 = GetParameterValue(parameters[6]);
            // cl_code
            int p8 = GetIntParameterValue(parameters[7]);
            // subl_code
            object p9 = GetParameterValue(parameters[8]);
            // dim1
            object p10 = GetParameterValue(parameters[9]);
            // dim2
            object p11 = GetParameterValue(parameters[10]);

            // Eleven values are sent in declaration order. Adding or removing a slot means
            // changing this call, the array above and the reads together.
            var result = GetFormulaResult(p1, p2, p3, p4, p5, p6, p7, p8, p9, p10, p11);

            return result;
        }
    }
}
