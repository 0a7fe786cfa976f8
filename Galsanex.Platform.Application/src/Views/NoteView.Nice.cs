/*
 * Defines NiceView, a join view of notes built on NiceOpenJoinCrudViewBase, whose grid searches
 * composites through Note.App.SearchComposites and which supports quick adding of notes. It
 * repeats the note field attributes of NoteView and adds title fields for the note type, the
 * parent class and the parent. Behaviour reaches the base through fixed overrides: NoteView as
 * main and join-concern view, NoteTitle as the title property, quick-add texts, a grid method
 * found by reflection, and the Note.App delegates that create and save notes and composites. Each
 * such override has an empty setter, so assigning to it has no effect.
 */
using Galsanex.Common.Lib.Application;
using System;
using Galsanex.Common.Lib.Validation;
using Galsanex.Common.Lib.Linq;
using Galsanex.Platform.Application.Data;
using System.Data.Linq;
using Galsanex.Common.Lib;
using Galsanex.Common.Admin.Views;
using Galsanex.Common.Lib.Security;

namespace Galsanex.Platform.Application.Views
{
    public partial class NoteView
    {
        public class NiceView : NiceOpenJoinCrudViewBase<Note, Note.Full, Note.App, tw_Note, Guid, Note, Note.Composite, Guid, NoteView.NiceView>
        {
            /// <summary>
            /// The property JoinConcernTitlePropertyName points at; it carries only DataField.
            /// </summary>
            [DataField]
            public string NoteTitle { get; set; }

            /// <summary>
            /// Same attributes as NoteView.NoteID: a new identity on create, hidden and disabled.
            /// </summary>
            [PrimaryKey]
            [NewValue(NewValue.SpecialValue.NewIdentity)]
            [IsRequired]
            [NiceName("Note")]
            [Sortable]
            [DataField]
            [DoNotEncode]
            [Hidden]
            [Disabled]
            public virtual Guid NoteID { get; set; }

            [NiceName("Is Default")]
            [Sortable]
            [DataField]
            [DoNotEncode]
            [BoolDisplay("Yes", "No", "unknown")]
            [NewValue(false)]
            public virtual bool IsDefault { get; set; }

            [PicklistField(PicklistName = typeof(NoteType.NoteTypePickList), Mode = PicklistMode.Mastered)]
            [ForeignKey(typeof(NoteType), "Title", "NoteTypeTitle", "NoteType")]
            [IsRequired]
            [NiceName("Note Type")]
            [Sortable]
            [DataField]
            [NewValue(NewValue.SpecialValue.EmptyGuid)]
            [DoNotEncode]
            public virtual Guid NoteTypeID { get; set; }

            [IsRequired]
            [NiceName("Note Text")]
            [Sortable]
            [DataField]
            [DoNotEncode]
            [Searchable]
            [NewValue("")]
            [IsHtmlEditor(Height = 350, Mode = HtmlEditorModeEnum.Simple)]
            public virtual string NoteText { get; set; }

            [NiceName("Sticky")]
            [Sortable]
            [DataField]
            [DoNotEncode]
            [BoolDisplay("Yes", "No", "unknown")]
            [NewValue(false)]
            public virtual bool Sticky { get; set; }

            [NiceName("Active")]
            [Sortable]
            [DataField]
            [DoNotEncode]
            [BoolDisplay("<span class='tw-active'>Active</span>", "<span class='tw-inactive'>Inactive</span>", "unknown")]
            [NewValue(true)]
            public virtual bool Active { get; set; }

            [IsRequired]
            [NiceName("Is Private")]
            [Sortable]
            [DataField]
            [DoNotEncode]
            [BoolDisplay("Yes", "No", "unknown")]
            [NewValue(true)]
            public virtual bool IsPrivate { get; set; }

            [NiceName("Private Role Name")]
            [Sortable]
            [DataField]
            [DoNotEncode]
            [Searchable]
            [JalmeVoRolesPickList]
            public virtual string PrivateRoleName { get; set; }

            [IsRequired]
            [NiceName("Created")]
            [Sortable]
            [DataField]
            [DoNotEncode]
            [Disabled]
            [NewValue(NewValue.SpecialValue.Now)]
            [Galsanex.Common.Lib.DatetimeDisplay(Display = Galsanex.Common.Lib.DatetimeDisplayEnum.Date_AND_Time)]
            public virtual DateTime Created { get; set; }

