/*
 * Exposes the two-argument spreadsheet function DOVIZ_ORTALIS. It reads both arguments as integers
 * and calls GetFormulaResult with the formula name "Nortdoviz", those two values and the constant
 * 1, returning that result.
 */
using DevExpress.Spreadsheet.Functions;
using NavSmartLib.Shared.HttpClients;
using System.Collections.Generic;

namespace MiriTec.Shared.ExcelFunctions.Dorlevel
{
    public class DovizOrtalisFunction : FunctionBase
    {
        public override string FunctionName
        {
            get { return "DOVIZ_ORTALIS"; }
        }

        public override ParameterInfo[] FunctionParameters
        {
            // Declares two required single-value parameters, read at indexes 0 and 1.
            get { return new ParameterInfo[] { new ParameterInfo(ParameterType.Value, ParameterAttributes.Required), new ParameterInfo(ParameterType.Value, ParameterAttributes.Required) }; }
        }

        public DovizOrtalisFunction(IBridgeServiceClient bridgeServiceClient, string sessionId, string instanceName) : base(bridgeServiceClient, sessionId, instanceName) { }

        public override ParameterValue EvaluateFunction(IList<ParameterValue> parameters, EvaluationContext context)
        {
            // Unlike the "Ndov" functions, the first argument here goes through
            // GetIntParameterValue as well.
            var _Tarih = GetIntParameterValue(parameters[0]);
            var _Doviztipi = GetIntParameterValue(parameters[1]);

            // The four "Nortdoviz" functions differ only in this last literal, which is 1 here.
            ParameterValue result = GetFormulaResult("Nortdoviz", _Tarih, _Doviztipi, 1);

            return result;
        }
    }
}
