/*
 * Describes how the admin screens list, create and edit departments: the attributes on each
 * property set its label, whether it is required, its value on a new record, its length limit and
 * how it is shown, and the overrides below build the grid, its first sort and both forms from
 * those properties. The edit form reuses the new-form layout and adds a tab of related lists. Its
 * extra data fields likewise start from the new-form set and add the four audit fields.
 */
using System;
using System.Collections.Generic;
using System.Data.SqlClient;
using System.Linq;
using Galsanex.Common.Admin;
using Galsanex.Common.Admin.Views;
using Galsanex.Platform.Application;
using Galsanex.Common.Lib;
using Galsanex.Common.Lib.Linq;
using static Galsanex.Common.Admin.Views.Fast.Fields;

namespace Galsanex.Platform.Application.Views
{
    public class DepartmentView : Galsanex.Common.Admin.Views.CrudViewBaseSimple<Department, Department.Full, Department.App, Galsanex.Platform.Application.Data.tw_Department, Guid>
    {
        /// <summary>
        /// Removes the Description entry from the column list it receives and returns the result of
        /// RemoveBy.
        /// </summary>
        public override List<Galsanex.Common.Admin.Views.GridColumnConfiguration> AdjustGridColumns(List<Galsanex.Common.Admin.Views.GridColumnConfiguration> Columns)
        {
            return Columns.RemoveBy("Description");
        }

        public override List<Galsanex.Common.Admin.Views.LayoutFieldConfiguration> AdjustNewFormItems(List<Galsanex.Common.Admin.Views.LayoutFieldConfiguration> Fields)
        {
            // The calls run in order on the result of the one before: Title goes to position 0,
            // then Description to position 1, then IsAcademic and Order are grouped into one
            // horizontal row.
            return Fields.MoveTo("Title", 0).MoveTo("Description", 1).MoveIntoHorizontal(new Galsanex.Common.Admin.Views.Fast.Fields.Horizontal() { "IsAcademic", "Order" });
        }


