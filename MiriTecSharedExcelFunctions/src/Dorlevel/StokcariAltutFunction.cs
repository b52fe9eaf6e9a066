using DevExpress.Spreadsheet.Functions;
using NavSmartLib.Shared.HttpClients;
using System.Collections.Generic;

namespace MiriTec.Shared.ExcelFunctions.Dorlevel
{
    /// <summary> STOKCARI_ALTUT(P1;P2;P3;...;P22) </summary>
    ///
    /// <remarks>
    /// Fonksiyon, fatura hesaplamasıyla ilgili "ALTÜT" yapılmasını sağlar.
    /// Satış irsaliye-fatura kayıtlarında, fatura unsurlarından "ALTÜT"
    /// ismindeki bir unsur ilgili irsaliye-fatura kaydının toplamında
    /// otomatik olarak stok olan elemanlara ilgili birim kg'nin özkütle
    /// (BIRIMLER tablosunda BiMIKTARHESAP alanında a=özkütle olarak belirtilmiş)
    /// değeri ile çarpıp bu unsura ilgili bedelin yazılmasına olanak sağlar.
    /// P1	Stok kodu boş olamaz.
    /// Eğer fatura satırlarıdan satır bazlı altüt yapılması
    /// isteniyorsa sabit bir stok kodu girilmelidir.
    /// Stok unsuru ile kapama yapılmıyorsa ve "Teklif
    /// Stoktan Düşsün" seçeneği seçiliyken faturaya stok unsuru
    /// verilmeyecekse normal bir STOK kodu girilmelidir ki sistem
    /// sipariş ile kapatma olarak algıyabilsin. Siparişi kapatacak stok,
    /// B-İ-('PLSIPSABITSTOK') ile istenen depodan peşin çıkış faturası kesecektir.
    /// Yine bu stok, PKTestutOlmasaydi seçili hesap koduna göre
    /// C seçiliyorsa hesap kodu alıcı, S seçili ise potansiyel olarak hesap
    /// kodu verici gibi basılacaktır. Tevkifatlı Alışlarda tevkifatsız fatura kaydı oluşması söz konusu olabilir. Bu yüzden stokların E tipinde olması tavsiye edilir.
    /// Default olarak 'S' tipindeki stoklarda fatura açamıyoruz. Sebebi stoğun işlem yapılmasını istediğimiz
    /// fatura tipine göre ekstra parametrelerin verilmesi gerekir.
    /// Örneğin reçeteli bir stoktan açılsın diyelim
    /// fatura yine tampon fatura açar. Parametrelerde müdahale sebebiyle
    /// üretimin bozulmaması için bize göre S stoklardan fatura açılmama durumu söz konusudur.
    /// P2	Hesap kodu boş ise veritabanındaki OFFLINE_CARIKODU kodu atanır.
    /// P3	Altüt hesabında depo numarası kaynak depodur.
    /// P4	Doldurulmaz, varsa mevcut proje kodu atanır.
    /// P5	Döviz cinsi (USD) vb.
    /// P6	P2'deki cari hesabın bu parametredeki para kuru baz alınır.
    /// Örnek; CARI SATIŞ hesabının kur bilgisi 15 ise 15*P6 bu formülle değer elde edilir.
    /// P7	Serino boş olamaz faturada stok serino zorunluysa stok serino numarası bu alana yazılır.
    /// P8	Öncelikle cari hesaba ait bir döviz kuru varsa işlem bu kur üzerinden
    /// yapılır. Cari hesapta ilgili döviz kuru tanımlanmamışsa
    /// istenen tarih üzerinden bir kur getirtilir. Şimdiki tarih için PkMzBugun() fonksiyonu kullanılmalıdır.
    /// P9	Varsa PkAltProje kodu atanır.
    /// P10	(N) Fatura stok aciklama-1 alanıdır.
    /// P11	(D) Fatura stok aciklama-2 alanıdır.
    /// P12	(N) Fatura stok aciklama-3 alanıdır.
    /// P13	(N) Fatura cari hesap aciklama-1 alanıdır.
    /// P14	(D) Fatura cari hesap aciklama-2 alanıdır.
    /// P15	(N) Fatura cari hesap aciklama-3 alanıdır.
    /// P16	(D) Birim kodu NULL gönderilirse "ADET" seçilir.
    /// P17	(E) NULL gönderilirse DKAno '1' gönderilir.
    /// P18	(N) Output por
    /// P19   Eklenip eklenmemesi konusunda kullanıcı yetkisi göz önünde bulundurulur.
    /// Eğer output bankası seçili olsa dahi kullanıcı yetkisi yoksa otomatik eklenmez.
    /// P20	(D) Döviz varlık defteri kaydı farklı olacak ise hesap verildiğinde kullanılır.
    /// Default:'YP KOMİSYON HESABI' Bu bilgi gönderilmez ise satır ekleme işlemi olmaz.
    /// P21	(D) Döviz varlık defteri kaydı farklı olacak ise stok verildiğinde kullanılır.
    /// Default:'YPKOMIS010' Bu bilgi gönderilmez ise satır ekleme işlemi olmaz.
    /// P22 (D) 1 İse MIKTAR KG hesabını dikkate alır.
    /// </remarks>
    public class StokcariAltutFunction : FunctionBase
    {
        /// <summary>
        /// The sheet calls this function by the name STOKCARI_ALTUT, and existing formulas depend
        /// on that exact name.
        /// </summary>
        public override string FunctionName { get { return "STOKCARI_ALTUT"; } }

        /// <summary>
        /// There are 22 value slots, matching parameters[0] through parameters[21].
        /// </summary>
        public override ParameterInfo[] FunctionParameters
        {
            get
            {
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
                    };
            }
        }


        /// <summary>
        /// The constructor only passes the bridge, session and instance values on to FunctionBase.
        /// </summary>
        public StokcariAltutFunction(IBridgeServiceClient bridgeServiceClient, string sessionId, string instanceName) : base(bridgeServiceClient, sessionId, instanceName) { }

        /// <summary>
        /// This forwards to "Nstcaltut" with P1 to P22 in their numbered order. It adds no filler,
        /// in contrast to the empty string STOKCARI_ALMIK sends before P20.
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
            // As in STOKCARI_ALMIK, P19 is converted to an int before it is sent. The other cells
            // stay as raw objects.
            int P19 = GetIntParameterValue(parameters[18]);
            object P20 = GetParameterValue(parameters[19]);
            object P21 = GetParameterValue(parameters[20]);
            object P22 = GetParameterValue(parameters[21]);
            //-- Given Parameters

            var result = GetFormulaResult("Nstcaltut", P1, P2, P3, P4,
                P5, P6, P7, P8, P9, P10,
                P11, P12, P13, P14, P15, P16,
                P17, P18, P19, P20, P21, P22);

            // The bridge result is passed back to the sheet unchanged.
            return result;
        }
    }
}
