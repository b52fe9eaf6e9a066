/*
 * Exposes STOK_KODU, which reads three cell arguments and forwards them in order, without a
 * selector, to the "Nstokkodugetir" formula through GetFormulaResult. The class holds nothing
 * beyond what its constructor gives FunctionBase.
 */
using DevExpress.Spreadsheet.Functions;
using NavSmartLib.Shared.HttpClients;
using System.Collections.Generic;

namespace MiriTec.Shared.ExcelFunctions.Dorlevel
{
    public class StokKoduFunction : FunctionBase
    {
        public override string FunctionName => "STOK_KODU";

        /// <summary>
        /// Three Variant slots in a new array on each access; the trailing comma adds no slot.
        /// </summary>
        public override ParameterInfo[] FunctionParameters =>
            new ParameterInfo[]
            {
                new ParameterInfo(ParameterType.Variant, 0),
                new ParameterInfo(ParameterType.Variant, 0),
                new ParameterInfo(ParameterType.Variant, 0),
            };


        public StokKoduFunction(IBridgeServiceClient bridgeServiceClient, string sessionId, string instanceName)
            : base(bridgeServiceClient, sessionId, instanceName)
        {
        }

        public override ParameterValue EvaluateFunction(IList<ParameterValue> parameters, EvaluationContext context)
        {
            var firmaKodu = GetParameterValue(parameters[0]);
            var stokKodu = GetParameterValue(parameters[1]);
            var barkod = GetParameterValue(parameters[2]);
            // All three values go through GetParameterValue, and none is read as an integer here.
            var result = GetFormulaResult("Nstokkodugetir", firmaKodu, stokKodu, barkod);
            return result;
        }
    }
}
