/*
 * Exposes the six-argument spreadsheet function DET_CARI_KODU. It reads all six arguments with
 * GetParameterValue and forwards them, in order, to GetFormulaResult under the formula name
 * "Ndetcarikodugetir". The order of the reads fixes the order GetFormulaResult sees, so the
 * declared parameters, the reads and the call must stay aligned.
 */
using DevExpress.Spreadsheet.Functions;
using NavSmartLib.Shared.HttpClients;
using System.Collections.Generic;

namespace MiriTec.Shared.ExcelFunctions.Dorlevel
{
    public class DetCariKoduFunction : FunctionBase
    {
        public override string FunctionName
        {
            get { return "DET_CARI_KODU"; }
        }

        public override ParameterInfo[] FunctionParameters
        {
            // Declares six required single-value parameters. Indexes 0 to 5 in EvaluateFunction
            // depend on this count.
            get { return new ParameterInfo[] { new ParameterInfo(ParameterType.Value, ParameterAttributes.Required), new ParameterInfo(ParameterType.Value, ParameterAttributes.Required), new ParameterInfo(ParameterType.Value, ParameterAttributes.Required), new ParameterInfo(ParameterType.Value, ParameterAttributes.Required), new ParameterInfo(ParameterType.Value, ParameterAttributes.Required), new ParameterInfo(ParameterType.Value, ParameterAttributes.Required)}; }
        }

        /// <summary>
        /// The constructor only passes its three values to FunctionBase.
        /// </summary>
        public DetCariKoduFunction(IBridgeServiceClient bridgeServiceClient, string sessionId, string instanceName) : base(bridgeServiceClient, sessionId, instanceName) { }

        public override ParameterValue EvaluateFunction(IList<ParameterValue> parameters, EvaluationContext context)
        {
            var _Adi = GetParameterValue(parameters[0]);
            var _Soyadi = GetParameterValue(parameters[1]);
            var _Vno = GetParameterValue(parameters[2]);
            var _Gsm = GetParameterValue(parameters[3]);
            var _Maili = GetParameterValue(parameters[4]);
            var _Ozelkod = GetParameterValue(parameters[5]);


            // The six values follow the formula name in the same order as the spreadsheet
            // arguments; none is converted to an integer.
            ParameterValue result = GetFormulaResult("Ndetcarikodugetir", _Adi, _Soyadi, _Vno, _Gsm, _Maili, _Ozelkod);

            return result;
        }
    }
}
