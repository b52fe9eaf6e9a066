/*
 * Models one cash-flow line, such as bank debts or customer checks, and keeps its per-period
 * entries. The display name is a custom or language-supplied string in fName when one is set, and
 * otherwise a built-in Turkish label for the type. PeriodAmount totals the entries per period Id.
 * The incoming or outgoing direction is worked out from the type on every read rather than stored.
 */
using System.Collections.Generic;
using System.Linq;
using Dorlevel.CashFlow.Utils;
using Dorlevel.Database;

namespace Dorlevel.CashFlow.Model
{
    public class CashFlowItem
    {
        /// <summary>
        /// Drives the direction, the fallback label and which language member PrepareName reads.
        /// </summary>
        public CashFlowItemType ItemType;
        public CashFlowItemIncommingOutgoingType IncommingOutgoingType
        {
            // Recomputed from ItemType on each read, so changing ItemType also changes the
            // direction.
            get { return CashFlowUtils.GetIncomeOutgoingType(ItemType); }
        }
        
        /// <summary>
        /// An empty string means no name has been chosen, and Name then falls back to the built-in
        /// label.
        /// </summary>
        private string fName;
        public string Name
        {
            get { return GetItemName(); }
            // Stores the converted value, which the getter returns in preference to the built-in
            // label whenever it is not empty.
            set { fName = value.ConvertToTurkish(); }
        }
        public string Kod { get; set; }

        private string GetItemName()
        {
            // A non-empty custom or prepared name wins, so the switch below only supplies
            // defaults.
            if (fName != "") return fName;
            switch (ItemType)
            {
                case CashFlowItemType.BankDebts:
                    return "Banka Borçları";
                case CashFlowItemType.Cash:
                    return "Kasa";
                case CashFlowItemType.CustomerChecks:
                    return "Müşteri Çekleri";
                case CashFlowItemType.CustomerPNotes:
                    return "Müşteri Senetleri";
                case CashFlowItemType.DebtCheck:
                    return "Borç Çeki";
                case CashFlowItemType.DebtPNotes:
                    return "Borç Senedi";
                case CashFlowItemType.CustomerOrders:
                    return "Müşteri Siparişleri";
                case CashFlowItemType.PurchaseOrders:
                    return "Satıcı Siparişleri";
                case CashFlowItemType.CurrentAccountDebt:
                    return "Cari Borç";
                case CashFlowItemType.CurrentAccountCredit:
                    return "Cari Alacak";
                case CashFlowItemType.SpecialCollection:
                    return "Özel Tahsilat";
                case CashFlowItemType.SpecialPayment:
                    return "Özel Tediye";
                case CashFlowItemType.BankCredit:
                    return "Banka Alacak";
                    
            }
            // Types without a case get an empty name.
            return "";
        }

        /// <summary>
        /// The CashFlowItemPeriodInfo constructor does not add entries here, so callers must append
        /// them for PeriodAmount to count them.
        /// </summary>
        public List<CashFlowItemPeriodInfo> ItemPeriodInfoList;
        
        public CashFlowItem( CashFlowItemType pItemType)
        {
            ItemType = pItemType;
            fName = "";
            ItemPeriodInfoList = new List<CashFlowItemPeriodInfo>();
        }

        public Dictionary<int, decimal> PeriodAmount
        {
            get
            {
                // Groups by the period object and keys by its Id; for example, entries of 100 and
                // 50 in period 3 give {3: 150}. Two distinct periods with the same Id would make
                // ToDictionary throw.
                return ItemPeriodInfoList.GroupBy(x => x.Period).ToDictionary(g => g.Key.Id, g => g.Sum(z => z.Amount));
            }
        }

        /// <summary>
        /// Overwrites fName, including a name set through Name, with the member of the dynamic
        /// language object that matches the item type, resolved at run time. SpecialCollection,
        /// SpecialPayment and unlisted types get an empty name, so Name returns the built-in label
        /// for them.
        /// </summary>
        internal void PrepareName(dynamic language)
        {
            switch (ItemType)
            {
                case CashFlowItemType.BankDebts:
                    fName = language.BankDebts;
                    break;
                case CashFlowItemType.Cash:
                    fName = language.Cash;
                    break;
                case CashFlowItemType.CustomerChecks:
                    fName = language.CustomerChecks;
                    break;
                case CashFlowItemType.CustomerPNotes:
                    fName = language.CustomerPNotes;
                    break;
                case CashFlowItemType.DebtCheck:
                    fName = language.DebtCheck;
                    break;
                case CashFlowItemType.DebtPNotes:
                    fName = language.DebtPNotes;
                    break;
                case CashFlowItemType.CustomerOrders:
                    fName = language.CustomerOrders;
                    break;
                case CashFlowItemType.PurchaseOrders:
                    fName = language.PurchaseOrders;
                    break;
                case CashFlowItemType.CurrentAccountDebt:
                    fName = language.CurrentAccountDebt;
                    break;
                case CashFlowItemType.CurrentAccountCredit:
                    fName = language.CurrentAccountCredit;
                    break;
                case CashFlowItemType.SpecialCollection:
                    fName = "";
                    break;
                case CashFlowItemType.SpecialPayment:
                    fName = "";
                    break;
                case CashFlowItemType.BankCredit:
                    fName = language.BankCredit;
                    break;
                default:
                    fName = "";
                    break;
            }
        }
    }
}
