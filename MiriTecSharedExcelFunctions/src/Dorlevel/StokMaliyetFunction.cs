/*
 * Exposes STOK_MALIYET, a four-argument spreadsheet function that reads its cells and forwards
 * them in order, with no selector, to the "Nstmaliyet" formula through GetFormulaResult. That
 * formula's value is returned to the cell.
 */
using DevExpress.Spreadsheet.Functions;
using NavSmartLib.Shared.HttpClients;
using System.Collections.Generic;

namespace MiriTec.Shared.ExcelFunctions.Dorlevel
{
    public class StokMaliyetFunction : FunctionBase
    {
        public override string FunctionName => "STOK_MALIYET";

        /// <summary>
        /// Four Variant slots, one new array per access, read at indices 0 to 3.
        /// </summary>
        public override ParameterInfo[] FunctionParameters =>
            new ParameterInfo[]
            {
                new ParameterInfo(ParameterType.Variant, 0),
                new ParameterInfo(ParameterType.Variant, 0),
                new ParameterInfo(ParameterType.Variant, 0),
                new ParameterInfo(ParameterType.Variant, 0)
            };      

        public StokMaliyetFunction(IBridgeServiceClient bridgeServiceClient, string sessionId, string instanceName)
            : base(bridgeServiceClient, sessionId, instanceName)
        {
        }

        public override ParameterValue EvaluateFunction(IList<ParameterValue> parameters, EvaluationContext context)
        {
            var firmaKodu = GetParameterValue(parameters[0]);
            var stokKodu = GetParameterValue(parameters[1]);
            // Only tarihTipi goes through GetIntParameterValue here, unlike the Nstmik functions,
            // where tarihTipi uses GetParameterValue.
            var tarihTipi = GetIntParameterValue(parameters[2]);
            var tarih = GetParameterValue(parameters[3]);
            // The call shape is (firmaKodu, stokKodu, tarihTipi, tarih).
            var result = GetFormulaResult("Nstmaliyet", firmaKodu, stokKodu,tarihTipi,tarih);
            return result;
        }

    }
}
