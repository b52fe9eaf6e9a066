/*
 * Evaluates the DOVSTOK_TOTMALIYET cell formula. FunctionName and FunctionParameters describe the
 * formula and its argument list to the spreadsheet. The constructor hands everything to
 * FunctionBase. EvaluateFunction reads each argument through GetParameterValue and passes them to
 * GetFormulaResult with the bridge method name, and whatever that returns becomes the cell value.
 */
using DevExpress.Spreadsheet.Functions;
using NavSmartLib.Shared.HttpClients;
using System.Collections.Generic;

namespace MiriTec.Shared.ExcelFunctions.Dorlevel
{
    /// <summary>
    /// Spreadsheet formula DOVSTOK_TOTMALIYET, which sends its ten arguments to the bridge
    /// "Nsttotmaliyet" call with the fixed cost kind 99 before the company.
    /// </summary>
    public class DovstokTotmaliyetFunction : FunctionBase
    {
        public override string FunctionName => "DOVSTOK_TOTMALIYET";

        /// <summary>
        /// A new array is built on each read. Entry i matches parameters[i] in EvaluateFunction, so
        /// adding or reordering an argument means changing both.
        /// </summary>
        public override ParameterInfo[] FunctionParameters =>
            new ParameterInfo[]
            {
                new ParameterInfo(ParameterType.Variant, 0),
                new ParameterInfo(ParameterType.Variant, 0),
                new ParameterInfo(ParameterType.Variant, 0),
                new ParameterInfo(ParameterType.Variant, 0),
                new ParameterInfo(ParameterType.Variant, 0),
                new ParameterInfo(ParameterType.Variant, 0),
                new ParameterInfo(ParameterType.Variant, 0),
                new ParameterInfo(ParameterType.Variant, 0),
                new ParameterInfo(ParameterType.Variant, 0),
                new ParameterInfo(ParameterType.Variant, 0)
            };

        /// <summary>
        /// Passes the bridge client, session id and instance name to FunctionBase unchanged; this
        /// class keeps no state of its own.
        /// </summary>
        public DovstokTotmaliyetFunction(IBridgeServiceClient bridgeServiceClient, string sessionId, string instanceName)
            : base(bridgeServiceClient, sessionId, instanceName)
        {
        }

        /// <summary>
        /// Indexes up to parameters[9] without checking the count, so it relies on all ten declared
        /// arguments being present.
        /// </summary>
        public override ParameterValue EvaluateFunction(IList<ParameterValue> parameters, EvaluationContext context)
        {
            var stkodbas = GetParameterValue(parameters[0]);
            var stkodson = GetParameterValue(parameters[1]);
            var grupkodu = GetParameterValue(parameters[2]);
            var kod1 = GetParameterValue(parameters[3]);
            var kod2 = GetParameterValue(parameters[4]);
            var kod3 = GetParameterValue(parameters[5]);
            var kod4 = GetParameterValue(parameters[6]);
            var kod5 = GetParameterValue(parameters[7]);
            var tarih = GetParameterValue(parameters[8]);
            var sirket = GetParameterValue(parameters[9]);
            // The 99 sits in the slot that STOK_TOTMALIYET fills with its maltur argument. The
            // bridge therefore receives eleven values in the same layout as that formula.
            return GetFormulaResult("Nsttotmaliyet", stkodbas, stkodson, grupkodu, kod1, kod2, kod3, kod4, kod5, tarih, 99, sirket);
        }
    }
}
