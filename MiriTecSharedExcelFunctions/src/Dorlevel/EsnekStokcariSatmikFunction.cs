/*
 * Exposes a spreadsheet function that reads 23 cell arguments and sends them to GetFormulaResult
 * under the key "Nesnekstcsatmik" as a 24-element array, returning the result unchanged.
 * FunctionParameters fixes the argument count. EvaluateFunction reads the arguments by position
 * and inserts one empty string before the last two values. The constructor only forwards the
 * bridge client, session id and instance name to the base class.
 */
using DevExpress.Spreadsheet.Functions;
using NavSmartLib.Shared.HttpClients;
using System.Collections.Generic;

namespace MiriTec.Shared.ExcelFunctions.Dorlevel
{
    public class EsnekStokcariSatmikFunction : FunctionBase
    {
        public override string FunctionName => "ESNEK_STOKCARI_SATMIK";

        /// <summary>
        /// Builds 23 Reference slots on each access. EvaluateFunction reads parameters[0] through
        /// parameters[22], so the length of this array and those indexes must stay in step.
        /// </summary>
        public override ParameterInfo[] FunctionParameters => new ParameterInfo[]
        {
            new ParameterInfo(ParameterType.Reference), //eskkod
            new ParameterInfo(ParameterType.Reference), //kalkod
            new ParameterInfo(ParameterType.Reference), //padDeh
            new ParameterInfo(ParameterType.Reference), //cingisim
            new ParameterInfo(ParameterType.Reference), //bedenkod
            new ParameterInfo(ParameterType.Reference), //tdarkod
            new ParameterInfo(ParameterType.Reference), //tgrkod
            new ParameterInfo(ParameterType.Reference), //sezonkod
            new ParameterInfo(ParameterType.Reference), //malzkod1
            new ParameterInfo(ParameterType.Reference), //aygrkod
            new ParameterInfo(ParameterType.Reference), //cinskod
            new ParameterInfo(ParameterType.Reference), //fistur
            new ParameterInfo(ParameterType.Reference), //mzemkod
            new ParameterInfo(ParameterType.Reference), //marka
            new ParameterInfo(ParameterType.Reference), //model
            new ParameterInfo(ParameterType.Reference), //rngrkod
            new ParameterInfo(ParameterType.Reference), //rngkod
            new ParameterInfo(ParameterType.Reference), //malzkod2
            new ParameterInfo(ParameterType.Reference), //yil
            new ParameterInfo(ParameterType.Reference), //siparis_turu
            new ParameterInfo(ParameterType.Reference), //siparisler_payi
            new ParameterInfo(ParameterType.Reference), //serino
            new ParameterInfo(ParameterType.Reference) //fiyat
            
        };

        /// <summary>
        /// Holds no state of its own; all three arguments pass straight to the base constructor.
        /// </summary>
        public EsnekStokcariSatmikFunction(IBridgeServiceClient bridgeServiceClient, string sessionId, string instanceName) : base(bridgeServiceClient, sessionId, instanceName)
        {
        }

        public override ParameterValue EvaluateFunction(IList<ParameterValue> parameters, EvaluationContext context)
        {
            // Only the index ties each local to its declared slot, because the names differ from
            // the declaration comments. For example, parameters[5], declared as tdarkod, becomes
            // parlUrunAgacKod, and parameters[9], declared as aygrkod, becomes parlMalzemeKod2.
            var parlEskKod = GetParameterValue(parameters[0]);
            var parlKalKod = GetParameterValue(parameters[1]);
            var parlPaDDeh = GetParameterValue(parameters[2]);
            var parlCinsIsim = GetParameterValue(parameters[3]);
            var parlBedenKod = GetParameterValue(parameters[4]);
            var parlUrunAgacKod = GetParameterValue(parameters[5]);
            var parlGrupKod = GetParameterValue(parameters[6]);
            var parlSezonKod = GetParameterValue(parameters[7]);
            var parlMalzemeKod1 = GetParameterValue(parameters[8]);
            var parlMalzemeKod2 = GetParameterValue(parameters[9]);
            var parlCinsKod = GetParameterValue(parameters[10]);
            var parlFiyatTuru = GetParameterValue(parameters[11]);
            var parlMalzemeKod3 = GetParameterValue(parameters[12]);
            var parlMarkaKod = GetParameterValue(parameters[13]);
            var parlModel = GetParameterValue(parameters[14]);
            var parlRenkGrupKod = GetParameterValue(parameters[15]);
            var parlRenkKod = GetParameterValue(parameters[16]);
            var parlMalzemeKod4 = GetParameterValue(parameters[17]);
            var parlYil = GetParameterValue(parameters[18]);
            var parlSiparisTuru = GetParameterValue(parameters[19]);
            // This is the only argument read through GetIntParameterValue; every other argument
            // uses GetParameterValue.
            var parlSiparislerPayi = GetIntParameterValue(parameters[20]);
            var serinumarasi = GetParameterValue(parameters[21]);
            var fiyat = GetParameterValue(parameters[22]);
            
            //veriyi gönder
            var result = GetFormulaResult("Nesnekstcsatmik", new object[] { parlEskKod, parlKalKod, parlPaDDeh, parlCinsIsim, parlBedenKod, parlUrunAgacKod, parlGrupKod, parlSezonKod, parlMalzemeKod1, parlMalzemeKod2, parlCinsKod, parlFiyatTuru, parlMalzemeKod3, parlMarkaKod, parlModel, parlRenkGrupKod, parlRenkKod, parlMalzemeKod4, parlYil, parlSiparisTuru, parlSiparislerPayi, "", serinumarasi, fiyat});
            
            // Whatever GetFormulaResult produced is returned directly.
            return result;

        }
    }
}
