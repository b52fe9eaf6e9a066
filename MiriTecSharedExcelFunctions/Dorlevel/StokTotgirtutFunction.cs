/*
 * Evaluates the STOK_TOTGIRTUT cell formula. FunctionName and FunctionParameters declare 18
 * Variant arguments. EvaluateFunction reads them by position and passes them to GetFormulaResult
 * from FunctionBase, whose result becomes the cell value. The virtual Selector supplies the first
 * value of the call, so a subclass reuses the argument layout and changes only that number.
 */
using DevExpress.Spreadsheet.Functions;
using NavSmartLib.Shared.HttpClients;
using System.Collections.Generic;

namespace MiriTec.Shared.ExcelFunctions.Dorlevel
{
    /// <summary>
    /// Spreadsheet formula STOK_TOTGIRTUT, which sends its 18 arguments to the bridge
    /// "Nsttot" call with selector 2; a fixed 1 precedes the currency kind.
    /// </summary>
    public class StokTotgirtutFunction : FunctionBase
    {
        public override string FunctionName => "STOK_TOTGIRTUT";

        /// <summary>
        /// A new array is built on each read. Entry i matches parameters[i] below, so the array and
        /// the reads change together.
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
        /// The selector of the "Nsttot" call: 2 for receipts, 4 for issues (STOK_TOTCIKTUT).
        /// </summary>
        protected virtual int Selector => 2;

        /// <summary>
        /// Passes the bridge client, session id and instance name to FunctionBase unchanged.
        /// </summary>
        public StokTotgirtutFunction(IBridgeServiceClient bridgeServiceClient, string sessionId, string instanceName)
            : base(bridgeServiceClient, sessionId, instanceName)
        {
        }

        /// <summary>
        /// Indexes up to parameters[17] without checking the count, so all 18 arguments must be
        /// present. Selector is read at each evaluation.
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
            var tarihbas = GetParameterValue(parameters[8]);
            var tarihson = GetParameterValue(parameters[9]);
            var sube = GetParameterValue(parameters[10]);
            // dovtur, depokodu and prokodu are read through GetIntParameterValue; the others go
            // through GetParameterValue.
            var dovtur = GetIntParameterValue(parameters[11]);
            var tipbas = GetParameterValue(parameters[12]);
            var tipson = GetParameterValue(parameters[13]);
            var depokodu = GetIntParameterValue(parameters[14]);
            var prokodu = GetIntParameterValue(parameters[15]);
            var fiattipi = GetParameterValue(parameters[16]);
            var sirket = GetParameterValue(parameters[17]);
            // The bridge gets 20 values: Selector, the first 11 arguments through sube, the fixed
            // 1, then dovtur through the company. This is the ESNEK_STOK_TOTGIRTUT layout without
            // the two configuration codes.
            return GetFormulaResult("Nsttot", Selector, stkodbas, stkodson, grupkodu, kod1, kod2, kod3, kod4, kod5, tarihbas, tarihson, sube, 1, dovtur, tipbas, tipson, depokodu, prokodu, fiattipi, sirket);
        }
    }
}
