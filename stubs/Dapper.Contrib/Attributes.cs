// Stand-in for the attributes of Dapper.Contrib (not served here) that the models of
// Dorlevel.CashFlow carry: [Table] names a model's table, [Key] marks its database-generated key.
using System;

namespace Dapper.Contrib.Extensions
{
    [AttributeUsage(AttributeTargets.Class)]
    public class TableAttribute : Attribute
    {
        public TableAttribute(string tableName)
        {
            Name = tableName;
        }

        public string Name { get; set; }
    }

    [AttributeUsage(AttributeTargets.Property)]
    public class KeyAttribute : Attribute
    {
    }
}
