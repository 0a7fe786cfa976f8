/*
 * Declares the stored note fields that NoteView binds to, each with attributes for captions,
 * defaults, sorting, encoding, picklists and foreign-key titles, plus hooks and links for
 * attaching a note to a parent record. A note belongs to one parent through the pair ParentID and
 * ParentSystemClassID. ParentFinder opens the finder view to attach the note to an existing
 * parent, while ParentFinderNew opens a new-record window whose result goes to
 * SaveParentFinderNew, which creates and saves the note. ChangeForNote and ChangeForNoteForm
 * change the configuration they receive and return that same object.
 */
using Galsanex.Common.Lib.Application;
using System;
using System.Collections.Generic;
using Galsanex.Common.Lib.Validation;
using Galsanex.Common.Lib.Linq;
using Galsanex.Platform.Application.Data;
using System.Data.Linq;
using Galsanex.Common.Lib;
using Galsanex.Common.Admin.Views;
using Galsanex.Common.Lib.Security;

namespace Galsanex.Platform.Application.Views
{
    public partial class NoteView : CrudViewBaseSimple<Note, Note.Full, Note.App, tw_Note, Guid>
    {
        /// <summary>The Note records of one system class: a tab of System Class's edit form.</summary>
        public StateConfiguration ForSystemClass => RunAdjustment(Grid).WithCommand("FORSYSTEMCLASS")
            .WithMethod(MethodConfiguration.MethodInvoke(typeof(Galsanex.Platform.Application.Note.App), "GetByParentSystemClassID"));

        #region Fields defined in base Data_Note class

        #region NoteID (pk)

        /// <summary>
        /// Generated on create as a new identity and kept hidden and disabled, so users never type
        /// it; it is the Guid key given in CrudViewBaseSimple's type arguments.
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

        #endregion

        #region ParentID

        /// <summary>
        /// Key of the parent record; it only means something together with ParentSystemClassID,
        /// which says which class that key belongs to. Every place in these views that attaches a
        /// note to a parent sets both.
        /// </summary>
        [IsRequired]
        [NiceName("Item Title")]
        [Sortable]
        [DataField]
        [DoNotEncode]
        public virtual Guid ParentID { get; set; }

        #endregion

        #region ParentSystemClassID

        /// <summary>
        /// Picks the parent's system class from a dynamic picklist; the ForeignKey attribute names
        /// ParentSystemClassTitle as the property that holds the class title.
        /// </summary>
        [PicklistField(PicklistName = typeof(SystemClass.SystemClassPickList), Mode = PicklistMode.Dynamic)]
        [ForeignKey(typeof(SystemClass), "Title", "ParentSystemClassTitle", "Tied To")]
        [IsRequired]
        [NiceName("Tied To")]
        [Sortable]
        [DataField]
        [DoNotEncode]
        public virtual int ParentSystemClassID { get; set; }

        #endregion
        
        #region IsDefault

        /// <summary>
        /// New notes start with false, displayed as Yes or No, with "unknown" as the third display
        /// value.
        /// </summary>
        [NiceName("Is Default")]
        [Sortable]
        [DataField]
        [DoNotEncode]
        [BoolDisplay("Yes", "No", "unknown")]
        [NewValue(false)]
        public virtual bool IsDefault { get; set; }

        #endregion

        #region NoteTypeID

        /// <summary>
        /// Chosen from a mastered NoteType picklist; its ForeignKey attribute names NoteTypeTitle
        /// as the property that holds the type's title.
        /// </summary>
        [PicklistField(PicklistName = typeof(NoteType.NoteTypePickList), Mode = PicklistMode.Mastered)]
        [ForeignKey(typeof(NoteType), "Title", "NoteTypeTitle", "NoteType")]
        [IsRequired]
        [NiceName("Note Type")]
        [Sortable]
        [DataField]
        [NewValue(NewValue.SpecialValue.EmptyGuid)]
        [DoNotEncode]
        public virtual Guid NoteTypeID { get; set; }

        #endregion

        #region NoteTypeTitle

        /// <summary>
        /// Display-only title for NoteTypeID, marked searchable and sortable so lists can filter
        /// and order by the type name.
        /// </summary>
        [DataField]
        [Sortable]
        [Searchable]
        [NiceName("Note Type")]
        public string NoteTypeTitle { get; set; }

