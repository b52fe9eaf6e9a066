/*
 * Exposes the spreadsheet function ESNEK_STOK_CIKTUT, which takes eleven text arguments from a
 * cell formula and passes them in order to GetFormulaResult under the name "Nesnekstmik".
 * EvaluateFunction reads each argument through the base-class helpers and builds a
 * thirteen-element array. The array holds the selector 4 first, then the eleven values, with a
 * literal 1 added after the fifth value. Whatever GetFormulaResult returns becomes the cell value.
 * The bridge client, session id and instance name given to the constructor go straight to
 * FunctionBase and are not kept here.
 */
using System;
using System.Collections.Generic;
using DevExpress.Spreadsheet.Functions;
using NavSmartLib.Shared.HttpClients;

namespace MiriTec.Shared.ExcelFunctions.Dorlevel
{
    /// <summary>
    /// Shares its argument list, target name and array layout with ESNEK_STOK_GIRTUT; the two
    /// differ only in the leading selector, which is 4 here and 2 there.
    /// </summary>
    public class EsnekStokCiktutFunction : FunctionBase
    {
        public override string FunctionName => "ESNEK_STOK_CIKTUT";

        /// <summary>
        /// Kendi belirlediğiniz fonksiyon parametreleri
        /// </summary>
        public override ParameterInfo[] FunctionParameters
        {
            get
            {
                // A new array is built on every read. Its eleven entries fix the argument order
                // that EvaluateFunction reads by index 0 to 10, so adding or moving an entry means
                // changing those indexes too.
                return new[]
                {
                    new ParameterInfo(ParameterType.String),   //Alan adı
                    new ParameterInfo(ParameterType.String),    //Deger
                    new ParameterInfo(ParameterType.String),    //Depo
                    new ParameterInfo(ParameterType.String),    //Mali Yıl
                    new ParameterInfo(ParameterType.String),    //Deger Veritabanı
                    new ParameterInfo(ParameterType.String), // Deger firma veritabanı tipi
                    new ParameterInfo(ParameterType.String),    //Miktar
                    new ParameterInfo(ParameterType.String),    //Tarih
                    new ParameterInfo(ParameterType.String),    //Miktar Veritabanı
                    new ParameterInfo(ParameterType.String), // Miktar firma veritabanı tipi
                    new ParameterInfo(ParameterType.String) // Miktar firma güncelleme veritabanı tipi
                };
            }
        }

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="bridgeServiceClient"></param>
        /// <param name="sessionId"></param>
        public EsnekStokCiktutFunction(IBridgeServiceClient bridgeServiceClient, string sessionId, string instanceName) : base(bridgeServiceClient, sessionId, instanceName) { }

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
            var depo = GetParameterValue(parameters[2]);
            var maliYil = GetParameterValue(parameters[3]);
            var degerVeritabani = GetParameterValue(parameters[4]);
            // Positions 5, 8 and 9 are read through GetIntParameterValue although they are
            // declared as String. The other positions, including 10, are read through
            // GetParameterValue.
            var degerFirmaVeritabaniTipi = GetIntParameterValue(parameters[5]);
            var miktar = GetParameterValue(parameters[6]);
            var tarih = GetParameterValue(parameters[7]);
            var miktarVeritabani = GetIntParameterValue(parameters[8]);
            var miktarFirmaVeritabaniTipi = GetIntParameterValue(parameters[9]);
            var miktarFirmaGuncellemeVeritabaniTipi = GetParameterValue(parameters[10]);
            //Sanki ExceldeEsnekstok(X;Y;....Z) parametreleri sırayla sonuna ekleniyor.
            var formulaResult = GetFormulaResult("Nesnekstmik", new object[] { 4, alanAdi, deger, depo, maliYil, degerVeritabani, 1, degerFirmaVeritabaniTipi, miktar, tarih, miktarVeritabani, miktarFirmaVeritabaniTipi, miktarFirmaGuncellemeVeritabaniTipi });
            // In the array sent above, the literal 1 is at index 6 and the value-database type is
            // at index 7, so the quantity starts at index 8. ESNEK_STOK_CIKMIK swaps that pair and
            // sends the type before a 0.
            return formulaResult;
        }
    }
}
