/*
 * Sets up the course grid's layout. The New button becomes a grouped menu, and ProgramTitle is
 * added to the data fields. Filter picklists are placed in the top toolbar relative to the paging
 * item, extra actions follow them, and the bottom toolbar is rebuilt with a page size taken from a
 * client setting. AdjustGridForm changes the configuration it receives and returns that same
 * object.
 */
using System;
using System.Collections.Generic;
using System.Web.Configuration;
using Galsanex.Common.Lib;
using Galsanex.Common.Admin;
using Galsanex.Common.Admin.Views;
using Galsanex.Platform.Application.Data;
using Galsanex.Platform.Application.ClientSettings;


namespace Galsanex.Platform.Application.Views
{
	public partial class CourseView : CrudViewBaseSimple<Course, Course.Full, Course.App, tw_Course, Guid>
	{



        public override Common.Admin.Views.LayoutConfiguration AdjustGridForm(Common.Admin.Views.LayoutConfiguration form)
        {

            // Only the item whose PropertyName is "New" is swapped. It becomes one grouped control
            // holding the New, AddFromTemplate and QuickNew actions under a "New" label with an
            // icon.
            form.TopToolbar.ReplaceBy(x => x.PropertyName == "New",
            ToolbarItemConfiguration.GroupedActions(LabelConfiguration.TextAndIcon("New", "tw-icon-addnew"), "New", "AddFromTemplate", "QuickNew"));

           
            // Adds ProgramTitle to the grid's data fields.
            form.DataFields.Add("ProgramTitle");
            Guid? termId = ClientSettingBase<Guid?, CurrentTerm>.GetOtherOrValue();

            // The stored term ID, turned into a string, becomes the preselected value of the term
            // picklist. When no term is stored it stays null, so the picklist gets null as its
            // preselected value.
            var currentPickListItem = termId != null ? termId.ToString() : null;
            // Each picklist call anchors its new item to the toolbar item whose Type is Paging
            // rather than appending it to the end. The term picklist passes extra boolean flags
            // and the preselected value, which the other picklists omit.
            form.TopToolbar.InsertAfter(item => item.Type == ToolbarItemType.Paging,
                ToolbarItemConfiguration.Picklist(typeof(TermWithWorkingAndCurrentAtTopPickList), "TermID",
                PrimitiveType.Guid, "By Term", 300, true, false, false, true, currentPickListItem));

            form.TopToolbar.InsertAfter(item => item.Type == ToolbarItemType.Paging,
                    ToolbarItemConfiguration.Picklist(typeof(Program.ProgramPickList), "ProgramID",
                    PrimitiveType.Guid, "By Program", 300, true));

            form.TopToolbar.InsertAfter(item => item.Type == ToolbarItemType.Paging,
                    ToolbarItemConfiguration.Picklist(typeof(ProgramGroup.ProgramGroupPickList), "ProgramGroupID",
                    PrimitiveType.Guid, "By Program Group", 300, true));

            form.TopToolbar.InsertAfter(item => item.Type == ToolbarItemType.Paging,
                    ToolbarItemConfiguration.Picklist(typeof(ActiveTeacherPickList), "TeacherID",
                    PrimitiveType.Guid, "By Teacher", 300, true));

            form.TopToolbar.InsertAfter(item => item.Type == ToolbarItemType.Paging,
                        ToolbarItemConfiguration.Picklist(typeof(CourseHasBlockSchedulePickList), "IsBlock",
                        PrimitiveType.Boolean, "By Block Schedule", 300, true));
                    
            // CountTowardGPAPickList serves all four boolean filters: InGPA,
            // InCollegeAdmissionGPA, IsHonors and IsWeighted. Only the filtered field and the
            // label change.
            form.TopToolbar.InsertAfter(item => item.Type == ToolbarItemType.Paging,
                        ToolbarItemConfiguration.Picklist(typeof(CountTowardGPAPickList), "InGPA",
                        PrimitiveType.Boolean, "Count Towards GPA", 300, true));

            form.TopToolbar.InsertAfter(item => item.Type == ToolbarItemType.Paging,
                        ToolbarItemConfiguration.Picklist(typeof(CountTowardGPAPickList), "InCollegeAdmissionGPA",
                        PrimitiveType.Boolean, "Count Towards College Admission GPA", 300, true));

                    
           form.TopToolbar.InsertAfter(item => item.Type == ToolbarItemType.Paging,
                       ToolbarItemConfiguration.Picklist(typeof(CountTowardGPAPickList), "IsHonors",
                       PrimitiveType.Boolean, "Honors Course", 300, true));

           form.TopToolbar.InsertAfter(item => item.Type == ToolbarItemType.Paging,
                       ToolbarItemConfiguration.Picklist(typeof(CountTowardGPAPickList), "IsWeighted",
                       PrimitiveType.Boolean, "Weighted Course", 300, true));

            form.TopToolbar.InsertAfter(item => item.Type == ToolbarItemType.Paging,
                    ToolbarItemConfiguration.Picklist(typeof(Department.DepartmentPickList), "DepartmentID",
                    PrimitiveType.Guid, "By Department", 300, true));
            
            // Actions added with Add go to the end of the toolbar, after the picklists anchored to
            // the paging item.
            form.TopToolbar.Add(ToolbarItemConfiguration.Action("MassTag"));

            form.TopToolbar.Add(ToolbarItemConfiguration.Action("ExportCourses"));
            form.TopToolbar.Add(ToolbarItemConfiguration.Action("CoursesWithoutAssessmentPeriods"));
            form.TopToolbar.Add(ToolbarItemConfiguration.Action("CoursesWithoutMasterCourses"));

            // Replaces the whole bottom toolbar with a single paging item. Its page size is read
            // from the RecordsPerPageCoursesTable client setting.
            form.BottomToolbar = new List<ToolbarItemConfiguration>() { PagingConfiguration.OnWithPageSize(ClientSettingBase<int, RecordsPerPageCoursesTable>.GetValue()) };
            
            
            // Returns the same configuration object that was passed in, now changed.
            return form;
        }
    }
}
