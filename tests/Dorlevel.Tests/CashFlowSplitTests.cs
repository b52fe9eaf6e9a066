/*
 * Checks that a CashFlowPeriod sums each item into IncomeAmount or OutgoingAmount by its type, and
 * that Cash counts in neither total.
 */
using Dorlevel.CashFlow.Model;

namespace Dorlevel.Tests;

public class CashFlowSplitTests
{
    [Fact]
    public void A_period_adds_each_item_to_income_or_outgoing_by_its_type_and_leaves_cash_out()
    {
        var period = new CashFlowPeriod();
        // Each item is built with the same period as its owner and then added to that period's
        // list.
        void Add(CashFlowItemType type, decimal amount) =>
            period.ItemPeriodInfoList.Add(new CashFlowItemPeriodInfo(new CashFlowItem(type), period) { Amount = amount });

        Add(CashFlowItemType.Cash, 100000);
        Add(CashFlowItemType.CustomerChecks, 1);
        Add(CashFlowItemType.CustomerPNotes, 2);
        Add(CashFlowItemType.CustomerOrders, 4);
        Add(CashFlowItemType.CurrentAccountCredit, 8);
        Add(CashFlowItemType.SpecialCollection, 16);
        Add(CashFlowItemType.BankCredit, 32);
        Add(CashFlowItemType.BankDebts, 100);
        Add(CashFlowItemType.DebtCheck, 200);
        Add(CashFlowItemType.DebtPNotes, 400);
        Add(CashFlowItemType.PurchaseOrders, 800);
        Add(CashFlowItemType.CurrentAccountDebt, 1600);
        Add(CashFlowItemType.SpecialPayment, 3200);

        // Income amounts are distinct powers of two, so 63 = 1+2+4+8+16+32 shows each income type
        // counted once and the 100000 of Cash left out; the outgoing amounts sum to 6300 the same
        // way.
        Assert.Equal(63, period.IncomeAmount);
        Assert.Equal(6300, period.OutgoingAmount);
    }
}
