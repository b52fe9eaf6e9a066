/*
 * Defines a four-argument spreadsheet function. It keeps currency_type and the final slot as
 * untyped objects and converts the two middle values with the date helper. It forwards all four in
 * order to GetFormulaResult and returns that result. The constructor only passes its dependencies
 * to FunctionBase.
 */
using System.Collections.Generic;
using DevExpress.Spreadsheet.Functions;
using NavSmartLib.Shared.HttpClients;

namespace MiriTec.Shared.ExcelFunctions.Tiger
{
    /// <summary>
    /// Unlike every other function here with a currency_type slot, this one reads that slot as an
    /// untyped object rather than an int.
    /// </summary>
    public class CurrNumFunction : FunctionBase
    {
        public override string FunctionName => "_CURRNUM";

        /// <summary>
        /// Two entries carry the label end_date. Index 2 is read as a date and index 3 as an
        /// untyped value.
        /// </summary>
        public override ParameterInfo[] FunctionParameters => new[]{
            new ParameterInfo(ParameterType.Value), // currency_type
            new ParameterInfo(ParameterType.Value), // start_date
            new ParameterInfo(ParameterType.Value), // end_date
            new ParameterInfo(ParameterType.Value), // end_date
        };

        /// <summary>
        /// Forwards the four dependencies unchanged to FunctionBase.
        /// </summary>
        public CurrNumFunction(
            IBridgeFunctionsMap functionsMap,
            IBridgeServiceClient navBridge,
            string sessionId,
            string instanceName
        ) : base(functionsMap, navBridge, sessionId, instanceName)
        { }

        /// <summary>
        /// Reads parameters[0] through parameters[3]. Only indices 1 and 2 are converted, both
        /// through the date helper.
        /// </summary>
        public override ParameterValue EvaluateFunction(IList<ParameterValue> parameters, EvaluationContext context)
        {
            // currency_type
            object p1 = GetParameterValue(parameters[0]);
            // start_date
            var p2 = GetDateTimeParameterValue(parameters[1]);
            // end_date
            var p3 = GetDateTimeParameterValue(parameters[2]);
            // end_date
            object p4 = GetParameterValue(parameters[3]);

            // Passes the four values in declared order, with p1 still untyped.
            var result = GetFormulaResult(p1, p2, p3, p4);

            return result;
        }
    }
}
