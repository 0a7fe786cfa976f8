/*
 * Defines the admin CRUD screen for note types: the bound fields and their attributes, the grid's
 * columns and initial sort, and the new and edit forms. The edit form is built on the new form. It
 * takes the new form's field list and appends a tab. It also takes the new form's additional data
 * fields and adds the four audit fields. A nested NiceView repeats the same bound fields for the
 * lighter view. It names NoteTypeView as its main view and borrows that view's grid label.
 */
using System;
using System.Collections.Generic;
using System.Data.Linq;
using System.Dynamic;
using System.Linq;
using System.Web;
using System.Web.Script.Serialization;

using Galsanex.Common.Lib;
using Galsanex.Common.Lib.Application;
using Galsanex.Common.Lib.Linq;
using Galsanex.Common.Admin;

using Galsanex.Common.Admin.Views;

using System.Linq.Expressions;

using TCA = Galsanex.Common.Admin;


using TE = Galsanex.Common.Excel;


using TCAV = Galsanex.Common.Admin.Views;
using SM = System.Web.Script.Serialization;

namespace Galsanex.Platform.Application.Views
{
    public class NoteTypeView : CrudViewBaseSimple<NoteType, NoteType.Full, NoteType.App, Galsanex.Platform.Application.Data.tw_NoteType, Guid>
    {

        public override bool UseQuickKeysForNewForm { get { return true; } }

        /// <summary>
        /// The key starts as an empty Guid on a new record and is hidden and disabled, so users
        /// never type it; it still travels with the form through NewFormAdditionalDataFields.
        /// </summary>
        [PrimaryKey, NewValue(NewValue.SpecialValue.Empty), IsRequired, NiceName("Note Type"), Sortable, DataField, DoNotEncode, Hidden, Disabled]
        public virtual Guid NoteTypeID { get; set; }

        [IsRequired, NiceName("Title"), Sortable, DataField, DoNotEncode, StringLength(100), Searchable, NewValue("")]
        public virtual string Title { get; set; }



        [NiceName("Default"), Sortable, DataField, DoNotEncode, BoolDisplay("Yes", "No", "unknown"), NewValue(false)]
        public virtual bool Default { get; set; }

        /// <summary>
        /// Created and Modified both default to the current time on a new record and are disabled,
        /// so the form shows them but does not let them be edited.
        /// </summary>
        [IsRequired, NiceName("Created"), Sortable, DataField, DoNotEncode, Disabled, NewValue(NewValue.SpecialValue.Now), DatetimeDisplay(Display = DatetimeDisplayEnum.Date)]
        public virtual DateTime Created { get; set; }

        [NiceName("Created By"), Sortable, DataField, DoNotEncode, Disabled]
        public virtual Guid? CreatedBy { get; set; }

        [IsRequired, NiceName("Modified"), Sortable, DataField, DoNotEncode, Disabled, NewValue(NewValue.SpecialValue.Now), DatetimeDisplay(Display = DatetimeDisplayEnum.Date)]
        public virtual DateTime Modified { get; set; }

        [NiceName("Modified By"), Sortable, DataField, DoNotEncode, Disabled]
        public virtual Guid? ModifiedBy { get; set; }



        public override List<GridColumnConfiguration> GridColumns
        {

            get
            {
                // NoteTypeID is listed with a width of 0 next to the two visible columns, Title at
                // 240 and Default at 63.
                return new FastColumnList
                {                    
                    {"Title", 240 },
                    {"NoteTypeID", 0 },
                    {"Default", 63 }
                };
            }
        }
        public override string GridLabelText { get { return "Note Types"; } }

        public override SortBy GridInitialSort
        {
            get
            {
                return new SortBy() { PropertyName = "Title", Direction = SortDirection.Ascending };
            }
        }
        public override string EditFormTitle
        {
            get
            {
                return "Edit Note Type: {{Title}}";
            }
        }        

