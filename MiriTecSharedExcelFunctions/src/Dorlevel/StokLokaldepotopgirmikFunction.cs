/*
 * Exposes STOK_LOKALDEPOTOPGIRMIK, which reads three cell arguments and passes them, after
 * selector 1, to the "Nstlokaldepo" formula through the inherited GetFormulaResult. That call's
 * value becomes the cell result.
 */
using DevExpress.Spreadsheet.Functions;
using NavSmartLib.Shared.HttpClients;
using System.Collections.Generic;

namespace MiriTec.Shared.ExcelFunctions.Dorlevel
{
    public class StokLokaldepotopgirmikFunction : FunctionBase
    {
        public override string FunctionName => "STOK_LOKALDEPOTOPGIRMIK";

        /// <summary>
        /// Declares three Variant slots, and the array is rebuilt every time the property is read.
        /// </summary>
        public override ParameterInfo[] FunctionParameters =>
            new ParameterInfo[]
            {
                new ParameterInfo(ParameterType.Variant, 0),
                new ParameterInfo(ParameterType.Variant, 0),
                new ParameterInfo(ParameterType.Variant, 0),
            };        

        /// <summary>
        /// Passes its three arguments to FunctionBase and adds nothing.
        /// </summary>
        public StokLokaldepotopgirmikFunction(IBridgeServiceClient bridgeServiceClient, string sessionId, string instanceName)
            : base(bridgeServiceClient, sessionId, instanceName)
        {
        }

        public override ParameterValue EvaluateFunction(IList<ParameterValue> parameters, EvaluationContext context)
        {
            var firmaKodu = GetParameterValue(parameters[0]);
            var stokKodu = GetIntParameterValue(parameters[1]);
            var depoLokasyonMu = GetParameterValue(parameters[2]);
            // Example: STOK_LOKALDEPOTOPGIRMIK(A1, B1, C1) becomes ("Nstlokaldepo", 1, A1, B1 read
            // as an integer, C1).
            var result = GetFormulaResult("Nstlokaldepo", 1, firmaKodu, stokKodu, depoLokasyonMu);
            return result;
        }

    }
}
