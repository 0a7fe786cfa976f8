/*
 * Describes, through attributed properties and overridden members of a generic CRUD base, how
 * matriculation status records are listed, filtered, added and edited. Each status has a title, a
 * unique code, four Yes/No flags, a sort order, an active flag and audit fields. The grid lists
 * statuses by Order, and the add form exposes every editable field. The edit form reuses the add
 * form's fields, appends a tab of admission subviews and gains the audit fields on top of the add
 * form's extra data fields.
 */
namespace Galsanex.Platform.Application.Views
{
	using System;
	using System.Collections.Generic;
	using System.Linq;
	using System.Linq.Expressions;
	using System.Web;
	using System.Web.Security;
	using Galsanex.Common;
	using Galsanex.Common.Admin;
	using Galsanex.Common.Admin.Views;
	using Galsanex.Common.Lib;
	using Galsanex.Common.Lib.Application;
	using Galsanex.Common.Lib.Linq;
	using Galsanex.Platform.Application;
	using Galsanex.Platform.Application.Data;
    
	/// <summary>
	/// MatriculationStatusID is the primary key and starts as a new Guid; it is marked hidden and
	/// disabled and is not in NewFormFields, so both forms carry it only through
	/// NewFormAdditionalDataFields.
	/// </summary>
	public class MatriculationStatusView : CrudViewBaseSimple<MatriculationStatus, MatriculationStatus.Full, MatriculationStatus.App, tw_MatriculationStatus, Guid>
	{
	    // Fields   
        [PrimaryKey]
        [NewValue(NewValue.SpecialValue.NewGuid)]
		[IsRequired]
		[NiceName("Matriculation Status")]
		[Sortable]
		[DataField]
        [DoNotEncode]
        [Hidden]
        [Disabled]
		public virtual Guid MatriculationStatusID { get; set; }
        
