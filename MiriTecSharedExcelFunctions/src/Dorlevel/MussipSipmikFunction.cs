/*
 * Defines the spreadsheet function MUSSIP_SIPMIK. It collects 23 formula arguments and passes
 * them, with "6" first and a 0 placed after CHAM3, to GetFormulaResult under the name "Nsipmik".
 * Its argument shape matches MussipBakiyeMikFunction exactly; only the function name and the name
 * sent to GetFormulaResult differ.
 */
using DevExpress.Spreadsheet.Functions;
using NavSmartLib.Shared.HttpClients;
using System.Collections.Generic;

namespace MiriTec.Shared.ExcelFunctions.Dorlevel
{
    /// <summary>
    /// The class declares no fields. Services and the session come from FunctionBase.
    /// </summary>
    public class MussipSipmikFunction : FunctionBase
    {
        /// <summary>
        /// Formulas call the function by this string, so changing it breaks existing workbooks that
        /// use it.
        /// </summary>
        public override string FunctionName => "MUSSIP_SIPMIK";

        /// <summary>
        /// This expression-bodied property returns a new 23-slot array each time. The slot comments
        /// name what EvaluateFunction reads at the matching index.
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
            new ParameterInfo(ParameterType.Value),//SIRA
            new ParameterInfo(ParameterType.Value),//STHAR_ACIKLAMA
        };

        /// <summary>
        /// Hands the client, session id and instance name to the base class unchanged.
        /// </summary>
        public MussipSipmikFunction(IBridgeServiceClient bridgeServiceClient, string sessionId, string instanceName)
            : base(bridgeServiceClient, sessionId, instanceName) { }

        /// <summary>
        /// Indexes 0 through 22 are read directly with no count check, so the call expects every
        /// declared argument to be supplied.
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
            // SIRA is read with the general helper here, as in MussipBakiyeMikFunction.
            var SIRA = GetParameterValue(parameters[21]);
            var STHAR_ACIKLAMA = GetParameterValue(parameters[22]);

            // The 0 fills the STHAR_BELGENO position so that SIRA and STHAR_ACIKLAMA keep the same
            // places they have in the 25-argument functions. In total, 25 values follow the name.
            return GetFormulaResult("Nsipmik",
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
                /*STHAR_BELGENO*/ 0,
                SIRA,
                STHAR_ACIKLAMA
            );
        }
    }
}
