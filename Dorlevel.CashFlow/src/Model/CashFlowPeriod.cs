/*
 * Describes one time window of the cash-flow report with an automatically numbered Id. It totals
 * incoming and outgoing amounts from the entries in its list.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Newtonsoft.Json;

namespace Dorlevel.CashFlow.Model
{
    public class CashFlowPeriod
    {
        private readonly int _id;
        /// <summary>
        /// Shared by every period in the process: each construction takes the current value as its
        /// Id and then increments it, so the first periods get 1, 2 and 3.
        /// </summary>
        public static int IdInstance = 1;

        public CashFlowPeriod()
        {
            _id = IdInstance;
            IdInstance++;
            ItemPeriodInfoList = new List<CashFlowItemPeriodInfo>();
        }
        public int Id
        {
            get { return _id; }
        }
        public DateTime StartTime { get; set; }
        public DateTime EndTime { get; set; }
        public string FriendlyName { get; set; }
        [JsonIgnore]
        public List<CashFlowItemPeriodInfo> ItemPeriodInfoList;

        public decimal IncomeAmount
        {
            get { return GetIncomeAmount(); }
        }

        public decimal OutgoingAmount
        {
            get { return GetOutgoingAmount(); }
        }

        private decimal GetIncomeAmount()
        {
            // Recomputed on each read, and Cash entries are left out even when they are incoming;
            // for example, an incoming entry of 200 plus a Cash entry of 500 gives 200.
            return ItemPeriodInfoList.Where(x => x.Item.IncommingOutgoingType == CashFlowItemIncommingOutgoingType.Incomming && x.Item.ItemType != CashFlowItemType.Cash).Sum(x => x.Amount);
        }

        private decimal GetOutgoingAmount()
        {
            // Unlike the income total, this one excludes no item type.
            return ItemPeriodInfoList.Where(x => x.Item.IncommingOutgoingType == CashFlowItemIncommingOutgoingType.Outgoing).Sum(x => x.Amount);
        }
    }
}
