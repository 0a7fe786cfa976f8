/*
 * Defines the admin create, read, update and delete view for calendar records. The attributed
 * properties describe each stored field's label, default, validation and display. The overridden
 * members lay out the grid and the add and edit forms. The edit form is built on the new form:
 * EditFormFields takes the new-form fields after AdjustNewFormItems has swapped in a color picker,
 * then appends a tab of related subviews. EditFormAdditionalDataFields likewise extends
 * NewFormAdditionalDataFields with the audit fields, so changing the new-form members changes the
 * edit form too.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Galsanex.Common.Lib;
using Galsanex.Common.Admin;
using Galsanex.Common.Admin.Views;
using Galsanex.Common.Lib.Application;
using Galsanex.Common.Lib.Linq;
using Galsanex.Platform.Application.Data;

namespace Galsanex.Platform.Application.Views
{
    public class CalendarView : CrudViewBaseSimple<Calendar, Calendar.Full, Calendar.App, tw_Calendar, Guid>
    {
        /// <summary>
        /// Replaces the automatic Color field with a color picker. The list passed in is changed in
        /// place and that same list is returned, so callers see the swap either way.
        /// </summary>
        public override List<LayoutFieldConfiguration> AdjustNewFormItems(List<LayoutFieldConfiguration> Fields)
        {
            Fields.ReplaceBy("Color", FieldConfiguration.ColorPicker("Color"));
            return Fields;
        }

        // table fields
    
        [PrimaryKey]
        [NewValue(NewValue.SpecialValue.NewGuid)]
        [IsRequired]
        [NiceName("Calendar")]
        [Sortable]
        [DataField]
        [DoNotEncode]
        [Hidden]
        [Disabled]
        public virtual System.Guid CalendarID { get; set; }

        [IsRequired]
        [NiceName("Title")]
        [Sortable]
        [DataField]
        [DoNotEncode]
        [Searchable]
        [StringLength(100)]
        [NewValue("")]
        public virtual string Title { get; set; }

        [NiceName("Description")]
        [DataField]
        [DoNotEncode]
        [Searchable]
        [IsTextArea]
        [NewValue("")]
        public virtual string Description { get; set; }

        [IsRequired]
        [NiceName("Is Public")]
        [Sortable]
        [DataField]
        [DoNotEncode]
        [BoolDisplay("Yes", "No", "unknown")]
        [NewValue(false)]
        public virtual bool IsPublic { get; set; }

        /// <summary>
        /// The grid cell renders a span whose background is the stored Color value, with the value
        /// itself as the text, so each row shows a swatch next to its color code.
        /// </summary>
        [TemplateColumnDisplay(TemplateText = "<span style=\"background-color:{{Color}}\">{{Color}}</span>")]
        [IsRequired]
        [NiceName("Color")]
        [Sortable]
        [DataField]
        [DoNotEncode]
        [Searchable]
        [StringLength(50)]
        [NewValue("")]
        public virtual string Color { get; set; }

        [IsRequired]
        [NiceName("Active")]
        [Sortable]
        [DataField]
        [DoNotEncode]
        [BoolDisplay("<span class='tw-active'>Active</span>", "<span class='tw-inactive'>Inactive</span>", "unknown")]
        [NewValue(true)]
        public virtual bool Active { get; set; }

        /// <summary>
        /// Unlike the other required fields, Order has no NewValue default. It also drives the
        /// grid's initial ascending sort.
        /// </summary>
        [IsRequired]
        [NiceName("Order")]
        [Sortable]
        [DataField]
        [DoNotEncode]
        [Searchable]
        public virtual int Order { get; set; }

        [IsRequired]
        [NiceName("Hide By Default")]
        [Sortable]
        [DataField]
        [DoNotEncode]
        [BoolDisplay("Yes", "No", "unknown")]
        [NewValue(false)]
        public virtual bool HideByDefault { get; set; }

        /// <summary>
        /// Created and Modified are disabled in forms and default to the current time on new
        /// records. They reach the edit form only as additional data fields.
        /// </summary>
        [IsRequired]
        [NiceName("Created")]
        [Sortable]
        [DataField]
        [DoNotEncode]
        [Disabled]
        [NewValue(NewValue.SpecialValue.Now)]
        public virtual System.DateTime Created { get; set; }

        /// <summary>
        /// CreatedBy and ModifiedBy are nullable and have no default, so a new record starts
        /// without them.
        /// </summary>
        [NiceName("Created By")]
        [Sortable]
        [DataField]
        [DoNotEncode]
        [Disabled]
        public virtual System.Guid? CreatedBy { get; set; }

        [IsRequired]
        [NiceName("Modified")]
        [Sortable]
        [DataField]
        [DoNotEncode]
        [Disabled]
        [NewValue(NewValue.SpecialValue.Now)]
        public virtual System.DateTime Modified { get; set; }

        [NiceName("Modified By")]
        [Sortable]
        [DataField]
        [DoNotEncode]
        [Disabled]
        public virtual System.Guid? ModifiedBy { get; set; }

        /// <summary>
        /// A new FastColumnList is built on every read, each column with its width in the second
        /// argument, so changes to one returned list do not carry into later reads.
        /// </summary>
        public override List<GridColumnConfiguration> GridColumns
        {
            get
            {
                var fcl = new FastColumnList();

                fcl.Add("Title", 240);

                // The key column is listed with width 0, so it is among the grid's columns without
                // taking visible space.
                fcl.Add("CalendarID", 0);

                fcl.Add("Description", 120);
                fcl.Add("IsPublic", 72);
                fcl.Add("Color", 120);
                fcl.Add("Active", 54);
                fcl.Add("Order", 120);
                fcl.Add("HideByDefault", 117);

                return fcl;
            }
        }

        public override string GridLabelText
        {
            get { return "Calendars"; }
        }

        public override SortBy GridInitialSort
        {
            get { return new SortBy() { PropertyName = "Order", Direction = SortDirection.Ascending }; }
        }

        public override List<ToolbarItemConfiguration> GridTopToolbar()
        {
            // get the default grid toolbar items..
            var grid_tbr = base.GridTopToolbar();

            // Inserts an Active-status picklist right after the base toolbar's page-size item, so
            // its position follows wherever the base puts that item.
            grid_tbr.InsertAfter(t => t.Type == ToolbarItemType.PageSize, ToolbarItemConfiguration.Picklist(typeof(ActiveColumnFilter),
                                                nameof(Calendar.Active), PrimitiveType.Boolean, "By Active Status", 100, false, false, false, true, "true"));

            return grid_tbr;
        }

        public override string EditFormTitle
        {
            get { return "Edit Calendar: {{Title}}"; }
        }

        public override List<LayoutFieldConfiguration> EditFormFields
        {
            get
            {
                // When OverrideNewFormItems is null, the list comes from NewFormFields, which
                // builds a fresh list on each read, so the tab added below appears once per read.
                var fields = OverrideNewFormItems ?? AdjustNewFormItems(NewFormFields);

                // The tab holds three related-record subviews, each opened with the "FORCALENDAR"
                // state, plus the modifiable tab keyed on CalendarID.
                fields.Add(new TabConfiguration()
                {
                    Size = SizeConfiguration.Anchor95AndHeight(400),
                    Items = new List<LayoutFieldConfiguration>()
                    {
                        SubviewConfiguration.SimpleAsFit("Belongs to Calendar Feeds", typeof(CalendarFeedJoinCalendarView), "FORCALENDAR"),
                        SubviewConfiguration.SimpleAsFit("Application Role Types in this Calendar", typeof(CalendarJoinApplicationRoleTypeView), "FORCALENDAR"),
                        SubviewConfiguration.SimpleAsFit("Events in this Calendar", typeof(CalendarJoinEventView), "FORCALENDAR"),
                        GetModifiableTab("CalendarID")
                    }
                });

                return fields;
            }
        }

        public override string[] EditFormAdditionalDataFields
        {
            get
            {
                // Starts from the new form's data fields and appends each audit field only when it
                // is absent. From ["CalendarID"] the result is ["CalendarID", "Created",
                // "CreatedBy", "Modified", "ModifiedBy"], with no duplicates.
                var fs=NewFormAdditionalDataFields;
                var lfs = fs.ToList();
                if (!lfs.Contains("Created")) lfs.Add("Created");
                if (!lfs.Contains("CreatedBy")) lfs.Add("CreatedBy");
                if (!lfs.Contains("Modified")) lfs.Add("Modified");
                if (!lfs.Contains("ModifiedBy")) lfs.Add("ModifiedBy");
                fs = lfs.ToArray();
                return fs;
            }
        }

        public override string NewFormTitle
        {
            get { return "Add Calendar"; }
        }

        public override List<LayoutFieldConfiguration> NewFormFields
        {
            get
            {
                // The new form lists only the user-editable fields. The key and audit fields are
                // left out, and CalendarID travels as additional data instead.
                return new List<LayoutFieldConfiguration>() 
                { 
                    FieldConfiguration.Auto(nameof(Calendar.Title)),
                    FieldConfiguration.Auto(nameof(Calendar.Description)),
                    FieldConfiguration.Auto(nameof(Calendar.IsPublic)),
                    FieldConfiguration.Auto(nameof(Calendar.Color)),
                    FieldConfiguration.Auto(nameof(Calendar.Active)),
                    FieldConfiguration.Auto(nameof(Calendar.Order)),
                    FieldConfiguration.Auto(nameof(Calendar.HideByDefault))
                };
            }
        }

        public override string[] NewFormAdditionalDataFields
        {
            get
            {
                return new string[] { "CalendarID" };
            }
        }
    }
}
