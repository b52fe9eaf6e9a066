/*
 * Exposes the spreadsheet function CARI_TOTBORCTUT with fourteen arguments. It reads them by
 * position and forwards them, in order, to GetFormulaResult under the formula name
 * "Ncrtotborctut". The first twelve arguments are read exactly as CARI_TOTBAKIYE reads them,
 * including the integer read at index 9. Two further arguments follow them.
 */
using DevExpress.Spreadsheet.Functions;
using NavSmartLib.Shared.HttpClients;
using System.Collections.Generic;

namespace MiriTec.Shared.ExcelFunctions.Dorlevel
{
    public class CariTotborctutFunction : FunctionBase
    {
        public override string FunctionName
        {
            get { return "CARI_TOTBORCTUT"; }
        }

        public override ParameterInfo[] FunctionParameters
        {
            // Declares fourteen required single-value parameters. Each position matches an index
            // read in EvaluateFunction, so the array length and the highest index read (13) must
            // change together.
            get { return new ParameterInfo[] { new ParameterInfo(ParameterType.Value, ParameterAttributes.Required), new ParameterInfo(ParameterType.Value, ParameterAttributes.Required), new ParameterInfo(ParameterType.Value, ParameterAttributes.Required), new ParameterInfo(ParameterType.Value, ParameterAttributes.Required), new ParameterInfo(ParameterType.Value, ParameterAttributes.Required), new ParameterInfo(ParameterType.Value, ParameterAttributes.Required), new ParameterInfo(ParameterType.Value, ParameterAttributes.Required), new ParameterInfo(ParameterType.Value, ParameterAttributes.Required), new ParameterInfo(ParameterType.Value, ParameterAttributes.Required), new ParameterInfo(ParameterType.Value, ParameterAttributes.Required), new ParameterInfo(ParameterType.Value, ParameterAttributes.Required), new ParameterInfo(ParameterType.Value, ParameterAttributes.Required), new ParameterInfo(ParameterType.Value, ParameterAttributes.Required), new ParameterInfo(ParameterType.Value, ParameterAttributes.Required) }; }
        }

        /// <summary>
        /// All three constructor values go straight to FunctionBase; nothing is stored here.
        /// </summary>
        public CariTotborctutFunction(IBridgeServiceClient bridgeServiceClient, string sessionId, string instanceName) : base(bridgeServiceClient, sessionId, instanceName) { }

        public override ParameterValue EvaluateFunction(IList<ParameterValue> parameters, EvaluationContext context)
        {
            var _Cinsi = GetParameterValue(parameters[0]);
            var _Carikodu = GetParameterValue(parameters[1]);
            var _Firmano = GetParameterValue(parameters[2]);
            var _Subeno = GetParameterValue(parameters[3]);
            var _Tarih1 = GetParameterValue(parameters[4]);
            var _Tarih2 = GetParameterValue(parameters[5]);
            var _Tarih3 = GetParameterValue(parameters[6]);
            var _Doviztipi = GetParameterValue(parameters[7]);
            var _Dovizlogo = GetParameterValue(parameters[8]);
            // The tenth argument is read with GetIntParameterValue, as in CARI_TOTBAKIYE; all the
            // other arguments use GetParameterValue.
            var _Bakiyetipi = GetIntParameterValue(parameters[9]);
            var _Subekodu = GetParameterValue(parameters[10]);
            var _Saatlimi = GetParameterValue(parameters[11]);
            // The thirteenth and fourteenth arguments are the only ones CARI_TOTBAKIYE does not
            // have.
            var _Kasatipi = GetParameterValue(parameters[12]);
            var _Kasakodu = GetParameterValue(parameters[13]);

            // The values are forwarded in declaration order, so GetFormulaResult receives fourteen
            // values after the name.
            ParameterValue result = GetFormulaResult("Ncrtotborctut", _Cinsi, _Carikodu, _Firmano, _Subeno, _Tarih1, _Tarih2, _Tarih3, _Doviztipi, _Dovizlogo, _Bakiyetipi, _Subekodu, _Saatlimi, _Kasatipi, _Kasakodu);

            return result;
        }
    }
}
