/*
 * Evaluates the MALIYET_KODU cell formula. EvaluateFunction reads three arguments through
 * GetParameterValue and returns what GetFormulaResult from FunctionBase yields for the
 * "Nmaliyetkodugetir" call.
 */
using DevExpress.Spreadsheet.Functions;
using NavSmartLib.Shared.HttpClients;
using System.Collections.Generic;

namespace MiriTec.Shared.ExcelFunctions.Dorlevel
{
    /// <summary>
    /// Spreadsheet formula MALIYET_KODU, which sends its three arguments unchanged to the
    /// bridge "Nmaliyetkodugetir" call.
    /// </summary>
    public class MaliyetKoduFunction : FunctionBase
    {
        public override string FunctionName => "MALIYET_KODU";

        /// <summary>
        /// Order here matches parameters[0] to parameters[2] in EvaluateFunction.
        /// </summary>
        public override ParameterInfo[] FunctionParameters =>
            new ParameterInfo[]
            {
                new ParameterInfo(ParameterType.Variant, 0),
                new ParameterInfo(ParameterType.Variant, 0),
                new ParameterInfo(ParameterType.Variant, 0)
            };

        /// <summary>
        /// Passes the bridge client, session id and instance name to FunctionBase unchanged.
        /// </summary>
        public MaliyetKoduFunction(IBridgeServiceClient bridgeServiceClient, string sessionId, string instanceName)
            : base(bridgeServiceClient, sessionId, instanceName)
        {
        }

        /// <summary>
        /// Indexes up to parameters[2] without checking the count, so all three arguments must be
        /// present.
        /// </summary>
        public override ParameterValue EvaluateFunction(IList<ParameterValue> parameters, EvaluationContext context)
        {
            var maliyetkod = GetParameterValue(parameters[0]);
            var tarih = GetParameterValue(parameters[1]);
            var sirket = GetParameterValue(parameters[2]);
            return GetFormulaResult("Nmaliyetkodugetir", maliyetkod, tarih, sirket);
        }
    }
}
