/*
 * Exposes the spreadsheet function ESNEK_STOK_LOKALDEPOBAKIYE, which takes four text arguments and
 * passes them after the selector 3 to GetFormulaResult under the name "Nesnekstlokaldepo".
 * Whatever that call returns becomes the cell value. ESNEK_STOK_LOKALDEPOTOPCIKMIK and
 * ESNEK_STOK_LOKALDEPOTOPGIRMIK call the same name with the same four arguments and use selectors
 * 2 and 1.
 */
using System;
using System.Collections.Generic;
using DevExpress.Spreadsheet.Functions;
using NavSmartLib.Shared.HttpClients;

namespace MiriTec.Shared.ExcelFunctions.Dorlevel
{
    public class EsnekStokLokaldepobakiyeFunction : FunctionBase
    {
        public override string FunctionName => "ESNEK_STOK_LOKALDEPOBAKIYE";

        /// <summary>
        /// Kendi belirlediğiniz fonksiyon parametreleri
        /// </summary>
        public override ParameterInfo[] FunctionParameters
        {
            get
            {
                // These four entries fix the argument order that EvaluateFunction reads by index 0
                // to 3. Each index is read directly, so the list it receives must hold all four
                // positions.
                return new[]
                {
                    new ParameterInfo(ParameterType.String),   //Alan adı
                    new ParameterInfo(ParameterType.String),    //Deger
                    new ParameterInfo(ParameterType.String),    //Depo
                    new ParameterInfo(ParameterType.String)     //Tarih
                };
            }
        }

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="bridgeServiceClient"></param>
        /// <param name="sessionId"></param>
        public EsnekStokLokaldepobakiyeFunction(IBridgeServiceClient bridgeServiceClient, string sessionId, string instanceName) : base(bridgeServiceClient, sessionId, instanceName) { }

        /// <summary>
        /// Fonksiyonun çalıştığı alan
        /// </summary>
        /// <param name="parameters"></param>
        /// <param name="context"></param>
        /// <returns></returns>
        public override ParameterValue EvaluateFunction(IList<ParameterValue> parameters, EvaluationContext context)
        {
            //Parametreler
            var alanAdi = GetParameterValue(parameters[0]);
            var deger = GetParameterValue(parameters[1]);
            // Depo, at index 2, is the only argument read through GetIntParameterValue, although
            // it is declared as String.
            var depo = GetIntParameterValue(parameters[2]);
            var tarih = GetParameterValue(parameters[3]);
            //Sanki ExceldeEsnekstok(X;Y;....Z) parametreleri sırayla sonuna ekleniyor.
            var formulaResult = GetFormulaResult("Nesnekstlokaldepo", new object[] { 3, alanAdi, deger, depo, tarih });
            // The array sent is { 3, field name, value, depot, date }. The selector is always
            // element 0, and the four inputs keep their declared order after it.
            return formulaResult;
        }
    }
}
