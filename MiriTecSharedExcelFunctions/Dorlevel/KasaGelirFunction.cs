/*
 * Evaluates the KASA_GELIR cell formula. EvaluateFunction reads six arguments through
 * GetParameterValue and passes them to GetFormulaResult from FunctionBase, and the result becomes
 * the cell value. The bridge call is named by the virtual BridgeMethod, so a subclass can reuse
 * the argument list and change only the target.
 */
using DevExpress.Spreadsheet.Functions;
using NavSmartLib.Shared.HttpClients;
using System.Collections.Generic;

namespace MiriTec.Shared.ExcelFunctions.Dorlevel
{
    /// <summary>
    /// Spreadsheet formula KASA_GELIR, which sends its six arguments unchanged to the
    /// bridge "Nkasagelir" call.
    /// </summary>
    public class KasaGelirFunction : FunctionBase
    {
        public override string FunctionName => "KASA_GELIR";

        /// <summary>
        /// A new array is built on each read. Entry i matches parameters[i] in EvaluateFunction, so
        /// both change together.
        /// </summary>
        public override ParameterInfo[] FunctionParameters =>
            new ParameterInfo[]
            {
                new ParameterInfo(ParameterType.Variant, 0),
                new ParameterInfo(ParameterType.Variant, 0),
                new ParameterInfo(ParameterType.Variant, 0),
                new ParameterInfo(ParameterType.Variant, 0),
                new ParameterInfo(ParameterType.Variant, 0),
                new ParameterInfo(ParameterType.Variant, 0)
            };

        /// <summary>The bridge call; KASA_GIDER sends the same arguments to "Nkasagider".</summary>
        protected virtual string BridgeMethod => "Nkasagelir";

        /// <summary>
        /// Passes the bridge client, session id and instance name to FunctionBase unchanged.
        /// </summary>
        public KasaGelirFunction(IBridgeServiceClient bridgeServiceClient, string sessionId, string instanceName)
            : base(bridgeServiceClient, sessionId, instanceName)
        {
        }

        /// <summary>
        /// Indexes up to parameters[5] without checking the count, so all six arguments must be
        /// present. BridgeMethod is read at each call, so an override takes effect here.
        /// </summary>
        public override ParameterValue EvaluateFunction(IList<ParameterValue> parameters, EvaluationContext context)
        {
            var kasakod = GetParameterValue(parameters[0]);
            var tarihbas = GetParameterValue(parameters[1]);
            var tarihson = GetParameterValue(parameters[2]);
            var dovizli = GetParameterValue(parameters[3]);
            var projekodu = GetParameterValue(parameters[4]);
            var sirket = GetParameterValue(parameters[5]);
            return GetFormulaResult(BridgeMethod, kasakod, tarihbas, tarihson, dovizli, projekodu, sirket);
        }
    }
}
