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

        public ColumnFilter() { }

        public ColumnFilter(string PropertyName, string Type, string Value)
        {
            this.PropertyName = PropertyName;
            this.Type = Type;
            this.Value = Value;
        }
    }
}
