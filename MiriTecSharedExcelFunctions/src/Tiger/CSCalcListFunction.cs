/*
 * Defines a ten-argument spreadsheet function. EvaluateFunction reads each declared slot by index
 * and converts only currency_type to an int and the four dates with the date helper. It leaves
 * addt_currency, financial_class, cl_code, subl_code and dim1 as plain objects. All ten values go
 * to GetFormulaResult in order, and its result is returned as is. The constructor only hands its
 * dependencies to FunctionBase.
 */
using System.Collections.Generic;
using DevExpress.Spreadsheet.Functions;
using NavSmartLib.Shared.HttpClients;

namespace MiriTec.Shared.ExcelFunctions.Tiger
{
    /// <summary>
    /// Compared with CSCalcList2Function, this has no dim2 argument and keeps cl_code untyped
    /// instead of converting it to an int.
    /// </summary>
    public class CSCalcListFunction : FunctionBase
    {
        public override string FunctionName => "_CSCALCLIST";

        /// <summary>
        /// A new array is built each time the property is read. Its ten entries correspond in order
        /// to the indices 0 to 9 read in EvaluateFunction.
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
        };

        /// <summary>
        /// Only passes its four dependencies to FunctionBase.
        /// </summary>
        public CSCalcListFunction(
            IBridgeFunctionsMap functionsMap,
            IBridgeServiceClient navBridge,
            string sessionId,
            string instanceName
        ) : base(functionsMap, navBridge, sessionId, instanceName)
        { }

        /// <summary>
        /// Indexes parameters up to parameters[9]. parameters[7] here is cl_code, read through
        /// GetParameterValue rather than the int helper.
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
            object p8 = GetParameterValue(parameters[7]);
            // subl_code
            object p9 = GetParameterValue(parameters[8]);
            // dim1
            object p10 = GetParameterValue(parameters[9]);

            // The ten arguments keep the declared slot order, with dim1 last.
            var result = GetFormulaResult(p1, p2, p3, p4, p5, p6, p7, p8, p9, p10);

            return result;
        }
    }
}
