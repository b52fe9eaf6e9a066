/*
 * Defines the _EXTNUM spreadsheet function, which takes seven cell references. EvaluateFunction
 * converts each one with the inherited helper chosen for its position and forwards all seven, in
 * declared order, to GetFormulaResult. The value that call returns becomes the cell result
 * unchanged.
 */
using System.Collections.Generic;
using DevExpress.Spreadsheet.Functions;
using NavSmartLib.Shared.HttpClients;

namespace MiriTec.Shared.ExcelFunctions.Tiger
{
    public class ExtNumFunction : FunctionBase
    {
        public override string FunctionName => "_EXTNUM";

        /// <summary>
        /// Built anew on every access. The order of these seven entries fixes the indices 0 to 6
        /// that EvaluateFunction reads.
        /// </summary>
        public override ParameterInfo[] FunctionParameters =>
            new ParameterInfo[]
            {
                new ParameterInfo(ParameterType.Reference), //Cari_Kodu
                new ParameterInfo(ParameterType.Reference), //Tarih
                new ParameterInfo(ParameterType.Reference), //Vade Yeteri
                new ParameterInfo(ParameterType.Reference), //DİP ND 
                new ParameterInfo(ParameterType.Reference), //Önceki Bakiye
                new ParameterInfo(ParameterType.Reference), //Önceki Bakiye DOlar
                new ParameterInfo(ParameterType.Reference) //Ek Bilgi
            };

        public ExtNumFunction(IBridgeFunctionsMap functionsMap, IBridgeServiceClient navBridge, string sessionId, string instanceName)
            : base(functionsMap, navBridge, sessionId, instanceName)
        {

        }

        public override ParameterValue EvaluateFunction(IList<ParameterValue> parameters, EvaluationContext context)
        {
            // Indexing is positional and unchecked. Positions 0, 1, 4 and 6 use the integer
            // helper, and positions 2, 3 and 5 use the general one.
            var cari_Kodu = GetIntParameterValue(parameters[0]);
            var tarih = GetIntParameterValue(parameters[1]);
            var vade_Yeteri = GetParameterValue(parameters[2]);
            var dip_ND = GetParameterValue(parameters[3]);
            var onceki_Bakiye = GetIntParameterValue(parameters[4]);
            var onceki_Bakiye_Dolar = GetParameterValue(parameters[5]);
            var ek_Bilgi = GetIntParameterValue(parameters[6]);

            // The argument order here mirrors the declaration order. Swapping two variables
            // changes what GetFormulaResult receives at each position.
            var result = GetFormulaResult(cari_Kodu, tarih, vade_Yeteri, dip_ND, onceki_Bakiye, onceki_Bakiye_Dolar, ek_Bilgi);

            return result;
        }


    }
}
