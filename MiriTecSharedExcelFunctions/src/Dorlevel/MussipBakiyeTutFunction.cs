/*
 * Defines the spreadsheet function MUSSIP_BAKIYE_TUT. It takes 25 formula arguments and passes
 * them, led by "6", to GetFormulaResult under the name "Nsipbaktut". Compared with
 * MussipBakiyeMikFunction, it takes STHAR_BELGENO from the formula instead of sending 0, adds
 * KDV_ORANI at the end, and reads SIRA through the integer helper. The declared list, the indexes
 * read and the outgoing call all share one order.
 */
using DevExpress.Spreadsheet.Functions;
using NavSmartLib.Shared.HttpClients;
using System.Collections.Generic;

namespace MiriTec.Shared.ExcelFunctions.Dorlevel
{
    /// <summary>
    /// The class has no state of its own. Its behaviour comes from the name, the parameter list and
    /// the single call in EvaluateFunction.
    /// </summary>
    public class MussipBakiyeTutFunction : FunctionBase
    {
        /// <summary>
        /// This is the identifier users type in formulas, and it must stay stable for existing
        /// workbooks.
        /// </summary>
        public override string FunctionName => "MUSSIP_BAKIYE_TUT";

        /// <summary>
        /// A new 25-entry array is created on every access. Index 21 is STHAR_BELGENO and index 24
        /// is KDV_ORANI, so inserting a slot before either one shifts the reads in
        /// EvaluateFunction.
        /// </summary>
        public override ParameterInfo[] FunctionParameters => new ParameterInfo[]
        {
            new ParameterInfo(ParameterType.Value),//CARIKOD
            new ParameterInfo(ParameterType.Value),//SEVKADRESI
            new ParameterInfo(ParameterType.Value),//TIP
            new ParameterInfo(ParameterType.Value),//CINS
            new ParameterInfo(ParameterType.Value),//STOKKOD
            new ParameterInfo(ParameterType.Value),//STHAR_TARIH
            new ParameterInfo(ParameterType.Value),//STHAR_GCMIK
            new ParameterInfo(ParameterType.Value),//P_FIYATI
            new ParameterInfo(ParameterType.Value),//ISKONTO1
            new ParameterInfo(ParameterType.Value),//ISKONTO2
            new ParameterInfo(ParameterType.Value),//ISKONTO3
            new ParameterInfo(ParameterType.Value),//ISKONTO4
            new ParameterInfo(ParameterType.Value),//DOVKUR
            new ParameterInfo(ParameterType.Value),//DOVTIP
            new ParameterInfo(ParameterType.Value),//MIKTAR
            new ParameterInfo(ParameterType.Value),//OLCBR
            new ParameterInfo(ParameterType.Value),//TUTAR
            new ParameterInfo(ParameterType.Value),//FISIRS
            new ParameterInfo(ParameterType.Value),//CHAM1
            new ParameterInfo(ParameterType.Value),//CHAM2
            new ParameterInfo(ParameterType.Value),//CHAM3
            new ParameterInfo(ParameterType.Value),//STHAR_BELGENO
            new ParameterInfo(ParameterType.Value),//SIRA
            new ParameterInfo(ParameterType.Value),//STHAR_ACIKLAMA
            new ParameterInfo(ParameterType.Value),//KDV_ORANI
        };

        /// <summary>
        /// Only forwards its three arguments to the FunctionBase constructor.
        /// </summary>
        public MussipBakiyeTutFunction(IBridgeServiceClient bridgeServiceClient, string sessionId, string instanceName)
            : base(bridgeServiceClient, sessionId, instanceName) { }

        /// <summary>
        /// Fixed indexes 0 through 24 are read with no length check, so all 25 declared values must
        /// be present.
        /// </summary>
        public override ParameterValue EvaluateFunction(IList<ParameterValue> parameters, EvaluationContext context)
        {
            var CARIKOD = GetParameterValue(parameters[0]);
            var SEVKADRESI = GetParameterValue(parameters[1]);
            var TIP = GetParameterValue(parameters[2]);
            var CINS = GetParameterValue(parameters[3]);
            var STOKKOD = GetParameterValue(parameters[4]);
            var STHAR_TARIH = GetParameterValue(parameters[5]);
            var STHAR_GCMIK = GetParameterValue(parameters[6]);
            var P_FIYATI = GetParameterValue(parameters[7]);
            var ISKONTO1 = GetParameterValue(parameters[8]);
            var ISKONTO2 = GetParameterValue(parameters[9]);
            var ISKONTO3 = GetParameterValue(parameters[10]);
            var ISKONTO4 = GetParameterValue(parameters[11]);
            var DOVKUR = GetParameterValue(parameters[12]);
            var DOVTIP = GetParameterValue(parameters[13]);
            var MIKTAR = GetParameterValue(parameters[14]);
            var OLCBR = GetParameterValue(parameters[15]);
            var TUTAR = GetParameterValue(parameters[16]);
            var FISIRS = GetParameterValue(parameters[17]);
            var CHAM1 = GetParameterValue(parameters[18]);
            var CHAM2 = GetParameterValue(parameters[19]);
            var CHAM3 = GetParameterValue(parameters[20]);
            // This value is taken from the formula and sent in the slot where the quantity
            // functions send a literal 0.
            var STHAR_BELGENO = GetParameterValue(parameters[21]);
            // SIRA alone goes through GetIntParameterValue, so it reaches the call in whatever
            // form that helper returns rather than through GetParameterValue.
            var SIRA = GetIntParameterValue(parameters[22]);
            var STHAR_ACIKLAMA = GetParameterValue(parameters[23]);
            var KDV_ORANI = GetParameterValue(parameters[24]);

            // Sends 26 values after the name: "6", the 21 values from CARIKOD to CHAM3, then
            // STHAR_BELGENO, SIRA, STHAR_ACIKLAMA and KDV_ORANI.
            return GetFormulaResult("Nsipbaktut",
                "6",
                CARIKOD,
                SEVKADRESI,
                TIP,
                CINS,
                STOKKOD,
                STHAR_TARIH,
                STHAR_GCMIK,
                P_FIYATI,
                ISKONTO1,
                ISKONTO2,
                ISKONTO3,
                ISKONTO4,
                DOVKUR,
                DOVTIP,
                MIKTAR,
                OLCBR,
                TUTAR,
                FISIRS,
                CHAM1,
                CHAM2,
                CHAM3,
                STHAR_BELGENO,
                SIRA,
                STHAR_ACIKLAMA,
                KDV_ORANI
            );
        }
    }
}
