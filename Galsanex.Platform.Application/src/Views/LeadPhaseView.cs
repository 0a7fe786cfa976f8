/*
 * Defines the admin CRUD view for lead phase records. Attributes on each property tell the shared
 * base view how to treat that field: required, default for new records, display name, search,
 * sort, and whether it is hidden or disabled. The grid, new form and edit form refer to those
 * properties by name as strings. The edit form and its extra data fields are built from the new
 * form's definitions, then extended with a tab of related subviews and with the audit fields.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Data.Linq.Mapping;
using Galsanex.Common.Lib;
using Galsanex.Common.Admin.Views;
using Galsanex.Platform.Application.Data;

namespace Galsanex.Platform.Application.Views
{
    using Application = Galsanex.Common.Lib.Application;

    public class LeadPhaseView : CrudViewBaseSimple<LeadPhase, LeadPhase.Full, LeadPhase.App,tw_LeadPhase, System.Guid>
    {
        public override LayoutConfiguration EditForm
        {
            get
            {
                return base.EditForm;
            }
        }

        // PROPERTIES

        [Application.PrimaryKey]
        [Application.NewValue(Application.NewValue.SpecialValue.Guid)]
        [Application.IsRequired]
        [NiceName("Lead Phase")]
        [Sortable]
        [DataField]
        [DoNotEncode]
        [Hidden]
        [Disabled]
        public virtual System.Guid LeadPhaseID
        {
            get;
            set;
        }

        /// <summary>
        /// Title and Code are required, searchable and length-limited (100 and 50), and start from
        /// a fixed new value when a record is created.
        /// </summary>
        [Application.IsRequired]
        [NiceName("Title")]
        [Sortable]
        [DataField]
        [DoNotEncode]
        [Searchable]
        [Application.StringLength(100)]
        [Application.NewValue("")]
        public virtual string Title
        {
            get;
            set;
        }

        [Application.IsRequired]
        [NiceName("Code")]
        [Sortable]
        [DataField]
        [DoNotEncode]
        [Searchable]
        [Application.StringLength(50)]
        [Application.NewValue("")]
        public virtual string Code
        {
            get;
            set;
        }

        [Application.IsRequired]
        [NiceName("Order")]
        [Sortable]
        [DataField]
        [DoNotEncode]
        [Searchable]
        public virtual int Order
        {
            get;
            set;
        }

        /// <summary>
        /// BoolDisplay takes three display strings: markup for true, markup for false, and the text
        /// "unknown". New records start as active.
        /// </summary>
        [Application.IsRequired]
        [NiceName("Active")]
        [Sortable]
        [DataField]
        [DoNotEncode]
        [BoolDisplay("<span class='tw-active'>Active</span>", "<span class='tw-inactive'>Inactive</span>", "unknown")]
        [Application.NewValue(true)]
        public virtual bool Active
        {
            get;
            set;
        }

        /// <summary>
        /// Created and Modified both default to the current UTC time on a new record and are
        /// disabled, so the form shows them but does not let them be edited.
        /// </summary>
        [Application.IsRequired]
        [NiceName("Created")]
        [Sortable]
        [DataField]
        [DoNotEncode]
        [Disabled]
        [Application.NewValue(Application.NewValue.SpecialValue.DateTimeUtcNow)]
        public virtual System.DateTime Created
        {
            get;
            set;
        }

        /// <summary>
        /// CreatedBy is a nullable Guid without IsRequired, so a record may carry no creator;
        /// ModifiedBy below follows the same rule.
        /// </summary>
        [NiceName("Created By")]
        [Sortable]
        [DataField]
        [DoNotEncode]
        [Disabled]
        public virtual System.Nullable<System.Guid> CreatedBy
        {
            get;
            set;
        }

        [Application.IsRequired]
        [NiceName("Modified")]
        [Sortable]
        [DataField]
        [DoNotEncode]
        [Disabled]
        [Application.NewValue(Application.NewValue.SpecialValue.DateTimeUtcNow)]
        public virtual System.DateTime Modified
        {
            get;
            set;
        }

        [NiceName("Modified By")]
        [Sortable]
        [DataField]
        [DoNotEncode]
        [Disabled]
        public virtual System.Nullable<System.Guid> ModifiedBy
        {
            get;
            set;
        }

        // VIEWS

        public override List<GridColumnConfiguration> GridColumns
        {
            get
            {
                // Each column is added by property name with a width. LeadPhaseID is listed with
                // width 0, so the key column is present but gets no width of its own.
                var cols = new FastColumnList();
                cols.Add("Title", 240);
                cols.Add("LeadPhaseID", 0);
                cols.Add("Code", 120);
                cols.Add("Order", 120);
                cols.Add("Active", 54);
                return cols;
            }
        }

        public override string GridLabelText
        {
            get
            {
                return "Lead Phases";
            }
        }

		/// <summary>
		/// The grid opens sorted by Order ascending, so phases with Order 1, 2 and 3 are listed in
		/// that sequence rather than by title.
		/// </summary>
		public override Common.Lib.Linq.SortBy GridInitialSort
        {
            get
            {
                return new Common.Lib.Linq.SortBy()
                {
                    PropertyName = "Order",
                    Direction = Common.Lib.Linq.SortDirection.Ascending
                };
            }
        }

		public override List<ToolbarItemConfiguration> GridTopToolbar()
        {
			var toolbar = base.GridTopToolbar();
            // Starts from the base toolbar and inserts a bool picklist filter on the Active column
            // directly after the first item whose type is ElementSearch.
            toolbar.InsertAfter(t => t.Type == ToolbarItemType.ElementSearch, ToolbarItemConfiguration.Picklist(typeof(ActiveColumnFilter), "Active", PrimitiveType.Bool, "By Active Status", 120));
			return toolbar;
        }

        public override string EditFormTitle
        {
            get
            {
                // The {{Title}} token in the title text refers to the Title field by name.
                return "Edit Lead Phase: {{Title}}";
            }
        }

        public override List<LayoutFieldConfiguration> EditFormFields
        {
            get
            {
                // Uses OverrideNewFormItems when it is not null; otherwise it adjusts a fresh copy
                // of NewFormFields. The related-records tab is then appended to whichever list was
                // chosen.
                var items = OverrideNewFormItems ?? AdjustNewFormItems(NewFormFields);
                
                // Both subviews are filtered by "FORLEADPHASE", and GetModifiableTab receives the
                // key field name "LeadPhaseID".
                items.Add(new TabConfiguration
                {
                    Size = SizeConfiguration.Anchor95AndHeight(400),
                    Items = new List<LayoutFieldConfiguration>()
                    {
                        SubviewConfiguration.SimpleAsFit("Belongs to Lead Workflow Configurations", typeof(LeadWorkflowConfigurationJoinLeadPhaseView), "FORLEADPHASE"),
                        SubviewConfiguration.SimpleAsFit("Lead Statuses", typeof(LeadStatusView), "FORLEADPHASE"),
                        GetModifiableTab("LeadPhaseID")
                    }
                });

                return items;
            }
        }

        public override string[] EditFormAdditionalDataFields
        {
            get
            {
                // Starts from the new form's list, which is just LeadPhaseID, and appends each
                // audit field only if it is absent. The result here is LeadPhaseID, Created,
                // CreatedBy, Modified, ModifiedBy, with no duplicates even if the new form list
                // later names some of them.
                string[] additionalFields = NewFormAdditionalDataFields;
                var fields = additionalFields.ToList();
                if (!fields.Contains("Created")) fields.Add("Created");
                if (!fields.Contains("CreatedBy")) fields.Add("CreatedBy");
                if (!fields.Contains("Modified")) fields.Add("Modified");
                if (!fields.Contains("ModifiedBy")) fields.Add("ModifiedBy");
                additionalFields = fields.ToArray();
                return additionalFields;
            }
        }

        public override string NewFormTitle
        {
            get
            {
                return "Add Lead Phase";
            }
        }

        public override List<LayoutFieldConfiguration> NewFormFields
        {
            get
            {
                // Only these four fields are placed on the new form. The key and the audit fields
                // are not form fields.
                return new List<LayoutFieldConfiguration>()
                {

                    FieldConfiguration.Auto("Title"),
                    FieldConfiguration.Auto("Code"),
                    FieldConfiguration.Auto("Order"),
                    FieldConfiguration.Auto("Active")
                };
            }
        }

        public override string[] NewFormAdditionalDataFields
        {
            get
            {
                // The key is sent as extra data so it travels with the form without appearing as a
                // field, and the edit form's list is built on top of this one.
                return new string[] { "LeadPhaseID" };
            }
        }
    }

}
