/*
 * Evaluates the TIPEGORE_CARI_YASLANDIR cell formula. EvaluateFunction reads two arguments through
 * GetParameterValue and returns what GetFormulaResult from FunctionBase yields for them.
 */
using DevExpress.Spreadsheet.Functions;
using NavSmartLib.Shared.HttpClients;
using System.Collections.Generic;

namespace MiriTec.Shared.ExcelFunctions.Dorlevel
{
    /// <summary>
    /// Spreadsheet formula TIPEGORE_CARI_YASLANDIR, which sends its two arguments unchanged
    /// to the bridge "Ncariyasguntip" call.
    /// </summary>
    public class TipegoreCariYaslandirFunction : FunctionBase
    {
        public override string FunctionName => "TIPEGORE_CARI_YASLANDIR";

        /// <summary>
        /// Order here matches parameters[0] and parameters[1] in EvaluateFunction.
        /// </summary>
        public override ParameterInfo[] FunctionParameters =>
            new ParameterInfo[]
            {
                new ParameterInfo(ParameterType.Variant, 0),
                new ParameterInfo(ParameterType.Variant, 0)
            };

        /// <summary>
        /// Passes the bridge client, session id and instance name to FunctionBase unchanged.
        /// </summary>
        public TipegoreCariYaslandirFunction(IBridgeServiceClient bridgeServiceClient, string sessionId, string instanceName)
            : base(bridgeServiceClient, sessionId, instanceName)
        {
        }

        /// <summary>
        /// Indexes up to parameters[1] without checking the count, so both arguments must be
        /// present.
        /// </summary>
        public override ParameterValue EvaluateFunction(IList<ParameterValue> parameters, EvaluationContext context)
        {
            var carikod = GetParameterValue(parameters[0]);
            var sirket = GetParameterValue(parameters[1]);
            return GetFormulaResult("Ncariyasguntip", carikod, sirket);
        }
    }
}
