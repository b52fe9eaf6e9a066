/*
 * Records one amount, with its date and description, that a cash-flow item contributes to a
 * period.
 */
using System;
using Dorlevel.Database;
using Newtonsoft.Json;

namespace Dorlevel.CashFlow.Model
{
    public class CashFlowItemPeriodInfo
    {
        public CashFlowItem Item;
        /// <summary>
        /// JSON output shows the period only as PeriodId, which reads through Period and so needs
        /// it set.
        /// </summary>
        [JsonIgnore]
        public CashFlowPeriod Period;

        public int PeriodId { get { return Period.Id; } }
        public DateTime Date { get; set; }
        private decimal fAmount;
        private string fDescription;
        public string Description
        {
            get { return fDescription; }
            set
            {
                fDescription = value;

                fDescription = fDescription.ConvertToTurkish();
            }
        }

        public decimal Amount
        {
            get { return fAmount; }
            set
            {
                fAmount = value;
            }
        }

        /// <summary>
        /// Only links the entry to both sides; the caller must add it to the item's and the
        /// period's ItemPeriodInfoList.
        /// </summary>
        public CashFlowItemPeriodInfo( CashFlowItem pCfi, CashFlowPeriod pCfp)
        {
            Item = pCfi;
            Period = pCfp;
        }

    }
}
