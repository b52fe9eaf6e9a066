// Stand-in for ExcelDna's attributes that mark the add-in's worksheet functions, their arguments
// and its commands; the stand-in's .xll side registers the marked methods by their names.
using System;

namespace ExcelDna.Integration
{
    [AttributeUsage(AttributeTargets.Method)]
    public class ExcelFunctionAttribute : Attribute
    {
        public string Category { get; set; }
        public string Description { get; set; }
        public bool IsVolatile { get; set; }
        /// <summary>Registered and callable, but not offered in Excel's function list.</summary>
        public bool IsHidden { get; set; }
    }

    [AttributeUsage(AttributeTargets.Parameter)]
    public class ExcelArgumentAttribute : Attribute
    {
        public string Description { get; set; }
    }

    [AttributeUsage(AttributeTargets.Method)]
    public class ExcelCommandAttribute : Attribute
    {
    }
}
