/*
 * Checks that the Tiger and Dorlevel formula calculators read the single data row of a template
 * table, send each ERP function cell to the bridge as a named method call with the session and
 * instance given to the constructor, and write the bridge's answers back into the cells. Each test
 * builds its own FakeBridge, whose Calls list records every call for the asserts.
 */
using System;
using System.Linq;
using MiriTec.Shared.ExcelFunctions;
using Xunit;

namespace ExcelFunctions.Tests;

public class FormulaCalculatorTests
{
    [Fact]
    public void TigerCalculatorRecalculatesTheTableThroughTheBridge()
    {
        var bridge = new FakeBridge();
        // Column A of the data row holds "x", so the A2 in the Siparis formula reaches the bridge
        // as "x".
        var file = Template.Create(("Kod", "x"),
            ("Siparis", "=_ORDCALC(1,A2,DATE(2024,1,1),DATE(2024,12,31),\"y\",3,4,5,\"z\")"),
            ("Sql", "=NORVINO_OKU(1,\"SELECT 1\")"));

        using var calculator = new TigerFormulaCalculator(new FakeUnitOfWork(), bridge, "S1", "I1", file);
        var table = calculator.GetTableTemplate("Rapor", "Tablo1", true);

        Assert.True(table.HasFormula);
        Assert.Equal(new[] { "Kod", "Siparis", "Sql" }, table.Columns.Select(c => c.FieldName));
        // Kod keeps its literal value, while the two formula cells hold what the bridge returned:
        // one as text and one as a double.
        Assert.Equal(new object[] { "x", "1234.5", 8d }, table.Rows.Single().Cells.Select(c => c.Value));
        var call = Assert.Single(bridge.Calls);
        Assert.Equal(("OrdCalc", "S1", "I1"), (call.MethodName, call.SessionId, call.InstanceName));
        // DATE(...) arguments arrive as DateTime values and whole numbers arrive as int, in the
        // formula's order.
        Assert.Equal(new object[] { 1, "x", new DateTime(2024, 1, 1), new DateTime(2024, 12, 31), "y", 3, 4, 5, "z" }, call.Parameters);
    }

    [Fact]
    public void DorlevelCalculatorSendsEachFunctionsMethodAndArguments()
    {
        var bridge = new FakeBridge();
        var file = Template.Create(("Kod", "120"),
            ("Alacak", "=MUH_ALACTOP(A2,\"a1\",\"a2\",\"a3\",\"a4\",\"a5\",\"a6\",\"a7\",\"a8\",\"a9\")"),
            ("SahaNum", "=CARI_SAHA(\"x\",21,A2)"),
            ("SahaStr", "=CARI_SAHA(\"x\",3,A2)"),
            ("Maliyet", "=DOVSTOK_TOTMALIYET(\"s1\",\"s2\",\"g\",\"k1\",\"k2\",\"k3\",\"k4\",\"k5\",\"t\",\"f\")"));

        using var calculator = new DorlevelFormulaCalculator(new FakeUnitOfWork(), bridge, "S1", "I1", file);
        var table = calculator.GetTableTemplate("Rapor", "Tablo1", true);

        Assert.All(table.Rows.Single().Cells.Skip(1), c => Assert.Equal("1234.5", c.Value));
        // The key is the method name plus the second argument, so the two CARI_SAHA calls get
        // separate entries; a repeated key would make ToDictionary throw.
        var calls = bridge.Calls.ToDictionary(c => $"{c.MethodName}:{c.Parameters[1]}", c => c.Parameters);
        Assert.Equal(new object[] { 2, "120", "a1", "a2", "a3", "a4", "a5", "a6", "a7", "a8", "a9" }, calls["Nmuhtop:120"]);
        Assert.Equal(new object[] { "x", 21, "120" }, calls["NcaribilgiNum:21"]);
        Assert.Equal(new object[] { "x", 3, "120" }, calls["NcaribilgiStr:3"]);
        // The expected list holds 99 ahead of the last formula argument "f", a value the formula
        // itself does not give.
        Assert.Equal(new object[] { "s1", "s2", "g", "k1", "k2", "k3", "k4", "k5", "t", 99, "f" }, calls["Nsttotmaliyet:s2"]);
    }
}
