/*
 * Exposes the eight-argument spreadsheet function DET_STOK_KODU. It reads each argument by
 * position with GetParameterValue and passes all eight, in order, to GetFormulaResult under the
 * formula name "Ndetstokkodugetir", returning that result. The declared parameter count, the
 * indexes 0 to 7 and the forwarded list all have to agree.
 */
using DevExpress.Spreadsheet.Functions;
using NavSmartLib.Shared.HttpClients;
using System.Collections.Generic;

namespace MiriTec.Shared.ExcelFunctions.Dorlevel
{
    public class DetStokKoduFunction : FunctionBase
    {
        public override string FunctionName
        {
            get { return "DET_STOK_KODU"; }
        }

        public override ParameterInfo[] FunctionParameters
        {
            // Declares eight required single-value parameters. Removing one while keeping the read
            // at index 7 would make that read go past the end of the list.
            get { return new ParameterInfo[] { new ParameterInfo(ParameterType.Value, ParameterAttributes.Required), new ParameterInfo(ParameterType.Value, ParameterAttributes.Required), new ParameterInfo(ParameterType.Value, ParameterAttributes.Required), new ParameterInfo(ParameterType.Value, ParameterAttributes.Required), new ParameterInfo(ParameterType.Value, ParameterAttributes.Required), new ParameterInfo(ParameterType.Value, ParameterAttributes.Required), new ParameterInfo(ParameterType.Value, ParameterAttributes.Required), new ParameterInfo(ParameterType.Value, ParameterAttributes.Required) }; }
        }

        /// <summary>
        /// The constructor passes the bridge client, session id and instance name to FunctionBase
        /// only.
        /// </summary>
        public DetStokKoduFunction(IBridgeServiceClient bridgeServiceClient, string sessionId, string instanceName) : base(bridgeServiceClient, sessionId, instanceName) { }

        public override ParameterValue EvaluateFunction(IList<ParameterValue> parameters, EvaluationContext context)
        {
            var _Cari = GetParameterValue(parameters[0]);
            var _Alt = GetParameterValue(parameters[1]);
            var _Bar = GetParameterValue(parameters[2]);
            var _Mar = GetParameterValue(parameters[3]);
            var _Mod = GetParameterValue(parameters[4]);
            var _Oze = GetParameterValue(parameters[5]);
            var _Tip = GetParameterValue(parameters[6]);
            var _Yer = GetParameterValue(parameters[7]);


            // All eight values follow the formula name in declaration order; none goes through
            // GetIntParameterValue.
            ParameterValue result = GetFormulaResult("Ndetstokkodugetir", _Cari, _Alt, _Bar, _Mar, _Mod, _Oze, _Tip, _Yer);

            return result;
        }
    }
}
