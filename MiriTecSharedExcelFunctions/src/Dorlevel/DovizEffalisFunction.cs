/*
 * Exposes the two-argument spreadsheet function DOVIZ_EFFALIS. It reads the first argument as a
 * plain value and the second as an integer, then calls GetFormulaResult with the formula name
 * "Ndov", those two values and the constant 3.
 */
using DevExpress.Spreadsheet.Functions;
using NavSmartLib.Shared.HttpClients;
using System.Collections.Generic;

namespace MiriTec.Shared.ExcelFunctions.Dorlevel
{
    public class DovizEffalisFunction : FunctionBase
    {
        public override string FunctionName
        {
            get { return "DOVIZ_EFFALIS"; }
        }

        public override ParameterInfo[] FunctionParameters
        {
            // Declares two required single-value parameters, read at indexes 0 and 1.
            get { return new ParameterInfo[] { new ParameterInfo(ParameterType.Value, ParameterAttributes.Required), new ParameterInfo(ParameterType.Value, ParameterAttributes.Required) }; }
        }

        public DovizEffalisFunction(IBridgeServiceClient bridgeServiceClient, string sessionId, string instanceName) : base(bridgeServiceClient, sessionId, instanceName) { }

        public override ParameterValue EvaluateFunction(IList<ParameterValue> parameters, EvaluationContext context)
        {
            var _Tarih = GetParameterValue(parameters[0]);
            var _Doviztipi = GetIntParameterValue(parameters[1]);

            // The trailing 3 is the only difference from DOVIZ_ALIS (1), DOVIZ_SATIS (2) and
            // DOVIZ_EFFSATIS (4).
            ParameterValue result = GetFormulaResult("Ndov", _Tarih, _Doviztipi, 3);

            return result;
        }
    }
}
