/*
 * Extends Note with display fields such as related titles and rendered text, serialized under its
 * own XML type name. The object and array constructors hand their sources to
 * ApplicationCommon.Apply to fill the properties.
 */
using System;
using System.Web;
using System.Xml.Serialization;
using Galsanex.Common.Lib;
using Galsanex.Common.Admin.Views;
using Galsanex.Common.Lib.Application;

namespace Galsanex.Platform.Application
{
    public partial class Note
    {
        [XmlType("NoteFull", Namespace = "https://www.sis-vendor.example/schemas/NoteFull")]
        public class Full : Note, IExtend<Note, Full>
        {
            public Full()
            {
            }

            /// <summary>
            /// Wraps the single source in a one-element array so it takes the same path as the
            /// array constructor.
            /// </summary>
            public Full(object obj)
            {
                Common.Lib.Application.ApplicationCommon.Apply(this, new[] { obj });
            }

            public Full(object[] args)
            {
                ApplicationCommon.Apply(this, args);
            }

            /// <summary>
            /// Only these three titles carry DataField and a NiceName caption; the four string
            /// properties below carry neither attribute.
            /// </summary>
            [DataField]
            [NiceName("Note Type")]
            public String NoteTypeTitle { get; set; }

            [DataField]
            [NiceName("Type of Parent")]
            public String ParentSystemClassTitle { get; set; }

            [DataField]
            [NiceName("Parent")]
            public String ParentTitle { get; set; }

            public string UserTitle { get; set; }

            public string AbbreviatedText { get; set; }

            public string ByLineText { get; set; }

            public string FullDisplay { get; set; }
        }
    }
}
