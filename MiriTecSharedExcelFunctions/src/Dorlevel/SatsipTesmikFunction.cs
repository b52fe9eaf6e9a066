using DevExpress.Spreadsheet.Functions;
using NavSmartLib.Shared.HttpClients;
using System.Collections.Generic;

namespace MiriTec.Shared.ExcelFunctions.Dorlevel
{
    /// <summary>SATSIP_TESMIK(P1;P2;P3;...;P23) </summary>
    ///
    /// <remarks>
    /// Fonksiyon, Fatura hesaplamasıyla ilgili "Tesmik" yapılmasını sağlar.
    /// Satış sipariş faturalarında, sipariş unsurlarından "Tesmik"
    /// ismindeki bir unsur ilgili siparişin faturalanmasında
    /// otomatik hesaplanarak ilgili bu unsura ilgili bedelin yazılmasına
    /// olanak sağlar.
    ///
    /// P1	        Stok kodu boş olamaz. Eğer sipariş satırlarından satır
    /// bazlı tesmik yapılmaması isteniyorsa sabit bir stok kodu
    /// girilmelidir. Stok unsuru ile kapama yapılmıyorsa ve
    /// "Teklif Stoktan Düşsün" seçeneği seçiliyken faturaya stok unsuru verilmeyecekse
    /// normal bir STOK kodu girilmelidir ki sistem sipariş ile kapatma olarak algıyabilsin.
    /// Siparişi kapatacak stok, B-İ-('STOK KODU') ile istenen depodan peşin çıkış faturası
    /// kesecektir. Aynı stokları arttırarak sipariş yazılması durumunda tesmik hesabı doğru yapılmaz.
    /// Örneğin h=20, k=20 ise tesmik 20-10=10 yapar. Fakat 10'ar stok gelidir toplam olarak 20 olmalıdır.
    ///
    /// P2	        Hesap kodu boş ise veritabanındaki OFFLINE_CARIKODU kodu atanır.
    /// P3	        Tesmik hesabında depo numarası kaynak depodur.
    /// P4	        Doldurulmaz, varsa mevcut proje kodu atanır.
    /// P5	        Döviz cinsi (USD) vb.
    /// P6	        P2'deki cari hesabın bu parametredeki para kuru baz alınır. Örnek; CARI SATIŞ hesabının kur bilgisi 15 ise 15*P6 bu formülle değer elde edilir.
    /// P7	        Serino boş olamaz faturada stok serino zorunluysa stok serino numarası bu alana yazılır.
    /// P8	        Öncelikle cari hesaba ait bir döviz kuru varsa işlem bu kur üzerinden yapılır. Cari hesapta ilgili döviz kuru tanımlanmamışsa istenen tarih üzerinden bir kur getirtilir. Şimdiki tarih için PkMzBugun() fonksiyonu kullanılmalıdır.
    /// P9	        Varsa PkAltProje kodu atanır.
    /// P10         (N) Fatura stok aciklama-1 alanıdır.
    /// P11         (D) Fatura stok aciklama-2 alanıdır.
    /// P12         (N) Fatura stok aciklama-3 alanıdır.
    /// P13         (N) Fatura cari hesap aciklama-1 alanıdır.
    /// P14         (D) Fatura cari hesap aciklama-2 alanıdır.
    /// P15         (N) Fatura cari hesap aciklama-3 alanıdır.
    /// P16         (D) Birim kodu NULL gönderilirse "ADET" seçilir.
    /// P17         (E) NULL gönderilirse DKAno '1' gönderilir.
    /// P18         (D) Default:0 'tesmik' birim fiyat hesabında 'sipariş' unsurunun hesaba katılıp katılamayacağını belirler. Fatura birim fiyatına orjinal sipariş fiyatı olarak atanmak istenmiyorsa bu param 0 gönderebilir veya NULL gönderilebilir. '1' gönderilirse sipariş fiyatı orjinal fiyat olarak fatura satırına ilgili alanlara güncellenir.
    /// P19         Boş gönderilirse sipariş indirim unsurları BI ALISDISCOUNT ve BITTLDISCOUNT faturaya taşınmaz. Eğer ['∅'] olarak gönderilirse beklendiği gibi sipariş altlarındaki indirimler ilgili alanlara aktarılır.
    /// P20         Boş gönderilirse sipariş masraf unsurları BI ALISEXPENSES ve BITTLEXPENSES faturaya taşınmaz. Eğer ['∅'] olarak gönderilirse beklendiği gibi sipariş altlarındaki unurlar ilgili alanlara aktarılır.
    /// 'P19-P20'    soldan sağa sırasına göre istenen -P6,-P7,-P8 bu parametreleri hiç bir hesaplamaya sokmadan değer ilgili alanlara aktarır.
    /// P21         Siparişte seçili olan birimi dikkate alır
    /// P22         1 İse 1 MIKTAR KG hesabını dikkate alır.
    /// </remarks>
    public class SatsipTesmikFunction : FunctionBase
    {
        /// <summary>
        /// The sheet calls this function by the name SATSIP_TESMIK, so renaming it breaks every
        /// workbook formula that already uses it.
        /// </summary>
        public override string FunctionName { get { return "SATSIP_TESMIK"; } }

        /// <summary>
        /// There are 23 value slots, P1 to P23. EvaluateFunction reads parameters[0] through
        /// parameters[22] by fixed index, so this list and those reads must stay the same length.
        /// </summary>
        public override ParameterInfo[] FunctionParameters
        {
            get
            {
                // The remarks document P1 to P22, but 23 slots are declared. P23 still has a slot
                // and is forwarded.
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
                    new ParameterInfo(ParameterType.Value)
                    };
            }
        }


        /// <summary>
        /// The bridge client, session id and instance name all go straight to FunctionBase, which
        /// makes the remote call in GetFormulaResult.
        /// </summary>
        public SatsipTesmikFunction(IBridgeServiceClient bridgeServiceClient, string sessionId, string instanceName) : base(bridgeServiceClient, sessionId, instanceName) { }

        /// <summary>
        /// This forwards the cells to the native routine "Nsiptesmik" with the fixed leading
        /// argument "7". Position is what matters: a literal 0 sits between P21 and P22, so P22 and
        /// P23 arrive one slot later than their numbering suggests. Reordering or removing that 0
        /// shifts every later argument the routine receives.
        /// </summary>
        public override ParameterValue EvaluateFunction(IList<ParameterValue> parameters, EvaluationContext context)
        {
            //-- Given Parameters
            object P1 = GetParameterValue(parameters[0]);
            // Each cell is read as a plain object, so its type is left for the bridge routine to
            // interpret.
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
            // P23 is the last declared slot. It is read as an object like the rest, and no integer
            // conversion is applied.
            object P23 = GetParameterValue(parameters[22]);
            //-- Given Parameters

            var result = GetFormulaResult("Nsiptesmik", "7", P1, P2, P3, P4,
                P5, P6, P7, P8, P9, P10,
                P11, P12, P13, P14, P15, P16,
                P17, P18, P19, P20, P21, 0, P22, P23);

            // The bridge result goes back to the sheet unchanged. Its form and its error handling
            // depend on GetFormulaResult.
            return result;
        }
    }
}
