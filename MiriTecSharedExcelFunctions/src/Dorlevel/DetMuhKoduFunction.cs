/*
 * Exposes the six-argument spreadsheet function DET_MUH_KODU. It reads every argument with
 * GetParameterValue and passes them unchanged, in order, to GetFormulaResult under the formula
 * name "Ndethesapkodugetir". Its structure matches DET_CARI_KODU; only the names differ.
 */
using DevExpress.Spreadsheet.Functions;
using NavSmartLib.Shared.HttpClients;
using System.Collections.Generic;

namespace MiriTec.Shared.ExcelFunctions.Dorlevel
{
    public class DetMuhKoduFunction : FunctionBase
    {
        public override string FunctionName
        {
            get { return "DET_MUH_KODU"; }
        }

        public override ParameterInfo[] FunctionParameters
        {
            // Declares six required single-value parameters, matching the reads at indexes 0 to 5.
            get { return new ParameterInfo[] { new ParameterInfo(ParameterType.Value, ParameterAttributes.Required), new ParameterInfo(ParameterType.Value, ParameterAttributes.Required), new ParameterInfo(ParameterType.Value, ParameterAttributes.Required), new ParameterInfo(ParameterType.Value, ParameterAttributes.Required), new ParameterInfo(ParameterType.Value, ParameterAttributes.Required), new ParameterInfo(ParameterType.Value, ParameterAttributes.Required) }; }
        }

        /// <summary>
        /// The constructor forwards its three values to FunctionBase and keeps nothing itself.
        /// </summary>
        public DetMuhKoduFunction(IBridgeServiceClient bridgeServiceClient, string sessionId, string instanceName) : base(bridgeServiceClient, sessionId, instanceName) { }

        public override ParameterValue EvaluateFunction(IList<ParameterValue> parameters, EvaluationContext context)
        {
            var _Hesap = GetParameterValue(parameters[0]);
            var _Cins = GetParameterValue(parameters[1]);
            var _Aciklama = GetParameterValue(parameters[2]);
            var _Isimdur = GetParameterValue(parameters[3]);
            var _Hangi = GetParameterValue(parameters[4]);
            var _Ozel = GetParameterValue(parameters[5]);


            // The arguments are forwarded in declaration order with no integer conversion, so a
            // change to FunctionParameters must be mirrored here.
            ParameterValue result = GetFormulaResult("Ndethesapkodugetir", _Hesap, _Cins, _Aciklama, _Isimdur, _Hangi, _Ozel);

            return result;
        }
    }
}
