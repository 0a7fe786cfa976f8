/*
 * Configures an admin list-and-edit screen for school district records. The attribute-tagged
 * properties describe each stored field: its key role, length limit, starting value on new rows
 * and display format. The overridden members describe the grid, the add form and the edit form.
 * The edit form reuses the add form's field list after AdjustNewFormItems rearranges it, then
 * appends a tab of related admissions, enrollments and modification details. Its extra data fields
 * likewise start from the add form's list and gain the four audit fields.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web;

using Galsanex.Common.Lib;
using Galsanex.Common.Lib.Application;
using Galsanex.Common.Lib.Linq;
using Galsanex.Common.Admin;
using Galsanex.Common.Admin.Views;

namespace Galsanex.Platform.Application.Views
{
    public class SchoolDistrictView : CrudViewBaseSimple<SchoolDistrict, SchoolDistrict.Full, SchoolDistrict.App, Galsanex.Platform.Application.Data.tw_SchoolDistrict, Guid>
    {

        /// <summary>
        /// Toolbar action that opens the report chooser in its own window with the
        /// attendance-by-district report type; AdjustGridForm refers to it by this property's name
        /// as a string.
        /// </summary>
        public ViewLinkConfiguration ByDistrictAttendanceReport
        {
            get
            {
                // Each read builds a fresh configuration, so changes a caller makes to one result
                // do not carry over to the next read.
                var result = new ViewLinkConfiguration();
                result.ViewName = typeof(DevExpressReportChooser);
                result.Command = "STANDALONE";
                result.Launch = LaunchConfiguration.Window;
                result.Label = LabelConfiguration.TextAndIcon("View Attendance By District Report", "tw-print-report");
                result.Parameters = new ParameterDictionary().AddTo("ReportType", typeof(Galsanex.Platform.Application.Reporting.ReportNew.Attendance.AttendanceByDistrict));
                result.SendModifiers = true;
                return result;
            }
        }

        public override LayoutConfiguration AdjustGridForm(LayoutConfiguration layout)
        {
            // The string matches the name of the ByDistrictAttendanceReport property above.
            layout.TopToolbar.Add(ToolbarItemConfiguration.Action("ByDistrictAttendanceReport"));

            return layout;
        }

        public override List<LayoutFieldConfiguration> AdjustNewFormItems(List<LayoutFieldConfiguration> Fields)
        {
            // With the five NewFormFields entries, Title and Description stay first and second,
            // Abbreviation and Code are grouped side by side in one Horizontal, and Default gets a
            // Horizontal of its own.
            var result = Fields.MoveTo("Title", 0).MoveTo("Description", 1).MoveIntoHorizontal(new Galsanex.Common.Admin.Views.Fast.Fields.Horizontal { "Abbreviation", "Code" });
            return result.MoveIntoHorizontal(new Galsanex.Common.Admin.Views.Fast.Fields.Horizontal { "Default" });
        }
        /// <summary>
        /// A new Guid is filled in for each new record, and the field is hidden and disabled, so
        /// users never see or edit the key.
        /// </summary>
        [NewValue(NewValue.SpecialValue.Guid), PrimaryKey, IsRequired, NiceName("School District"), Sortable, DataField, DoNotEncode, Hidden, Disabled]
        public virtual System.Guid SchoolDistrictID { get; set; }
        
        [IsRequired, NiceName("Title"), Sortable, DataField, DoNotEncode, StringLength(100), Searchable, NewValue("")]
        public virtual System.String Title { get; set; }
        
        [NiceName("Description"), Sortable, DataField, DoNotEncode, StringLength(1000), Searchable, NewValue(""), IsTextArea]
        public virtual System.String Description { get; set; }
        
        [NiceName("Abbreviation"), Sortable, DataField, DoNotEncode, StringLength(50), Searchable, NewValue("")]
        public virtual System.String Abbreviation { get; set; }
        
        [NiceName("Code"), Sortable, DataField, DoNotEncode, StringLength(20), Searchable, NewValue("")]
        public virtual System.String Code { get; set; }
        
        /// <summary>
        /// Shown as Yes or No, and new rows start as false.
        /// </summary>
        [NiceName("Default"), Sortable, DataField, DoNotEncode, BoolDisplay("Yes", "No", "unknown"), NewValue(false)]
        public virtual System.Boolean Default { get; set; }
        
        /// <summary>
        /// Created and Modified start at today on new rows and are disabled, so the form does not
        /// let users edit them.
        /// </summary>
        [IsRequired, NiceName("Created"), Sortable, DataField, DoNotEncode, Disabled, DatetimeDisplay(Display = DatetimeDisplayEnum.DatetimeShort), NewValue(NewValue.SpecialValue.Today)]
        public virtual System.DateTime Created { get; set; }
        
        [NiceName("Created By"), Sortable, DataField, DoNotEncode, Disabled]
        public virtual Guid? CreatedBy { get; set; }
        
        [IsRequired, NiceName("Modified"), Sortable, DataField, DoNotEncode, Disabled, DatetimeDisplay(Display = DatetimeDisplayEnum.DatetimeShort), NewValue(NewValue.SpecialValue.Today)]
        public virtual System.DateTime Modified { get; set; }
        
        [NiceName("Modified By"), Sortable, DataField, DoNotEncode, Disabled]
        public virtual Guid? ModifiedBy { get; set; }
        public override List<GridColumnConfiguration> GridColumns
        {
            get
            {
                var config = new FastColumnList();
                config.Add("Title", 240);
                // Width 0 lists the key among the grid columns while giving it no visible width.
                config.Add("SchoolDistrictID", 0);
                config.Add("Description", 120);
                config.Add("Abbreviation", 120);
                config.Add("Code", 120);
                config.Add("Default", 63);
                return config;
            }
        }
        public override String GridLabelText
        {
            get
            {
                return "School Districts";
            }
        }
        public override SortBy GridInitialSort
        {
            get
            {
                return new SortBy() { PropertyName = "Title", Direction = SortDirection.Ascending };
            }
        }
        public override String EditFormTitle
        {
            get
            {
                // The {{Title}} token refers to the record's Title field.
                return "Edit School District: {{Title}}";
            }
        }
        public override List<LayoutFieldConfiguration> EditFormFields
        {
            get
            {
                // When OverrideNewFormItems is null, the list comes from a newly built
                // NewFormFields, so the tab below is appended to a fresh list on every read.
                var result = OverrideNewFormItems ?? AdjustNewFormItems(NewFormFields);
                // The Admissions and Enrollments subviews both open with the FORSCHOOLDISTRICT
                // command, and the modifiable tab is keyed by SchoolDistrictID.
                result.Add(
                    new TabConfiguration
                    {
                        Size = SizeConfiguration.Anchor95AndHeight(400),
                        Items = new List<LayoutFieldConfiguration>
                    {
                        SubviewConfiguration.SimpleAsFit("Admissions", typeof(AdmissionView), "FORSCHOOLDISTRICT"),
                        SubviewConfiguration.SimpleAsFit("Enrollments", typeof(EnrollmentView), "FORSCHOOLDISTRICT"),
                        GetModifiableTab("SchoolDistrictID")
                    }
                    }
                );
                
                return result;
            }
        }
        public override string[] EditFormAdditionalDataFields
        {
            get
            {
                // Starts from the add form's extra fields, so the key stays among the data fields
                // the edit form sends.
                var result = NewFormAdditionalDataFields;
                var list = result.ToList();

                // Each audit field is added only if it is absent, so there are no duplicates; from
                // ["SchoolDistrictID"] the result is SchoolDistrictID, Created, CreatedBy,
                // Modified, ModifiedBy.
                if (!list.Contains("Created"))
                    list.Add("Created");
                if (!list.Contains("CreatedBy"))
                    list.Add("CreatedBy");
                if (!list.Contains("Modified"))
                    list.Add("Modified");
                if (!list.Contains("ModifiedBy"))
                    list.Add("ModifiedBy");

                result = list.ToArray();
                return result;
            }
        }
        public override String NewFormTitle
        {
            get
            {
                return "Add School District";
            }
        }
        public override List<LayoutFieldConfiguration> NewFormFields
        {
            get
            {
                // AdjustNewFormItems moves these entries by name, so renaming one here means
                // renaming it there too.
                return new List<LayoutFieldConfiguration>
                {
                    FieldConfiguration.Auto("Title"),
                    FieldConfiguration.Auto("Description"),
                    FieldConfiguration.Auto("Abbreviation"),
                    FieldConfiguration.Auto("Code"),
                    FieldConfiguration.Auto("Default")
                };
            }
        }
        public override string[] NewFormAdditionalDataFields
        {
            get
            {
                // The key is not a visible field on the add form, so it is listed here as extra
                // data.
                return new string[]{
            "SchoolDistrictID"
            };
            }
        }
    }
}
