/*
 * Exposes a spreadsheet function that reads 24 cell arguments and hands them to GetFormulaResult
 * as one ordered object array under the key "Nesnekstcaltut", returning whatever that call
 * produces. FunctionParameters sets how many arguments are declared. EvaluateFunction reads those
 * arguments back by fixed index. The constructor only forwards the bridge client, session id and
 * instance name to the base class. The receiving side sees the position of each value in the
 * outgoing array, not its local name, so the array order is what matters when editing.
 */
using DevExpress.Spreadsheet.Functions;
using NavSmartLib.Shared.HttpClients;
using System.Collections.Generic;

namespace MiriTec.Shared.ExcelFunctions.Dorlevel
{
    public class EsnekStokcariAltutFunction : FunctionBase
    {
        public override string FunctionName => "ESNEK_STOKCARI_ALTUT";

        /// <summary>
        /// Each access builds a new array of 24 Reference slots. EvaluateFunction reads
        /// parameters[0] through parameters[23], so adding, removing or moving a slot here needs
        /// the matching index changes in EvaluateFunction.
        /// </summary>
        public override ParameterInfo[] FunctionParameters => new ParameterInfo[]
        {
            new ParameterInfo(ParameterType.Reference), //eskkod
            new ParameterInfo(ParameterType.Reference), //kalkod
            new ParameterInfo(ParameterType.Reference), //bedenkod
            new ParameterInfo(ParameterType.Reference), //tdarkod
            new ParameterInfo(ParameterType.Reference), //tgrkod
            new ParameterInfo(ParameterType.Reference), //cingisim
            new ParameterInfo(ParameterType.Reference), //paddeh
            new ParameterInfo(ParameterType.Reference), //sezonkod
            new ParameterInfo(ParameterType.Reference), //malzkod1
            new ParameterInfo(ParameterType.Reference), //aygrkod
            new ParameterInfo(ParameterType.Reference), //cinskod
            new ParameterInfo(ParameterType.Reference), //fistur
            new ParameterInfo(ParameterType.Reference), //mzemkod
            new ParameterInfo(ParameterType.Reference), //rngrkod
            new ParameterInfo(ParameterType.Reference), //rngkod
            new ParameterInfo(ParameterType.Reference), //malzkod2
            new ParameterInfo(ParameterType.Reference), //yil
            new ParameterInfo(ParameterType.Reference), //marka
            new ParameterInfo(ParameterType.Reference), //model
            new ParameterInfo(ParameterType.Reference), //siparis_turu
            new ParameterInfo(ParameterType.Reference), //siparisler_payi
            new ParameterInfo(ParameterType.Reference), //sube_kod
            new ParameterInfo(ParameterType.Reference), //parametre22
            new ParameterInfo(ParameterType.Reference), //parametre23
        };

        /// <summary>
        /// Holds no state of its own; all three arguments go unchanged to the base constructor.
        /// </summary>
        public EsnekStokcariAltutFunction(IBridgeServiceClient bridgeServiceClient, string sessionId, string instanceName) : base(bridgeServiceClient, sessionId, instanceName)
        {
        }

        public override ParameterValue EvaluateFunction(IList<ParameterValue> parameters, EvaluationContext context)
        {
            // Every slot is read by fixed position, so parameters[0] is always the first argument
            // written in the formula.
            var eskkod = GetParameterValue(parameters[0]);
            var kalkod = GetParameterValue(parameters[1]);
            var bedenkod = GetParameterValue(parameters[2]);
            var tdarkod = GetParameterValue(parameters[3]);
            var tgrkod = GetParameterValue(parameters[4]);
            var cingisim = GetParameterValue(parameters[5]);
            var paddeh = GetParameterValue(parameters[6]);
            var sezonkod = GetParameterValue(parameters[7]);
            var malzkod1 = GetParameterValue(parameters[8]);
            var aygrkod = GetParameterValue(parameters[9]);
            var cinskod = GetParameterValue(parameters[10]);
            var fistur = GetParameterValue(parameters[11]);
            var mzemkod = GetParameterValue(parameters[12]);
            var rngrkod = GetParameterValue(parameters[13]);
            var rngkod = GetParameterValue(parameters[14]);
            var malzkod2 = GetParameterValue(parameters[15]);
            var yil = GetParameterValue(parameters[16]);
            var marka = GetParameterValue(parameters[17]);
            var model = GetParameterValue(parameters[18]);
            var siparis_turu = GetParameterValue(parameters[19]);
            // This is the only slot read through GetIntParameterValue; every other slot uses
            // GetParameterValue.
            var siparisler_payi = GetIntParameterValue(parameters[20]);
            var sube_kod = GetParameterValue(parameters[21]);
            var parametre22 = GetParameterValue(parameters[22]);
            var parametre23 = GetParameterValue(parameters[23]);
            
            //veriyi gönder
            var result = GetFormulaResult("Nesnekstcaltut", new object[] { eskkod, kalkod, tgrkod, bedenkod, tdarkod, cingisim, paddeh, sezonkod, malzkod1, aygrkod, cinskod, fistur, mzemkod, rngrkod, rngkod, malzkod2, yil, marka, model, siparis_turu, siparisler_payi, sube_kod, parametre22, parametre23 });
            
            // The value from GetFormulaResult is returned as is, with no check or conversion here.
            return result;

        }
    }
}
