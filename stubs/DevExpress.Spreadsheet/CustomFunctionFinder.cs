// Stand-in for the DevExpress spreadsheet engine's custom function calls: hands the formula names
// NPOI does not know to the registered ICustomFunctions, converting arguments and results.
using System.Collections.Generic;
using System.Linq;
using System.Runtime.ExceptionServices;
using DevExpress.Spreadsheet.Functions;
using NPOI.SS.Formula;
using NPOI.SS.Formula.Eval;
using NPOI.SS.Formula.Functions;
using NPOI.SS.Formula.UDF;
using NPOI.SS.UserModel;

namespace DevExpress.Spreadsheet
{
    internal class CustomFunctionFinder : UDFFinder
    {
        private readonly CustomFunctionCollection _functions;
        private readonly NPOI.SS.UserModel.IWorkbook _workbook;

        public CustomFunctionFinder(CustomFunctionCollection functions, NPOI.SS.UserModel.IWorkbook workbook)
        {
            _functions = functions;
            _workbook = workbook;
        }

        /// <summary>What a function threw, kept to end the calculation with it.</summary>
        public ExceptionDispatchInfo Failure { get; private set; }

        public override FreeRefFunction FindFunction(string name)
        {
            var function = _functions.Find(name);
            return function == null ? null : new Call(this, function);
        }

        private class Call : FreeRefFunction
        {
            private readonly CustomFunctionFinder _finder;
            private readonly ICustomFunction _function;

            public Call(CustomFunctionFinder finder, ICustomFunction function)
            {
                _finder = finder;
                _function = function;
            }

            public ValueEval Evaluate(ValueEval[] args, OperationEvaluationContext ec)
            {
                var declared = _function.Parameters;
                var parameters = args.Select((arg, i) => _finder.ToParameter(arg, i < declared.Length ? declared[i].Type : ParameterType.Value, ec)).ToList();
                try
                {
                    return ToEval(_function.Evaluate(parameters, new EvaluationContext()));
                }
                catch (System.Exception ex)
                {
                    _finder.Failure = ExceptionDispatchInfo.Capture(ex);
                    throw;
                }
            }
        }

        private ParameterValue ToParameter(ValueEval arg, ParameterType type, OperationEvaluationContext ec)
        {
            var keepsReference = type == ParameterType.Reference || type == ParameterType.Any;
            if (arg is RefEval reference && keepsReference)
            {
                var value = ToCellValue(reference.GetInnerValueEval(reference.FirstSheetIndex));
                return new ParameterValue { RangeValue = new Range(_workbook.GetSheetAt(reference.FirstSheetIndex), reference.Row, reference.Column, value) };
            }
            // A multi-cell range passed for a Reference or Any parameter arrives here as an
            // ArrayValue of its values, not as a RangeValue as in DevExpress.
            if (arg is AreaEval area && (area.Width > 1 || area.Height > 1) && (keepsReference || type == ParameterType.Array))
            {
                var array = new CellValue[area.Height, area.Width];
                for (var r = 0; r < area.Height; r++)
                    for (var c = 0; c < area.Width; c++)
                        array[r, c] = ToCellValue(area.GetRelativeValue(r, c));
                return new ParameterValue { ArrayValue = array };
            }
            try
            {
                return ParameterValue.FromCellValue(ToCellValue(OperandResolver.GetSingleValue(arg, ec.RowIndex, ec.ColumnIndex)));
            }
            catch (EvaluationException)
            {
                return ParameterValue.ErrorInvalidValueInFunction;
            }
        }

        private static CellValue ToCellValue(ValueEval eval)
        {
            switch (eval)
            {
                case NumberEval number: return new CellValue(number.NumberValue);
                case StringEval text: return new CellValue(text.StringValue);
                case BoolEval boolean: return new CellValue(boolean.BooleanValue);
                case ErrorEval error: return new CellValue(new CellError(ErrorEval.GetText(error.ErrorCode)));
                default: return new CellValue(null);
            }
        }

        private static ValueEval ToEval(ParameterValue result)
        {
            switch (result.Value)
            {
                case null: return BlankEval.instance;
                case double number: return new NumberEval(number);
                case string text: return new StringEval(text);
                case bool boolean: return BoolEval.ValueOf(boolean);
                // Every error except #N/A comes back as #VALUE! here, whereas DevExpress keeps the
                // function's own error value, such as #DIV/0!.
                case CellError error: return error.Text == "#N/A" ? ErrorEval.NA : ErrorEval.VALUE_INVALID;
                case Range range: return ToEval(ParameterValue.FromCellValue(range.Value));
                // Only the top-left element of an array result reaches the cell here, whereas
                // DevExpress can return the whole array to an array formula.
                case CellValue[,] array: return array.Length == 0 ? BlankEval.instance : ToEval(ParameterValue.FromCellValue(array[0, 0]));
                default: return ErrorEval.VALUE_INVALID;
            }
        }
    }
}
