// Stand-in for Excel's formula calculation, as plain as the add-in's formulas need: a formula is
// a constant, a cell or block reference (optionally "Sheet!A1"), or a call of a registered
// worksheet function whose arguments are again such formulas. A block passes its values as a
// 0-based array. An unknown function gives #NAME?.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Text;

namespace Microsoft.Office.Interop.Excel
{
    internal class FormulaEvaluator
    {
        private readonly Worksheet _sheet;
        private readonly HashSet<Cell> _pass;
        private readonly string _text;
        private int _at;

        private FormulaEvaluator(Worksheet sheet, string text, HashSet<Cell> pass)
        {
            _sheet = sheet;
            _text = text;
            _pass = pass;
        }

        /// <summary>Calculates a formula cell once per pass, the cells it reads first.</summary>
        internal static void Calculate(Worksheet sheet, Cell cell, HashSet<Cell> pass)
        {
            if (cell.Formula == null || !pass.Add(cell)) return;
            ApplicationClass application = sheet.Parent.Application;
            object caller = application.Caller;
            application.Caller = new Range(sheet, cell.Row, cell.Column, cell.Row, cell.Column);
            try
            {
                var evaluator = new FormulaEvaluator(sheet, cell.Formula, pass) { _at = 1 };
                object result = evaluator.Expression();
                evaluator.Skip();
                if (evaluator._at < evaluator._text.Length) throw new FormatException($"Unexpected text in formula {cell.Formula}.");
                // A function that answers a block shows its first value in a single cell.
                if (result is Array array && array.Length > 0) result = array.GetValue(array.GetLowerBound(0), array.GetLowerBound(1));
                cell.Value = Range.CellValue(result);
            }
            finally
            {
                application.Caller = caller;
            }
        }

        /// <summary>
        /// Unlike Excel, no operators are parsed here, so a formula such as "=A1+1" or "=-A1"
        /// throws FormatException, and numbers take no exponent or percent sign.
        /// </summary>
        private object Expression()
        {
            Skip();
            char c = Peek();
            if (c == '"') return Text();
            if (char.IsDigit(c) || c == '-' || c == '.') return Number();
            string name = Name();
            if (name.Length == 0) throw new FormatException($"Unexpected '{c}' in formula {_text}.");
            Skip();
            if (Peek() == '(') return Call(name);
            if (name.Equals("TRUE", StringComparison.OrdinalIgnoreCase)) return true;
            if (name.Equals("FALSE", StringComparison.OrdinalIgnoreCase)) return false;
            if (Peek() == ':')
            {
                _at++;
                Skip();
                name += ":" + Name();
            }
            return Reference(name);
        }

        private object Call(string name)
        {
            _at++;
            var args = new List<object>();
            Skip();
            if (Peek() == ')') _at++;
            else
            {
                while (true)
                {
                    Skip();
                    args.Add(Peek() == ',' || Peek() == ')' ? null : Expression());
                    Skip();
                    char c = Next();
                    if (c == ')') break;
                    if (c != ',') throw new FormatException($"Expected ',' or ')' in formula {_text}.");
                }
            }
            // An unknown function gives the text "#NAME?" here, whereas Excel gives an error
            // value, not a string.
            return _sheet.Parent.Application.TryCall(name, args.ToArray(), out object result) ? result : "#NAME?";
        }

        private object Reference(string name)
        {
            Worksheet sheet = _sheet;
            int bang = name.LastIndexOf('!');
            if (bang >= 0)
            {
                sheet = sheet.Parent.Worksheets[name.Substring(0, bang).Trim('\'')];
                name = name.Substring(bang + 1);
            }
            Range range = sheet.Cells[name];
            for (int row = range.Top; row <= range.Bottom; row++)
                for (int column = range.Left; column <= range.Right; column++)
                {
                    Cell cell = sheet.GetCell(row, column, false);
                    if (cell != null) Calculate(sheet, cell, _pass);
                }
            if (range.Top == range.Bottom && range.Left == range.Right) return range.Value;
            var values = new object[range.Bottom - range.Top + 1, range.Right - range.Left + 1];
            for (int row = range.Top; row <= range.Bottom; row++)
                for (int column = range.Left; column <= range.Right; column++)
                    values[row - range.Top, column - range.Left] = sheet.GetCell(row, column, false)?.Value;
            return values;
        }

        private string Text()
        {
            var text = new StringBuilder();
            _at++;
            while (true)
            {
                if (_at >= _text.Length) throw new FormatException($"Unclosed text in formula {_text}.");
                char c = _text[_at++];
                if (c == '"')
                {
                    if (Peek() != '"') return text.ToString();
                    _at++;
                }
                text.Append(c);
            }
        }

        private double Number()
        {
            int start = _at++;
            while (char.IsDigit(Peek()) || Peek() == '.') _at++;
            return double.Parse(_text.Substring(start, _at - start), CultureInfo.InvariantCulture);
        }

        private string Name()
        {
            int start = _at;
            while (char.IsLetterOrDigit(Peek()) || "_.$!'".IndexOf(Peek()) >= 0) _at++;
            return _text.Substring(start, _at - start);
        }

        private void Skip()
        {
            while (char.IsWhiteSpace(Peek())) _at++;
        }

        private char Peek() => _at < _text.Length ? _text[_at] : '\0';

        private char Next() => _at < _text.Length ? _text[_at++] : '\0';
    }
}
