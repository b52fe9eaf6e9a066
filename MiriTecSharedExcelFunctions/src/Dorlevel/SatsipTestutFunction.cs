using DevExpress.Spreadsheet.Functions;
using NavSmartLib.Shared.HttpClients;
using System.Collections.Generic;

namespace MiriTec.Shared.ExcelFunctions.Dorlevel
{
    /// <summary> SATSIP_TESTUT(P1;P2;P3;...;P25) </summary>
    ///
    /// <remarks>
    /// Fatura hesaplamasıyla ilgili "Testüt" yapılmasını sağlar.
    /// Satış sipariş faturalarında, sipariş unsurlarından "Testüt"
    /// ismindeki bir unsur ilgili siparişin faturalanmasında
    /// otomatik hesaplanarak ilgili bu unsura ilgili bedelin
    /// yazılmasına olanak sağlar.
    ///
    /// P1	        Stok kodu boş olamaz. Eğer sipariş satırlarıdan
    /// satır bazlı testüt yapılmaması isteniyorsa sabit bir stok
    /// kodu girilmelidir. Stok unsuru ile kapama yapılmıyorsa ve
    /// "Teklif Stoktan Düşsün" seçeneği seçiliyken faturaya
    /// stok unsuru verilmeyecekse normal bir STOK kodu girilmelidir
    /// ki sistem sipariş ile kapatma olarak algıyabilsin.
    /// Siparişi kapatacak stok, B-İ-('PLSIPSABITSTOK') ile istenen
    /// depodan peşin çıkış faturası kesecektir.
    /// Yine bu stok, PKTestutOlmasaydi seçili hesap koduna göre
    /// C seçiliyorsa hesap kodu alıcı, S seçili ise potansiyel olarak hesap kodu verici
    /// gibi basılacaktır. Tevkifatlı Alışlarda tevkifatsız
    /// fatura kaydı oluşması söz konusu olabilir.
    /// Bu yüzden stokların E tipinde olması tavsiye edilir.
    ///
    /// P2	        Hesap kodu boş ise veritabanındaki
    /// OFFLINE_CARIKODU kodu atanır.
    /// P3	        Testüt hesabında depo numarası
    /// kaynak depodur.
    /// P4	        Doldurulursa olarakta kapatmasını istediğiniz
    /// proje stoktan bağımsız olarak belirlenen proje altona aktarılır.
    /// P5	        Döviz cinsi (USD) vb.
    /// P6	        P2'deki cari hesabın bu parametredeki para kuru
    /// baz alınır. Örnek; CARI SATIŞ hesabının kur bilgisi
    /// 15 ise 15*P6 bu formülle değer elde edilir.
    /// P7	        Serino boş olamaz faturada stok serino zorunluysa
    /// stok serino numarası bu alana yazılır.
    /// P8	        Öncelikle cari hesaba ait bir döviz kuru varsa işlem
    /// bu kur üzerinden yapılır. Cari hesapta ilgili döviz kuru
    /// tanımlanmamışsa istenen tarih üzerinden bir kur getirtilir.
    /// Şimdiki tarih için PkMzBugun() fonksiyonu kullanılmalıdır.
    /// P9	        Varsa PkAltProje kodu atanır.
    /// P10         (N) Fatura stok aciklama-1 alanıdır.
    /// P11	        (D) Fatura stok aciklama-2 alanıdır.
    /// P12     	(N) Fatura stok aciklama-3 alanıdır.
    /// P13     	(N) Fatura cari hesap aciklama-1 alanıdır.
    /// P14     	(D) Fatura cari hesap aciklama-2 alanıdır.
    /// P15     	(N) Fatura cari hesap aciklama-3 alanıdır.
    /// P16     	(D) Birim kodu NULL gönderilirse "ADET" seçilir.
    /// P17     	(E) NULL gönderilirse DKAno '1' gönderilir.
    /// P18     	(D) Default:0  Faturanın iadeli kesilip kesilmemesini belirler.
    /// 0:E-Fatura, 1:E-Arşiv Fatura, 2:E-İrsaliye
    /// P19         (N) Alt Firmaya Genel Transferi Prm. Boş gönderilirse sipariş indirim unsurları
    /// BI ALISDISCOUNT ve BITTLDISCOUNT faturaya taşınmaz.
    /// Eğer ['∅'] olarak gönderilirse beklendiği gibi sipariş
    /// altlarındaki indirimler ilgili alanlara aktarılır. (Muhasebe çalışıyorsa)
    /// P20         (N) Alt Firmaya Genel Transferi Prm. Boş gönderilirse
    /// sipariş masraf unsurları BI ALISEXPENSES ve
    /// BITTLEXPENSES faturaya taşınmaz. Eğer ['∅'] olarak
    /// gönderilirse beklendiği gibi sipariş altlarındaki
    /// unurlar ilgili alanlara aktarılır.(Muhasebe çalışıyorsa)
    /// P21         (D) Siparişte seçili olan birimi dikkate alır.
    /// '∅' boşolarak gönderildiğinde standart fatura ana birimini dikkate alır.
    /// P22         (D) 1 İse MIKTAR KG hesabını dikkate alır.
    /// 'P19-P20'	soldan sağa sırasına göre istenen -P6,-P7,-P8 bu parametreleri
    /// hiç bir hesaplamaya sokmadan değer ilgili alanlara aktarır.
    ///
    /// P23	(N) Eğer boş olursa sipariş baz alınarak kesilen testüt faturasının
    /// sipariş karşılığı aktarılan satır indirimlerini tek bir değer olarak aktarır.
    /// Faturanın genel satır indirimlerinde "GSI" butonu tıklanmadan oluşup
    /// unsurlara görünmeyen satır indirimlerini dolar bazda karşılıkları ile
    /// unsurlara aktarır.
    ///
    /// P24	(D) Kullanıcı B-İ veya F-Fİ tipinde fatura seçeneği
    /// seçiyor ise belgeNo üreteceğinden. Eğer bu alan boş
    /// girilirse PKTestutKayitNoDegeri param verisi alınır.
    /// </remarks>
    public class SatsipTestutFunction : FunctionBase
    {
        /// <summary>
        /// The sheet calls this function by the name SATSIP_TESTUT, and existing formulas depend on
        /// that exact name.
        /// </summary>
        public override string FunctionName { get { return "SATSIP_TESTUT"; } }