        /// <summary>
        /// A new record gets a fresh GUID as its key. Hidden and Disabled keep it off the form as
        /// an editable field, and it is sent along through NewFormAdditionalDataFields instead.
        /// </summary>
        [Galsanex.Common.Lib.Application.PrimaryKey()]
        [Galsanex.Common.Lib.Application.NewValue(Galsanex.Common.Lib.Application.NewValue.SpecialValue.NewGuid)]
        [Galsanex.Common.Lib.Application.IsRequired()]
        [Galsanex.Common.Admin.Views.NiceName("Department")]
        [Galsanex.Common.Admin.Views.Sortable()]
        [Galsanex.Common.Admin.Views.DataField()]
        [Galsanex.Common.Admin.Views.DoNotEncode()]
        [Galsanex.Common.Admin.Views.Hidden()]
        [Galsanex.Common.Admin.Views.Disabled()]
        public virtual System.Guid DepartmentID { get; set; }
        /// <summary>
        /// Required and capped at 100 characters. It starts as an empty string, so a new record
        /// must have a title typed in before the required rule is met.
        /// </summary>
        [Galsanex.Common.Lib.Application.IsRequired()]
        [Galsanex.Common.Admin.Views.NiceName("Title")]
        [Galsanex.Common.Admin.Views.Sortable()]
        [Galsanex.Common.Admin.Views.DataField()]
        [Galsanex.Common.Admin.Views.DoNotEncode()]
        [Galsanex.Common.Lib.Application.StringLength(100)]
        [Galsanex.Common.Admin.Views.Searchable()]
        [Galsanex.Common.Lib.Application.NewValue("")]
        public virtual string Title { get; set; }
        /// <summary>
        /// Optional and capped at 1000 characters. It is edited in a text area.
        /// </summary>
        [Galsanex.Common.Admin.Views.NiceName("Description")]
        [Galsanex.Common.Admin.Views.Sortable()]
        [Galsanex.Common.Admin.Views.DataField()]
        [Galsanex.Common.Admin.Views.DoNotEncode()]
        [Galsanex.Common.Lib.Application.StringLength(1000)]
        [Galsanex.Common.Admin.Views.Searchable()]
        [Galsanex.Common.Lib.Application.NewValue("")]
        [Galsanex.Common.Admin.Views.IsTextArea()]
        public virtual string Description { get; set; }
        /// <summary>
        /// BoolDisplay gives three labels: "Yes", "No" and "unknown".
        /// </summary>
        [Galsanex.Common.Admin.Views.NiceName("Is Academic")]
        [Galsanex.Common.Admin.Views.Sortable()]
        [Galsanex.Common.Admin.Views.DataField()]
        [Galsanex.Common.Admin.Views.DoNotEncode()]
        [Galsanex.Common.Admin.Views.BoolDisplay("Yes", "No", "unknown")]
        [Galsanex.Common.Lib.Application.NewValue(false)]
        public virtual bool IsAcademic { get; set; }
        /// <summary>
        /// Required, with no NewValue attribute. GridInitialSort also sorts the grid on this
        /// property.
        /// </summary>
        [Galsanex.Common.Lib.Application.IsRequired()]
        [Galsanex.Common.Admin.Views.NiceName("Order")]
        [Galsanex.Common.Admin.Views.Sortable()]
        [Galsanex.Common.Admin.Views.DataField()]
        [Galsanex.Common.Admin.Views.DoNotEncode()]
        [Galsanex.Common.Admin.Views.Searchable()]
        public virtual int Order { get; set; }
        /// <summary>
        /// Set to the current time on a new record. It is disabled, so the form shows it but it
        /// cannot be edited there.
        /// </summary>
        [Galsanex.Common.Lib.Application.IsRequired()]
        [Galsanex.Common.Admin.Views.NiceName("Created")]
        [Galsanex.Common.Admin.Views.Sortable()]
        [Galsanex.Common.Admin.Views.DataField()]
        [Galsanex.Common.Admin.Views.DoNotEncode()]
        [Galsanex.Common.Admin.Views.Disabled()]
        [Galsanex.Common.Lib.Application.NewValue(Galsanex.Common.Lib.Application.NewValue.SpecialValue.Now)]
        [Galsanex.Common.Lib.DatetimeDisplay(Display = Galsanex.Common.Lib.DatetimeDisplayEnum.DatetimeFull)]
        public virtual System.DateTime Created { get; set; }
        /// <summary>
        /// Nullable and disabled, with no NewValue attribute, so nothing on this class fills it in.
        /// </summary>
        [Galsanex.Common.Admin.Views.NiceName("Created By")]
        [Galsanex.Common.Admin.Views.Sortable()]
        [Galsanex.Common.Admin.Views.DataField()]
        [Galsanex.Common.Admin.Views.DoNotEncode()]
        [Galsanex.Common.Admin.Views.Disabled()]
        public virtual Guid? CreatedBy { get; set; }
        /// <summary>
        /// Gets the same current-time default and read-only handling as Created.
        /// </summary>
        [Galsanex.Common.Lib.Application.IsRequired()]
        [Galsanex.Common.Admin.Views.NiceName("Modified")]
        [Galsanex.Common.Admin.Views.Sortable()]
        [Galsanex.Common.Admin.Views.DataField()]
        [Galsanex.Common.Admin.Views.DoNotEncode()]
        [Galsanex.Common.Admin.Views.Disabled()]
        [Galsanex.Common.Lib.Application.NewValue(Galsanex.Common.Lib.Application.NewValue.SpecialValue.Now)]
        [Galsanex.Common.Lib.DatetimeDisplay(Display = Galsanex.Common.Lib.DatetimeDisplayEnum.DatetimeFull)]
        public virtual System.DateTime Modified { get; set; }
        [Galsanex.Common.Admin.Views.NiceName("Modified By")]
        [Galsanex.Common.Admin.Views.Sortable()]
        [Galsanex.Common.Admin.Views.DataField()]
        [Galsanex.Common.Admin.Views.DoNotEncode()]
        [Galsanex.Common.Admin.Views.Disabled()]
        public virtual Guid? ModifiedBy { get; set; }

        public override List<Galsanex.Common.Admin.Views.GridColumnConfiguration> GridColumns
        {
            get
            {
                // Columns are listed in display order with their widths. The AdjustGridColumns
                // override removes the Description entry from the list it is given.
                return new Galsanex.Common.Admin.Views.FastColumnList { { "Title", 240 }, { "DepartmentID", 0 }, { "Description", 120 }, { "IsAcademic", 90 }, { "Order", 120 } };
            }
        }

