/*
 * Holds one pivot field's settings, all as strings except its type. The constructor stores each
 * argument as given, without checks, so nulls stay null. The type is the only value it decides for
 * itself, from the passed type and the orientation.
 */
using NavSmartLib;
using System;

namespace NavSmartXLAddIn
{
    public class XMLPivotField
    {
        public string Name { get; set; }
        public string Caption { get; set; }
        public string DataField { get; set; }
        public string OpFunction { get; set; }
        public string Orientation { get; set; }
        public string Position { get; set; }
        public string Expanded { get; set; }
        public string ParentField { get; set; }
        public string PLName { get; set; }
        public string NumberFormat { get; set; }
        /// <summary>
        /// The constructor sets this by its rule, but the public setter lets later code change it
        /// freely.
        /// </summary>
        public XMLPivotFieldTypeEnum FieldType { get; set; }
        public string Expression { get; set; }
        public string Calculation { get; set; }

        /// <summary>
        /// Orientation is assigned before the type is decided because the type check reads the
        /// property. For example, a Field type with orientation "Data" ends as DataField, while
        /// orientation "data" ends as Field.
        /// </summary>
        public XMLPivotField(string name, string caption, string dataField, string opFunction, string orientation,
            string position, string expanded, string parentField, string pLName, string numberFormat,
            XMLPivotFieldTypeEnum fieldType, string expression, string calculation)
        {
            Name = name;
            Caption = caption;
            DataField = dataField;
            OpFunction = opFunction;
            Orientation = orientation;
            Position = position;
            Expanded = expanded;
            ParentField = parentField;
            PLName = pLName;
            NumberFormat = numberFormat;
            // A field is a data field when the caller says so or when its orientation is exactly
            // "Data" (case-sensitive); every other field becomes a plain Field.
            if (fieldType == XMLPivotFieldTypeEnum.DataField || (Orientation != null && Orientation.Equals("Data")))
            {
                FieldType = XMLPivotFieldTypeEnum.DataField;
            }
            else
            {
                FieldType = XMLPivotFieldTypeEnum.Field;
            }
            Expression = expression;

            Calculation = calculation;
        }
    }
}
