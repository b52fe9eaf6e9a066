/*
 * Declares the enums for cash flow reports: the period a report groups by, the kind of each cash
 * flow item, and whether an item is money coming in or going out.
 */
using System;

namespace Dorlevel.CashFlow.Model
{
    /// <summary>
    /// Enum CashFlowPeriodType
    /// </summary>
    public enum CashFlowPeriodType
    {
        Daily = 0,
        Weekly = 1,
        Monthly = 2,
    }

    /// <summary>
    /// Enum CashFlowItemType
    /// </summary>
    public enum CashFlowItemType
    {
        None = -1,
        BankDebts = 0,
        Cash = 1,
        CustomerChecks = 2,
        CustomerPNotes = 3,
        DebtCheck = 4,
        DebtPNotes = 5,
        CustomerOrders = 6,
        PurchaseOrders = 7,
        /// <summary>
        /// Values are explicit, so CurrentAccountDebt keeps 8 and CurrentAccountCredit keeps 9
        /// whatever their order here.
        /// </summary>
        CurrentAccountCredit = 9,
        CurrentAccountDebt = 8,
        SpecialCollection = 10,
        SpecialPayment = 11,
        BankCredit = 12,
    }

    /// <summary>
    /// Enum CashFlowItemIncommingOutgoingType
    /// </summary>
    public enum CashFlowItemIncommingOutgoingType
    {
        Income = 0,
        /// <summary>
        /// Shares value 0 with Income, so parsing either name gives the same value.
        /// </summary>
        Incomming = Income,
        Outgoing = 1,
    }
}
