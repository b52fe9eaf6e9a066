using System;
using System.Collections.Generic;
using System.Linq;
using Dapper;
using Dorlevel.CashFlow.Model;
using Dorlevel.Common;
using Dorlevel.Database.Repository;

namespace Dorlevel.CashFlow.Repository
{
    /// <summary>
    /// The cash-flow rows (FINANSTEMP) of the session's company database and the dashboard built
    /// from them.
    /// </summary>
    public class CashFlowRepo : GenericCustomRepo
    {
        private const string SelectRows = "SELECT INCKEYNO AS ID, INCKEYNO, TARIH, TIP, SUBTIP, ACIKLAMA, POZITIF_TUTAR, NEGATIF_TUTAR, DOVIZ_TIPI, DOVIZ_TUTAR, DEGIS_TUTAR, SUBE_KODU FROM FINANSTEMP";

        private readonly NetContextInfo fSession;

        public CashFlowRepo(NetContextInfo pSession) : base(pSession.DbName)
        {
            fSession = pSession;
        }

        public List<FinansTempModel> GetAll()
        {
            return Connection.Query<FinansTempModel>(SelectRows + " ORDER BY TARIH, INCKEYNO").ToList();
        }

        /// <summary>
        /// The rows dated from pStartDate to pEndDate, both included.
        /// </summary>
        public List<FinansTempModel> GetDataByDate(DateTime pStartDate, DateTime pEndDate)
        {
            return Connection.Query<FinansTempModel>(SelectRows + " WHERE TARIH >= @pStartDate AND TARIH <= @pEndDate ORDER BY TARIH, INCKEYNO",
                new { pStartDate, pEndDate }).ToList();
        }

        /// <summary>
        /// The description of the session's company in the company list.
        /// </summary>
        public string GetCompanyDescription()
        {
            return Connection.ExecuteScalar<string>("SELECT ACIKLAMA FROM DORLEVEL..SIRKETLER30 WHERE SIRKET = @DbName", new { fSession.DbName });
        }

        /// <summary>
        /// Builds the model's periods, then one item per cash-flow type found in the rows of those
        /// periods, with the type's total in each period. An income item's amount is POZITIF_TUTAR
        /// less NEGATIF_TUTAR, an outgoing item's the other way round. The cash on hand (Cash) is the
        /// balance the range starts with; the end balance adds the collections and takes off the
        /// payouts.
        /// </summary>
        public CashFlowDashboard GetDashboardData(CashFlowModel pCashFlowModel)
        {
            var dashboard = new CashFlowDashboard(pCashFlowModel);
            dashboard.PreparePeriods();
            if (dashboard.Periods.Count == 0) return dashboard;

            var rows = GetDataByDate(dashboard.Periods.First().StartTime, dashboard.Periods.Last().EndTime);
            foreach (var itemType in rows.Select(r => r.TIP).Distinct().OrderBy(t => t))
            {
                var item = new CashFlowItem(itemType);
                if (pCashFlowModel.Language != null) item.PrepareName(pCashFlowModel.Language);
                bool income = item.IncommingOutgoingType == CashFlowItemIncommingOutgoingType.Income;

                foreach (var period in dashboard.Periods)
                {
                    var periodRows = rows.Where(r => r.TIP == itemType && r.TARIH >= period.StartTime && r.TARIH <= period.EndTime).ToList();
                    var info = new CashFlowItemPeriodInfo(item, period)
                    {
                        Date = period.StartTime,
                        Amount = periodRows.Sum(r => income ? r.POZITIF_TUTAR - r.NEGATIF_TUTAR : r.NEGATIF_TUTAR - r.POZITIF_TUTAR),
                        Description = string.Join(", ", periodRows.Select(r => r.ACIKLAMA).Where(a => !string.IsNullOrEmpty(a)).Distinct()),
                    };
                    item.ItemPeriodInfoList.Add(info);
                    period.ItemPeriodInfoList.Add(info);
                }

                (income ? dashboard.IncomeCashFlowItems : dashboard.OutgoingCashFlowItems).Add(item);
            }

            dashboard.CashAtBeginningOfPeriod = dashboard.IncomeCashFlowItems.Where(i => i.ItemType == CashFlowItemType.Cash).SelectMany(i => i.ItemPeriodInfoList).Sum(x => x.Amount);
            dashboard.TotalCollection = dashboard.Periods.Sum(p => p.IncomeAmount);
            dashboard.TotalPayout = dashboard.Periods.Sum(p => p.OutgoingAmount);
            dashboard.CashAtEndOfPeriod = dashboard.CashAtBeginningOfPeriod + dashboard.TotalCollection - dashboard.TotalPayout;
            return dashboard;
        }
    }
}