        #endregion

        #region NoteText

        /// <summary>
        /// Required and edited in a simple HTML editor 350 high; new notes start from an empty
        /// string.
        /// </summary>
        [IsRequired]
        [NiceName("Note Text")]
        [Sortable]
        [DataField]
        [DoNotEncode]
        [Searchable]
        [NewValue("")]
        [IsHtmlEditor(Height = 350, Mode = HtmlEditorModeEnum.Simple)]
        public virtual string NoteText { get; set; }

        #endregion

        #region Sticky

        [NiceName("Sticky")]
        [Sortable]
        [DataField]
        [DoNotEncode]
        [BoolDisplay("Yes", "No", "unknown")]
        [NewValue(false)]
        public virtual bool Sticky { get; set; }

        #endregion

        #region Active

        /// <summary>
        /// Shown as HTML spans with the tw-active or tw-inactive class, not plain text; new notes
        /// start active, and GridTopToolbar adds a picklist filter on this field.
        /// </summary>
        [NiceName("Active")]
        [Sortable]
        [DataField]
        [DoNotEncode]
        [BoolDisplay("<span class='tw-active'>Active</span>", "<span class='tw-inactive'>Inactive</span>", "unknown")]
        [NewValue(true)]
        public virtual bool Active { get; set; }
        #endregion

        #region IsPrivate

        /// <summary>
        /// Required and true by default, so a new note starts private unless the user clears it.
        /// </summary>
        [IsRequired]
        [NiceName("Is Private")]
        [Sortable]
        [DataField]
        [DoNotEncode]
        [BoolDisplay("Yes", "No", "unknown")]
        [NewValue(true)]
        public virtual bool IsPrivate { get; set; }

        #endregion

        #region PrivateRoleName

        /// <summary>
        /// Values come from the JalmeVo roles picklist.
        /// </summary>
        [NiceName("Private Role Name")]
        [Sortable]
        [DataField]
        [DoNotEncode]
        [Searchable]
        [JalmeVoRolesPickList]
        public virtual string PrivateRoleName { get; set; }

        #endregion

        #region Created

        /// <summary>
        /// Set to the current time when a note is created and disabled in forms, so users cannot
        /// edit it; shown with both date and time.
        /// </summary>
        [IsRequired]
        [NiceName("Created")]
        [Sortable]
        [DataField]
        [DoNotEncode]
        [Disabled]
        [NewValue(NewValue.SpecialValue.Now)]
        [Galsanex.Common.Lib.DatetimeDisplay(Display = Galsanex.Common.Lib.DatetimeDisplayEnum.Date_AND_Time)]
        public virtual DateTime Created { get; set; }

        #endregion

        #region CreatedBy

        /// <summary>
        /// Nullable user key of the creator, disabled in forms and given no default here.
        /// </summary>
        [NiceName("Created By")]
        [Sortable]
        [DataField]
        [DoNotEncode]
        [Disabled]
        public virtual Guid? CreatedBy { get; set; }

        #endregion

        #region Modified

        /// <summary>
        /// Starts at the current time for new notes, like Created, and is likewise read-only in
        /// forms.
        /// </summary>
        [IsRequired]
        [NiceName("Modified")]
        [Sortable]
        [DataField]
        [DoNotEncode]
        [Disabled]
        [NewValue(NewValue.SpecialValue.Now)]
        [Galsanex.Common.Lib.DatetimeDisplay(Display = Galsanex.Common.Lib.DatetimeDisplayEnum.Date_AND_Time)]
        public virtual DateTime Modified { get; set; }

        #endregion

        #region ModifiedBy

        /// <summary>
        /// Nullable and disabled, the counterpart of CreatedBy for the last change.
        /// </summary>
        [NiceName("Modified By")]
        [Sortable]
        [DataField]
        [DoNotEncode]
        [Disabled]
        public virtual Guid? ModifiedBy { get; set; }

        #endregion

        #endregion


