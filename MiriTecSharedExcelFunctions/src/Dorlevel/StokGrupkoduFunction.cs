/*
 * Exposes STOK_GRUPKODU, a three-argument spreadsheet function that reads its cells with
 * GetParameterValue and passes them, without a selector, to the "Nstokgrupkodugetir" formula
 * through GetFormulaResult. That formula's value is returned as the cell result.
 */
using DevExpress.Spreadsheet.Functions;
using NavSmartLib.Shared.HttpClients;
using System.Collections.Generic;

namespace MiriTec.Shared.ExcelFunctions.Dorlevel
{
    public class StokGrupkoduFunction : FunctionBase
    {
        public override string FunctionName => "STOK_GRUPKODU";

        /// <summary>
        /// Three Variant slots, rebuilt on every access, matched by indices 0 to 2 below.
        /// </summary>
        public override ParameterInfo[] FunctionParameters =>
            new ParameterInfo[]
            {
                new ParameterInfo(ParameterType.Variant, 0),
                new ParameterInfo(ParameterType.Variant, 0),
                new ParameterInfo(ParameterType.Variant, 0)
            };


        public StokGrupkoduFunction(IBridgeServiceClient bridgeServiceClient, string sessionId, string instanceName)
            : base(bridgeServiceClient, sessionId, instanceName)
        {
        }

        public override ParameterValue EvaluateFunction(IList<ParameterValue> parameters, EvaluationContext context)
        {
            var firmaKodu = GetParameterValue(parameters[0]);
            var stokKodu = GetParameterValue(parameters[1]);
            var Depo = GetParameterValue(parameters[2]);
            // Depo is passed third, in the same position it was read from.
            var result = GetFormulaResult("Nstokgrupkodugetir", firmaKodu, stokKodu, Depo);
            return result;
        }
    }
}
