/*
 * Evaluates the ESNEK_STOK_TOTGIRTUT cell formula. FunctionName and FunctionParameters declare 20
 * Variant arguments. EvaluateFunction reads them by position and hands them to GetFormulaResult
 * from FunctionBase, and the result becomes the cell value. The virtual Selector supplies the
 * first value of the call, so a subclass can reuse the whole argument layout and change only that
 * number.
 */
using DevExpress.Spreadsheet.Functions;
using NavSmartLib.Shared.HttpClients;
using System.Collections.Generic;

namespace MiriTec.Shared.ExcelFunctions.Dorlevel
{
    /// <summary>
    /// Spreadsheet formula ESNEK_STOK_TOTGIRTUT, which sends its 20 arguments to the bridge
    /// "Nesneksttot" call with selector 2; a fixed 1 precedes the currency kind.
    /// </summary>
    public class EsnekStokTotgirtutFunction : FunctionBase
    {
        public override string FunctionName => "ESNEK_STOK_TOTGIRTUT";

        /// <summary>
        /// A new array is built on each read. Entry i matches parameters[i] below, so the array and
        /// the reads must change together.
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
                new ParameterInfo(ParameterType.Variant, 0),
                new ParameterInfo(ParameterType.Variant, 0),
                new ParameterInfo(ParameterType.Variant, 0)
            };

        /// <summary>
        /// The selector of the "Nesneksttot" call: 2 for receipts, 4 for issues (ESNEK_STOK_TOTCIKTUT).
        /// </summary>
        protected virtual int Selector => 2;

        /// <summary>
        /// Passes the bridge client, session id and instance name to FunctionBase unchanged.
        /// </summary>
        public EsnekStokTotgirtutFunction(IBridgeServiceClient bridgeServiceClient, string sessionId, string instanceName)
            : base(bridgeServiceClient, sessionId, instanceName)
        {
        }

        /// <summary>
        /// Indexes up to parameters[19] without checking the count, so all 20 arguments must be
        /// present. Selector is read at each evaluation.
        /// </summary>
        public override ParameterValue EvaluateFunction(IList<ParameterValue> parameters, EvaluationContext context)
        {
            var stkodbas = GetParameterValue(parameters[0]);
            var stkodson = GetParameterValue(parameters[1]);
            // The two configuration codes at indexes 2 and 3 are what STOK_TOTGIRTUT lacks. Every
            // later argument here sits two positions higher than in that formula; for example, the
            // company is at 19 here and at 17 there.
            var yapkodbas = GetParameterValue(parameters[2]);
            var yapkodson = GetParameterValue(parameters[3]);
            var grupkodu = GetParameterValue(parameters[4]);
            var kod1 = GetParameterValue(parameters[5]);
            var kod2 = GetParameterValue(parameters[6]);
            var kod3 = GetParameterValue(parameters[7]);
            var kod4 = GetParameterValue(parameters[8]);
            var kod5 = GetParameterValue(parameters[9]);
            var tarihbas = GetParameterValue(parameters[10]);
            var tarihson = GetParameterValue(parameters[11]);
            var sube = GetParameterValue(parameters[12]);
            // dovtur, depokodu and prokodu are read through GetIntParameterValue; the rest go
            // through GetParameterValue.
            var dovtur = GetIntParameterValue(parameters[13]);
            var tipbas = GetParameterValue(parameters[14]);
            var tipson = GetParameterValue(parameters[15]);
            var depokodu = GetIntParameterValue(parameters[16]);
            var prokodu = GetIntParameterValue(parameters[17]);
            var fiattipi = GetParameterValue(parameters[18]);
            var sirket = GetParameterValue(parameters[19]);
            // The bridge gets 22 values: Selector, the first 13 arguments through sube, the fixed
            // 1, then dovtur through the company. Inserting an argument before sube shifts where
            // the 1 lands relative to the sheet arguments.
            return GetFormulaResult("Nesneksttot", Selector, stkodbas, stkodson, yapkodbas, yapkodson, grupkodu, kod1, kod2, kod3, kod4, kod5, tarihbas, tarihson, sube, 1, dovtur, tipbas, tipson, depokodu, prokodu, fiattipi, sirket);
        }
    }
}