        public override string GridLabelText
        {
            get
            {
                return "Departments";
            }
        }

        public override Galsanex.Common.Lib.Linq.SortBy GridInitialSort
        {
            get
            {
                // The grid opens sorted by Order in ascending order, so a department with Order 1
                // is listed before one with Order 5.
                return new Galsanex.Common.Lib.Linq.SortBy { PropertyName = "Order", Direction = Galsanex.Common.Lib.Linq.SortDirection.Ascending };
            }
        }

        public override string EditFormTitle { get { return "Edit Department: {{Title}}"; } }

        public override List<Galsanex.Common.Admin.Views.LayoutFieldConfiguration> EditFormFields
        {
            get
            {
                // OverrideNewFormItems is used when it is set. Otherwise the new-form layout is
                // rebuilt from NewFormFields, which returns a new list on each call, so the Add
                // below does not change the add form.
                var NewItems = OverrideNewFormItems ?? AdjustNewFormItems(NewFormFields);
                // Adds one tab sized by Anchor95AndHeight(400). It holds three lists of related
                // records: people, course templates and courses. Each list is passed the
                // "FORDEPARTMENT" key, and the tab ends with the modifiable tab built from
                // DepartmentID.
                NewItems.Add(new Galsanex.Common.Admin.Views.TabConfiguration() { Size = Galsanex.Common.Admin.Views.SizeConfiguration.Anchor95AndHeight(400), Items = new List<Galsanex.Common.Admin.Views.LayoutFieldConfiguration>() { 
                
                Galsanex.Common.Admin.Views.SubviewConfiguration.SimpleAsFit("People in this Department", typeof(DepartmentJoinPersonView), "FORDEPARTMENT"),                Galsanex.Common.Admin.Views.SubviewConfiguration.SimpleAsFit("Course Templates", typeof(CourseTemplateView), "FORDEPARTMENT"),                Galsanex.Common.Admin.Views.SubviewConfiguration.SimpleAsFit("Courses", typeof(CourseView), "FORDEPARTMENT"),                GetModifiableTab("DepartmentID")
                                                                                                                                                }});
                return NewItems;
            }
        }

        public override string[] EditFormAdditionalDataFields
        {
            get
            {
                // Starts from the new-form set, so DepartmentID is always carried to the edit form
                // as well.
                var AdditionalFields = this.NewFormAdditionalDataFields;
                // The array is copied to a list so that entries can be appended to it.
                var MutableList = AdditionalFields.ToList();
                // Each Contains check stops a name from being added twice. With the new-form set
                // {"DepartmentID"}, the result is {"DepartmentID", "Created", "CreatedBy",
                // "Modified", "ModifiedBy"}.
                if (!MutableList.Contains("Created")) MutableList.Add("Created");
                if (!MutableList.Contains("CreatedBy")) MutableList.Add("CreatedBy");
                if (!MutableList.Contains("Modified")) MutableList.Add("Modified");
                if (!MutableList.Contains("ModifiedBy")) MutableList.Add("ModifiedBy");
                AdditionalFields = MutableList.ToArray();
                return AdditionalFields;
            }
        }

        public override string NewFormTitle { get { return "Add Department"; } }

        public override List<Galsanex.Common.Admin.Views.LayoutFieldConfiguration> NewFormFields 
        {
            get
            {
                // Lists the four fields a user can fill in, each set up by
                // FieldConfiguration.Auto. AdjustNewFormItems then reorders them and puts the last
                // two side by side.
                return new List<Galsanex.Common.Admin.Views.LayoutFieldConfiguration>{
Galsanex.Common.Admin.Views.FieldConfiguration.Auto("Title")
,
Galsanex.Common.Admin.Views.FieldConfiguration.Auto("Description")
,
Galsanex.Common.Admin.Views.FieldConfiguration.Auto("IsAcademic")
,
Galsanex.Common.Admin.Views.FieldConfiguration.Auto("Order")
}; 
            }
        }

        public override string[] NewFormAdditionalDataFields
        {
            get
            {
                // DepartmentID is not in the form layout, so it is named here to be carried with
                // the form's data.
                return new string[] { "DepartmentID" };
            }
        }
    }
}
