/*
 * Extends Template with display-only values for the editor and for XML output. These are the
 * system class and metadata group titles that Template's ForeignKey attributes name, plus the
 * datasource title and the HTML marker lists that App.GetFull and App.NewFlexible fill in. The
 * object-taking constructors copy values in through ApplicationCommon.Apply.
 */
using Galsanex.Common.Admin.Views;
using Galsanex.Common.Lib.Application;
using Galsanex.Platform.Application.Data;
using System;
using System.Xml.Serialization;

namespace Galsanex.Platform.Application
{
    public partial class Template
    {
        [XmlType("TemplateFull", Namespace = "https://www.jalmevo.com/schemas/TemplateFull")]
        public class Full : Template, IExtend<Template, Template.Full>
        {
            public Full() { }
            public Full(Object obj) { ApplicationCommon.Apply(this, obj); }
            public Full(Object[] args) { ApplicationCommon.Apply(this, args); }

            [Galsanex.Common.Admin.Views.DataField]
            [Galsanex.Common.Admin.Views.NiceName("Template System Class")]
            public String TemplateSystemClassTitle { get; set; }
            
            [Galsanex.Common.Admin.Views.DataField]
            [Galsanex.Common.Admin.Views.NiceName("Custom Form")]
            public String MetaDataGroupTitle { get; set; }

            public String MetaDataGroupAvailableMarkers { get; set; }

            public String DatasourceAvailableMarkers { get; set; }

            public String DatasourceTitle { get; set; }
        }
    }
}