            [NiceName("Created By")]
            [Sortable]
            [DataField]
            [DoNotEncode]
            [Disabled]
            public virtual Guid? CreatedBy { get; set; }

            [IsRequired]
            [NiceName("Modified")]
            [Sortable]
            [DataField]
            [DoNotEncode]
            [Disabled]
            [NewValue(NewValue.SpecialValue.Now)]
            [Galsanex.Common.Lib.DatetimeDisplay(Display = Galsanex.Common.Lib.DatetimeDisplayEnum.Date_AND_Time)]
            public virtual DateTime Modified { get; set; }

            [NiceName("Modified By")]
            [Sortable]
            [DataField]
            [DoNotEncode]
            [Disabled]
            public virtual Guid? ModifiedBy { get; set; }

            /// <summary>
            /// Display titles for the note type, the parent class and the parent; unlike the fields
            /// above, none is marked Sortable or Searchable.
            /// </summary>
            [DataField]
            [NiceName("Note Type")]
            public string NoteTypeTitle { get; set; }

            [DataField]
            [NiceName("Type of Parent")]
            public string ParentSystemClassTitle { get; set; }

            [DataField]
            [NiceName("Parent")]
            public string ParentTitle { get; set; }

            public string UserTitle { get; set; }

            public string AbbreviatedText { get; set; }

            public string ByLineText { get; set; }

            public string FullDisplay { get; set; }

            public NiceView()
                : base() { }

            public override StateConfiguration Grid
            {
                get
                {
                    var g = base.Grid;

                    // add extra commands here if appropriate
                    g.OperatingOnTypes.Add(typeof(Note));

                    return g;
                }
            }

            public override MethodConfiguration GridMethodConfiguration
            {
                get
                {
                    // OverrideGridMethodConfiguration wins when set; otherwise the
                    // SearchComposites overload taking exactly (Guid, QueryModifier) is found by
                    // reflection, and if no such overload exists GetMethod returns null, which is
                    // then passed to MethodInvoke.
                    return OverrideGridMethodConfiguration ?? MethodConfiguration.MethodInvoke(typeof(Note.App).GetMethod("SearchComposites", new Type[] { typeof(Guid), typeof(QueryModifier) }));
                }
            }

            /// <summary>
            /// Fixed answer: NoteView is both the main view and the join-concern view; the setters
            /// discard any value.
            /// </summary>
            public override Type MainViewType
            {
                get { return typeof(NoteView); }
                set { }
            }

            public override Type JoinConcernViewType
            {
                get { return typeof(NoteView); }
                set { }
            }

            /// <summary>
            /// Points at the NoteTitle property declared above.
            /// </summary>
            public override string JoinConcernTitlePropertyName
            {
                get { return "NoteTitle"; }
                set { }
            }

            /// <summary>
            /// Text-only overrides for quick add: the empty-input message, the saving mask and the
            /// add link.
            /// </summary>
            public override string QuickAddEmptyStringErrorMessage
            {
                get { return "Please provide a Note!"; }
                set { }
            }

            public override string QuickSaveMask
            {
                get { return "Saving Note"; }
                set { }
            }

            public override string AddLinkText
            {
                get { return "[+] Add Note..."; }
                set { }
            }

            /// <summary>
            /// Method group conversion binds the New overload taking a Guid and an int; the
            /// Note.App.New(p) calls elsewhere use a different overload taking a parameter
            /// dictionary.
            /// </summary>
            public override Func<Guid, int, Note> MethodForNewJoinObject
            {
                get { return Note.App.New; }
                set { }
            }

            /// <summary>
            /// Update already returns a ValidationResultCollection, matching the Func signature
            /// required here.
            /// </summary>
            public override Func<Note, ValidationResultCollection> MethodForUpdateJoinObject
            {
                get { return Note.App.Update; }
                set { }
            }

            /// <summary>
            /// Binds the NewComposite overload taking a Guid, an int and a string.
            /// </summary>
            public override Func<Guid, int, string, Note.Composite> MethodForNewComposite
            {
                get { return Note.App.NewComposite; }
                set { }
            }

            public override Func<Note.Composite, ValidationResultCollection> MethodForUpdateComposite
            {
                get { return Note.App.UpdateComposite; }
                set { }
            }
        }
    }
}
