/*
 * Defines the _INVCALCLIST1 spreadsheet function, which takes ten cell-reference arguments.
 * EvaluateFunction converts each argument by position through the inherited integer, date-time or
 * general helper. It then hands all ten values, in declared order, to GetFormulaResult and returns
 * that result unchanged.
 */
using System.Collections.Generic;
using DevExpress.Spreadsheet.Functions;
using NavSmartLib.Shared.HttpClients;

namespace MiriTec.Shared.ExcelFunctions.Tiger
{
    public class InvCalcList1Function : FunctionBase
    {
        public override string FunctionName => "_INVCALCLIST1";

        /// <summary>
        /// A fresh array of ten entries is built on every read. Their order sets the indices 0 to 9
        /// that EvaluateFunction uses.
        /// </summary>
        public override ParameterInfo[] FunctionParameters =>
            new ParameterInfo[]
            {
                new ParameterInfo(ParameterType.Reference), //Stok_Kodu
                new ParameterInfo(ParameterType.Reference), //Tarih
                new ParameterInfo(ParameterType.Reference), //End_Gec_Tarihi
                new ParameterInfo(ParameterType.Reference), //Depo
                new ParameterInfo(ParameterType.Reference), //Belge Seri Sira
                new ParameterInfo(ParameterType.Reference), //Sira
                new ParameterInfo(ParameterType.Reference), //Miktar
                new ParameterInfo(ParameterType.Reference), //Begen
                new ParameterInfo(ParameterType.Reference), //Hareket_Tipi
                new ParameterInfo(ParameterType.Reference) //Alt/ustDepo
            };

        public InvCalcList1Function(IBridgeFunctionsMap functionsMap,
            IBridgeServiceClient navBridge,
            string sessionId, string instanceName)
            : base(functionsMap, navBridge, sessionId, instanceName)
        {

        }

        public override ParameterValue EvaluateFunction(IList<ParameterValue> parameters, EvaluationContext context)
        {
            // Arguments are read by fixed index with no length check. Positions 0 and 5 are
            // integers.
            var stok_Kodu = GetIntParameterValue(parameters[0]);
            var tarih = GetParameterValue(parameters[1]);
            // Positions 2 and 3 go through the date-time helper.
            var en_Gec_Tarihi = GetDateTimeParameterValue(parameters[2]);
            var depo = GetDateTimeParameterValue(parameters[3]);
            var belge_Seri_Sira = GetParameterValue(parameters[4]);
            var sira = GetIntParameterValue(parameters[5]);
            var miktar = GetParameterValue(parameters[6]);
            // Positions 7, 8 and 9 are all read through the general helper. Position 9 is stored
            // under the name ustDepo.
            var begen = GetParameterValue(parameters[7]);
            var hareket_Tipi = GetParameterValue(parameters[8]);
            var ustDepo = GetParameterValue(parameters[9]);
            // All ten values are passed in the same order as declared. Changing one list without
            // the other shifts every later argument.
            var result = GetFormulaResult(stok_Kodu, tarih, en_Gec_Tarihi, depo, belge_Seri_Sira, sira, miktar, begen,
                hareket_Tipi, ustDepo);
            return result;
        }
    }
}
