/*
 * Registers the spreadsheet formula MUH_MIZANAYLIKALACAKMIK, which reads nine arguments and passes
 * them, with a trailing selector of 3, to the bridge call "Nmizan" through GetFormulaResult from
 * FunctionBase. The constructor only hands the bridge client, session id and instance name to the
 * base class. EvaluateFunction returns the bridge result as its own. Selector 3 is what separates
 * this formula from MUH_MIZANAYLIKALACAK (2), MUH_MIZANAYLIKBAKIYE (9) and MUH_MIZANAYLIKBAKIYEMIK
 * (11), which send the same nine values.
 */
using DevExpress.Spreadsheet.Functions;
using NavSmartLib.Shared.HttpClients;
using System.Collections.Generic;

namespace MiriTec.Shared.ExcelFunctions.Dorlevel
{
    /// <summary>
    /// MUH_MIZANAYLIKALACAKMIK reads the same nine arguments as MUH_MIZANAYLIKALACAK.
    /// </summary>
    public class MuhMizanaylikalacakmikFunction : FunctionBase
    {
        public override string FunctionName => "MUH_MIZANAYLIKALACAKMIK";

        /// <summary>
        /// These nine entries fix the positions EvaluateFunction reads by index, so adding,
        /// removing or reordering one shifts which spreadsheet argument lands in each variable
        /// below.
        /// </summary>
        public override ParameterInfo[] FunctionParameters => new ParameterInfo[]{
            new ParameterInfo(ParameterType.Object),
            new ParameterInfo(ParameterType.Object),
            new ParameterInfo(ParameterType.Object),
            new ParameterInfo(ParameterType.Object),
            new ParameterInfo(ParameterType.Object),
            new ParameterInfo(ParameterType.Object),
            new ParameterInfo(ParameterType.Object),
            new ParameterInfo(ParameterType.Object),
            new ParameterInfo(ParameterType.Object)
        };

        public MuhMizanaylikalacakmikFunction(IBridgeServiceClient bridgeServiceClient, string sessionId, string instanceName) : base(bridgeServiceClient, sessionId, instanceName)
        {
        }

        public override ParameterValue EvaluateFunction(IList<ParameterValue> parameters, EvaluationContext context)
        {
            // hesap, rapor and dil become request values 1 to 3, in the same order they are read.
            var hesap = GetParameterValue(parameters[0]);
            var rapor = GetParameterValue(parameters[1]);
            var dil = GetParameterValue(parameters[2]);
            // The four customer arguments read at positions 4 to 7 are sent as request values 5 to
            // 8, one place later, because ozeltip is inserted ahead of them.
            var mustericari = GetParameterValue(parameters[3]);
            var mustericaribas = GetParameterValue(parameters[4]);
            var mustericaribitis = GetParameterValue(parameters[5]);
            var mustericariozel = GetParameterValue(parameters[6]);
            // As in the other "Nmizan" functions, only the eighth argument goes through integer
            // conversion.
            var ozeltip = GetIntParameterValue(parameters[7]);
            // bitistarihi stays the ninth value, and the selector follows as the tenth.
            var bitistarihi = GetParameterValue(parameters[8]);

            // Spreadsheet position 8 (ozeltip) is moved to request position 4; the remaining
            // arguments follow in their declared order.
            var result = this.GetFormulaResult(
                "Nmizan",
                hesap, rapor, dil, ozeltip, mustericari, mustericaribas,
                mustericaribitis, mustericariozel, bitistarihi, 3
                );

            // The bridge result is returned without any conversion in this method.
            return result;
        }
    }
}