		[IsRequired]
		[NiceName("Title")]
		[Sortable]
		[DataField]
        [DoNotEncode]
        [Searchable]
        [StringLength(50)]
        [NewValue("")]
		public virtual string Title { get; set; }
		
		
		/// <summary>
		/// Both Title and UniqueCode are required, searchable, limited to 50 characters and start
		/// empty.
		/// </summary>
		[IsRequired]
		[NiceName("Unique Code")]
		[Sortable]
		[DataField]
        [DoNotEncode]
        [Searchable]
        [StringLength(50)]
        [NewValue("")]
		public virtual string UniqueCode { get; set; }
		
		
		/// <summary>
		/// Per the NewValue attributes, a new status starts with IncludeInAttendance true and
		/// Graduated, Withdrawn and Default false. The add form shows each flag, so they
		/// can be changed before saving.
		/// </summary>
		[IsRequired]
		[NiceName("Graduated")]
		[Sortable]
		[DataField]
        [DoNotEncode]
        [BoolDisplay("Yes","No","unknown")]
        [NewValue(false)]
		public virtual bool Graduated { get; set; }
		
		
		[IsRequired]
		[NiceName("Withdrawn")]
		[Sortable]
		[DataField]
        [DoNotEncode]
        [BoolDisplay("Yes","No","unknown")]
        [NewValue(false)]
		public virtual bool Withdrawn { get; set; }
		
		
		[IsRequired]
		[NiceName("Include In Attendance")]
		[Sortable]
		[DataField]
        [DoNotEncode]
        [BoolDisplay("Yes","No","unknown")]
        [NewValue(true)]
		public virtual bool IncludeInAttendance { get; set; }
		
		
		[IsRequired]
		[NiceName("Default")]
		[Sortable]
		[DataField]
        [DoNotEncode]
        [BoolDisplay("Yes","No","unknown")]
        [NewValue(false)]
		public virtual bool Default { get; set; }
		
		
		/// <summary>
		/// Order is required but, unlike the flags, has no NewValue attribute; it is the grid's
		/// initial sort key, so its values decide the listed sequence of statuses.
		/// </summary>
		[IsRequired]
		[NiceName("Order")]
		[Sortable]
		[DataField]
        [DoNotEncode]
        [Searchable]
		public virtual int Order { get; set; }
		
		
		[IsRequired]
		[NiceName("Active")]
		[Sortable]
		[DataField]
        [DoNotEncode]
        [BoolDisplay("<span class='tw-active'>Active</span>","<span class='tw-inactive'>Inactive</span>","unknown")]
        [NewValue(true)]
		public virtual bool Active { get; set; }
		
		
		/// <summary>
		/// Created and Modified start from a server-set UTC time, while CreatedBy and ModifiedBy
		/// are nullable with no starting value; all four are disabled and appear on the edit form
		/// only through EditFormAdditionalDataFields.
		/// </summary>
		[IsRequired]
		[NiceName("Created")]
		[Sortable]
		[DataField]
        [DoNotEncode]
        [Disabled]
        [NewValue(NewValue.SpecialValue.ServerSetDateTimeUTC)]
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
        [NewValue(NewValue.SpecialValue.ServerSetDateTimeUTC)]
		public virtual DateTime Modified { get; set; }
		
		
        [NiceName("Modified By")]
		[Sortable]
		[DataField]
        [DoNotEncode]
        [Disabled]
		public virtual Guid? ModifiedBy { get; set; }
        
        
        public override List<GridColumnConfiguration> GridColumns
        {
            get
            {
                // Columns follow the property order with a width each; the key is included at
                // width 0 so it stays in the grid data without taking space, and the flag columns
                // are sized separately, for example 171 for IncludeInAttendance against 63 for
                // Default.
                var columns = new FastColumnList();
                columns.Add("Title", 240);
                columns.Add("MatriculationStatusID", 0);
                columns.Add("UniqueCode", 120);
                columns.Add("Graduated", 81);
                columns.Add("Withdrawn", 81);
                columns.Add("IncludeInAttendance", 171);
                columns.Add("Default", 63);
                columns.Add("Order", 120);
                columns.Add("Active", 54);
                return columns;
            }
        }
        public override string GridLabelText
        {
            get
            {
                return "Matriculation Statuses";
            }
        }
        public override SortBy GridInitialSort
        {
            get
            {
                // Sorting by Order ascending, not by Title, so a status with Order 1 is listed
                // before one with Order 5 whatever their titles.
                return new SortBy
                {
                    PropertyName = "Order",
                    Direction = SortDirection.Asc
                };
            }
        }
        
        
        public override List<ToolbarItemConfiguration> GridTopToolbar()
        {
            List<ToolbarItemConfiguration> config_items = base.GridTopToolbar();
            // Inserts an Active picklist, built on ActiveColumnFilter over a Boolean value, after
            // the base toolbar item whose Type is Separator.
            config_items.InsertAfter(t => t.Type == ToolbarItemType.Separator, ToolbarItemConfiguration.Picklist(typeof(ActiveColumnFilter), "Active", PrimitiveType.Boolean, null, 120, false, true, false, true, "true"));
            return config_items;
        }
        public override string EditFormTitle
        {
            get
            {
                return "Edit Matriculation Status: {{Title}}";
            }
        }
        public override List<LayoutFieldConfiguration> EditFormFields
        {
            get
            {
                // Takes OverrideNewFormItems when it is not null, otherwise the adjusted
                // NewFormFields list, so the edit form opens with the same fields as the add form
                // before the tab is added.
                var output = OverrideNewFormItems ?? AdjustNewFormItems(NewFormFields);
                // The third subview uses the same AdmissionLogView and "FORMATRICULATIONSTATUS"
                // key as the second, and differs only by WithMap, which pairs this view's
                // MatriculationStatusID with LeftStatusID; without that map both admission log
                // tabs would be configured identically.
                output.Add(new TabConfiguration
                {
                    Size = SizeConfiguration.Anchor95AndHeight(400),
                    Items = new List<LayoutFieldConfiguration>
                    {
                        SubviewConfiguration.SimpleAsFit("Admission Details", typeof(AdmissionDetailView), "FORMATRICULATIONSTATUS"),
                        SubviewConfiguration.SimpleAsFit("Admission Logs", typeof(AdmissionLogView), "FORMATRICULATIONSTATUS"),
                        SubviewConfiguration.SimpleAsFit("Admission Logs using for Left Status", typeof(AdmissionLogView), "FORMATRICULATIONSTATUS").WithMap(new[] { "MatriculationStatusID", "LeftStatusID" }),
                        GetModifiableTab("MatriculationStatusID")
                    }
                });
                
                return output;
            }
        }
        public override string[] EditFormAdditionalDataFields
        {
            get
            {
                var _extra = this.NewFormAdditionalDataFields;
                var _output = _extra.ToList();
                // Each audit name is appended only when absent, which keeps the array free of
                // duplicates even if NewFormAdditionalDataFields later lists some of them; with
                // the current value the result has five entries, the key first.
                if(!_output.Contains("Created")) _output.Add("Created");
                if(!_output.Contains("CreatedBy")) _output.Add("CreatedBy");
                if(!_output.Contains("Modified")) _output.Add("Modified");
                if(!_output.Contains("ModifiedBy")) _output.Add("ModifiedBy");
                
                _extra = _output.ToArray();
                return _extra;
            }
        }
        public override string NewFormTitle
        {
            get
            {
                return "Add Matriculation Status";
            }
        }
        public override List<LayoutFieldConfiguration> NewFormFields
        {
            get
            {
                // Every editable field is placed on the add form, including all four flags and
                // Order, so their starting values can be changed before saving.
                return new List<LayoutFieldConfiguration>
                {
                    FieldConfiguration.Auto("Title"),
                    FieldConfiguration.Auto("UniqueCode"),
                    FieldConfiguration.Auto("Graduated"),
                    FieldConfiguration.Auto("Withdrawn"),
                    FieldConfiguration.Auto("IncludeInAttendance"),
                    FieldConfiguration.Auto("Default"),
                    FieldConfiguration.Auto("Order"),
                    FieldConfiguration.Auto("Active")
                };
            }
        }
        public override string[] NewFormAdditionalDataFields
        {
            get
            {
                // The key is passed as extra data rather than as a form field;
                // EditFormAdditionalDataFields starts from this array and appends the audit
                // fields.
                return new[]
                {
                    "MatriculationStatusID"
                };
            }
        }
    }
}
