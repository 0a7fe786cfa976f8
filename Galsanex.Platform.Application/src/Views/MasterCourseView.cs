/*
 * Describes, through attributed properties and overridden members of a generic CRUD base, how
 * master course records are listed, filtered, added and edited. The attributed properties mirror
 * the record's fields, and the overrides supply grid columns, initial sort, toolbar, form titles
 * and form layouts. The edit form is derived from the add form: EditFormFields starts from
 * NewFormFields (unless OverrideNewFormItems is set) and appends a tab of related subviews, and
 * EditFormAdditionalDataFields extends NewFormAdditionalDataFields with the four audit fields.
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
	/// MasterCourseID is the primary key and starts as a new Guid; it is marked hidden and disabled
	/// and is not in NewFormFields, so both forms name it only through NewFormAdditionalDataFields.
	/// </summary>
	public class MasterCourseView : CrudViewBaseSimple<MasterCourse, MasterCourse.Full, MasterCourse.App, tw_MasterCourse, Guid>
	{
	    // Fields   
        [PrimaryKey]
        [NewValue(NewValue.SpecialValue.NewGuid)]
		[IsRequired]
		[NiceName("Master Course")]
		[Sortable]
		[DataField]
        [DoNotEncode]
        [Hidden]
        [Disabled]
		public virtual Guid MasterCourseID { get; set; }
        
		/// <summary>
		/// Required, limited to 100 characters and starting empty; Title is the widest grid column,
		/// the initial sort key and the value filling the {{Title}} token in EditFormTitle.
		/// </summary>
		[IsRequired]
		[NiceName("Title")]
		[Sortable]
		[DataField]
        [DoNotEncode]
        [Searchable]
        [StringLength(100)]
        [NewValue("")]
		public virtual string Title { get; set; }
		
		
		/// <summary>
		/// Unlike Title, CourseNumber has no IsRequired attribute, so it may be left empty; its
		/// limit is 50 characters.
		/// </summary>
		[NiceName("Course Number")]
		[Sortable]
		[DataField]
        [DoNotEncode]
        [Searchable]
        [StringLength(50)]
        [NewValue("")]
		public virtual string CourseNumber { get; set; }
		
		
		[IsRequired]
		[NiceName("Active")]
		[Sortable]
		[DataField]
        [DoNotEncode]
        [BoolDisplay("<span class='tw-active'>Active</span>","<span class='tw-inactive'>Inactive</span>","unknown")]
        [NewValue(true)]
		public virtual bool Active { get; set; }
		
		
		/// <summary>
		/// Created and Modified both start from a server-set UTC time, while CreatedBy and
		/// ModifiedBy are nullable and have no starting value; none of the four is in
		/// NewFormFields, and they reach the edit form only as additional data fields.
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
                // Columns are added in display order with a width each; the key is included at
                // width 0, which keeps it in the grid data even though it is not meant to be seen.
                var columns = new FastColumnList();
                columns.Add("Title", 240);
                columns.Add("MasterCourseID", 0);
                columns.Add("CourseNumber", 120);
                columns.Add("Active", 54);
                return columns;
            }
        }
        public override string GridLabelText
        {
            get
            {
                return "Master Courses";
            }
        }
        public override SortBy GridInitialSort
        {
            get
            {
                return new SortBy
                {
                    PropertyName = "Title",
                    Direction = SortDirection.Asc
                };
            }
        }
        
        
        public override List<ToolbarItemConfiguration> GridTopToolbar()
        {
            List<ToolbarItemConfiguration> config_items = base.GridTopToolbar();
            // Takes the base toolbar and inserts an Active picklist, built on ActiveColumnFilter
            // over a Boolean value, after the item whose Type is Separator.
            config_items.InsertAfter(t => t.Type == ToolbarItemType.Separator, ToolbarItemConfiguration.Picklist(typeof(ActiveColumnFilter), "Active", PrimitiveType.Boolean, null, 120, false, true, false, true, "true"));
            return config_items;
        }
        public override string EditFormTitle
        {
            get
            {
                return "Edit Master Course: {{Title}}";
            }
        }
        public override List<LayoutFieldConfiguration> EditFormFields
        {
            get
            {
                // Uses OverrideNewFormItems when it is not null, otherwise adjusts a freshly built
                // NewFormFields list, so the edit form always begins with the add form's fields
                // before the tab is appended.
                var output = OverrideNewFormItems ?? AdjustNewFormItems(NewFormFields);
                // The tab groups Course Templates and Courses subviews, both keyed by
                // "FORMASTERCOURSE", plus the tab returned for the MasterCourseID key.
                output.Add(new TabConfiguration
                {
                    Size = SizeConfiguration.Anchor95AndHeight(400),
                    Items = new List<LayoutFieldConfiguration>
                    {
                        SubviewConfiguration.SimpleAsFit("Course Templates", typeof(CourseTemplateView), "FORMASTERCOURSE"),
                        SubviewConfiguration.SimpleAsFit("Courses", typeof(CourseView), "FORMASTERCOURSE"),
                        GetModifiableTab("MasterCourseID")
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
                // Each audit field is added only if missing, so no name is duplicated; from
                // ["MasterCourseID"] the result is ["MasterCourseID", "Created", "CreatedBy",
                // "Modified", "ModifiedBy"].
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
                return "Add Master Course";
            }
        }
        public override List<LayoutFieldConfiguration> NewFormFields
        {
            get
            {
                return new List<LayoutFieldConfiguration>
                {
                    FieldConfiguration.Auto("Title"),
                    FieldConfiguration.Auto("CourseNumber"),
                    FieldConfiguration.Auto("Active")
                };
            }
        }
        /// <summary>
        /// Carries the key along with the add form even though it is not one of NewFormFields;
        /// EditFormAdditionalDataFields builds on this array.
        /// </summary>
        public override string[] NewFormAdditionalDataFields
        {
            get
            {
                return new[]
                {
                    "MasterCourseID"
                };
            }
        }
    }
}
