/*
 * Exposes the spreadsheet function ESNEK_SATSIP_TESTUT, which takes 27 required scalar arguments
 * and passes them to the base class's GetFormulaResult under the key "Nesneksiptestut".
 * EvaluateFunction reads index 24 as an integer and every other argument with GetParameterValue.
 * It sends them in their declared order behind a leading literal "7" and returns the base result
 * unchanged. Unlike ESNEK_SATSIP_TESMIK, no constant is inserted between the arguments.
 */
using DevExpress.Spreadsheet.Functions;
using Newtonsoft.Json.Linq;
using NavSmartLib.Shared.HttpClients;
using System.Collections.Generic;
using System.Net.Http.Headers;

namespace MiriTec.Shared.ExcelFunctions.Dorlevel
{
    public class EsnekSatsipTestutFunction : FunctionBase
    {
        /// <summary>
        /// Formula text calls this function by this name with 27 arguments.
        /// </summary>
        public override string FunctionName => "ESNEK_SATSIP_TESTUT";

        /// <summary>
        /// Positions here are the indexes EvaluateFunction reads. Entry 24, labeled siparischekimi,
        /// is the one converted as an integer. The last two entries have no label but still arrive
        /// as parameters[25] and parameters[26]. Adding an entry anywhere but the end shifts those
        /// reads and the integer conversion off their intended arguments.
        /// </summary>
        public override ParameterInfo[] FunctionParameters => new ParameterInfo[]
        {
           new ParameterInfo(ParameterType.Scalar,ParameterAttributes.Required),  //dsg

           new ParameterInfo(ParameterType.Scalar,ParameterAttributes.Required),  //replicate
           new ParameterInfo(ParameterType.Scalar,ParameterAttributes.Required),  //tip
           new ParameterInfo(ParameterType.Scalar,ParameterAttributes.Required),  //tesmik_no
           new ParameterInfo(ParameterType.Scalar,ParameterAttributes.Required),  //master_kodu
           new ParameterInfo(ParameterType.Scalar,ParameterAttributes.Required),  //master_kodu_ek
           new ParameterInfo(ParameterType.Scalar,ParameterAttributes.Required),  //master_tarih
           new ParameterInfo(ParameterType.Scalar,ParameterAttributes.Required),  //master_tarih_ek
           new ParameterInfo(ParameterType.Scalar,ParameterAttributes.Required),  //master_termin
           new ParameterInfo(ParameterType.Scalar,ParameterAttributes.Required),  //master_termin_ek
           new ParameterInfo(ParameterType.Scalar,ParameterAttributes.Required),  //master_msg_s_1
           new ParameterInfo(ParameterType.Scalar,ParameterAttributes.Required),  //master_msg_s_2
           new ParameterInfo(ParameterType.Scalar,ParameterAttributes.Required),  //master_msg_s_3
           new ParameterInfo(ParameterType.Scalar,ParameterAttributes.Required),  //master_msg_s_4
           new ParameterInfo(ParameterType.Scalar,ParameterAttributes.Required),  //master_tasiyici_kodu
           new ParameterInfo(ParameterType.Scalar,ParameterAttributes.Required),  //master_ilgili_kodu
           new ParameterInfo(ParameterType.Scalar,ParameterAttributes.Required),  //master_satici_kodu
           new ParameterInfo(ParameterType.Scalar,ParameterAttributes.Required),  //master_alici_kodu
           new ParameterInfo(ParameterType.Scalar,ParameterAttributes.Required),  //stra_sktar
           new ParameterInfo(ParameterType.Scalar,ParameterAttributes.Required),  //stra_stok_kodu
           new ParameterInfo(ParameterType.Scalar,ParameterAttributes.Required),  //stra_cari_kodu
           new ParameterInfo(ParameterType.Scalar,ParameterAttributes.Required),  //stra_alt_cari_kodu
           new ParameterInfo(ParameterType.Scalar,ParameterAttributes.Required),  //stra_msg_s_1
           new ParameterInfo(ParameterType.Scalar,ParameterAttributes.Required),  //projedetay
           new ParameterInfo(ParameterType.Scalar,ParameterAttributes.Required),  //siparischekimi
           new ParameterInfo(ParameterType.Scalar,ParameterAttributes.Required),
           new ParameterInfo(ParameterType.Scalar,ParameterAttributes.Required)

        };

        /// <summary>
        /// Passes its arguments straight to FunctionBase; the class keeps no state of its own.
        /// </summary>
        public EsnekSatsipTestutFunction(IBridgeServiceClient bridgeServiceClient, string sessionId, string instanceName) : base(bridgeServiceClient, sessionId, instanceName)
        {
        }

        /// <summary>
        /// Reads fixed indexes 0 to 26, matching the 27 declared parameters.
        /// </summary>
        public override ParameterValue EvaluateFunction(IList<ParameterValue> parameters, EvaluationContext context)
        {
            var la = GetParameterValue(parameters[0]);
            var lb = GetParameterValue(parameters[1]);
            var lc = GetParameterValue(parameters[2]);
            var ld = GetParameterValue(parameters[3]);
            var le = GetParameterValue(parameters[4]);
            var lf = GetParameterValue(parameters[5]);
            var lg = GetParameterValue(parameters[6]);
            var lh = GetParameterValue(parameters[7]);
            var li = GetParameterValue(parameters[8]);
            var lj = GetParameterValue(parameters[9]);
            var lk = GetParameterValue(parameters[10]);
            var ll = GetParameterValue(parameters[11]);
            var lm = GetParameterValue(parameters[12]);
            var ln = GetParameterValue(parameters[13]);
            var lo = GetParameterValue(parameters[14]);
            var lp = GetParameterValue(parameters[15]);
            var lq = GetParameterValue(parameters[16]);
            var lr = GetParameterValue(parameters[17]);
            var ls = GetParameterValue(parameters[18]);
            var lt = GetParameterValue(parameters[19]);
            var lu = GetParameterValue(parameters[20]);
            var lv = GetParameterValue(parameters[21]);
            var lw = GetParameterValue(parameters[22]);
            var lx = GetParameterValue(parameters[23]);
            // This is the only argument converted with GetIntParameterValue. In the array below it
            // sits at slot 25, directly after parameter 23 at slot 24.
            var ly = GetIntParameterValue(parameters[24]);
            var lz = GetParameterValue(parameters[25]);
            var ma = GetParameterValue(parameters[26]);

            // The array has 28 slots: "7" at slot 0, then parameters 0 to 26 at slots 1 to 27 in
            // declaration order. In ESNEK_SATSIP_TESMIK a literal 0 sits before parameter 23.
            // Here, with no such 0, parameter 23 lands at slot 24 rather than slot 25.
            var result = GetFormulaResult("Nesneksiptestut", new object[] { "7", la, lb, lc, ld, le, lf, lg, lh, li, lj, lk, ll, lm, ln, lo, lp, lq, lr, ls, lt, lu, lv, lw, lx, ly, lz, ma });
            // Returned exactly as the base call produced it.
            return result;
        }
    }
}
