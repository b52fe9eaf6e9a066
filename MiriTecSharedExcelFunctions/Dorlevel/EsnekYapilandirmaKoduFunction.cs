/*
 * Evaluates the ESNEK_YAPILANDIRMA_KODU cell formula. EvaluateFunction reads the three declared
 * arguments through GetParameterValue and returns what GetFormulaResult from FunctionBase produces
 * for them.
 */
using DevExpress.Spreadsheet.Functions;
using NavSmartLib.Shared.HttpClients;
using System.Collections.Generic;

namespace MiriTec.Shared.ExcelFunctions.Dorlevel
{
    /// <summary>
    /// Spreadsheet formula ESNEK_YAPILANDIRMA_KODU, which sends its three arguments
    /// unchanged to the bridge "Nyapkodugetir" call.
    /// </summary>
    public class EsnekYapilandirmaKoduFunction : FunctionBase
    {
        public override string FunctionName => "ESNEK_YAPILANDIRMA_KODU";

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
        public EsnekYapilandirmaKoduFunction(IBridgeServiceClient bridgeServiceClient, string sessionId, string instanceName)
            : base(bridgeServiceClient, sessionId, instanceName)
        {
        }

        /// <summary>
        /// Indexes up to parameters[2] without checking the count, so all three arguments must be
        /// present.
        /// </summary>
        public override ParameterValue EvaluateFunction(IList<ParameterValue> parameters, EvaluationContext context)
        {
            var stkod = GetParameterValue(parameters[0]);
            var yapkod = GetParameterValue(parameters[1]);
            var sirket = GetParameterValue(parameters[2]);
            return GetFormulaResult("Nyapkodugetir", stkod, yapkod, sirket);
        }
    }
}
