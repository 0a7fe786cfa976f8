// A plain stand-in for the DevExpress renderer: report parameters, kept as the code sets them.
using System;
using System.Collections.Generic;
using System.ComponentModel;

namespace DevExpress.XtraReports.Parameters
{
    public class Parameter : Component
    {
        public string Name { get; set; }
        public Type Type { get; set; }
        public object Value { get; set; }
        public bool Visible { get; set; } = true;
    }

    public class ParameterCollection : List<Parameter>
    {
        public void AddRange(params Parameter[] items) { base.AddRange(items); }

        /// <summary>The parameter of that name, or null.</summary>
        public Parameter this[string name] { get { return Find(p => p.Name == name); } }
    }
}
