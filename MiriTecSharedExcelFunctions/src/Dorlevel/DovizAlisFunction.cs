/*
 * Exposes the two-argument spreadsheet function DOVIZ_ALIS. It reads the first argument as a plain
 * value and the second as an integer, then calls GetFormulaResult with the formula name "Ndov",
 * those two values and the constant 1.
 */
using DevExpress.Spreadsheet.Functions;
using NavSmartLib.Shared.HttpClients;
using System.Collections.Generic;

namespace MiriTec.Shared.ExcelFunctions.Dorlevel
{
    public class DovizAlisFunction : FunctionBase
    {
        public override string FunctionName
        {
            get { return "DOVIZ_ALIS"; }
        }

        public override ParameterInfo[] FunctionParameters
        {
            // Declares two required single-value parameters, read at indexes 0 and 1.
            get { return new ParameterInfo[] { new ParameterInfo(ParameterType.Value, ParameterAttributes.Required), new ParameterInfo(ParameterType.Value, ParameterAttributes.Required) }; }
        }

        public DovizAlisFunction(IBridgeServiceClient bridgeServiceClient, string sessionId, string instanceName) : base(bridgeServiceClient, sessionId, instanceName) { }

        public override ParameterValue EvaluateFunction(IList<ParameterValue> parameters, EvaluationContext context)
        {
            var _Tarih = GetParameterValue(parameters[0]);
            var _Doviztipi = GetIntParameterValue(parameters[1]);

            // DOVIZ_ALIS, DOVIZ_SATIS, DOVIZ_EFFALIS and DOVIZ_EFFSATIS all call "Ndov" and differ
            // only in this last literal, which is 1 here.
            ParameterValue result = GetFormulaResult("Ndov", _Tarih, _Doviztipi, 1);

            return result;
        }
    }
}
