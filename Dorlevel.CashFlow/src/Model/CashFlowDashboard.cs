/*
 * Splits the model's date range into back-to-back daily, weekly (ISO 8601) or monthly periods,
 * each with a display label, and holds the income and outgoing item lists and totals for the
 * report. PreparePeriods reads StartDate, EndDate and PeriodType from the model at call time, so
 * those must be set first. It walks the range period by period, using GetLastDayOfPeriod for each
 * boundary and GetFriendlyNameOfPeriod for each label. Week arithmetic always uses a fixed tr-TR
 * culture, while labels use the model's ActiveCulture.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;

namespace Dorlevel.CashFlow.Model
{
    public class CashFlowDashboard
    {
        public CashFlowModel CashFlowModel;

        //Periyotlar
        public List<CashFlowPeriod> Periods;
        
        //Tahsilat ve odeme kalemleri
        public List<CashFlowItem> IncomeCashFlowItems;
        public List<CashFlowItem> OutgoingCashFlowItems;

        #region "Ranoran Form Disi Dataları"
        //Bu rapordaki kullanmak uzere kullanicinin  sectigi periyot tipi
        public CashFlowPeriodType ReportPeriodType { get; internal set; }

        //Baslangic bakiyesi
        public decimal CashAtBeginningOfPeriod;

        //Toplam Tahsilatlar
        public decimal TotalCollection;
        //Toplam Odemeler
        public decimal TotalPayout;
        //Periyod Sonu Tahmini Bakiye
        //(Baslangic, Musteri Tahsilat, Odemeler Vadede Senetler ve Cekler Dahil)
        public decimal CashAtEndOfPeriod;
        #endregion

        
        public string CurrencySymbol;

        //web ye yazilacak olan rapor periyot aciklamasi
        public string ReportPeriodTypeInfo;
        public string ReportCompanyName;
        public string ReportCompanyDBName;
        public string ReportCompanyBrachCode;

        /// <summary>
        /// Display culture, copied from the model at construction; later changes to the model's
        /// ActiveCulture are not picked up.
        /// </summary>
        private CultureInfo ActiveCultureForFriendlyName;
        /// <summary>
        /// Fixed culture for week-number and week-start arithmetic, so boundaries do not shift with
        /// the display culture.
        /// </summary>
        private CultureInfo TrCultureForCalculationPeriods;        

        //Gerekce, Periyodun FriendlyNamesi Turkceden Calisma zamani kulturune goz atildiginda "agustos" gibi 
        //uluslararasi standartlarda "ağustos" olmasi gerektigi icin parse etmeyi beceremiyordum.
        public CashFlowDashboard(CashFlowModel pCashFlowModel)
        {
            this.CashFlowModel = pCashFlowModel;

            Periods = new List<CashFlowPeriod>();
            IncomeCashFlowItems = new List<CashFlowItem>();
            OutgoingCashFlowItems = new List<CashFlowItem>();

            ActiveCultureForFriendlyName = pCashFlowModel.ActiveCulture;
            TrCultureForCalculationPeriods = new CultureInfo("tr-TR");
        }

        /// <summary>
        /// Each period ends one second before the next begins, so the periods are contiguous and do
        /// not overlap.
        /// </summary>
        public void PreparePeriods()
        {
            // Resets the period id counter before building the list.
            CashFlowPeriod.IdInstance = 1;
            var start = this.CashFlowModel.StartDate;

            while (start < CashFlowModel.EndDate)
            {

                DateTime end = this.GetLastDayOfPeriod(start);
                // Clamps the last period to EndDate. For a monthly range 01.03.2020 to 15.03.2020
                // 00:00:00, end becomes 14.03 23:59:59; an EndDate with nonzero seconds is kept as
                // the inclusive end.
                if (end.AddSeconds(1) > CashFlowModel.EndDate)
                    end = (CashFlowModel.EndDate.Second == 0) ? CashFlowModel.EndDate.AddSeconds(-1) : CashFlowModel.EndDate;


                Periods.Add(new CashFlowPeriod()
                {
                    StartTime = start,
                    EndTime = end,
                    FriendlyName = GetFriendlyNameOfPeriod(start)
                });
                start = end.AddSeconds(1);
            }
        }

        private string GetFriendlyNameOfPeriod(DateTime pDateTime)
        {
            switch (CashFlowModel.PeriodType)
            {
                case CashFlowPeriodType.Daily:
                    // Gives the date as digits followed by the abbreviated day name in the display
                    // culture.
                    return pDateTime.ToString("dd.MM.yyyy ddd", this.ActiveCultureForFriendlyName);

                case CashFlowPeriodType.Weekly:
                    int weekOfYear = GetIso8601WeekOfYear(pDateTime.Date);
                    // ISO weeks 52/53 seen in January belong to the previous year, so the label
                    // uses that year: 01.01.2021 gives "53. ... '20"; ISO week 1 seen in December
                    // belongs to the next year: 30.12.2019 gives "1. ... '20".
                    DateTime currentYearEndOfWeek = (weekOfYear == 52 || weekOfYear == 53) && pDateTime.Month == 1 ? pDateTime.AddYears(-1) :
                                                    (weekOfYear == 1 && pDateTime.Month == 12) ? pDateTime.AddYears(1) : pDateTime;

                    return $"{weekOfYear}. {CashFlowModel.Language.weekDesc} '{currentYearEndOfWeek.ToString("yy", this.ActiveCultureForFriendlyName)}";

                case CashFlowPeriodType.Monthly:
                    // Gives the full month name, a space, an apostrophe and a two-digit year.
                    return $"{pDateTime.ToString("MMMM ", this.ActiveCultureForFriendlyName)}'{pDateTime.ToString("yy", this.ActiveCultureForFriendlyName)}";

                default:
                    return pDateTime.ToString();
            }
        }

        /// <summary>
        /// Returns the last second of the period containing the given date, such as 23:59:59 of the
        /// final day.
        /// </summary>
        private DateTime GetLastDayOfPeriod(DateTime pDateTime)
        {
            switch (CashFlowModel.PeriodType)
            {
                case CashFlowPeriodType.Daily:
                    return pDateTime.Date.AddDays(1).AddSeconds(-1);

                case CashFlowPeriodType.Weekly:
                    int weekOfYear = GetIso8601WeekOfYear(pDateTime.Date);  

                    // Uses the same year adjustment as the week label. For example, 30.12.2019 is
                    // ISO week 1, so weekYear is 2020, the week starts 30.12.2019 and ends
                    // 05.01.2020 23:59:59.
                    int weekYear =
                                                    (weekOfYear == 52 || weekOfYear == 53) && pDateTime.Month == 1 ? pDateTime.Year - 1:
                                                    (weekOfYear == 1 && pDateTime.Month == 12) ? pDateTime.Year + 1 : pDateTime.Year;

                    DateTime currentYearStartOfWeek = this.FirstDateOfWeek(weekYear, weekOfYear, this.TrCultureForCalculationPeriods);

                    return currentYearStartOfWeek.AddDays(7).AddSeconds(-1);

                case CashFlowPeriodType.Monthly:

                    // Midnight after the month's last day minus one second gives the last day of
                    // the month at 23:59:59.
                    return new DateTime(pDateTime.Year, pDateTime.Month, DateTime.DaysInMonth(pDateTime.Year, pDateTime.Month)).AddDays(1).AddSeconds(-1);

                default:
                    return pDateTime;
            }
        }

        //Avrupai standarda gore ISO 8601
        //Hafta Pazartesi baslar, en az 4 gunu yeni yila dusen hafta o yilin 1. haftasidir
        private int GetIso8601WeekOfYear(DateTime time)
        {
            // taken from http://stackoverflow.com/questions/11154673/get-the-correct-week-number-of-a-given-date
            //Pazartesi ile Carsamba arasindaki gunlere 3 gun eklenir
            DayOfWeek day = TrCultureForCalculationPeriods.Calendar.GetDayOfWeek(time);


            // Monday to Wednesday share the ISO week of that week's Thursday. Shifting them three
            // days makes GetWeekOfYear match ISO, so Monday 31.12.2018 becomes 03.01.2019 and
            // gives week 1.
            if (day >= DayOfWeek.Monday && day <= DayOfWeek.Wednesday)
            {
                time = time.AddDays(3);
            }

            return TrCultureForCalculationPeriods.Calendar.GetWeekOfYear(
                time,
                CalendarWeekRule.FirstFourDayWeek,
                DayOfWeek.Monday);
        }

        //Verilen yil ve hafta numarasina gore haftanin ilk gunu
        private DateTime FirstDateOfWeek(int year, int weekOfYear, CultureInfo ci)
        {
            DateTime jan1 = new DateTime(year, 1, 1);
            // Moves Jan 1 back or forward to the culture's first day of the week.
            int daysOffset = (int)ci.DateTimeFormat.FirstDayOfWeek - (int)jan1.DayOfWeek;

            DateTime firstWeekDay = jan1.AddDays(daysOffset);

            int firstWeek = ci.Calendar.GetWeekOfYear(
                jan1,
                ci.DateTimeFormat.CalendarWeekRule,
                ci.DateTimeFormat.FirstDayOfWeek);

            // If Jan 1's week counts as the first week and that week start lies at most three days
            // before Jan 1, it is week 1 itself. For 2020, Jan 1 is a Wednesday, the offset is -2,
            // and week 10 gives 30.12.2019 plus 63 days, which is 02.03.2020.
            if ((firstWeek <= 1 || firstWeek >= 52) && daysOffset >= -3)
            {
                weekOfYear -= 1;
            }

            return firstWeekDay.AddDays(weekOfYear * 7);
        }

    }
}
