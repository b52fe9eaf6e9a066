/*
 * Exposes the two-argument spreadsheet function DOVIZ_ORTEFFALIS. It reads both arguments as
 * integers and calls GetFormulaResult with the formula name "Nortdoviz", those two values and the
 * constant 3, returning that result.
 */
using DevExpress.Spreadsheet.Functions;
using NavSmartLib.Shared.HttpClients;
using System.Collections.Generic;

namespace MiriTec.Shared.ExcelFunctions.Dorlevel
{
    public class DovizOrteffalisFunction : FunctionBase
    {
        public override string FunctionName
        {
            get { return "DOVIZ_ORTEFFALIS"; }
        }

        public override ParameterInfo[] FunctionParameters
        {
            // Declares two required single-value parameters, read at indexes 0 and 1.
            get { return new ParameterInfo[] { new ParameterInfo(ParameterType.Value, ParameterAttributes.Required), new ParameterInfo(ParameterType.Value, ParameterAttributes.Required) }; }
        }

        public DovizOrteffalisFunction(IBridgeServiceClient bridgeServiceClient, string sessionId, string instanceName) : base(bridgeServiceClient, sessionId, instanceName) { }

        public override ParameterValue EvaluateFunction(IList<ParameterValue> parameters, EvaluationContext context)
        {
            // Both arguments are read with GetIntParameterValue, the same as in DOVIZ_ORTALIS.
            var _Tarih = GetIntParameterValue(parameters[0]);
            var _Doviztipi = GetIntParameterValue(parameters[1]);

            // The trailing 3 is the only difference from DOVIZ_ORTALIS (1), DOVIZ_ORTSATIS (2) and
            // DOVIZ_ORTEFFSATIS (4).
            ParameterValue result = GetFormulaResult("Nortdoviz", _Tarih, _Doviztipi, 3);

            return result;
        }
    }
}
