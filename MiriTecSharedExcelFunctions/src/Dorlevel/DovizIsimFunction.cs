/*
 * Exposes the one-argument spreadsheet function DOVIZ_ISIM. It reads its single argument as an
 * integer and passes it to GetFormulaResult under the formula name "Ndovisim", returning that
 * result unchanged.
 */
using DevExpress.Spreadsheet.Functions;
using NavSmartLib.Shared.HttpClients;
using System.Collections.Generic;

namespace MiriTec.Shared.ExcelFunctions.Dorlevel
{
    public class DovizIsimFunction : FunctionBase
    {
        public override string FunctionName
        {
            get { return "DOVIZ_ISIM"; }
        }

        public override ParameterInfo[] FunctionParameters
        {
            // Declares a single required single-value parameter, so EvaluateFunction reads only
            // index 0.
            get { return new ParameterInfo[] { new ParameterInfo(ParameterType.Value, ParameterAttributes.Required) }; }
        }

        public DovizIsimFunction(IBridgeServiceClient bridgeServiceClient, string sessionId, string instanceName) : base(bridgeServiceClient, sessionId, instanceName) { }

        public override ParameterValue EvaluateFunction(IList<ParameterValue> parameters, EvaluationContext context)
        {
            // Unlike the other currency functions, there is no first date-style argument here;
            // index 0 is read as an integer.
            var _Doviztipi = GetIntParameterValue(parameters[0]);

            ParameterValue result = GetFormulaResult("Ndovisim", _Doviztipi);

            return result;
        }
    }
}
