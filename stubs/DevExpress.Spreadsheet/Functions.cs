// Stand-in for DevExpress.Spreadsheet.Functions: the custom worksheet function contract and the
// argument/result values that the workbook's NPOI-based recalculation passes through it.
using System;
using System.Collections.Generic;
using System.Globalization;

namespace DevExpress.Spreadsheet.Functions
{
    /// <summary>A worksheet function the workbook calls for a name its formula engine does not know.</summary>
    public interface ICustomFunction
    {
        string Name { get; }
        ParameterInfo[] Parameters { get; }
        ParameterType ReturnType { get; }
        bool Volatile { get; }
        ParameterValue Evaluate(IList<ParameterValue> parameters, EvaluationContext context);
        string GetName(CultureInfo culture);
    }

    /// <summary>How an argument is handed to the function: references stay ranges for Reference and
    /// Any, multi-cell areas become arrays for Array, Any and Reference, the rest are single values.</summary>
    public enum ParameterType
    {
        Any,
        Value,
        Reference,
        Array,
        Scalar,
        String,
        Variant,
        Object
    }

    [Flags]
    public enum ParameterAttributes
    {
        None = 0,
        Required = 1
    }

    public class ParameterInfo
    {
        public ParameterInfo(ParameterType type, ParameterAttributes attributes = ParameterAttributes.None)
        {
            Type = type;
            Attributes = attributes;
        }

        public ParameterType Type { get; }
        public ParameterAttributes Attributes { get; }
    }

    /// <summary>The cell being calculated; functions only pass it on.</summary>
    public class EvaluationContext
    {
    }

    /// <summary>One argument or result: empty, text, number, boolean, range, array or an error.</summary>
    public class ParameterValue
    {
        private object _value;

        public static ParameterValue ErrorInvalidValueInFunction { get; } = new ParameterValue { _value = new CellError("#VALUE!") };
        public static ParameterValue ErrorValueNotAvailable { get; } = new ParameterValue { _value = new CellError("#N/A") };

        public string TextValue { get => _value as string; set => _value = value; }
        public double NumericValue { get => _value is double d ? d : 0; set => _value = value; }
        public bool BooleanValue { get => _value is bool b && b; set => _value = value; }
        public CellValue[,] ArrayValue { get => _value as CellValue[,]; set => _value = value; }
        public Range RangeValue { get => _value as Range; set => _value = value; }

        public bool IsEmpty => _value == null;
        public bool IsText => _value is string;
        public bool IsNumeric => _value is double;
        public bool IsBoolean => _value is bool;
        public bool IsArray => _value is CellValue[,];
        public bool IsRange => _value is Range;
        public bool IsError => _value is CellError;

        /// <summary>A number read as a date serial; anything else gives DateTime.MinValue.</summary>
        public DateTime DateTimeValue => IsNumeric && NumericValue >= 0 && NumericValue < 2958466 ? DateTime.FromOADate(NumericValue) : DateTime.MinValue;

        internal object Value => _value;

        internal static ParameterValue FromCellValue(CellValue value) => new ParameterValue { _value = value.Value is DateTime dt ? dt.ToOADate() : value.Value };
    }
}
