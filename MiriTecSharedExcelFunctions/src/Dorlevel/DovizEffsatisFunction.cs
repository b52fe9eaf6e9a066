/*
 * Exposes the two-argument spreadsheet function DOVIZ_EFFSATIS. It reads the first argument as a
 * plain value and the second as an integer, then calls GetFormulaResult with the formula name
 * "Ndov", those two values and the constant 4.
 */
using DevExpress.Spreadsheet.Functions;
using NavSmartLib.Shared.HttpClients;
using System.Collections.Generic;

namespace MiriTec.Shared.ExcelFunctions.Dorlevel
{
    public class DovizEffsatisFunction : FunctionBase
    {
        public override string FunctionName
        {
            get { return "DOVIZ_EFFSATIS"; }
        }

        public override ParameterInfo[] FunctionParameters
        {
            // Declares two required single-value parameters, read at indexes 0 and 1.
            get { return new ParameterInfo[] { new ParameterInfo(ParameterType.Value, ParameterAttributes.Required), new ParameterInfo(ParameterType.Value, ParameterAttributes.Required) }; }
        }

        public DovizEffsatisFunction(IBridgeServiceClient bridgeServiceClient, string sessionId, string instanceName) : base(bridgeServiceClient, sessionId, instanceName) { }

        public override ParameterValue EvaluateFunction(IList<ParameterValue> parameters, EvaluationContext context)
        {
            var _Tarih = GetParameterValue(parameters[0]);
            var _Doviztipi = GetIntParameterValue(parameters[1]);

            // The trailing 4 is the only difference from DOVIZ_ALIS (1), DOVIZ_SATIS (2) and
            // DOVIZ_EFFALIS (3).
            ParameterValue result = GetFormulaResult("Ndov", _Tarih, _Doviztipi, 4);

            return result;
        }
    }
}
