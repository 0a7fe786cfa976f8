/*
 * Defines the admin create, read, update and delete (CRUD) view for degree types: the fields, the
 * grid, and the layouts of the new and edit forms. A nested NiceView holds a compact copy of the
 * same fields for quick add. Attributes on each property set how it is keyed, given a starting
 * value, shown and locked. The edit form builds on the new form: EditFormFields starts from
 * OverrideNewFormItems or the adjusted NewFormFields and adds a fieldset, and
 * EditFormAdditionalDataFields adds the audit fields to NewFormAdditionalDataFields. NiceView
 * links back through MainViewType and takes its grid label from MainViewObject.
 */
using Galsanex.Common.Admin.Views;
using Galsanex.Common.Lib;
using Galsanex.Common.Lib.Application;
using Galsanex.Common.Lib.Linq;
using Galsanex.Platform.Application.Data;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Galsanex.Platform.Application.Views
{
  public class DegreeTypeView : CrudViewBaseSimple<DegreeType, DegreeType.Full, DegreeType.App, tw_DegreeType, Guid>
    {
        public override bool UseQuickKeysForNewForm => true;

        /// <summary>
        /// The key gets a generated id value on new records and is hidden and disabled, so users
        /// never type or change it.
        /// </summary>
        [PrimaryKey]
        [NewValue(NewValue.SpecialValue.SpecialValueIdVal)]
        [IsRequired]
        [NiceName("Degree Type")]
        [Sortable]
        [DataField]
        [DoNotEncode]
        [Hidden]
        [Disabled]
        public virtual Guid DegreeTypeID { get; set; }

        [IsRequired]
        [NiceName("Title")]
        [Sortable]
        [DataField]
        [DoNotEncode]
        [StringLength(100)]
        [Searchable]
        [NewValue("")]
        public virtual string Title { get; set; }

        /// <summary>
        /// New records start as false, and BoolDisplay gives the text shown for true, false and
        /// unknown values.
        /// </summary>
        [NiceName("Default")]
        [Sortable]
        [DataField]
        [DoNotEncode]
        [BoolDisplay("Yes", "No", "unknown")]
        [NewValue(false)]
        public virtual bool Default { get; set; }

        /// <summary>
        /// Disabled, and set to the current time when a record is new, so users cannot enter it by
        /// hand.
        /// </summary>
        [IsRequired]
        [NiceName("Created")]
        [Sortable]
        [DataField]
        [DoNotEncode]
        [Disabled]
        [NewValue(NewValue.SpecialValue.SpecialValueNow)]
        [DatetimeDisplay(Display = DatetimeDisplayEnum.TypeDateTimeShortz)]
        public virtual DateTime Created { get; set; }

        /// <summary>
        /// Nullable and has no NewValue, so a new record starts without a creator in this view.
        /// </summary>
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
        [NewValue(NewValue.SpecialValue.SpecialValueNow)]
        [DatetimeDisplay(Display = DatetimeDisplayEnum.TypeDateTimeShortz)]
        public virtual DateTime Modified { get; set; }

        [NiceName("Modified By")]
        [Sortable]
        [DataField]
        [DoNotEncode]
        [Disabled]
        public virtual Guid? ModifiedBy { get; set; }

        /// <summary>
        /// Repeats the outer view's properties with the same attributes, so a change to one field's
        /// attributes has to be made in both places.
        /// </summary>
        public class NiceView : NiceCrudViewBase<DegreeType, DegreeType.Full, DegreeType.App, tw_DegreeType, Guid, NiceView>
        {
            [PrimaryKey]
            [NewValue(NewValue.SpecialValue.SpecialValueIdVal)]
            [IsRequired]
            [NiceName("Degree Type")]
            [Sortable]
            [DataField]
            [DoNotEncode]
            [Hidden]
            [Disabled]
            public virtual Guid DegreeTypeID { get; set; }

            [IsRequired]
            [NiceName("Title")]
            [Sortable]
            [DataField]
            [DoNotEncode]
            [StringLength(100)]
            [Searchable]
            [NewValue("")]
            public virtual string Title { get; set; }

            [NiceName("Default")]
            [Sortable]
            [DataField]
            [DoNotEncode]
            [BoolDisplay("Yes", "No", "unknown")]
            [NewValue(false)]
            public virtual bool Default { get; set; }

            [IsRequired]
            [NiceName("Created")]
            [Sortable]
            [DataField]
            [DoNotEncode]
            [Disabled]
            [NewValue(NewValue.SpecialValue.SpecialValueNow)]
            [DatetimeDisplay(Display = DatetimeDisplayEnum.TypeDateTimeShortz)]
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
            [NewValue(NewValue.SpecialValue.SpecialValueNow)]
            [DatetimeDisplay(Display = DatetimeDisplayEnum.TypeDateTimeShortz)]
            public virtual DateTime Modified { get; set; }

            [NiceName("Modified By")]
            [Sortable]
            [DataField]
            [DoNotEncode]
            [Disabled]
            public virtual Guid? ModifiedBy { get; set; }

            #region Extended Properties

            /// <summary>
            /// The getter builds a new DegreeType on each read and returns its GetSystemClassId
            /// result, and the setter drops any value written to it.
            /// </summary>
            [DataField]
            public int SystemClassID 
            { 
                get { return new DegreeType().GetSystemClassId(); } 
                set { } 
            }

#endregion

            /// <summary>
            /// Both this and TitlePropertyName return "Title", so quick-add text and the record
            /// title both come from the Title property.
            /// </summary>
            public override string FastStringMapsToPropertyName
            {
                get
                {
                    return "Title";
                }
            }

            public override string TitlePropertyName
            {
                get
                {
                    return "Title";
                }
            }

            /// <summary>
            /// Shown when a quick add is attempted with an empty string.
            /// </summary>
            public override string QuickAddEmptyStringErrorMessage => "Please provide a title.";

            public override string QuickSaveMask => "Saving...";

            public override string AddLinkText => (@"[+] Add new Degree Type");

            public override Type MainViewType
            {
                get
                {
                    return typeof (DegreeTypeView);
                }
            }

            /// <summary>
            /// Reads the label from the main view's grid form, so the compact view shows the same
            /// label as the DegreeTypeView grid.
            /// </summary>
            public override LabelConfiguration GridLabel
            {
                get
                {
                    return MainViewObject.GridForm.Label;
                }
            }
        }

        public override List<GridColumnConfiguration> GridColumns
        {
            get
            {
                // Builds a new list on each read, with columns in this order: Title, DegreeTypeID,
                // Default, each with the number passed beside it.
                FastColumnList result = new FastColumnList();

                result.Add("Title", 240);
                result.Add("DegreeTypeID", 0);
                result.Add("Default", 63);

                return result;
            }
        }

        public override string GridLabelText
        {
            get
            {
                return "Degree Types";
            }
        }

        public override SortBy GridInitialSort
        {
            get
            {
                // Grids first open sorted by Title in ascending order.
                return new SortBy { PropertyName = "Title", Direction = SortDirection.Ascending };
            }
        }

        public override string EditFormTitle
        {
            get
            {
                // The title text includes a {{Title}} token that refers to the Title property.
                return (@"Edit Degree Type: {{Title}}");
            }
        }

        public override List<LayoutFieldConfiguration> EditFormFields
        {
            get
            {
                // A non-null OverrideNewFormItems is used as it is, without AdjustNewFormItems,
                // and the DegreeTypeID fieldset is then added to that list. Otherwise the list is
                // the adjusted Title and Default fields with the fieldset added after them.
                var fields = OverrideNewFormItems ?? AdjustNewFormItems (NewFormFields);
                fields.Add(GetModifiableFieldset("DegreeTypeID"));

                return fields;
    }
        }

        public override string[] EditFormAdditionalDataFields
        {
            get
            {
                var fields = NewFormAdditionalDataFields;

                // Copying to a list allows the Contains checks, which stop a name from being added
                // twice. With the default ["DegreeTypeID"], the result is DegreeTypeID, Created,
                // CreatedBy, Modified, ModifiedBy.
                var result = fields.ToList();

                if (!result.Contains("Created"))
                    result.Add("Created");

                if (!result.Contains("CreatedBy"))
                    result.Add("CreatedBy");

                if (!result.Contains("Modified"))
                    result.Add("Modified");

                if (!result.Contains("ModifiedBy"))
                    result.Add("ModifiedBy");

                fields = result.ToArray();

                return fields;
            }
        }

        public override string NewFormTitle
        {
            get
            {
                return "Add Degree Type";
            }
        }

        public override List<LayoutFieldConfiguration> NewFormFields
        {
            get
            {
                // A new list on each read, with Title and Default laid out by
                // FieldConfiguration.Auto. EditFormFields also builds on it.
                return new List<LayoutFieldConfiguration>()
                {
                    FieldConfiguration.Auto("Title"),
                    FieldConfiguration.Auto("Default")
                };
            }
        }

        public override string[] NewFormAdditionalDataFields
        {
            get
            {
                // DegreeTypeID goes with the new form as extra data even though it is not one of
                // the visible fields.
                return new[] { "DegreeTypeID" }; 
            }
        }
    }
}
