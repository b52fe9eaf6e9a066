/*
 * Exposes a spreadsheet function that reads 24 cell arguments and forwards them to
 * GetFormulaResult under the key "Nesnekstcsattut", returning that result unchanged.
 * FunctionParameters declares the slots, and EvaluateFunction reads each slot by fixed index. The
 * values go out one-to-one in declaration order. The constructor adds no state and only hands its
 * three arguments to the base class.
 */
using DevExpress.Spreadsheet.Functions;
using NavSmartLib.Shared.HttpClients;
using System.Collections.Generic;

namespace MiriTec.Shared.ExcelFunctions.Dorlevel
{
    public class EsnekStokcariSattutFunction : FunctionBase
    {
        public override string FunctionName => "ESNEK_STOKCARI_SATTUT";

        /// <summary>
        /// Builds 24 Reference slots on each access. EvaluateFunction reads parameters[0] through
        /// parameters[23], so changing the count or the order here needs the matching changes in
        /// EvaluateFunction.
        /// </summary>
        public override ParameterInfo[] FunctionParameters => new ParameterInfo[]
        {
            new ParameterInfo(ParameterType.Reference), //eskkod
            new ParameterInfo(ParameterType.Reference), //kalkod
            new ParameterInfo(ParameterType.Reference), //paddeh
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
            new ParameterInfo(ParameterType.Reference), //sube
            new ParameterInfo(ParameterType.Reference), //parametre23
        };

        /// <summary>
        /// Holds no state of its own; the bridge client, session id and instance name go unchanged
        /// to the base constructor.
        /// </summary>
        public EsnekStokcariSattutFunction(IBridgeServiceClient bridgeServiceClient, string sessionId, string instanceName) : base(bridgeServiceClient, sessionId, instanceName)
        {
        }

        public override ParameterValue EvaluateFunction(IList<ParameterValue> parameters, EvaluationContext context)
        {
            // Each local is named after the declaration comment at the same index, so
            // parameters[i] matches the i-th declared slot.
            var eskkod = GetParameterValue(parameters[0]);
            var kalkod = GetParameterValue(parameters[1]);
            var paddeh = GetParameterValue(parameters[2]);
            var cingisim = GetParameterValue(parameters[3]);
            var bedenkod = GetParameterValue(parameters[4]);
            var tdarkod = GetParameterValue(parameters[5]);
            var tgrkod = GetParameterValue(parameters[6]);
            var sezonkod = GetParameterValue(parameters[7]);
            var malzkod1 = GetParameterValue(parameters[8]);
            var aygrkod = GetParameterValue(parameters[9]);
            var cinskod = GetParameterValue(parameters[10]);
            var fistur = GetParameterValue(parameters[11]);
            var mzemkod = GetParameterValue(parameters[12]);
            var marka = GetParameterValue(parameters[13]);
            var model = GetParameterValue(parameters[14]);
            var rngrkod = GetParameterValue(parameters[15]);
            var rngkod = GetParameterValue(parameters[16]);
            var malzkod2 = GetParameterValue(parameters[17]);
            var yil = GetParameterValue(parameters[18]);
            var siparis_turu = GetParameterValue(parameters[19]);
            // siparisler_payi alone goes through GetIntParameterValue; the rest use
            // GetParameterValue.
            var siparisler_payi = GetIntParameterValue(parameters[20]);
            var serino = GetParameterValue(parameters[21]);
            var sube_kod = GetParameterValue(parameters[22]);
            var parametre23 = GetParameterValue(parameters[23]);
            
            //veriyi gönder
            var result = GetFormulaResult("Nesnekstcsattut", new object[] { eskkod, kalkod, paddeh, cingisim, bedenkod, tdarkod, tgrkod, sezonkod, malzkod1, aygrkod, cinskod, fistur, mzemkod, marka, model, rngrkod, rngkod, malzkod2, yil, siparis_turu, siparisler_payi, serino, sube_kod, parametre23 });
            
            // The result of GetFormulaResult is returned without any check.
            return result;

        }
    }
}