        /// <summary>
        /// Replaces state.OperatingOnTypes outright: the new list starts with Note and then gets
        /// the types TraitHelper reports for Note, so any types the state held before are dropped.
        /// The same state object is changed and returned.
        /// </summary>
        public StateConfiguration ChangeForNote(StateConfiguration state)
        {
            var original = new List<Type>();
            original.Add(typeof(Note));

            // A null result is allowed and leaves the list holding only Note.
            var toAdd = TraitHelper.GetOperatingOnTypesFor<Note>();
            if (toAdd != null)
                foreach (var type in toAdd)
                    original.AddTo(type);

            state.OperatingOnTypes = original;

            return state;
        }

        /// <summary>
        /// Changes the top toolbar in place: the parent finder goes first, the generic New button
        /// is removed, and the EditForNoteForm entry is renamed so it runs EditParentDynamic, which
        /// opens the parent's own editor.
        /// </summary>
        public LayoutConfiguration ChangeForNoteForm(LayoutConfiguration layout)
        {
            layout.TopToolbar.InsertAt(0, ToolbarItemConfiguration.Action("ParentFinder"));
            layout.TopToolbar.RemoveBy("New");
            layout.TopToolbar.ChangePropertyName("EditForNoteForm", "EditParentDynamic");
            return layout;
        }

        /// <summary>
        /// Builds a new link on every read. The NEW command opens in a window, the view to open is
        /// taken from the row's ViewName property, and when the window returns, SaveParentFinderNew
        /// runs with every returned parameter ("*").
        /// </summary>
        public ViewLinkConfiguration ParentFinderNew
        {
            get
            {
                var result = new ViewLinkConfiguration()
                {
                    Command = "NEW",
                    GetViewNameFromPropertyName = "ViewName"
                };
                result.Label = LabelConfiguration.TextAndIcon("Add New:", "tw-icon-addnew");
                result.Launch = LaunchConfiguration.Window.WithReturnAction(new ReturnActionConfiguration()
                {
                    ActionPropertyName = "SaveParentFinderNew",
                    ReturnParameters = new List<string>(new[] { "*" })
                });

                return result;
            }
        }

        public ActionConfiguration SaveParentFinderNew
        {
            get
            {
                var result = new ActionConfiguration();

                result.Command = "PARENTFINDERSAVENEW";
                result.CausesDataChange = true;

                // Runs after the new-record window returns. It takes the returned PrimaryKeyID as
                // the parent's key and SystemClassID as its class; e.g. SystemClassId=12 with
                // PrimaryKeyID=g gives a note with ParentID g and ParentSystemClassID 12, saved
                // through Note.App.Update.
                result.Method = MethodConfiguration.LambdaMethod(p =>
                {
                    // Both spellings of the class ID key are tried, "SystemClassID" first, so
                    // either casing from the returning view works.
                    int? systemClassID = p.GetValueOr<int?>("SystemClassID", null) ?? p.GetValueOr<int?>("SystemClassId", null);
                    Guid? key = p.GetValueOr<Guid?>("PrimaryKeyID", null);
                    // A missing class ID or key returns success without creating or saving any
                    // note.
                    if (!systemClassID.HasValue)
                        return ValidationResult.Successful;
                    if (!key.HasValue)
                        return ValidationResult.Successful;

                    // The note starts from the returned parameters; its parent fields are then
                    // overwritten, so parent values among those parameters cannot point it
                    // elsewhere.
                    var newNote = Note.App.New(p);
                    newNote.ParentID = key.Value;
                    newNote.ParentSystemClassID = systemClassID.Value;

                    return Note.App.Update(newNote);
                });

                return result;
            }
        }

        /// <summary>
        /// Opens the nested ParentFinderView in a window with the FIND command; the ParameterMap
        /// pairs NoteID with ParentID for that window, and ParentFinderView.OnSelect creates the
        /// note once a parent is picked.
        /// </summary>
        public ViewLinkConfiguration ParentFinder
        {
            get
            {
                var result = new ViewLinkConfiguration();
                result.ViewName = typeof(ParentFinderView);
                result.Command = "FIND";

                result.Label = LabelConfiguration.TextAndIcon("Add Existing", "tw-icon-addnew");
                result.Launch = LaunchConfiguration.Window;

                result.ParameterMapping = new ParameterMap("NoteID", "ParentID");

                return result;
            }
        }
    }
}
