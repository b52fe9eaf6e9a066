using Dorlevel.CashFlow.Model;

namespace Dorlevel.CashFlow.Utils
{
    public static class CashFlowUtils
    {
        /// <summary>
        /// Money coming in: cash, what customers owe (checks, notes, orders, current-account
        /// credit), special collections and bank credit. Everything else is money going out.
        /// </summary>
        public static CashFlowItemIncommingOutgoingType GetIncomeOutgoingType(CashFlowItemType pItemType)
        {
            switch (pItemType)
            {
                case CashFlowItemType.Cash:
                case CashFlowItemType.CustomerChecks:
                case CashFlowItemType.CustomerPNotes:
                case CashFlowItemType.CustomerOrders:
                case CashFlowItemType.CurrentAccountCredit:
                case CashFlowItemType.SpecialCollection:
                case CashFlowItemType.BankCredit:
                    return CashFlowItemIncommingOutgoingType.Income;
                default:
                    return CashFlowItemIncommingOutgoingType.Outgoing;
            }
        }
    }
}
