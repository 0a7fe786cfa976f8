/*
 * Defines the admin CRUD screen for import result types. The view's own properties serve as the
 * form fields, and attributes on each property set its label, whether it is required, sortable or
 * searchable, its length cap and its default for a new record. The new form lays out four editable
 * fields. The edit form reuses that layout and appends a tab that lists related import log line
 * items and holds a modifiable tab. The audit fields join the edit form only as extra data fields.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Galsanex.Common.Admin.Views;
using Galsanex.Common.Lib;
using Galsanex.Common.Lib.Application;
using Galsanex.Common.Lib.Linq;
using Galsanex.Platform.Application.Data;

namespace Galsanex.Platform.Application.Views
{
    /// <summary>
    /// The key is a Guid. The ID property takes a next-in-sequence new value and is hidden and
    /// disabled, so users never enter it.
    /// </summary>
    public class ImportResultTypeView : CrudViewBaseSimple<ImportResultType, ImportResultType.Full, ImportResultType.App, tw_ImportResultType, Guid>
    {
        /// *************
        /// Fields
        /// *************
        [PrimaryKey()]
        [NewValue(NewValue.SpecialValue.IsNextInSequence)]
        [IsRequired()]
        [NiceName("Import Result Type")]
        [Sortable()]
        [DataField()]
        [DoNotEncode()]
        [Hidden()]
        [Disabled()]
        public virtual System.Guid ImportResultTypeID { get; set; }
        /// <summary>
        /// Title is required and searchable, is capped at 100 characters, and starts empty. The
        /// grid sort and the edit form title both rely on it.
        /// </summary>
        [IsRequired()]
        [NiceName("Title")]
        [Sortable()]
        [DataField()]
        [DoNotEncode()]
        [Searchable()]
		[StringLength(100)]
        [NewValue("")]
        public virtual string Title { get; set; }
        /// <summary>
        /// Code follows the same rules as Title but has a 50-character cap.
        /// </summary>
        [IsRequired()]
        [NiceName("Code")]
        [Sortable()]
        [DataField()]
        [DoNotEncode()]
        [Searchable()]
		[StringLength(50)]
        [NewValue("")]
        public virtual string Code { get; set; }
        /// <summary>
        /// New records default to Yes; BoolDisplay supplies the Yes, No and unknown labels.
        /// </summary>
        [IsRequired()]
        [NiceName("Was Successful")]
        [Sortable()]
        [DataField()]
        [DoNotEncode()]
        [BoolDisplay("Yes", "No", "unknown")]
        [NewValue(true)]
        public virtual bool WasSuccessful { get; set; }
        [IsRequired()]
        [NiceName("Requires Action")]
        [Sortable()]
        [DataField()]
        [DoNotEncode()]
        [BoolDisplay("Yes", "No", "unknown")]
        [NewValue(true)]
        public virtual bool RequiresAction { get; set; }
        /// <summary>
        /// Created and Modified default to the current moment and are disabled. The By fields are
        /// nullable Guids with no default.
        /// </summary>
        [IsRequired()]
        [NiceName("Created")]
        [Sortable()]
        [DataField()]
        [DoNotEncode()]
        [Disabled()]
        [NewValue(NewValue.SpecialValue.ThisMoment)]
        public virtual System.DateTime Created { get; set; }
        [NiceName("Created By")]
        [Sortable()]
        [DataField()]
        [DoNotEncode()]
        [Disabled()]
        public virtual System.Nullable<System.Guid> CreatedBy { get; set; }
        [IsRequired()]
        [NiceName("Modified")]
        [Sortable()]
        [DataField()]
        [DoNotEncode()]
        [Disabled()]
        [NewValue(NewValue.SpecialValue.ThisMoment)]
        public virtual System.DateTime Modified { get; set; }
        [NiceName("Modified By")]
        [Sortable()]
        [DataField()]
        [DoNotEncode()]
        [Disabled()]
        public virtual System.Nullable<System.Guid> ModifiedBy { get; set; }

        /// *******************
        /// View Configurations
        /// *******************
        public override List<GridColumnConfiguration> GridColumns
        {
            get
            {
                // Columns appear in the order they are added; ImportResultTypeID is included with
                // width 0.
                FastColumnList columns = new FastColumnList();
                columns.Add("Title", 240);
                columns.Add("ImportResultTypeID", 0);
                columns.Add("Code", 120);
                columns.Add("WasSuccessful", 117);
                columns.Add("RequiresAction", 126);
                return columns;
            }
        }
        public override string GridLabelText
        {
            get
            {
                return "Import Result Types";
            }
        }
        public override SortBy GridInitialSort
        {
            get
            {
                return new SortBy()
                {
                    PropertyName = "Title",
                    Direction = SortDirection.Ascending
                };
            }
        }
        public override string EditFormTitle
        {
            get
            {
                return "Edit Import Result Type: {{Title}}";
            }
        }
        public override List<LayoutFieldConfiguration> EditFormFields
        {
            get
            {
                // Starts from OverrideNewFormItems when it is non-null, otherwise from
                // NewFormFields passed through AdjustNewFormItems. The edit form therefore opens
                // with the new form's fields, followed by the extra tab.
                var x = OverrideNewFormItems ?? AdjustNewFormItems(NewFormFields);
                // The subview lists ImportLogLineItemView rows under the "FORIMPORTRESULTTYPE"
                // key, and the modifiable tab is keyed by ImportResultTypeID. Both share one tab
                // sized by Anchor95AndHeight(400).
                x.Add(new TabConfiguration()
                {
                    Size = SizeConfiguration.Anchor95AndHeight(400),
                    Items = new List<LayoutFieldConfiguration>()
                    {
                        SubviewConfiguration.SimpleAsFit("Import Log Line Items", typeof(ImportLogLineItemView), "FORIMPORTRESULTTYPE"),
                        GetModifiableTab("ImportResultTypeID"),
                    },
                });
                return x;
            }
        }
		
		///********************
		/// Additional Overrides
		/// ********************
        public override string[] EditFormAdditionalDataFields
        {
            get
            {
                // Copies the new-form data fields and appends each audit field only when it is
                // missing, so no name is listed twice. For example, ["ImportResultTypeID"] becomes
                // ["ImportResultTypeID", "Created", "CreatedBy", "Modified", "ModifiedBy"].
                string[] x = NewFormAdditionalDataFields;
                var list = x.ToList();
                if (list.Contains("Created") == false) list.Add("Created");
                if (list.Contains("CreatedBy") == false) list.Add("CreatedBy");
                if (list.Contains("Modified") == false) list.Add("Modified");
                if (list.Contains("ModifiedBy") == false) list.Add("ModifiedBy");
                x = list.ToArray();
                return x;
            }
        }
        public override string NewFormTitle
        {
            get
            {
                return "Add Import Result Type";
            }
        }
        public override List<LayoutFieldConfiguration> NewFormFields
        {
            get
            {
                // These four are the only laid-out inputs. The ID and audit fields are left out,
                // and Created and Modified take their NewValue defaults.
                return new List<LayoutFieldConfiguration>()
                {   
                    FieldConfiguration.Auto("Title"),
                    FieldConfiguration.Auto("Code"),
                    FieldConfiguration.Auto("WasSuccessful"),
                    FieldConfiguration.Auto("RequiresAction"),
                };
            }
        }
        public override string[] NewFormAdditionalDataFields
        {
            get
            {
                // The ID travels with the new form as data although it has no laid-out field.
                // EditFormAdditionalDataFields starts from this list.
                return new string[]
                {
                    "ImportResultTypeID",
                };
            }
        }
    }
}
