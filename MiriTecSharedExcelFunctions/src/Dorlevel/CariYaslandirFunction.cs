/*
 * Exposes the two-argument spreadsheet function CARI_YASLANDIR. It reads both arguments with
 * GetParameterValue and passes them, in order, to GetFormulaResult under the formula name
 * "Ncariyasgun", returning that result unchanged.
 */
using DevExpress.Spreadsheet.Functions;
using NavSmartLib.Shared.HttpClients;
using System.Collections.Generic;

namespace MiriTec.Shared.ExcelFunctions.Dorlevel
{
    public class CariYaslandirFunction : FunctionBase
    {
        public override string FunctionName
        {
            get { return "CARI_YASLANDIR"; }
        }

        public override ParameterInfo[] FunctionParameters
        {
            // Declares two required single-value parameters, read in EvaluateFunction at indexes 0
            // and 1.
            get { return new ParameterInfo[] { new ParameterInfo(ParameterType.Value, ParameterAttributes.Required), new ParameterInfo(ParameterType.Value, ParameterAttributes.Required) }; }
        }

        public CariYaslandirFunction(IBridgeServiceClient bridgeServiceClient, string sessionId, string instanceName) : base(bridgeServiceClient, sessionId, instanceName) { }

        public override ParameterValue EvaluateFunction(IList<ParameterValue> parameters, EvaluationContext context)
        {
            var _Sorgu = GetParameterValue(parameters[0]);
            var _Vade = GetParameterValue(parameters[1]);


            // Neither argument is converted to an integer, unlike the currency functions; both
            // reach GetFormulaResult as GetParameterValue returns them.
            ParameterValue result = GetFormulaResult("Ncariyasgun", _Sorgu, _Vade);

            return result;
        }
    }
}
