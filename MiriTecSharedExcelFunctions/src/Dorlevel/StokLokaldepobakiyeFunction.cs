/*
 * Exposes STOK_LOKALDEPOBAKIYE, one of three functions that call the "Nstlokaldepo" formula with
 * the same three arguments and differ only in the selector. The selector is 3 here, 2 for
 * STOK_LOKALDEPOTOPCIKMIK and 1 for STOK_LOKALDEPOTOPGIRMIK.
 */
using DevExpress.Spreadsheet.Functions;
using NavSmartLib.Shared.HttpClients;
using System.Collections.Generic;

namespace MiriTec.Shared.ExcelFunctions.Dorlevel
{
    public class StokLokaldepobakiyeFunction : FunctionBase
    {
        public override string FunctionName => "STOK_LOKALDEPOBAKIYE";

        public override ParameterInfo[] FunctionParameters =>
            new ParameterInfo[]
            {
                new ParameterInfo(ParameterType.Variant, 0),
                new ParameterInfo(ParameterType.Variant, 0),
                new ParameterInfo(ParameterType.Variant, 0),
            };

        public StokLokaldepobakiyeFunction(IBridgeServiceClient bridgeServiceClient, string sessionId, string instanceName)
            : base(bridgeServiceClient, sessionId, instanceName)
        {
        }

        public override ParameterValue EvaluateFunction(IList<ParameterValue> parameters, EvaluationContext context)
        {
            var firmaKodu = GetParameterValue(parameters[0]);
            // The second argument, named stokKodu, is read with GetIntParameterValue, unlike
            // stokKodu in the Nstmik functions, which uses GetParameterValue.
            var stokKodu = GetIntParameterValue(parameters[1]);
            var depoLokasyonMu = GetParameterValue(parameters[2]);
            // The call shape is (selector, firmaKodu, stokKodu, depoLokasyonMu).
            var result = GetFormulaResult("Nstlokaldepo", 3, firmaKodu, stokKodu, depoLokasyonMu);
            return result;
        }

    }
}
