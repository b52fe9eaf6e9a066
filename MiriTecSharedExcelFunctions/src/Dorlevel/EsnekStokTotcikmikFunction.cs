using System;
using System.Collections.Generic;
using DevExpress.Spreadsheet.Functions;
using NavSmartLib.Shared.HttpClients;

namespace MiriTec.Shared.ExcelFunctions.Dorlevel
{
    /// <summary>
    /// Sheet formula ESNEK_STOK_TOTCIKMIK; nineteen arguments sent to Nesneksttot with selector 3.
    /// </summary>
    public class EsnekStokTotcikmikFunction : FunctionBase
    {
        /// <summary>
        /// Users type this name in the sheet; renaming it breaks saved workbooks.
        /// </summary>
        public override string FunctionName => "ESNEK_STOK_TOTCIKMIK";

        /// <summary>
        /// Kendi belirlediğiniz fonksiyon parametreleri
        /// </summary>
        public override ParameterInfo[] FunctionParameters
        {
            get
            {
                // Nineteen slots; positions 11 to 18 feed the extra depot and material arguments,
                // so order must match the indexes read below.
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
                    new ParameterInfo(ParameterType.String), // Miktar firma guncelleme veritabanı tipi
                    new ParameterInfo(ParameterType.String), // Depo veritabanı (opsiyonel)
                    new ParameterInfo(ParameterType.String), // Depo firma veritabanı (opsiyonel)
                    new ParameterInfo(ParameterType.String), // Depo firma veritabanı tipi (opsiyonel)
                    new ParameterInfo(ParameterType.String), // Malzeme firma veritabanı
                    new ParameterInfo(ParameterType.String), // Depo firma veritabanı
                    new ParameterInfo(ParameterType.String), // Malzeme firma veritabanı tipi
                    new ParameterInfo(ParameterType.String), // Depo firma veritabanı tipi
                    new ParameterInfo(ParameterType.String)  // Malzeme donem firma veritabanı tipi (opsiyonel)
                };
            }
        }

        /// <summary>
        /// The selector of the "Nesneksttot" call: 3 for issues, 1 for receipts (ESNEK_STOK_TOTGIRMIK).
        /// </summary>
        protected virtual int Selector => 3;

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="bridgeServiceClient"></param>
        /// <param name="sessionId"></param>
        public EsnekStokTotcikmikFunction(IBridgeServiceClient bridgeServiceClient, string sessionId, string instanceName) : base(bridgeServiceClient, sessionId, instanceName) { }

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
            // Unlike the Nesnekstmik functions, the value and quantity database types here stay
            // strings; only parameters 13, 16 and 17 are parsed as ints.
            var degerFirmaVeritabaniTipi = GetParameterValue(parameters[5]);
            var miktar = GetParameterValue(parameters[6]);
            var tarih = GetParameterValue(parameters[7]);
            var miktarVeritabani = GetParameterValue(parameters[8]);
            var miktarFirmaVeritabaniTipi = GetParameterValue(parameters[9]);
            var miktarFirmaGuncellemeVeritabaniTipi = GetParameterValue(parameters[10]);
            var depoVeritabani = GetParameterValue(parameters[11]);
            var depoFirmaVeritabani = GetParameterValue(parameters[12]);
            var depoFirmaVeritabaniTipi = GetIntParameterValue(parameters[13]);
            var malzemeFirmaVeritabani = GetParameterValue(parameters[14]);
            // Index 15 is a second depot company database argument, distinct from index 12; both
            // are sent.
            var depoFirmaVeritabani2 = GetParameterValue(parameters[15]);
            var malzemeFirmaVeritabaniTipi = GetIntParameterValue(parameters[16]);
            var depoFirmaVeritabaniTipi2 = GetIntParameterValue(parameters[17]);
            // Last sheet argument, sent in the final position after a fixed empty string.
            var malzemeDonemFirmaVeritabaniTipi = GetParameterValue(parameters[18]);
            //Sanki ExceldeEsnekstok(X;Y;....Z) parametreleri sırayla sonuna ekleniyor.
            var formulaResult = GetFormulaResult("Nesneksttot", new object[] { Selector, alanAdi, deger, depo, maliYil, degerVeritabani, degerFirmaVeritabaniTipi, miktar, tarih, miktarVeritabani, miktarFirmaVeritabaniTipi, miktarFirmaGuncellemeVeritabaniTipi, depoVeritabani, depoFirmaVeritabani, depoFirmaVeritabaniTipi, 0, malzemeFirmaVeritabani, depoFirmaVeritabani2, malzemeFirmaVeritabaniTipi, depoFirmaVeritabaniTipi2, "", malzemeDonemFirmaVeritabaniTipi });
            // The bridge result is returned to the cell unchanged.
            return formulaResult;
        }
    }
}
