/*
 * Exposes STOK_LOKALDEPOTOPCIKMIK, which reads three cell arguments and sends them with selector 2
 * to the "Nstlokaldepo" formula through GetFormulaResult. That formula's value is returned to the
 * cell.
 */
using DevExpress.Spreadsheet.Functions;
using NavSmartLib.Shared.HttpClients;
using System.Collections.Generic;

namespace MiriTec.Shared.ExcelFunctions.Dorlevel
{
    public class StokLokaldepotopcikmikFunction : FunctionBase
    {
        public override string FunctionName => "STOK_LOKALDEPOTOPCIKMIK";

        /// <summary>
        /// Three Variant slots, created anew on each access and read at indices 0 to 2.
        /// </summary>
        public override ParameterInfo[] FunctionParameters =>
            new ParameterInfo[]
            {
                new ParameterInfo(ParameterType.Variant, 0),
                new ParameterInfo(ParameterType.Variant, 0),
                new ParameterInfo(ParameterType.Variant, 0),
            };       


        public StokLokaldepotopcikmikFunction(IBridgeServiceClient bridgeServiceClient, string sessionId, string instanceName)
            : base(bridgeServiceClient, sessionId, instanceName)
        {
        }

        public override ParameterValue EvaluateFunction(IList<ParameterValue> parameters, EvaluationContext context)
        {
            var firmaKodu = GetParameterValue(parameters[0]);
            // Integer read through GetIntParameterValue, while firmaKodu and depoLokasyonMu use
            // GetParameterValue.
            var stokKodu = GetIntParameterValue(parameters[1]);
            var depoLokasyonMu = GetParameterValue(parameters[2]);
            // Only the selector 2 separates this call from STOK_LOKALDEPOBAKIYE (3) and
            // STOK_LOKALDEPOTOPGIRMIK (1).
            var result = GetFormulaResult("Nstlokaldepo", 2, firmaKodu, stokKodu, depoLokasyonMu);
            return result;
        }

    }
}
