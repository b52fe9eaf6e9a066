using System;

namespace Dorlevel.Database
{
    /// <summary>
    /// Names the table column a model property maps to.
    /// </summary>
    [AttributeUsage(AttributeTargets.Property)]
    public class ColumnAttribute : Attribute
    {
        public string Name { get; }

        public ColumnAttribute(string pName)
        {
            Name = pName;
        }
    }
}
