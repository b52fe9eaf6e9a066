/*
 * Exposes the two-argument spreadsheet function DOVIZ_ORTSATIS. It reads both arguments as
 * integers and calls GetFormulaResult with the formula name "Nortdoviz", those two values and the
 * constant 2, returning that result.
 */
using DevExpress.Spreadsheet.Functions;
using NavSmartLib.Shared.HttpClients;
using System.Collections.Generic;

namespace MiriTec.Shared.ExcelFunctions.Dorlevel
{
    public class DovizOrtsatisFunction : FunctionBase
    {
        public override string FunctionName
        {
            get { return "DOVIZ_ORTSATIS"; }
        }

        public override ParameterInfo[] FunctionParameters
        {
            // Declares two required single-value parameters, read at indexes 0 and 1.
            get { return new ParameterInfo[] { new ParameterInfo(ParameterType.Value, ParameterAttributes.Required), new ParameterInfo(ParameterType.Value, ParameterAttributes.Required)}; }
        }

        public DovizOrtsatisFunction(IBridgeServiceClient bridgeServiceClient, string sessionId, string instanceName) : base(bridgeServiceClient, sessionId, instanceName) { }

        public override ParameterValue EvaluateFunction(IList<ParameterValue> parameters, EvaluationContext context)
        {
            // The first argument is read as an integer here, whereas DOVIZ_SATIS reads its first
            // argument as a plain value.
            var _Tarih = GetIntParameterValue(parameters[0]);
            var _Doviztipi = GetIntParameterValue(parameters[1]);

            // The trailing 2 is the only difference from DOVIZ_ORTALIS (1), DOVIZ_ORTEFFALIS (3)
            // and DOVIZ_ORTEFFSATIS (4).
            ParameterValue result = GetFormulaResult("Nortdoviz", _Tarih, _Doviztipi, 2);

            return result;
        }
    }
}
