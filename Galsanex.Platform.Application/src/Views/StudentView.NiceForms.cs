/*
 * Builds the layouts, links and one presenter for the student screens: export links, a
 * report-options form, two add-student forms, a stripped-down edit form, a course roster grid with
 * an associate variant, and a my-courses list. Every layout property except EditForm creates a new
 * FormConfiguration each time it is read, so callers can change the result freely.
 * ForCourseForAssociateForm depends on this, because it reads ForCourseForm and rewrites the copy
 * it gets. The presenter sets ShowProgramSelection and ForReportProgramID in the parameters of the
 * TeacherReportSelection app method, and TeacherReportSelectionForm lists both fields and shows
 * its program picker only when the flag is true.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Galsanex.Common.Admin.Views;
using Galsanex.Common.Lib;
using Galsanex.Common.Lib.Linq;
using Galsanex.Platform.Application.Data;
using Galsanex.Platform.Application.Datasources;
using static Galsanex.Platform.Application.Extensions;

namespace Galsanex.Platform.Application.Views
{
    using Model = Student;
    using DataModel = tw_Student;
    public partial class StudentView : CrudViewBaseSimple<Model, Model.Full, Model.App, DataModel, Guid>
    {
        public partial class NiceView : StudentView
        {
            /// <summary>
            /// Export link keyed on RegistrationID. The same query type is passed twice, once
            /// inside the datasource list and once as the final argument, and each read creates new
            /// query instances.
            /// </summary>
            public ViewLinkConfiguration ExportGuardians => ExportMapView.CreateForPortal("ExportGuardians", "RegistrationID", LabelConfiguration.TextAndIcon("Export Guardians", "tw-icon-export"), "RegistrationGuardians", new List<IGalsanexDatasource>() {new RegistrationGuardiansForCourseQuery()}, new RegistrationGuardiansForCourseQuery());

            /// <summary>
            /// Same shape as ExportGuardians, but it uses the student query and the
            /// "RegistrationStudents" name.
            /// </summary>
            public ViewLinkConfiguration ExportStudents => ExportMapView.CreateForPortal("ExportStudents", "RegistrationID", LabelConfiguration.TextAndIcon("Export Students", "tw-icon-export"), "RegistrationStudents", new List<IGalsanexDatasource>() { new RegistrationStudentForCourseQuery() }, new RegistrationStudentForCourseQuery());
            
            /// <summary>
            /// EditForm shows this template through a field named EditHeader. The {{PersonTitle}}
            /// placeholder is filled from the record's data.
            /// </summary>
            [TemplateField()]
            public string EditHeader => "<img src=\"https://s3.amazonaws.com/galsanex/themes/images/school/student.jpg\" style=\"float: left; margin-right: 20px;\" /><h2>{{PersonTitle}}</h2>";

            /// <summary>
            /// DataFields carries the course, enrollment, registration and term IDs so the toolbar
            /// actions receive them, but only the period and program fields are shown.
            /// </summary>
            public LayoutConfiguration TeacherReportSelectionForm
            {
                get
                {
                    var results = new FormConfiguration();
                    results.LayoutCommand = "TeacherReportSelectionForm";
                    results.DataFields = new List<string>()
                    {
                        nameof(CourseID), nameof(EnrollmentID), nameof(AssessmentPeriodID), nameof(RegistrationID), nameof(TermID), nameof(ShowProgramSelection), nameof(ForReportProgramID)
                    };
                    results.Label = LabelConfiguration.TextOnly("Select Report Options");
                    results.TopToolbar = new List<ToolbarItemConfiguration>()
                    {
                        ToolbarItemConfiguration.Action("ViewAssessmentReport"),
                        ToolbarItemConfiguration.Action("DownloadAsPdf"),
                        ToolbarItemConfiguration.Action("Close")
                    };
                    results.Items = new List<LayoutFieldConfiguration>()
                    {
                        FieldConfiguration.Auto(nameof(AssessmentPeriodID)),
                        FieldConfiguration.Auto(nameof(ForReportProgramID)).WithDataAwareness(new DataAwareChangeConfiguration() {PropertyName = nameof(ShowProgramSelection), Type = DataAwareChangeTypeEnum.Show, Value = true})
                    };
                    return results;
                }
            }

            /// <summary>
            /// Only EnrollmentID can be edited here. CourseID and CourseTitle are carried along as
            /// data so that DoAddStudent knows which course to add to.
            /// </summary>
            public LayoutConfiguration AddStudentForm
            {
                get
                {

                    var results = new FormConfiguration();
                    results.LayoutCommand = "ADDSTUDENTFORM";
                    results.DataFields = new List<string>()
                    {
                        nameof(CourseID), nameof(CourseTitle), nameof(EnrollmentID)
                    };
                    results.Label = LabelConfiguration.TextOnly("Add Student to Course");
                    // This string must match the EnrollmentID field name, because focus is looked
                    // up by property name.
                    results.FocusPropertyName = "EnrollmentID";
                    results.TopToolbar = new List<ToolbarItemConfiguration>()
                    {
                        ToolbarItemConfiguration.Action("Close"),
                        ToolbarItemConfiguration.Action("DoAddStudent"),
                    };
                    results.Items = new List<LayoutFieldConfiguration>()
                    {
                        FieldConfiguration.Auto(nameof(EnrollmentID)),
                    };
                    return results;
                }

            }

            /// <summary>
            /// Variant of AddStudentForm that also carries CanvasUserID and "CanvasName". The
            /// template field's {{CanvasName}} placeholder needs that entry in DataFields to
            /// render.
            /// </summary>
            public LayoutConfiguration AddStudentFromCanvasForm
            {
                get
                {
                    var results = new FormConfiguration();
                    results.LayoutCommand = "AddStudentFromCanvasForm";
                    results.DataFields = new List<string>()
                    {
                        nameof(CourseID), nameof(CourseTitle), nameof(EnrollmentID), nameof(Student.Full.CanvasUserID), "CanvasName"
                    };
                    results.Label = LabelConfiguration.TextOnly("Add Student to Course");
                    results.FocusPropertyName = "EnrollmentID";
                    results.TopToolbar = new List<ToolbarItemConfiguration>()
                    {
                        ToolbarItemConfiguration.Action("Close"), ToolbarItemConfiguration.Action("DoAddStudentFromCanvas"),
                    };
                    results.Items = new List<LayoutFieldConfiguration>()
                    {
                        FieldConfiguration.TemplateField("Canvas User Name: {{CanvasName}}"), FieldConfiguration.Auto(nameof(EnrollmentID)),
                    };
                    return results;
                }
            }

            /// <summary>
            /// Starts from the base edit form, then removes both toolbars so no actions appear. It
            /// also replaces every base item with the header template and a fixed note.
            /// </summary>
            public override LayoutConfiguration EditForm
            {
                get
                {
                    var results = base.EditForm;
                    results.TopToolbar = null;
                    results.BottomToolbar = null;
                    results.Items = new List<LayoutFieldConfiguration>()
                    {
                        FieldConfiguration.TemplateField("EditHeader"), FieldConfiguration.TemplateField("<small>This page left blank intentionally</small>")
                    };
                    return results;
                }
            }

            /// <summary>
            /// Course roster grid. Most of the DataFields entries appear as grid columns so the
            /// toolbar and context actions have them on each row.
            /// </summary>
            public LayoutConfiguration ForCourseForm
            {
                get
                {

                    var results = new FormConfiguration();
                    results.LayoutCommand = "FORCOURSEFORM";
                    results.ListenForDataChanges = true;
                    results.DataFields = new List<string>()
                    {
                        nameof(StudentID), nameof(PersonTitle), "Firstname", "Lastname", nameof(CourseID), nameof(FinalReport),
                        nameof(FinalAssessmentTitle), nameof(RegistrationID), nameof(DateOfBirth), "ViewName", nameof(PersonID), nameof(IsPublic),
                        nameof(EnrollmentID), nameof(TermID), nameof(ProgramID), nameof(AssessmentPeriodID)
                    };
                    // Rows are sorted by last name, A to Z, before the user changes the sort.
                    results.InitialSort = new SortBy() {PropertyName = "Lastname", Direction = SortDirection.Ascending};
                    results.TopToolbar = new List<ToolbarItemConfiguration>()
                    {
                        ToolbarItemConfiguration.Action("AddStudent"),
                        ToolbarItemConfiguration.Action("RemoveStudent"),
                        ToolbarItemConfiguration.Action(nameof(QuickViewPortal)),
                        ToolbarItemConfiguration.GroupedActions(LabelConfiguration.TextAndIcon("Communicate", "tw-icon-bullhorn"),nameof(GuardianSendEmailView),nameof(StudentSendEmailView)),
                        ToolbarItemConfiguration.GroupedActions(LabelConfiguration.TextAndIcon("Export", "tw-icon-bullhorn"),nameof(ExportGuardians),nameof(ExportStudents)),
                        ToolbarItemConfiguration.Action(nameof(TeacherReportSelection)),
                        ToolbarItemConfiguration.Action(nameof(TeacherReportSelection)).WithSelection(new SelectionConfiguration()).WithLabel(LabelConfiguration.TextAndIcon("Print All Reports","tw-print-report")),
                        ToolbarItemConfiguration.Picklist(typeof(CourseShowLeftPickList), "ShowLeft",  PrimitiveType.String, "By Attrition Status", 100, false, true, true, true, "HideAttrition")
                    };
                    results.Items = new List<LayoutFieldConfiguration>()
                    {
                        new GridConfiguration()
                        {
                            // A double-click opens the same Assessments link as the "View Report"
                            // context menu entry. ForCourseForAssociateForm redirects both of
                            // them.
                            DoubleClickPropertyName =nameof(Assessments),
                            ColumnSetup = new List<GridColumnConfiguration>()
                            {
                                GridColumnConfiguration.Simple("Lastname",150,"Last Name"),
                                GridColumnConfiguration.Simple("Firstname",150,"First Name"),
                                GridColumnConfiguration.Simple(nameof(Assessments),30,""),
                                GridColumnConfiguration.Simple(nameof(QuickViewPortalGrid),30,""), 
                                GridColumnConfiguration.Simple(nameof(FinalAssessmentTitle),200,"Final Assessment"),
                                GridColumnConfiguration.Simple(nameof(FinalReport),200,"Final Report"),
                                GridColumnConfiguration.Simple(nameof(DateOfBirth),100),
                                GridColumnConfiguration.Simple(nameof(PersonID),0),
                                GridColumnConfiguration.Simple("ViewName",0),
                                GridColumnConfiguration.Simple(nameof(IsPublic),0),
                                GridColumnConfiguration.Simple(nameof(EnrollmentID),0),
                                GridColumnConfiguration.Simple(nameof(TermID),0),
                                GridColumnConfiguration.Simple(nameof(ProgramID),0),
                                GridColumnConfiguration.Simple(nameof(AssessmentPeriodID),0),
                            },
                            ContextMenu = new List<ContextMenuConfiguration>()
                            {
                                new ContextMenuConfiguration() {PropertyName=nameof(QuickViewPortal), Title = "Quick View"},
                                new ContextMenuConfiguration() {PropertyName=nameof(Assessments), Title = "View Report"},
                            }
                        }

                    };
                    // The roster is paged at 50 rows per page.
                    results.BottomToolbar = new List<ToolbarItemConfiguration>()
                    {
                        PagingConfiguration.OnWithPageSize(50)
                    };
                    return results;
                }
            }

            public LayoutConfiguration ForCourseForAssociateForm
            {
                get
                {
                    // ForCourseForm returns a new configuration, so the changes below do not
                    // affect the plain roster form.
                    var results = ForCourseForm;
                    results.LayoutCommand = "FORCOURSEFORASSOCIATEFORM";
                    // The Add and Remove buttons are shown only when the row data has CanEdit
                    // equal to "true".
                    var dw = new DataAwareChangeConfiguration()
                        {PropertyName = "CanEdit", Value = "true", Type = DataAwareChangeTypeEnum.Show};
                    // ChangeBy picks the toolbar item by action name and stores the item returned
                    // by the lambda, which is why the lambda returns x after setting it.
                    results.TopToolbar.ChangeBy(nameof(AddStudent), x => {
                        x.DataAwareness = dw;
                        return x;
                    });
                    results.TopToolbar.ChangeBy(nameof(RemoveStudent),x=>{x.DataAwareness = dw; return x; });
                    // CanEdit has to be in DataFields because the data-aware rule above reads it.
                    results.DataFields.Add("CanEdit");
                    // ForCourseForm holds a single grid, so the first grid is the roster.
                    var grid = results.Items.GetFirstGrid();
                    grid.DoubleClickPropertyName = nameof(AssessmentsForAssociate);
                    // The double-click target, the column and every matching context menu entry
                    // are all switched to AssessmentsForAssociate. This way no path still opens
                    // the non-associate Assessments link.
                    grid.ColumnSetup.ChangePropertyName(nameof(Assessments), nameof(AssessmentsForAssociate));
                    foreach (var item in grid.ContextMenu.Where(x => x.PropertyName == nameof(Assessments)))
                        item.PropertyName = nameof(AssessmentsForAssociate);
                    return results;
                }

            }

            /// <summary>
            /// Lists the courses sorted by Title, with a document subview below the grid that uses
            /// the "RegistrationJoinAssessmentPeriodReports" setting.
            /// </summary>
            public LayoutConfiguration MyCoursesForm
            {
                get
                {

                    var results = new FormConfiguration();
                    results.LayoutCommand = "MYCOURSESFORM";
                    // CourseID and Title are given as plain strings, while TermTitle is taken from
                    // Model.Full through nameof.
                    results.DataFields = new List<string>()
                    {
                        "CourseID", "Title", nameof(TeacherTitle), nameof(Model.Full.TermTitle)
                    };
                    results.InitialSort = new SortBy() {PropertyName = "Title"};
                    results.Items = new List<LayoutFieldConfiguration>()
                    {
                        new GridConfiguration()
                        {
                            ColumnSetup = new List<GridColumnConfiguration>()
                            {
                                GridColumnConfiguration.Simple("Title",200), GridColumnConfiguration.Simple("TermTitle",150),
                                GridColumnConfiguration.Simple("TeacherTitle",200)
                            }
                        },
                        SubviewConfiguration.Simple("Course Documents", typeof(DocumentView.NiceView),
                            "RegistrationJoinAssessmentPeriodReports")
                    };
                    return results;
                }
            }


           /// <summary>
           /// The new modifier hides an inherited member with the same name. The lambda receives
           /// the parameter collection p, edits it and returns it.
           /// </summary>
           new public static ViewPresenter AttachRowSelectChanged => ViewPresenter.Create(b => b.CallAppMethod("TeacherReportSelection", p => {
                var CourseID = p.GetValueOr<Guid?>("CourseID", null);

                // A course is required. If CourseID is missing or null, the method stops before
                // any program lookup is made.
                if (!CourseID.HasValue) throw new Exception("Unable to locate Course Record");

                var EnrollmentID = p.GetValueOr<Guid?>("EnrollmentID", null);

                // Loads the programs joined to this course. GetValueOrDefault cannot return the
                // default here because the null case already threw.
                var termPrograms =
                    ProgramJoinCourse.App.GetByCourseID(CourseID.GetValueOrDefault())
                        .PagedData;

                // A course with no linked programs cannot produce reports, so an empty or null
                // result also throws.
                if (termPrograms == null || termPrograms.Count == 0)
                {
                    throw new Exception("Course is not associated with any program. Reports cannot be generated");
                }

                // Example with one program, P: the picker is hidden, and if there is no
                // EnrollmentID then ForReportProgramID becomes P's ProgramID. If an EnrollmentID
                // is present, ForReportProgramID keeps whatever value it had. With two or more
                // programs, the picker is shown so the user can choose one.
                if (termPrograms.Count == 1)
                {
                    p[nameof(ShowProgramSelection)] = false;
                    if (!EnrollmentID.HasValue)
                        p[nameof(ForReportProgramID)] = termPrograms.Select(x => x.ProgramID).FirstOrDefault();
                }
                else
                {
                    p[nameof(ShowProgramSelection)] = true;
                }


                // The same collection is returned with the flag set and, for a single program, the
                // program ID filled in.
                return p;
            }));
        }
        

    }
}
