/*
 * Defines a ten-argument spreadsheet function whose slots start with currency fields and an amount
 * type, followed by two dates. It then takes a code, a sub-code and three dimensions.
 * EvaluateFunction converts currency_type and amount_type to ints and the two dates with the date
 * helper. It leaves the remaining six as plain objects and forwards all ten in order to
 * GetFormulaResult. The constructor only passes its dependencies to FunctionBase.
 */
using System.Collections.Generic;
using DevExpress.Spreadsheet.Functions;
using NavSmartLib.Shared.HttpClients;

namespace MiriTec.Shared.ExcelFunctions.Tiger
{
    /// <summary>
    /// The dates here come at positions 3 and 4, after currency_code and amount_type. This differs
    /// from the CSCALC functions, where they follow currency_type directly.
    /// </summary>
    public class ClValListFunction : FunctionBase
    {
        public override string FunctionName => "_CLVALLIST";

        /// <summary>
        /// A new array is built on each read. Its order matches the indices 0 to 9 used in
        /// EvaluateFunction.
        /// </summary>
        public override ParameterInfo[] FunctionParameters => new[]{
            new ParameterInfo(ParameterType.Value), // currency_type
            new ParameterInfo(ParameterType.Value), // currency_code
            new ParameterInfo(ParameterType.Value), // amount_type
            new ParameterInfo(ParameterType.Value), // start_date
            new ParameterInfo(ParameterType.Value), // end_date
            new ParameterInfo(ParameterType.Value), // cl_code
            new ParameterInfo(ParameterType.Value), // subl_code
            new ParameterInfo(ParameterType.Value), // dim1
            new ParameterInfo(ParameterType.Value), // dim2
            new ParameterInfo(ParameterType.Value), // dim3
        };

        /// <summary>
        /// Forwards all four dependencies to FunctionBase.
        /// </summary>
        public ClValListFunction(
            IBridgeFunctionsMap functionsMap,
            IBridgeServiceClient navBridge,
            string sessionId,
            string instanceName
        ) : base(functionsMap, navBridge, sessionId, instanceName)
        { }

        /// <summary>
        /// Reads parameters[0] through parameters[9] by index. parameters[2] is amount_type, read
        /// as an int, and parameters[9] is dim3.
        /// </summary>
        public override ParameterValue EvaluateFunction(IList<ParameterValue> parameters, EvaluationContext context)
        {
            // currency_type
            int p1 = GetIntParameterValue(parameters[0]);
            // currency_code
            object p2 = GetParameterValue(parameters[1]);
            // amount_type
            int p3 = GetIntParameterValue(parameters[2]);
            // start_date
            var p4 = GetDateTimeParameterValue(parameters[3]);
            // end_date
            var p5 = GetDateTimeParameterValue(parameters[4]);
            // cl_code
            object p6 = GetParameterValue(parameters[5]);
            // subl_code 
            object p7 = GetParameterValue(parameters[6]);
            // dim1
            object p8 = GetParameterValue(parameters[7]);
            // dim2
            object p9 = GetParameterValue(parameters[8]);
            // dim3 
            object p10 = GetParameterValue(parameters[9]);

            // The ten values go out in the declared order. Moving a read above without moving its
            // slot would change which value GetFormulaResult receives.
            var result = GetFormulaResult(p1, p2, p3, p4, p5, p6, p7, p8, p9, p10);

            return result;
        }
    }
}
