/*
 * Exposes STOK_CIKTUT, a ten-argument spreadsheet function that reads its cell arguments and
 * forwards them with a fixed selector to the "Nstmik" formula through the inherited
 * GetFormulaResult. DevExpress uses FunctionName and FunctionParameters to register the function,
 * then calls EvaluateFunction with the arguments in their declared order.
 */
using DevExpress.Spreadsheet.Functions;
using NavSmartLib.Shared.HttpClients;
using System.Collections.Generic;

namespace MiriTec.Shared.ExcelFunctions.Dorlevel
{
    public class StokCiktutFunction : FunctionBase
    {
        public override string FunctionName => "STOK_CIKTUT";

        /// <summary>
        /// Builds a new array of ten Variant slots every time it is read, and its length must cover
        /// indices 0 to 9 used in EvaluateFunction.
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


        public StokCiktutFunction(IBridgeServiceClient bridgeServiceClient, string sessionId, string instanceName)
            : base(bridgeServiceClient, sessionId, instanceName)
        {
        }

        public override ParameterValue EvaluateFunction(IList<ParameterValue> parameters, EvaluationContext context)
        {
            var firmaKodu = GetParameterValue(parameters[0]);
            var stokKodu = GetParameterValue(parameters[1]);
            var tarihTipi = GetParameterValue(parameters[2]);
            var tarih = GetParameterValue(parameters[3]);
            // aylikMi, turTuketim and reverseStok are read with GetIntParameterValue, and the
            // other seven with GetParameterValue.
            var aylikMi = GetIntParameterValue(parameters[4]);
            var depo = GetParameterValue(parameters[5]);
            var ozelKod = GetParameterValue(parameters[6]);
            var turTuketim = GetIntParameterValue(parameters[7]);
            var reverseStok = GetIntParameterValue(parameters[8]);
            var vadeTarihi = GetParameterValue(parameters[9]);
            // The arguments are positional: selector 4, the four leading values, a literal 1, then
            // aylikMi and the rest. Moving any of them changes which slot the formula receives.
            var result = GetFormulaResult("Nstmik", 4, firmaKodu, stokKodu, tarihTipi, tarih, 1, aylikMi, depo, ozelKod, turTuketim, reverseStok, vadeTarihi);
            return result;
        }

    }
}
