/*
 * Exposes a spreadsheet function that reads 25 cell arguments and passes them to GetFormulaResult
 * under the key "Nesnekstokcarikarlilik" as a 27-element array, returning that result unchanged.
 * FunctionParameters declares the slots, and EvaluateFunction reads them by index.
 * EvaluateFunction also adds two fixed values to the array. The constructor only forwards its
 * arguments to the base class. The receiver reads values by array position, so the inserted
 * literal moves every value after it one place later than its argument index.
 */
using DevExpress.Spreadsheet.Functions;
using NavSmartLib.Shared.HttpClients;
using System.Collections.Generic;

namespace MiriTec.Shared.ExcelFunctions.Dorlevel
{
    public class EsnekStokcariKarmikFunction : FunctionBase
    {
        public override string FunctionName => "ESNEK_STOKCARI_KARMIK";

        /// <summary>
        /// Builds 25 Reference slots on each access. EvaluateFunction reads parameters[0] through
        /// parameters[24], so the count here and those indexes must change together.
        /// </summary>
        public override ParameterInfo[] FunctionParameters => new ParameterInfo[]
        {
            new ParameterInfo(ParameterType.Reference), //stkod
            new ParameterInfo(ParameterType.Reference), //stisim
            new ParameterInfo(ParameterType.Reference), //eskkod
            new ParameterInfo(ParameterType.Reference), //kalkod
            new ParameterInfo(ParameterType.Reference), //paddeh
            new ParameterInfo(ParameterType.Reference), //cingisim
            new ParameterInfo(ParameterType.Reference), //bedenkod
            new ParameterInfo(ParameterType.Reference), //tdarkod
            new ParameterInfo(ParameterType.Reference), //tgrkod
            new ParameterInfo(ParameterType.Reference), //sezonkod
            new ParameterInfo(ParameterType.Reference), //malzkod1
            new ParameterInfo(ParameterType.Reference), //mzemkod
            new ParameterInfo(ParameterType.Reference), //aygrkod
            new ParameterInfo(ParameterType.Reference), //rngrkod
            new ParameterInfo(ParameterType.Reference), //cinskod
            new ParameterInfo(ParameterType.Reference), //rngkod
            new ParameterInfo(ParameterType.Reference), //malzkod2
            new ParameterInfo(ParameterType.Reference), //fistur
            new ParameterInfo(ParameterType.Reference), //marka
            new ParameterInfo(ParameterType.Reference), //yil
            new ParameterInfo(ParameterType.Reference), //model
            new ParameterInfo(ParameterType.Reference), //siparis_turu
            new ParameterInfo(ParameterType.Reference), //siparisler_payi
            new ParameterInfo(ParameterType.Reference), //sube_kod
            new ParameterInfo(ParameterType.Reference) //serino
        };

        /// <summary>
        /// Holds no state of its own; the bridge client, session id and instance name go unchanged
        /// to the base constructor.
        /// </summary>
        public EsnekStokcariKarmikFunction(IBridgeServiceClient bridgeServiceClient, string sessionId, string instanceName) : base(bridgeServiceClient, sessionId, instanceName)
        {
        }

        public override ParameterValue EvaluateFunction(IList<ParameterValue> parameters, EvaluationContext context)
        {
            // The local names follow their own scheme rather than the declaration comments, and
            // only the index links them. For instance, parameters[7], declared as tdarkod, is held
            // as parlUrunAgacKod, and parameters[12], declared as aygrkod, is held as
            // parlMalzemeKod3.
            var parlStokKod = GetParameterValue(parameters[0]);
            var parlStokAd = GetParameterValue(parameters[1]);
            var parlEskKod = GetParameterValue(parameters[2]);
            var parlKalKod = GetParameterValue(parameters[3]);
            var parlPaDDeh = GetParameterValue(parameters[4]);
            var parlCinsIsim = GetParameterValue(parameters[5]);
            var parlBedenKod = GetParameterValue(parameters[6]);
            var parlUrunAgacKod = GetParameterValue(parameters[7]);
            var parlGrupKod = GetParameterValue(parameters[8]);
            var parlSezonKod = GetParameterValue(parameters[9]);
            var parlMalzemeKod1 = GetParameterValue(parameters[10]);
            var parlMalzemeKod2 = GetParameterValue(parameters[11]);
            var parlMalzemeKod3 = GetParameterValue(parameters[12]);
            var parlRenkGrupKod = GetParameterValue(parameters[13]);
            var parlCinsKod = GetParameterValue(parameters[14]);
            var parlRenkKod = GetParameterValue(parameters[15]);
            var parlMalzemeKod4 = GetParameterValue(parameters[16]);
            var parlFiyatTuru = GetParameterValue(parameters[17]);
            var parlMarkaKod = GetParameterValue(parameters[18]);
            var parlYil = GetParameterValue(parameters[19]);
            var parlModel = GetParameterValue(parameters[20]);
            var parlSiparisTuru = GetParameterValue(parameters[21]);
            // This is the only slot read through GetIntParameterValue; all the others use
            // GetParameterValue.
            var parlSiparislerPayi = GetIntParameterValue(parameters[22]);
            var parlSubeKod = GetParameterValue(parameters[23]);
            var serino = GetParameterValue(parameters[24]);
            
            //veriyi gönder
            var result = GetFormulaResult("Nesnekstokcarikarlilik", new object[] { parlStokKod, parlStokAd, parlEskKod, parlKalKod, parlPaDDeh, parlCinsIsim, parlBedenKod, parlUrunAgacKod, parlGrupKod, parlSezonKod, parlMalzemeKod1, parlMalzemeKod2, parlMalzemeKod3, parlRenkGrupKod, parlCinsKod, parlRenkKod, parlMalzemeKod4, parlFiyatTuru, parlMarkaKod, parlYil, parlModel, parlSiparisTuru, parlSiparislerPayi, "", parlSubeKod, serino, 1 });
            
            // The result of GetFormulaResult is passed back without inspection.
            return result;

        }
    }
}