        public override List<LayoutFieldConfiguration> EditFormFields
        {

            get
            {
                // A non-null OverrideNewFormItems is used as is; otherwise the list comes from
                // AdjustNewFormItems applied to NewFormFields. The tab added below therefore
                // follows Title and Default.
                List<LayoutFieldConfiguration> items = OverrideNewFormItems ?? AdjustNewFormItems (NewFormFields);                
                items.Add(
                    new TabConfiguration
                    {
                        Size = SizeConfiguration.Anchor95AndHeight(400),
                        Items = new List<LayoutFieldConfiguration>
                        {
                            SubviewConfiguration.SimpleAsFit("Notes", typeof(NoteView), "FORNOTETYPE"),
                            GetModifiableTab("NoteTypeID")
                        }
                    }
                );
                return items;
            }
        }
        public override string[] EditFormAdditionalDataFields
        {
            get
            {
                // Starts from the new form's extra fields so anything the new form carries is also
                // carried on edit.
                string[] ret = NewFormAdditionalDataFields;
                var rList = ret.ToList();

                // The Contains checks add each audit field at most once. With the current new-form
                // list this yields NoteTypeID, Created, CreatedBy, Modified, ModifiedBy.
                if (!rList.Contains("Created")) rList.Add("Created");
                if (!rList.Contains("CreatedBy")) rList.Add("CreatedBy");
                if (!rList.Contains("Modified")) rList.Add("Modified");
                if (!rList.Contains("ModifiedBy")) rList.Add("ModifiedBy");


                ret = rList.ToArray();
                return ret;
            }
        }



        public override string NewFormTitle
        {
            get
            {
                return "Add Note Type";
            }
        }
        public override List<LayoutFieldConfiguration> NewFormFields
        {
            get
            {
                // Only Title and Default are laid out; the key and audit fields are not placed on
                // the new form.
                return new List<LayoutFieldConfiguration>
                {
                    FieldConfiguration.Auto("Title")
                    , FieldConfiguration.Auto("Default")
                };
            }
        }
        public override string[] NewFormAdditionalDataFields
        {
            get
            {
                return new string[] { "NoteTypeID" };
            }
        }

        public class NiceView : NiceCrudViewBase<NoteType, NoteType.Full, NoteType.App, Galsanex.Platform.Application.Data.tw_NoteType, Guid, NiceView>
        {
            /// <summary>
            /// The NiceView fields mirror the outer view's fields and attributes one for one, so a
            /// change to a field here usually has to be made in both places.
            /// </summary>
            [PrimaryKey, NewValue(NewValue.SpecialValue.Empty), IsRequired, NiceName("Note Type"), Sortable, DataField, DoNotEncode, Hidden, Disabled]
            public virtual Guid NoteTypeID { get; set; }

            [IsRequired, NiceName("Title"), Sortable, DataField, DoNotEncode, StringLength(100), Searchable, NewValue("")]
            public virtual string Title { get; set; }

            [NiceName("Default"), Sortable, DataField, DoNotEncode, BoolDisplay("Yes", "No", "unknown"), NewValue(false)]
            public virtual bool Default { get; set; }

            [IsRequired, NiceName("Created"), Sortable, DataField, DoNotEncode, Disabled, NewValue(NewValue.SpecialValue.Now), DatetimeDisplay(Display = DatetimeDisplayEnum.Date)]
            public virtual DateTime Created { get; set; }

            [NiceName("Created By"), Sortable, DataField, DoNotEncode, Disabled]
            public virtual Guid? CreatedBy { get; set; }

            [IsRequired, NiceName("Modified"), Sortable, DataField, DoNotEncode, Disabled, NewValue(NewValue.SpecialValue.Now), DatetimeDisplay(Display = DatetimeDisplayEnum.Date)]
            public virtual DateTime Modified { get; set; }

            [NiceName("Modified By"), Sortable, DataField, DoNotEncode, Disabled]
            public virtual Guid? ModifiedBy { get; set; }


            [DataField]
            public int SystemClassID { get { return new NoteType().GetSystemClassId(); } set { } }

            /// <summary>
            /// Both the fast-string mapping and the title point at Title, so typed text fills the
            /// title. QuickAddEmptyStringErrorMessage supplies the message for an empty entry.
            /// </summary>
            public override string FastStringMapsToPropertyName { get { return "Title"; } }
            public override string TitlePropertyName { get { return "Title"; } }
            public override string QuickAddEmptyStringErrorMessage
            {
                get
                {
                    return "Please provide a title.";
                }
            }
            public override string QuickSaveMask
            {
                get
                {
                    return "Saving...";
                }
            }
            public override string AddLinkText
            {
                get
                {
                    return "[+] Add new Note Type";
                }
            }
            /// <summary>
            /// MainViewObject, used for GridLabel below, is tied to this type, so the label text
            /// comes from NoteTypeView rather than being repeated here.
            /// </summary>
            public override Type MainViewType { get { return typeof(NoteTypeView); } }
            public override LabelConfiguration GridLabel { get { return MainViewObject.GridForm.Label; } }
        }
    }
}
