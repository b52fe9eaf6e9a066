namespace NavSmartLib.Shared.Models
{
    /// <summary>
    /// A condition on a list: the property named Field (any case), the operand ("Equal",
    /// "NotEqual", "Contains", "StartsWith") and the value as text.
    /// </summary>
    public class Filter
    {
        public string Field { get; set; }
        public string Operand { get; set; }
        public string Value { get; set; }
    }
}
