// A plain stand-in for the DevExpress renderer: the object data source a report designer keeps.
using System;
using System.ComponentModel;

namespace DevExpress.DataAccess.ObjectBinding
{
    public class ObjectDataSource : Component, ISupportInitialize
    {
        public void BeginInit() { }
        public void EndInit() { }
        public ObjectDataSource() { }
        public ObjectDataSource(IContainer container) { container?.Add(this); }
        public string Name { get; set; }
        public object DataSource { get; set; }
        public string DataMember { get; set; }
    }
}
