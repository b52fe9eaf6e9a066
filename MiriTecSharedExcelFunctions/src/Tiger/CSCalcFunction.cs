/*
 * Defines a seven-argument spreadsheet function. EvaluateFunction reads each declared slot by
 * position, converts currency_type to an int and the four dates with the date helper, and keeps
 * addt_currency and info_type as plain objects. It then passes the seven values in order to
 * GetFormulaResult and returns that result directly. The constructor only forwards its
 * dependencies to FunctionBase.
 */
using System.Collections.Generic;
using DevExpress.Spreadsheet.Functions;
using NavSmartLib.Shared.HttpClients;

namespace MiriTec.Shared.ExcelFunctions.Tiger
{
    /// <summary>
    /// Same layout as CSCalc2Function without its final sell_price_vat argument.
    /// </summary>
    public class CSCalcFunction : FunctionBase
    {
        public override string FunctionName => "_CSCALC";

        /// <summary>
        /// A new array is built on each read. Its seven entries line up one-to-one with the indices
        /// 0 to 6 used below.
        /// </summary>
        public override ParameterInfo[] FunctionParameters => new[]{
            new ParameterInfo(ParameterType.Value), // currency_type
            new ParameterInfo(ParameterType.Value), // start_date
            new ParameterInfo(ParameterType.Value), // end_date
            new ParameterInfo(ParameterType.Value), // secondary_rate_start_date
            new ParameterInfo(ParameterType.Value), // secondary_rate_end_date
            new ParameterInfo(ParameterType.Value), // addt_currency
            new ParameterInfo(ParameterType.Value), // info_type
        };

        /// <summary>
        /// Passes all four dependencies straight to FunctionBase.
        /// </summary>
        public CSCalcFunction(
            IBridgeFunctionsMap functionsMap,
            IBridgeServiceClient navBridge,
            string sessionId,
            string instanceName
        ) : base(functionsMap, navBridge, sessionId, instanceName)
        { }

        /// <summary>
        /// Indexes parameters up to parameters[6], so a shorter list would fail at the index before
        /// any call is made.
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
            // info_type
            object p7 = GetParameterValue(parameters[6]);

            // The arguments go in the same order as the declared slots, with info_type last.
            var result = GetFormulaResult(p1, p2, p3, p4, p5, p6, p7);

            return result;
        }
    }
}
