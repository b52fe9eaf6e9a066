namespace NavSmartXLAddIn
{
    /// <summary>Whether a field of a pivot's stored layout is a data (value) field or a row/column/page field.</summary>
    public enum XMLPivotFieldTypeEnum
    {
        Field,
        DataField
    }
}
