/*
 * Evaluates the STOK_TOTMALIYET cell formula. EvaluateFunction reads eleven arguments by position
 * and passes them to GetFormulaResult from FunctionBase, whose result becomes the cell value.
 */
using DevExpress.Spreadsheet.Functions;
using NavSmartLib.Shared.HttpClients;
using System.Collections.Generic;

namespace MiriTec.Shared.ExcelFunctions.Dorlevel
{
    /// <summary>
    /// Spreadsheet formula STOK_TOTMALIYET, which sends its eleven arguments in order to
    /// the bridge "Nsttotmaliyet" call.
    /// </summary>
    public class StokTotmaliyetFunction : FunctionBase
    {
        public override string FunctionName => "STOK_TOTMALIYET";

        /// <summary>
        /// A new array is built on each read. Entry i matches parameters[i] in EvaluateFunction.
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
                new ParameterInfo(ParameterType.Variant, 0),
                new ParameterInfo(ParameterType.Variant, 0)
            };

        /// <summary>
        /// Passes the bridge client, session id and instance name to FunctionBase unchanged.
        /// </summary>
        public StokTotmaliyetFunction(IBridgeServiceClient bridgeServiceClient, string sessionId, string instanceName)
            : base(bridgeServiceClient, sessionId, instanceName)
        {
        }

        /// <summary>
        /// Indexes up to parameters[10] without checking the count, so all eleven arguments must be
        /// present.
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
            // maltur is the only argument read through GetIntParameterValue. DOVSTOK_TOTMALIYET
            // has no such argument and sends a fixed 99 in this slot, so both formulas send the
            // bridge the same eleven-value layout.
            var maltur = GetIntParameterValue(parameters[9]);
            var sirket = GetParameterValue(parameters[10]);
            return GetFormulaResult("Nsttotmaliyet", stkodbas, stkodson, grupkodu, kod1, kod2, kod3, kod4, kod5, tarih, maltur, sirket);
        }
    }
}
