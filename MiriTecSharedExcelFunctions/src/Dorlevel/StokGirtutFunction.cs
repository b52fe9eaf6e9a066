/*
 * Exposes STOK_GIRTUT, which reads ten cell arguments and passes them, led by selector 2, to the
 * "Nstmik" formula through the inherited GetFormulaResult. That call's value is returned as the
 * cell result. The argument list matches STOK_CIKTUT except for the selector.
 */
using DevExpress.Spreadsheet.Functions;
using NavSmartLib.Shared.HttpClients;
using System.Collections.Generic;

namespace MiriTec.Shared.ExcelFunctions.Dorlevel
{
    public class StokGirtutFunction : FunctionBase
    {
        public override string FunctionName => "STOK_GIRTUT";

        /// <summary>
        /// Each access returns a fresh ten-element Variant array, so adding or removing a slot here
        /// must be matched by the indexing in EvaluateFunction.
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
        /// Only forwards its three arguments to FunctionBase and sets up nothing else.
        /// </summary>
        public StokGirtutFunction(IBridgeServiceClient bridgeServiceClient, string sessionId, string instanceName)
            : base(bridgeServiceClient, sessionId, instanceName)
        {
        }

        public override ParameterValue EvaluateFunction(IList<ParameterValue> parameters, EvaluationContext context)
        {
            var firmaKodu = GetParameterValue(parameters[0]);
            var stokKodu = GetParameterValue(parameters[1]);
            var tarihTipi = GetParameterValue(parameters[2]);
            var tarih = GetParameterValue(parameters[3]);
            var aylikMi = GetIntParameterValue(parameters[4]);
            var depo = GetParameterValue(parameters[5]);
            var ozelKod = GetParameterValue(parameters[6]);
            var turTuketim = GetIntParameterValue(parameters[7]);
            var reverseStok = GetIntParameterValue(parameters[8]);
            // vadeTarihi, the last slot, goes through GetParameterValue, not the integer reader.
            var vadeTarihi = GetParameterValue(parameters[9]);
            // Example: for arguments A1..J1 the call becomes ("Nstmik", 2, A1, B1, C1, D1, 1, E1,
            // F1, G1, H1, I1, J1), with E1, H1 and I1 read as integers.
            var result = GetFormulaResult("Nstmik", 2, firmaKodu, stokKodu, tarihTipi, tarih, 1, aylikMi, depo, ozelKod, turTuketim, reverseStok, vadeTarihi);
            return result;
        }

    }
}
