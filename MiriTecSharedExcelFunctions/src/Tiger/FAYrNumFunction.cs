/*
 * Defines the _FAYRNUM spreadsheet function, which takes seven cell-reference arguments.
 * EvaluateFunction converts each argument with the inherited helper for its position. It then
 * forwards the seven values in declared order to GetFormulaResult, whose return value becomes the
 * result.
 */
using System.Collections.Generic;
using DevExpress.Spreadsheet.Functions;
using NavSmartLib.Shared.HttpClients;

namespace MiriTec.Shared.ExcelFunctions.Tiger
{
    public class FAYrNumFunction : FunctionBase
    {
        public override string FunctionName => "_FAYRNUM";

        /// <summary>
        /// A new array is created on every access. Positions 0 to 6 line up with the indices read
        /// in EvaluateFunction.
        /// </summary>
        public override ParameterInfo[] FunctionParameters =>
            new ParameterInfo[]
            {
                new ParameterInfo(ParameterType.Reference), //CariKodu
                new ParameterInfo(ParameterType.Reference), //Tarih
                new ParameterInfo(ParameterType.Reference), //Evrak_Seri_No
                new ParameterInfo(ParameterType.Reference), //Servis_Aramayacak
                new ParameterInfo(ParameterType.Reference), //Son_Yil
                new ParameterInfo(ParameterType.Reference), //Enviter_Ihtiyaci
                new ParameterInfo(ParameterType.Reference) //Kdv_Dahil
            };

        public FAYrNumFunction(IBridgeFunctionsMap functionsMap, IBridgeServiceClient navBridge, string sessionId, string instanceName)
            : base(functionsMap, navBridge, sessionId, instanceName)
        {

        }

        public override ParameterValue EvaluateFunction(IList<ParameterValue> parameters, EvaluationContext context)
        {
            // Arguments are fetched by fixed index with no count check. Positions 0, 2, 4 and 5
            // are converted as integers.
            var cariKodu = GetIntParameterValue(parameters[0]);
            // Positions 1, 3 and 6 go through the general helper.
            var tarih = GetParameterValue(parameters[1]);
            var evrak_Seri_No = GetIntParameterValue(parameters[2]);
            var servis_Aramayacak = GetParameterValue(parameters[3]);
            var son_Yil = GetIntParameterValue(parameters[4]);
            var enviter_Ihtiyaci = GetIntParameterValue(parameters[5]);
            var kdv_Dahil = GetParameterValue(parameters[6]);

            // Values are passed in declared order. Keeping both lists aligned keeps each value at
            // its expected position.
            var result = GetFormulaResult(cariKodu, tarih, evrak_Seri_No, servis_Aramayacak, son_Yil, enviter_Ihtiyaci, kdv_Dahil);

            return result;
        }


    }
}
