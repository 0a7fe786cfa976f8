// A plain stand-in for the DevExpress renderer: the data and expression bindings of report controls,
// kept as the code sets them; a Text binding to a plain field is filled from the current row when printed.
using System;
using System.Collections.Generic;

namespace DevExpress.XtraReports.UI
{
    public class ExpressionBinding
    {
        public ExpressionBinding(string eventName, string propertyName, string expression)
        {
            EventName = eventName; PropertyName = propertyName; Expression = expression;
        }
        public string EventName { get; set; }
        public string PropertyName { get; set; }
        public string Expression { get; set; }
    }

    public class XRBinding
    {
        public XRBinding(string propertyName, object dataSource, string dataMember)
            : this(propertyName, dataSource, dataMember, null) { }

        public XRBinding(string propertyName, object dataSource, string dataMember, string formatString)
        {
            PropertyName = propertyName; DataSource = dataSource; DataMember = dataMember; FormatString = formatString;
        }
        public string PropertyName { get; set; }
        public object DataSource { get; set; }
        public string DataMember { get; set; }
        public string FormatString { get; set; }
    }

    public class XRBindingCollection : List<XRBinding>
    {
        public void AddRange(XRBinding[] items) { base.AddRange(items); }

        /// <summary>The binding of the named property, or null.</summary>
        public XRBinding this[string propertyName] { get { return Find(b => b.PropertyName == propertyName); } }
    }

    public enum XRColumnSortOrder { None, Ascending, Descending }

    public class GroupField
    {
        public GroupField() { }
        public GroupField(string fieldName, XRColumnSortOrder sortOrder) { FieldName = fieldName; SortOrder = sortOrder; }
        public string FieldName { get; set; }
        public XRColumnSortOrder SortOrder { get; set; }
    }

    public class GroupFieldCollection : List<GroupField>
    {
        public void AddRange(GroupField[] items) { base.AddRange(items); }
    }

    /// <summary>
    /// Only None and String are defined here, while the DevExpress FieldType enum also has types
    /// such as Int32, Double, DateTime and Boolean.
    /// </summary>
    public enum FieldType { None, String }

    public class CalculatedField : System.ComponentModel.Component
    {
        public string Name { get; set; }
        public string Expression { get; set; }
        public string DataMember { get; set; }
        public object DataSource { get; set; }
        public FieldType FieldType { get; set; }
        public string DisplayName { get; set; }
    }

    public class CalculatedFieldCollection : List<CalculatedField>
    {
        public void AddRange(CalculatedField[] items) { base.AddRange(items); }
    }
}
