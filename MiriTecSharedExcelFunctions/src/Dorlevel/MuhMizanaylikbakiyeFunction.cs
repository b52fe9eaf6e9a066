/*
 * Exposes MUH_MIZANAYLIKBAKIYE, which reads nine arguments and forwards them under "Nmizan" with a
 * trailing 9. It uses the same reordering as MUH_MIZANAYLIKALACAK, moving the eighth argument to
 * fourth place. The two functions differ only in that final number.
 */
using DevExpress.Spreadsheet.Functions;
using NavSmartLib.Shared.HttpClients;
using System.Collections.Generic;

namespace MiriTec.Shared.ExcelFunctions.Dorlevel
{
    public class MuhMizanaylikbakiyeFunction : FunctionBase
    {
        public override string FunctionName => "MUH_MIZANAYLIKBAKIYE";

        /// <summary>
        /// There are nine Object slots, one for each fixed read of parameters[0] to parameters[8]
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

        public MuhMizanaylikbakiyeFunction(IBridgeServiceClient bridgeServiceClient, string sessionId, string instanceName) : base(bridgeServiceClient, sessionId, instanceName)
        {
        }

        public override ParameterValue EvaluateFunction(IList<ParameterValue> parameters, EvaluationContext context)
        {
            var hesap = GetParameterValue(parameters[0]);
            var rapor = GetParameterValue(parameters[1]);
            var dil = GetParameterValue(parameters[2]);
            var mustericari = GetParameterValue(parameters[3]);
            var mustericaribas = GetParameterValue(parameters[4]);
            var mustericaribitis = GetParameterValue(parameters[5]);
            var mustericariozel = GetParameterValue(parameters[6]);
            // ozeltip is the only argument read with GetIntParameterValue.
            var ozeltip = GetIntParameterValue(parameters[7]);
            var bitistarihi = GetParameterValue(parameters[8]);

            // The arguments are reordered so that index 7 follows dil. For example,
            // MUH_MIZANAYLIKBAKIYE(a,b,c,d,e,f,g,h,i) passes a,b,c,h,d,e,f,g,i and then 9, where
            // MUH_MIZANAYLIKALACAK would pass 2.
            var result = this.GetFormulaResult(
                "Nmizan",
                hesap, rapor, dil, ozeltip, mustericari, mustericaribas,
                mustericaribitis, mustericariozel, bitistarihi, 9
                );

            return result;
        }
    }
}
