/*
 * Defines the spreadsheet function MUSSIP_SIPTUT. It reads 25 formula arguments and passes them,
 * headed by "6", to GetFormulaResult under the name "Nsiptut". Its argument layout matches
 * MussipBakiyeTutFunction: STHAR_BELGENO comes from the formula, SIRA uses the integer helper, and
 * KDV_ORANI is appended last. Declaration order, read indexes and call order must change together.
 */
using DevExpress.Spreadsheet.Functions;
using NavSmartLib.Shared.HttpClients;
using System.Collections.Generic;

namespace MiriTec.Shared.ExcelFunctions.Dorlevel
{
    /// <summary>
    /// Keeps no state of its own. Everything it needs comes from FunctionBase and from the
    /// arguments passed at evaluation time.
    /// </summary>
    public class MussipSiptutFunction : FunctionBase
    {
        /// <summary>
        /// This is the identifier that spreadsheet formulas use to reach this function.
        /// </summary>
        public override string FunctionName => "MUSSIP_SIPTUT";

        /// <summary>
        /// Every access allocates a new 25-entry array. The positions define the indexes
        /// EvaluateFunction reads, for example index 22 for SIRA and index 24 for KDV_ORANI.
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
        /// Delegates all three constructor arguments to FunctionBase and adds no logic of its own.
        /// </summary>
        public MussipSiptutFunction(IBridgeServiceClient bridgeServiceClient, string sessionId, string instanceName)
            : base(bridgeServiceClient, sessionId, instanceName) { }

        /// <summary>
        /// Reads indexes 0 through 24 without checking the count, so all 25 declared values must be
        /// present.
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
            // Read from the formula rather than replaced with 0 as in the quantity variants.
            var STHAR_BELGENO = GetParameterValue(parameters[21]);
            // Only this argument uses GetIntParameterValue. All the others pass through
            // GetParameterValue.
            var SIRA = GetIntParameterValue(parameters[22]);
            var STHAR_ACIKLAMA = GetParameterValue(parameters[23]);
            var KDV_ORANI = GetParameterValue(parameters[24]);

            // Passes 26 values after "Nsiptut". That is "6", then the 25 formula values in
            // declaration order with KDV_ORANI last.
            return GetFormulaResult("Nsiptut",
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
