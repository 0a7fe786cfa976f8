/*
 * Pairs a target note with a joined note and adds title fields on top of the Full view. Both
 * copying constructors first let ApplicationCommon.Apply fill properties from the two sources,
 * then set Target and Join.
 */
using System;
using System.Web;
using Galsanex.Common.Admin.Views;

namespace Galsanex.Platform.Application
{
    public partial class Note
    {
        [System.Xml.Serialization.XmlTypeAttribute("NoteComposite", Namespace = "https://www.sis-vendor.example/schemas/NoteComposite")]
        public class Composite : Full, Common.Lib.Application.IComposite<Note, Note>
        {
            public Composite()
            {
            }

            /// <summary>
            /// Wraps each data row in a new Note before storing it, whereas the overload below
            /// keeps the given Note instances as they are.
            /// </summary>
            public Composite(Data.tw_Note obj, Data.tw_Note join)
            {
                Common.Lib.Application.ApplicationCommon.Apply(this, new object[] {obj, join});
                this.Target = new Note(obj);
                this.Join = new Note(join);
            }

            public Composite(Note obj, Note join)
            {
                Common.Lib.Application.ApplicationCommon.Apply(this, new object[] { obj, join});
                this.Target = obj;
                this.Join = join;
            }

            public Note Target { get; set; }
            public Note Join { get; set; }
            public String NoteTypeTitle { get; set; }
            public String ParentSystemClassTitle { get; set; }
        }
    }
}
