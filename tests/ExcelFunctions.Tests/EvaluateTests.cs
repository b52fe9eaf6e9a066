/*
 * Checks how the Excel functions' Evaluate turns a list of ParameterValue arguments into a call on
 * the bridge, an error value or an exception. Each test builds a function over a FakeBridge with
 * "S1" and "I1", evaluates a list of arguments, and then checks one of three things: the value
 * returned, the exception thrown, or the calls the bridge recorded in Calls. A bridge Answer set
 * to an ErrorResult stands for a failed call.
 */
using System.Collections.Generic;
using DevExpress.Spreadsheet.Functions;
using MiriTec.Shared.ExcelFunctions.Dorlevel;
using MiriTec.Shared.ExcelFunctions.Tiger;
using NavSmartLib.Shared.Exceptions;
using NavSmartLib.Shared.Models.BridgeService;
using NavSmartLib.Shared.Models.WrapperModels;
using Xunit;

namespace ExcelFunctions.Tests;

public class EvaluateTests
{
    /// <summary>
    /// Each helper sets only one field, so a test can mix text and numeric arguments in one list.
    /// </summary>
    private static ParameterValue Text(string text) => new() { TextValue = text };
    private static ParameterValue Number(double number) => new() { NumericValue = number };

    [Fact]
    public void TooFewOrErrorArgumentsGiveValueErrorWithoutACall()
    {
        var bridge = new FakeBridge();
        var function = new CariSahaFunction(bridge, "S1", "I1");

        // Two arguments where CariSaha takes three give the invalid-value error, and the same
        // shared instance is returned.
        Assert.Same(ParameterValue.ErrorInvalidValueInFunction, function.Evaluate(new List<ParameterValue> { Text("x"), Number(21) }, new EvaluationContext()));
        Assert.Same(ParameterValue.ErrorInvalidValueInFunction, function.Evaluate(new List<ParameterValue> { Text("x"), ParameterValue.ErrorValueNotAvailable, Text("c") }, new EvaluationContext()));
        // Nothing reached the bridge, so both checks run before any call is made.
        Assert.Empty(bridge.Calls);
    }

    [Fact]
    public void AFailedCallGivesNotAvailable()
    {
        var bridge = new FakeBridge { Answer = new ErrorResult<BridgeMethodResponse>("session closed") };
        var function = new CariSahaFunction(bridge, "S1", "I1");

        // The failed answer comes back as the not-available error value, not as an exception.
        Assert.Same(ParameterValue.ErrorValueNotAvailable, function.Evaluate(new List<ParameterValue> { Text("x"), Number(21), Text("c") }, new EvaluationContext()));
    }

    [Fact]
    public void StateSizeAndColourCodesArePassedAsTheyAre()
    {
        var bridge = new FakeBridge();
        var arguments = new List<ParameterValue> { Number(1), Text("x"), Text("A"), Text("P1"), Text("ART"), Text("M"), Text("007") };

        new SrvPriceFunction(new TigerFunctionsMap(), bridge, "S1", "I1").Evaluate(arguments, new EvaluationContext());
        new StdCostFunction(new TigerFunctionsMap(), bridge, "S1", "I1").Evaluate(arguments.GetRange(0, 6), new EvaluationContext());

        // Text arguments reach the bridge unchanged: "007" stays the string "007", not the number
        // 7, from the third bridge parameter on.
        Assert.Equal(new object[] { "A", "P1", "ART", "M", "007" }, bridge.Calls[0].Parameters[2..]);
        // StdCost gets only the first six arguments, and its bridge parameters from index 3 hold
        // the fourth to sixth of them.
        Assert.Equal(new object[] { "P1", "ART", "M" }, bridge.Calls[1].Parameters[3..]);
    }

    [Fact]
    public void ACancelledCalculationStopsBeforeTheBridge()
    {
        var bridge = new FakeBridge();
        // The token is created already cancelled, so Evaluate throws before it makes any bridge
        // call.
        var function = new ClCalcFunction(new TigerFunctionsMap(), bridge, "S1", "I1") { cancellationToken = new System.Threading.CancellationToken(true) };
        var arguments = new List<ParameterValue> { Number(1), Text("x"), Number(45000), Number(45100), Text("y"), Number(3), Text("z") };

        Assert.Throws<OperationCanceledByUserException>(() => function.Evaluate(arguments, new EvaluationContext()));
        Assert.Empty(bridge.Calls);
    }

    [Fact]
    public void ADateThatCannotBeReadStopsTheCalculation()
    {
        var function = new OrdCalcFunction(new TigerFunctionsMap(), new FakeBridge(), "S1", "I1");
        var arguments = new List<ParameterValue> { Number(1), Text("x"), Text("not a date"), Number(45000), Text("y"), Number(3), Number(4), Number(5), Text("z") };

        var error = Assert.Throws<ExcelParameterException>(() => function.Evaluate(arguments, new EvaluationContext()));
        // The message starts with the unreadable text followed by "is not valid date".
        Assert.StartsWith("not a date is not valid date", error.Message);
    }
}
