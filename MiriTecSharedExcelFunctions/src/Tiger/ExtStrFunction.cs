/*
 * Defines the _EXTSTR spreadsheet function, which takes seven cell references. EvaluateFunction
 * converts them by position through the inherited integer or general helper and hands all seven,
 * unchanged in order, to GetFormulaResult. The value that call returns is the formula's result.
 */
using System.Collections.Generic;
using DevExpress.Spreadsheet.Functions;
using NavSmartLib.Shared.HttpClients;

namespace MiriTec.Shared.ExcelFunctions.Tiger
{
    public class ExtStrFunction : FunctionBase
    {
        public override string FunctionName => "_EXTSTR";

        /// <summary>
        /// A fresh array is returned on each read. Entry positions 0 to 6 are exactly the indices
        /// EvaluateFunction uses.
        /// </summary>
        public override ParameterInfo[] FunctionParameters =>
            new ParameterInfo[]
            {
                new ParameterInfo(ParameterType.Reference), //Cari_Kodu
                new ParameterInfo(ParameterType.Reference), //Tarih
                new ParameterInfo(ParameterType.Reference), //Cari Ad
                new ParameterInfo(ParameterType.Reference), //Hesap Şekli
                new ParameterInfo(ParameterType.Reference), //Toplam
                new ParameterInfo(ParameterType.Reference), //Evrak Açıklamasi
                new ParameterInfo(ParameterType.Reference) //Evrak Serino
            };

        public ExtStrFunction(IBridgeFunctionsMap functionsMap, IBridgeServiceClient navBridge, string sessionId, string instanceName)
            : base(functionsMap, navBridge, sessionId, instanceName)
        {

        }

        public override ParameterValue EvaluateFunction(IList<ParameterValue> parameters, EvaluationContext context)
        {
            // Positions 0, 1, 3, 4 and 6 are converted as integers. The list is indexed directly
            // without a length check.
            var cari_Kodu = GetIntParameterValue(parameters[0]);
            var tarih = GetIntParameterValue(parameters[1]);
            // Positions 2 and 5 use the general helper instead of the integer one.
            var cari_Ad = GetParameterValue(parameters[2]);
            var hesap_Sekli = GetIntParameterValue(parameters[3]);
            var toplam = GetIntParameterValue(parameters[4]);
            var evrak_Aciklamasi = GetParameterValue(parameters[5]);
            var evrak_Serino = GetIntParameterValue(parameters[6]);

            // The forwarding order matches the declared parameter order. GetFormulaResult's return
            // value is passed back as is.
            var result = GetFormulaResult(cari_Kodu, tarih, cari_Ad, hesap_Sekli, toplam, evrak_Aciklamasi, evrak_Serino);

            return result;
        }


    }
}
