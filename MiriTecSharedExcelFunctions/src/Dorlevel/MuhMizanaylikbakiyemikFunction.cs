/*
 * Registers the spreadsheet formula MUH_MIZANAYLIKBAKIYEMIK, which forwards nine arguments to the
 * bridge call "Nmizan" through GetFormulaResult, closing the request with selector 11. The
 * constructor passes the bridge client, session id and instance name to FunctionBase, and
 * EvaluateFunction hands back the bridge result as its own. It pairs with MUH_MIZANAYLIKBAKIYE (9)
 * in the same way that 3 pairs with 2 for the alacak functions; only the selector differs between
 * the four "Nmizan" formulas.
 */
using DevExpress.Spreadsheet.Functions;
using NavSmartLib.Shared.HttpClients;
using System.Collections.Generic;

namespace MiriTec.Shared.ExcelFunctions.Dorlevel
{
    /// <summary>
    /// MUH_MIZANAYLIKBAKIYEMIK has the same nine-argument signature as MUH_MIZANAYLIKBAKIYE.
    /// </summary>
    public class MuhMizanaylikbakiyemikFunction : FunctionBase
    {
        public override string FunctionName => "MUH_MIZANAYLIKBAKIYEMIK";

        /// <summary>
        /// The index reads in EvaluateFunction depend on this list; the ninth entry maps to
        /// bitistarihi at parameters[8].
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

        public MuhMizanaylikbakiyemikFunction(IBridgeServiceClient bridgeServiceClient, string sessionId, string instanceName) : base(bridgeServiceClient, sessionId, instanceName)
        {
        }

        public override ParameterValue EvaluateFunction(IList<ParameterValue> parameters, EvaluationContext context)
        {
            // The first three arguments keep their positions in the request: hesap, rapor, then
            // dil.
            var hesap = GetParameterValue(parameters[0]);
            var rapor = GetParameterValue(parameters[1]);
            var dil = GetParameterValue(parameters[2]);
            // Each of these four values moves one place back in the request, to positions 5 to 8,
            // once ozeltip is placed fourth.
            var mustericari = GetParameterValue(parameters[3]);
            var mustericaribas = GetParameterValue(parameters[4]);
            var mustericaribitis = GetParameterValue(parameters[5]);
            var mustericariozel = GetParameterValue(parameters[6]);
            // Integer conversion here matches the other "Nmizan" functions.
            var ozeltip = GetIntParameterValue(parameters[7]);
            // The last spreadsheet argument is the last data value sent, just before selector 11.
            var bitistarihi = GetParameterValue(parameters[8]);

            // The reordering is the same as in the sibling functions: the eighth spreadsheet
            // argument becomes the fourth request value.
            var result = this.GetFormulaResult(
                "Nmizan",
                hesap, rapor, dil, ozeltip, mustericari, mustericaribas,
                mustericaribitis, mustericariozel, bitistarihi, 11
                );

            // Whatever the bridge returns goes straight back to the spreadsheet as this formula's
            // value.
            return result;
        }
    }
}