        /// <summary>
        /// There are 25 value slots, P1 to P25. They must match the fixed indexes 0 to 24 read in
        /// EvaluateFunction.
        /// </summary>
        public override ParameterInfo[] FunctionParameters
        {
            get
            {
                // The remarks describe P1 to P24, but 25 slots are declared and all 25 are
                // forwarded.
                return new ParameterInfo[] {
                    new ParameterInfo(ParameterType.Value),
                    new ParameterInfo(ParameterType.Value),
                    new ParameterInfo(ParameterType.Value),
                    new ParameterInfo(ParameterType.Value),
                    new ParameterInfo(ParameterType.Value),
                    new ParameterInfo(ParameterType.Value),
                    new ParameterInfo(ParameterType.Value),
                    new ParameterInfo(ParameterType.Value),
                    new ParameterInfo(ParameterType.Value),
                    new ParameterInfo(ParameterType.Value),
                    new ParameterInfo(ParameterType.Value),
                    new ParameterInfo(ParameterType.Value),
                    new ParameterInfo(ParameterType.Value),
                    new ParameterInfo(ParameterType.Value),
                    new ParameterInfo(ParameterType.Value),
                    new ParameterInfo(ParameterType.Value),
                    new ParameterInfo(ParameterType.Value),
                    new ParameterInfo(ParameterType.Value),
                    new ParameterInfo(ParameterType.Value),
                    new ParameterInfo(ParameterType.Value),
                    new ParameterInfo(ParameterType.Value),
                    new ParameterInfo(ParameterType.Value),
                    new ParameterInfo(ParameterType.Value),
                    new ParameterInfo(ParameterType.Value),
                    new ParameterInfo(ParameterType.Value)
                    };
            }
        }

        /// <summary>
        /// The constructor only passes the bridge, session and instance values on to FunctionBase.
        /// </summary>
        public SatsipTestutFunction(IBridgeServiceClient bridgeServiceClient, string sessionId, string instanceName) : base(bridgeServiceClient, sessionId, instanceName) { }

        /// <summary>
        /// This forwards to "Nsiptestut" with leading argument "7". Unlike SATSIP_TESMIK, it
        /// inserts no literal, so P1 to P25 reach the routine in their numbered order.
        /// </summary>
        public override ParameterValue EvaluateFunction(IList<ParameterValue> parameters, EvaluationContext context)
        {
            //-- Given Parameters
            object P1 = GetParameterValue(parameters[0]);
            object P2 = GetParameterValue(parameters[1]);
            object P3 = GetParameterValue(parameters[2]);
            object P4 = GetParameterValue(parameters[3]);
            object P5 = GetParameterValue(parameters[4]);
            object P6 = GetParameterValue(parameters[5]);
            object P7 = GetParameterValue(parameters[6]);
            object P8 = GetParameterValue(parameters[7]);
            object P9 = GetParameterValue(parameters[8]);
            object P10 = GetParameterValue(parameters[9]);
            object P11 = GetParameterValue(parameters[10]);
            object P12 = GetParameterValue(parameters[11]);
            object P13 = GetParameterValue(parameters[12]);
            object P14 = GetParameterValue(parameters[13]);
            object P15 = GetParameterValue(parameters[14]);
            object P16 = GetParameterValue(parameters[15]);
            object P17 = GetParameterValue(parameters[16]);
            object P18 = GetParameterValue(parameters[17]);
            object P19 = GetParameterValue(parameters[18]);
            object P20 = GetParameterValue(parameters[19]);
            object P21 = GetParameterValue(parameters[20]);
            object P22 = GetParameterValue(parameters[21]);
            // P23 is read through GetIntParameterValue, so the routine receives an int instead of
            // the raw cell value. That conversion is what makes an empty or non-numeric cell's
            // outcome depend on GetIntParameterValue.
            int P23 = GetIntParameterValue(parameters[22]);
            object P24 = GetParameterValue(parameters[23]);
            object P25 = GetParameterValue(parameters[24]);
            //-- Given Parameters

            var result = GetFormulaResult("Nsiptestut", "7", P1, P2, P3, P4,
                P5, P6, P7, P8, P9, P10,
                P11, P12, P13, P14, P15,
                P16, P17, P18, P19, P20, P21,
                P22, P23, P24, P25);

            // The bridge result is passed back to the sheet unchanged.
            return result;
        }
    }
}
