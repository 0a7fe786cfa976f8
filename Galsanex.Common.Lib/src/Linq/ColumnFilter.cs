/*
 * Holds one column filter as a name, a type and a value; the alias properties all read and write
 * these same three strings.
 */
using System;

namespace Galsanex.Common.Lib.Linq
{
    /// <summary>
    /// Holds one column filter; all three values are kept as strings.
    /// </summary>
    public class ColumnFilter
    {
        public string PropertyName { get; set; }
        public string Value { get; set; }
        public string Type { get; set; }
        /// <summary>
        /// FilterColumn, ColumnName and Column all store into PropertyName, so setting one changes
        /// the others.
        /// </summary>
        public string FilterColumn { get { return PropertyName; } set { PropertyName = value; } }
        public string ColumnName { get { return PropertyName; } set { PropertyName = value; } }
        public string Column { get { return PropertyName; } set { PropertyName = value; } }
        /// <summary>
        /// FilterType and ColumnType share Type, and FilterValue and ColumnValue share Value.
        /// </summary>
        public string FilterType { get { return Type; } set { Type = value; } }
        public string ColumnType { get { return Type; } set { Type = value; } }
        public string FilterValue { get { return Value; } set { Value = value; } }
        public string ColumnValue { get { return Value; } set { Value = value; } }

        public ColumnFilter() { }

        /// <summary>
        /// The arguments go name, type, value, which is not the order the properties are declared
        /// in.
        /// </summary>
        public ColumnFilter(string PropertyName, string Type, string Value)
        {
            this.PropertyName = PropertyName;
            this.Type = Type;
            this.Value = Value;
        }
    }
}
