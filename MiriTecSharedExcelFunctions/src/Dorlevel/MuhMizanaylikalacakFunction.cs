/*
 * Exposes MUH_MIZANAYLIKALACAK, which reads nine arguments and passes them to GetFormulaResult
 * under the key "Nmizan" with a trailing 2. The arguments are not forwarded in their spreadsheet
 * order: the eighth one is moved up to fourth place. MUH_MIZANAYLIKBAKIYE builds the same call but
 * ends it with 9.
 */
using DevExpress.Spreadsheet.Functions;
using NavSmartLib.Shared.HttpClients;
using System.Collections.Generic;

namespace MiriTec.Shared.ExcelFunctions.Dorlevel
{
    public class MuhMizanaylikalacakFunction : FunctionBase
    {
        public override string FunctionName => "MUH_MIZANAYLIKALACAK";

        /// <summary>
        /// There are nine Object slots, read by fixed index 0 to 8 in EvaluateFunction. Their count
        /// must stay in step with those reads.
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

        public MuhMizanaylikalacakFunction(IBridgeServiceClient bridgeServiceClient, string sessionId, string instanceName) : base(bridgeServiceClient, sessionId, instanceName)
        {
        }

        public override ParameterValue EvaluateFunction(
            IList<ParameterValue> parameters, EvaluationContext context
            )
        {
            var hesap = GetParameterValue(parameters[0]);
            var rapor = GetParameterValue(parameters[1]);
            var dil = GetParameterValue(parameters[2]);
            var mustericari = GetParameterValue(parameters[3]);
            var mustericaribas = GetParameterValue(parameters[4]);
            var mustericaribitis = GetParameterValue(parameters[5]);
            var mustericariozel = GetParameterValue(parameters[6]);
            // Only this eighth argument goes through GetIntParameterValue; the other eight use
            // GetParameterValue.
            var ozeltip = GetIntParameterValue(parameters[7]);
            var bitistarihi = GetParameterValue(parameters[8]);

            // The order here is hesap, rapor, dil, then ozeltip from index 7, then indexes 3 to 6
            // and 8. A call MUH_MIZANAYLIKALACAK(a,b,c,d,e,f,g,h,i) therefore sends
            // a,b,c,h,d,e,f,g,i and then 2.
            var result = this.GetFormulaResult(
                "Nmizan",
                hesap, rapor, dil, ozeltip, mustericari, mustericaribas,
                mustericaribitis, mustericariozel, bitistarihi, 2
                );

            return result;
        }
    }
}
