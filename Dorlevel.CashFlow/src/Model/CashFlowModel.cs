using Newtonsoft.Json;
using System;
using System.Globalization;

namespace Dorlevel.CashFlow.Model
{
    public class CashFlowModel
    {
        //Rapor Tipi Gunluk,haftalik,aylik
        public CashFlowPeriodType PeriodType;

        //Baslangic zamani
        public DateTime StartDate;
        //bitis zamani
        public DateTime EndDate;

        /// <summary>
        /// Task Id  yeni kayıt ise 0
        /// </summary>
        public int CashFlowId;

        //Rapor verilerinde yetersiz bulunan kayıtlar için tahminleri kullanıp kullanmadığı
        public bool UseForecastData;

        public bool IsDrilledDown { get; set; }

        //Tahsilat ve Odemede sube hareketleri icerildi mi
        public bool UseIncludeBranches;
        //Vade Tarihi yerine Islem Tarihini Kullan
        public bool UseCash;

        //Sorgunun en firtindaki gun parametresi degismez
        public DateTime BaseStartDate;

        [JsonIgnore()]
        public CultureInfo ActiveCulture = new CultureInfo("tr-TR");

        /// <summary>
        /// Not serialized; it must expose weekDesc, which weekly period names read.
        /// </summary>
        [JsonIgnore()]
        public dynamic Language;

        //Aktif olan periyottun izahi
        internal string GetReportPeriodTypeInfo()
        {
            // EndDate is one past the last day unless drilled down, so a day is taken off: 01.03
            // to 01.04 shows "(01.03.yyyy - 31.03.yyyy)".
            return "(" +
                        this.StartDate.ToString("dd.MM.yyyy", this.ActiveCulture) +
                        " - " +
                        this.EndDate.AddDays(this.IsDrilledDown ? 0 : -1).ToString("dd.MM.yyyy", this.ActiveCulture) +
                        ")"
                ;
        }
    }
}
