/*
 * Defines an eight-argument spreadsheet function for the DevExpress formula engine.
 * FunctionParameters declares eight value slots, and EvaluateFunction reads them back by position.
 * It converts currency_type to an int and the four dates with the date helper, and leaves the last
 * three as plain objects. It passes all eight to GetFormulaResult in that order and returns the
 * result as it is. The class keeps no state of its own: the constructor only passes its
 * dependencies to FunctionBase.
 */
using System.Collections.Generic;
using DevExpress.Spreadsheet.Functions;
using NavSmartLib.Shared.HttpClients;

namespace MiriTec.Shared.ExcelFunctions.Tiger
{
    /// <summary>
    /// Matches CSCalcFunction except for one extra trailing argument, sell_price_vat, which is read
    /// as an untyped object.
    /// </summary>
    public class CSCalc2Function : FunctionBase
    {
        public override string FunctionName => "_CSCALC2";

        /// <summary>
        /// The expression body builds a new array each time the property is read. The order of
        /// entries must match the indices used in EvaluateFunction, because values are matched by
        /// position and not by name.
        /// </summary>
        public override ParameterInfo[] FunctionParameters => new[]{
            new ParameterInfo(ParameterType.Value), // currency_type
            new ParameterInfo(ParameterType.Value), // start_date
            new ParameterInfo(ParameterType.Value), // end_date
            new ParameterInfo(ParameterType.Value), // secondary_rate_start_date
            new ParameterInfo(ParameterType.Value), // secondary_rate_end_date
            new ParameterInfo(ParameterType.Value), // addt_currency
            new ParameterInfo(ParameterType.Value), // info_type
            new ParameterInfo(ParameterType.Value), // sell_price_vat
        };

        /// <summary>
        /// Does nothing itself and passes the four arguments to FunctionBase in the order received.
        /// </summary>
        public CSCalc2Function(
            IBridgeFunctionsMap functionsMap,
            IBridgeServiceClient navBridge,
            string sessionId,
            string instanceName
        ) : base(functionsMap, navBridge, sessionId, instanceName)
        { }

        /// <summary>
        /// Reads parameters[0] through parameters[7] by index, so the list must hold all eight
        /// declared entries. For example, parameters[7] is sell_price_vat.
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
            // sell_price_vat
            object p8 = GetParameterValue(parameters[7]);

            // The order of these arguments is the only link to GetFormulaResult's slots. Swapping
            // two of them would send values to the wrong position without any error.
            var result = GetFormulaResult(p1, p2, p3, p4, p5, p6, p7, p8);

            return result;
        }
    }
}
