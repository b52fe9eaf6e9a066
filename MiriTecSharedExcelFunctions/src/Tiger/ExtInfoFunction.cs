/*
 * Defines the _EXTINFO spreadsheet function, which takes five cell-reference arguments and
 * converts each one through an inherited helper. It passes the converted values, in declared
 * order, to the inherited GetFormulaResult and returns that result as the cell value.
 */
using System.Collections.Generic;
using DevExpress.Spreadsheet.Functions;
using NavSmartLib.Shared.HttpClients;

namespace MiriTec.Shared.ExcelFunctions.Tiger
{
    public class ExtInfoFunction : FunctionBase
    {
        public override string FunctionName => "_EXTINFO";

        /// <summary>
        /// Each read builds a new array. An entry's position is the index EvaluateFunction reads,
        /// so reordering entries here needs the same change there.
        /// </summary>
        public override ParameterInfo[] FunctionParameters =>
            new ParameterInfo[]
            {
                new ParameterInfo(ParameterType.Reference), //Cari_Kod
                new ParameterInfo(ParameterType.Reference), //Tarih
                new ParameterInfo(ParameterType.Reference), //En Geç Tarihi
                new ParameterInfo(ParameterType.Reference), //Sipariş Kodu
                new ParameterInfo(ParameterType.Reference) //Vade Yeteri
            };

        public ExtInfoFunction(IBridgeFunctionsMap functionsMap, IBridgeServiceClient navBridge, string sessionId, string instanceName)
            : base(functionsMap, navBridge, sessionId, instanceName)
        {

        }

        public override ParameterValue EvaluateFunction(IList<ParameterValue> parameters, EvaluationContext context)
        {
            // Arguments are read by fixed index with no count check. Positions 0 to 3 go through
            // the integer helper.
            var cari_Kod = GetIntParameterValue(parameters[0]);
            var tarih = GetIntParameterValue(parameters[1]);
            var en_Gec_Tarihi = GetIntParameterValue(parameters[2]);
            var siparis_Kodu = GetIntParameterValue(parameters[3]);

            // The last argument goes through the general helper rather than the integer one.
            var vade_Yeteri = GetParameterValue(parameters[4]);

            var result = GetFormulaResult(cari_Kod, tarih, en_Gec_Tarihi, siparis_Kodu, vade_Yeteri);

            return result;
        }


    }
}
