/*
 * Exposes ESNEK_STOKCARI_ALMIK, a spreadsheet function with 23 required scalar arguments. They are
 * converted and passed to the base class's GetFormulaResult under the key "Nesnekstcalmik", and
 * its ParameterValue is returned unchanged. EvaluateFunction reads index 20 as an integer and the
 * rest with GetParameterValue. The array keeps the formula's order but adds one literal empty
 * string after index 20, so the receiver sees 24 values.
 */
using DevExpress.Spreadsheet.Functions;
using Newtonsoft.Json.Linq;
using NavSmartLib.Shared.HttpClients;
using System.Collections.Generic;
using System.Net.Http.Headers;

namespace MiriTec.Shared.ExcelFunctions.Dorlevel
{
    public class EsnekStokcariAlmikFunction:FunctionBase
    {
        /// <summary>
        /// Formula text calls this function by this name with 23 arguments.
        /// </summary>
        public override string FunctionName => "ESNEK_STOKCARI_ALMIK";

        /// <summary>
        /// Each entry's position is the index EvaluateFunction reads. The last two entries, indexes
        /// 21 and 22, are the ones shifted one slot by the inserted empty string. Adding an entry
        /// here also needs a matching slot in the array below.
        /// </summary>
        public override ParameterInfo[] FunctionParameters => new ParameterInfo[]
        {
           new ParameterInfo(ParameterType.Scalar,ParameterAttributes.Required),  //replicate
           new ParameterInfo(ParameterType.Scalar,ParameterAttributes.Required),  //tip
           new ParameterInfo(ParameterType.Scalar,ParameterAttributes.Required),  //master_kodu
           new ParameterInfo(ParameterType.Scalar,ParameterAttributes.Required),  //master_kodu_ek
           new ParameterInfo(ParameterType.Scalar,ParameterAttributes.Required),  //master_tarih
           new ParameterInfo(ParameterType.Scalar,ParameterAttributes.Required),  //master_tarih_ek
           new ParameterInfo(ParameterType.Scalar,ParameterAttributes.Required),  //master_termin
           new ParameterInfo(ParameterType.Scalar,ParameterAttributes.Required),  //master_termin_ek
           new ParameterInfo(ParameterType.Scalar,ParameterAttributes.Required),  //master_msg_s_1
           new ParameterInfo(ParameterType.Scalar,ParameterAttributes.Required),  //master_msg_s_2
           new ParameterInfo(ParameterType.Scalar,ParameterAttributes.Required),  //master_sth_belge_no
           new ParameterInfo(ParameterType.Scalar,ParameterAttributes.Required),  //master_msg_s_3
           new ParameterInfo(ParameterType.Scalar,ParameterAttributes.Required),  //master_planlama_grubu
           new ParameterInfo(ParameterType.Scalar,ParameterAttributes.Required),  //master_tasiyici_kodu
           new ParameterInfo(ParameterType.Scalar,ParameterAttributes.Required),  //master_ilgili_kodu
           new ParameterInfo(ParameterType.Scalar,ParameterAttributes.Required),  //master_satici_kodu
           new ParameterInfo(ParameterType.Scalar,ParameterAttributes.Required),  //master_alici_kodu
           new ParameterInfo(ParameterType.Scalar,ParameterAttributes.Required),  //stra_sth_tarih
           new ParameterInfo(ParameterType.Scalar,ParameterAttributes.Required),  //stra_stok_kodu
           new ParameterInfo(ParameterType.Scalar,ParameterAttributes.Required),  //stra_cari_kodu
           new ParameterInfo(ParameterType.Scalar,ParameterAttributes.Required),  //stra_alt_cari_kodu
           new ParameterInfo(ParameterType.Scalar,ParameterAttributes.Required),  //stra_sth_belge_no
           new ParameterInfo(ParameterType.Scalar,ParameterAttributes.Required),  //stra_msg_s_1
        };

        /// <summary>
        /// Passes its arguments straight to FunctionBase and stores nothing itself.
        /// </summary>
        public EsnekStokcariAlmikFunction(IBridgeServiceClient bridgeServiceClient, string sessionId, string instanceName) : base(bridgeServiceClient, sessionId, instanceName)
        {
        }

        /// <summary>
        /// Reads fixed indexes 0 to 22, one per declared parameter.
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
            // Index 20 is the only argument converted with GetIntParameterValue. Its converted
            // value is the last item before the inserted empty string.
            var lu = GetIntParameterValue(parameters[20]);
            var lv = GetParameterValue(parameters[21]);
            var lw = GetParameterValue(parameters[22]);


            // The array has 24 slots: parameters 0 to 20 at slots 0 to 20, a literal empty string
            // at slot 21, then parameters 21 and 22 at slots 22 and 23. Unlike the ESNEK_SATSIP_
            // functions, no "7" leads the array.
            var result = GetFormulaResult("Nesnekstcalmik", new object[] { la, lb, lc, ld, le, lf, lg, lh, li, lj, lk, ll, lm, ln, lo, lp, lq, lr, ls, lt, lu,"", lv,lw });
            // Returned as produced by the base call, with no conversion here.
            return result;
        }
    }
}
