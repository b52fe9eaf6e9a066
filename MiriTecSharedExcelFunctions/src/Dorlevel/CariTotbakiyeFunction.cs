/*
 * Exposes the spreadsheet function CARI_TOTBAKIYE with twelve arguments. It reads each argument by
 * position and passes all of them, in the same order, to the inherited GetFormulaResult under the
 * formula name "Ncrtotbakiye", then returns that result unchanged. The count declared in
 * FunctionParameters and the indexes read in EvaluateFunction must stay in step, because nothing
 * here checks how many arguments actually arrived.
 */
using DevExpress.Spreadsheet.Functions;
using NavSmartLib.Shared.HttpClients;
using System.Collections.Generic;

namespace MiriTec.Shared.ExcelFunctions.Dorlevel
{
    public class CariTotbakiyeFunction : FunctionBase
    {
        public override string FunctionName
        {
            get { return "CARI_TOTBAKIYE"; }
        }

        public override ParameterInfo[] FunctionParameters
        {
            // Declares twelve required single-value parameters. An entry's position in this array
            // is the index EvaluateFunction reads, so adding or removing one needs matching
            // changes to the reads and to the forwarded argument list.
            get { return new ParameterInfo[] { new ParameterInfo(ParameterType.Value, ParameterAttributes.Required), new ParameterInfo(ParameterType.Value, ParameterAttributes.Required), new ParameterInfo(ParameterType.Value, ParameterAttributes.Required), new ParameterInfo(ParameterType.Value, ParameterAttributes.Required), new ParameterInfo(ParameterType.Value, ParameterAttributes.Required), new ParameterInfo(ParameterType.Value, ParameterAttributes.Required), new ParameterInfo(ParameterType.Value, ParameterAttributes.Required), new ParameterInfo(ParameterType.Value, ParameterAttributes.Required), new ParameterInfo(ParameterType.Value, ParameterAttributes.Required), new ParameterInfo(ParameterType.Value, ParameterAttributes.Required), new ParameterInfo(ParameterType.Value, ParameterAttributes.Required), new ParameterInfo(ParameterType.Value, ParameterAttributes.Required) }; }
        }

        /// <summary>
        /// The bridge client, session id and instance name only pass through to FunctionBase; this
        /// class keeps no state of its own.
        /// </summary>
        public CariTotbakiyeFunction(IBridgeServiceClient bridgeServiceClient, string sessionId, string instanceName) : base(bridgeServiceClient, sessionId, instanceName) { }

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
            // The tenth argument is the only one read through GetIntParameterValue; every other
            // argument goes through GetParameterValue.
            var _Bakiyetipi = GetIntParameterValue(parameters[9]);
            var _Subekodu = GetParameterValue(parameters[10]);
            var _Saatlimi = GetParameterValue(parameters[11]);

            // GetFormulaResult receives the name followed by twelve values, in the order they were
            // declared.
            ParameterValue result = GetFormulaResult("Ncrtotbakiye", _Cinsi, _Carikodu, _Firmano, _Subeno, _Tarih1, _Tarih2, _Tarih3, _Doviztipi, _Dovizlogo, _Bakiyetipi, _Subekodu, _Saatlimi);

            return result;
        }
    }
}
