/*
 * Defines an admin view that shows Canvas course data next to platform records, through data
 * fields, states, actions and layouts that refer to each other by command name. Each state pairs a
 * Command with a LayoutCommand naming one of the layout properties below. It either hands its
 * incoming parameters straight to that layout or fills the layout from a method on Canvas.App. The
 * AddNewCourse action reads the course-creation form, checks that a CourseID is present and has no
 * Canvas id link yet, and creates the course through the current Canvas client. It then records
 * IntegrationData links for the new course and, when a TeacherID is given, for the teacher.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Galsanex.Common.Admin.Views;
using Galsanex.Common.Lib;
using Galsanex.Common.Lib.Application;
using Galsanex.Common.Lib.Linq;
using Galsanex.Common.Lib.Validation;

using JalmeVo.Integrations.SDKs.Canvas.Lib;
using JalmeVo.Integrations.SDKs.Canvas.Lib.Models;
namespace Galsanex.Platform.Application.Views {
    /// <summary>
    /// Every member is an expression-bodied property, so each read builds a fresh configuration
    /// object and no state is shared between reads.
    /// </summary>
    public class CanvasCourseView : ViewConfiguration {
        #region Data Fields

        /// <summary>
        /// The JalmeVo name fields sit beside NameCanvas so that EditForm and the roster grid can
        /// show the platform name and the Canvas name for the same person side by side.
        /// </summary>
        [DataField]
        [NiceName("Firstname")]
        public string FirstnameJalmeVo { get; set; }

        [DataField]
        [NiceName("Lastname")]
        public string LastnameJalmeVo { get; set; }

        [DataField]
        [NiceName("Name on Canvas")]
        public string NameCanvas { get; set; }

        /// <summary>
        /// Unlike CanvasUserID, this field is an int; the roster grid keeps it in a zero-width
        /// column.
        /// </summary>
        [DataField]
        public int CanvasCourseID { get; set; }

        /// <summary>
        /// ForceSelection limits the value to entries of CanvasEnrollmentTypePickList. This is the
        /// only auto-rendered input on AddToCanvasForm, so it is what the user actually picks
        /// before DoAddToCanvas runs.
        /// </summary>
        [DataField]
        [PicklistField(PicklistName = typeof(CanvasEnrollmentTypePickList), Mode = PicklistMode.ForceSelection)]
        [NiceName("Canvas Enrollment Type")]
        public string CanvasEnrollmentType { get; set; }

        [DataField]
        [NiceName("Canvas Enrollment Status")]
        public string CanvasEnrollmentStatus { get; set; }

        /// <summary>
        /// Shown under the short label "ID", which fits the 20-wide roster column it gets in
        /// RosterGridForm.
        /// </summary>
        [DataField]
        [NiceName("ID")]
        public string CanvasUserID { get; set; }

        [DataField]
        [NiceName("Course Name", "The name of the course in canvas")]
        public string Name { get; set; }

        [DataField]
        [NiceName("Course Code")]
        public string CourseCode { get; set; }

        /// <summary>
        /// StartAt and EndAt are strings marked ManagedDate; NewCourseParametersForm puts them on
        /// one row with Licence.
        /// </summary>
        [DataField]
        [ManagedDate]
        [NiceName("Start At")]
        public string StartAt { get; set; }

        [DataField]
        [ManagedDate]
        [NiceName("End At")]
        public string EndAt { get; set; }

        /// <summary>
        /// Like the enrollment type, Licence is restricted to its picklist's entries by
        /// ForceSelection.
        /// </summary>
        [DataField]
        [NiceName("Licence")]
        [PicklistField(PicklistName = typeof(CanvasLicencePickList), Mode = PicklistMode.ForceSelection)]
        public string Licence { get; set; }

        [DataField]
        [NiceName("Course is Public?")]
        public bool CanvasIsPublic { get; set; }

        [DataField]
        [NiceName("Public to Authenticated Users?")]
        public bool IsPublicToAuthUsers { get; set; }

        [DataField]
        [NiceName("Public Syllabus?")]
        public bool PublicSyllabus { get; set; }

        [DataField]
        [NiceName("Public Syllabus for Authenticated Users?")]
        public bool PublicSyllabusForAuthenticated { get; set; }

        /// <summary>
        /// Rendered as a text area and placed outside the collapsed "Course Options" set, so it is
        /// visible as soon as the form opens.
        /// </summary>
        [DataField]
        [NiceName("Description")]
        [IsTextArea]
        public string PublicDescription { get; set; }

        [DataField]
        [NiceName("Allow Student Wiki Edits")]
        public bool AllowStudentWikiEdits { get; set; }

        [DataField]
        [NiceName("Allow Wiki Comments")]
        public bool AllowWikiComments { get; set; }

        [DataField]
        [NiceName("Allow Student Forum Attachments")]
        public bool AllowStudentForumAttachments { get; set; }

        [DataField]
        [NiceName("Open Enrollment")]
        public bool OpenEnrollment { get; set; }

        [DataField]
        [NiceName("Self Enrollment")]
        public bool SelfEnrollment { get; set; }

        [DataField]
        [NiceName("Restrict Enrollments to Course Dates")]
        public bool RestrictEnrollmentsToCourseDates { get; set; }

        /// <summary>
        /// NewCourseParametersForm shows this only inside a template string, so there it is
        /// displayed rather than offered as an input.
        /// </summary>
        [DataField]
        [NiceName("SIS CourseID")]
        public string SISCourseId { get; set; }

        [DataField]
        [NiceName("Hide Final Grades")]
        public bool HideFinalGrades { get; set; }

        [DataField]
        [NiceName("Course Name")]
        public string CourseFormat { get; set; }

        /// <summary>
        /// The second NiceName argument is a longer description that goes with the short label.
        /// </summary>
        [DataField]
        [NiceName("Default View", "The type of page that users will see when they first visit the course")]
        public string DefaultView { get; set; }

        /// <summary>
        /// Shown as a text area inside the collapsed "Course Options" set of
        /// NewCourseParametersForm.
        /// </summary>
        [DataField]
        [NiceName("Syllabus Text")]
        [IsTextArea]
        public string SyllabusBody { get; set; }


        #endregion

        #region States

        /// <summary>
        /// The lambda returns its parameters unchanged, so EditForm opens on whatever data came in,
        /// with nothing loaded or saved.
        /// </summary>
        public StateConfiguration Edit => new StateConfiguration() {
            Command = "Edit",
            LayoutCommand = "EditForm",
            Label = LabelConfiguration.TextAndIcon("Edit", "tw-icon-edit"),
            Method = MethodConfiguration.LambdaMethod(
                  (p) => {
                      return p;
                  })
        };

        /// <summary>
        /// Rows come from Canvas.App.GetForRoster. RosterGridForm listens for data changes, and
        /// both DoAddToCanvas and TakeAction declare CausesDataChange.
        /// </summary>
        public StateConfiguration RosterGrid => new StateConfiguration() {
            Command = "RosterGrid",
            LayoutCommand = "RosterGridForm",
            Label = LabelConfiguration.TextAndIcon("Roster", "tw-icon-checklist"),
            OperatingOnTypes = new List<Type>() { typeof(Canvas) },
            Method = MethodConfiguration.MethodInvoke(typeof(Canvas.App), nameof(Canvas.App.GetForRoster))
        };

        /// <summary>
        /// Canvas.App.NewCanvasCourse supplies the starting values. The form it opens submits
        /// through the AddNewCourse action.
        /// </summary>
        public StateConfiguration NewCourseParameters => new StateConfiguration() {
            Command = "NewCourseParameters",
            LayoutCommand = "NewCourseParametersForm",
            Label = LabelConfiguration.TextAndIcon("Create Canvas Course", "tw-icon-addnew"),
            Method = MethodConfiguration.MethodInvoke(typeof(Canvas.App), nameof(Canvas.App.NewCanvasCourse))
        };

        /// <summary>
        /// A selected row is required; the lambda passes its values through untouched, so
        /// AddToCanvasForm receives that row's names and IDs for DoAddToCanvas.
        /// </summary>
        public StateConfiguration AddToCanvas => new StateConfiguration {
            Command = "AddToCanvas",
            LayoutCommand = "AddToCanvasForm",
            Label = LabelConfiguration.TextAndIcon("Add to Canvas", "tw-icon-addnew"),
            Selection = SelectionConfiguration.RequiredAndEnableOn(),
            Method = MethodConfiguration.LambdaMethod(
                (p) => {
                    return p;
                }
                )
        };

        #endregion

        #region Actions

        /// <summary>
        /// Each of the four layouts lists this action by the command name "Close" in its top
        /// toolbar.
        /// </summary>
        public ActionConfiguration Close => ActionLibrary.Close("Close", "Cancel");

        /// <summary>
        /// Runs from the NewCourseParametersForm toolbar. ResetDirty clears the form's
        /// unsaved-changes state once the action runs.
        /// </summary>
        public ActionConfiguration AddNewCourse => new ActionConfiguration {
            Command = "AddNewCourse",
            Label = LabelConfiguration.TextAndIcon("Add Course", "tw-icon-save"),
            Selection = SelectionConfiguration.IsRequiredAndAutoSelectFirst(),
            ResetDirty = true,
            Method = MethodConfiguration.LambdaMethod(
                (p) => {
                    // Every failure path adds a result and returns at once. The success path keeps
                    // the Success result and adds each Update result to it with +=.
                    ValidationResultCollection r = ValidationResultCollection.Success;
                    var newCourse = new NewCourseRequest();
                    // Copies the matching form values from p into the request.
                    newCourse.ApplyDictionary(p);
                    // Set after ApplyDictionary, so any EnrollMe value that came in through p is
                    // overwritten with true.
                    newCourse.EnrollMe = true;

                    // A missing or null CourseID stops the action before Canvas is contacted, with
                    // the error keyed to the CourseID field.
                    if (p.GetValueOr<Guid?>("CourseID", null).HasValue == false) {
                        r.AddResult("CourseID", "Could not find a JalmeVo CourseID");
                        return r;
                    } else {
                        // Passing null loads every IntegrationData row under the course. The
                        // Namespace and Key filter then runs in memory and matches the same pair
                        // that is written after a successful create, so a second submit for the
                        // same course ends in the next branch.
                        var canvasIdData = IntegrationData.App.GetByParentID(
                                    p.GetValueOr<Guid?>("CourseID", null).Value,
                                    null
                                    );

                        if (canvasIdData.Where(x => x.Namespace == typeof(Course).FullName && x.Key == "id").Count() > 0) {
                            //for now, is it an error if there's already an ID on the course?
                            r.AddResult("", "Canvas Course Already Added to JalmeVo");
                            return r;
                        } else {
                            // A null current client is reported with the Canvas.App no-auth
                            // message and instructions, and nothing is created.
                            var client = Canvas.CanvasClient.Current;
                            if (client == null) {
                                r.AddResult(Canvas.App.CANVAS_NO_AUTH_MESSAGE, Canvas.App.CANVAS_NO_AUTH_INSTRUCTIONS);
                                return r;
                            }

                            JalmeVo.Integrations.SDKs.Canvas.Lib.Models.Course newCanvasCourse = null;
                            // Only the create call and the message are guarded. An exception's
                            // message is returned under "Canvas Error" before any link is written.
                            try {
                                newCanvasCourse = client.AccountsManager.CreateNewCourse(newCourse);
                                r.Message += $"Canvas Course Added: { newCanvasCourse.ToString()}";
                            } catch (Exception ex) {
                                r.AddResult("Canvas Error", $"An error occured with Canvas Connection: {ex.Message}");
                                return r;
                            }

                            // An Id of 0 is treated as no course created: no link rows are
                            // written, and the action still returns r carrying the "Canvas Course
                            // Added" message.
                            if (newCanvasCourse.Id != 0) {

                                //set up course id link
                                IntegrationData data = IntegrationData.App.New();
                                data.Key = "id";
                                data.Value = newCanvasCourse.Id.ToString();
                                data.Type = 4;
                                // The Namespace and Key "id" pair must match the filter in the
                                // duplicate check above, or that check would not see this link.
                                data.Namespace = typeof(Course).FullName;
                                // Links the Canvas id to the platform course, with
                                // ParentSystemClassID taken from a new Course instance.
                                data.ParentID = p.GetValueOr<Guid?>("CourseID", null).Value;
                                data.ParentSystemClassID = new Course().GetSystemClassId();
                                // The update's result is merged into r, so a save failure is
                                // reported alongside the creation message.
                                r += IntegrationData.App.Update(data);

                                //set up teacher link
                                if (p.GetValueOr<Guid?>("TeacherID", null).HasValue) {
                                    // Narrows the teacher lookup to one kind of row:
                                    // IntegrationCode "CANVAS", the User namespace and Key "id".
                                    // The first match, if any, counts as the teacher's existing
                                    // Canvas link.
                                    var teacherQM = new QueryModifier();
                                    teacherQM.AddColumnFilter(new ColumnFilter("IntegrationCode", "System.String", "CANVAS"));
                                    teacherQM.AddColumnFilter(new ColumnFilter("Namespace", "System.String", typeof(User).FullName));
                                    teacherQM.AddColumnFilter(new ColumnFilter("Key", "System.String", "id"));
                                    var teacherData = IntegrationData.App.GetByParentID(
                                                p.GetValueOr<Guid?>("TeacherID", null).Value,
                                                teacherQM
                                                ).FirstOrDefault();
                                    // A link is only created when none exists. An existing teacher
                                    // link is left as it is, even if it holds a different Canvas
                                    // user id.
                                    if (teacherData == null) {
                                        //create the teacher data
                                        //the authuser of the canvas client should be the teacher (since they must be logged in as the teacher account)
                                        var newTData = IntegrationData.App.New();
                                        newTData.Key = "id";
                                        newTData.Value = client.Auth.Session.AuthUser.Id.ToString();
                                        newTData.Type = 4;
                                        newTData.Namespace = typeof(User).FullName;
                                        newTData.ParentID = p.GetValueOr<Guid?>("TeacherID", null).Value;
                                        // The parent class comes from Teacher here, while the
                                        // course link uses Course.
                                        newTData.ParentSystemClassID = new Teacher().GetSystemClassId();
                                        r += IntegrationData.App.Update(newTData);

                                    }
                                }
                            }
                            // Reached both after links are written and when the new course Id is
                            // 0. In both cases r holds the creation message and any merged update
                            // results.
                            return r;
                        }



                    }
                })
        };

        /// <summary>
        /// Runs from the AddToCanvasForm toolbar and calls Canvas.App.AddRegistrationToCanvas.
        /// Close = true closes the form afterwards.
        /// </summary>
        public ActionConfiguration DoAddToCanvas => new ActionConfiguration {
            Command = "DoAddToCanvas",
            Label = LabelConfiguration.TextAndIcon("Add to Canvas", "tw-icon-saveandclose"),
            CausesDataChange = true,
            OperatingOnTypes = new List<Type>() { typeof(Canvas) },
            Close = true,
            Selection = SelectionConfiguration.IsRequiredAndAutoSelectFirst(),
            Method = MethodConfiguration.MethodInvoke(typeof(Canvas.App), nameof(Canvas.App.AddRegistrationToCanvas))
        };

        /// <summary>
        /// Each roster row chooses its own target: the view name and command are read from that
        /// row's ViewNameForAction and CommandForAction fields, and the label from its
        /// AppButtonTitle. RosterGridForm carries all three fields and shows this link as its
        /// "Action" column.
        /// </summary>
        public ViewLinkConfiguration TakeAction => new ViewLinkConfiguration {

            GetViewNameFromPropertyName = "ViewNameForAction",
            GetCommandFromPropertyName = "CommandForAction",
            Label = LabelConfiguration.TextOnly("{{AppButtonTitle}}"),
            Selection = SelectionConfiguration.RequiredAndEnableOn(),
            CausesDataChange = true,
        };

        #endregion


        #region Layouts

        /// <summary>
        /// Read-only: the items are only template text plus Close. CourseID and StudentID travel in
        /// the data fields without being shown.
        /// </summary>
        public LayoutConfiguration EditForm => new FormConfiguration() {
            LayoutCommand = "EditForm",
            DataFields = new List<string> { "CourseID", "StudentID", "CanvasUserID", "CanvasCourseID", "NameCanvas", "FirstnameJalmeVo", "LastnameJalmeVo" },
            Label = LabelConfiguration.TextOnly("Edit Student Canvas Connection"),
            TopToolbar = new List<ToolbarItemConfiguration>() { ToolbarItemConfiguration.Action("Close") },
            Items = new List<LayoutFieldConfiguration>() {
                FieldConfiguration.TemplateField("JalmeVo Name: {{FirstnameJalmeVo}} {{LastnameJalmeVo}}"),
                FieldConfiguration.TemplateField("Canvas Name: {{NameCanvas}}, Canvas UserID: {{CanvasUserID}}")
            }
        };

        /// <summary>
        /// IgnoreDirty means closing it does not count as leaving unsaved changes. Only
        /// CanvasEnrollmentType is rendered as an input; the other IDs and names are carried for
        /// DoAddToCanvas to use.
        /// </summary>
        public LayoutConfiguration AddToCanvasForm => new FormConfiguration {
            LayoutCommand = "AddToCanvasForm",
            DataFields = new List<string> { "ParentID", "ParetnSystemClassID", "CanvasEnrollmentType", "FirstnameJalmeVo", "LastnameJalmeVo", "PersonID", "TeacherID", "StudentID" },
            IgnoreDirty = true,
            Label = LabelConfiguration.TextOnly("Add JalmeVo Record to Canvas"),
            TopToolbar = new List<ToolbarItemConfiguration>() {
                ToolbarItemConfiguration.Action("Close"),
                ToolbarItemConfiguration.Action("DoAddToCanvas")
             },
            Items = new List<LayoutFieldConfiguration>() {
                FieldConfiguration.TemplateField("New Canvas Enrollment for {{FirstnameJalmeVo}} {{LastnameJalmeVo}}"),
                FieldConfiguration.Auto("CanvasEnrollmentType")
            }
        };

        /// <summary>
        /// JalmeVoEmail, CanvasCourseID and StudentID have width 0. They stay in each row's data for
        /// TakeAction and other actions without taking visible space.
        /// </summary>
        public LayoutConfiguration RosterGridForm => new FormConfiguration() {
            LayoutCommand = "RosterGridForm",
            Label = LabelConfiguration.TextOnly("Canvas - JalmeVo Roster"),
            ListenForDataChanges = true,
            DataFields = new List<string> { "FirstnameJalmeVo", "LastnameJalmeVo", "CanvasEnrollmentType", "JalmeVoRole", "NameCanvas", "CanvasUserID", "ViewNameForAction", "CommandForAction", "AppButtonTitle", "JalmeVoEmail", "CanvasEnrollmentStatus", "CanvasCourseID", "StudentID" },

            TopToolbar = new List<ToolbarItemConfiguration>() {
                ToolbarItemConfiguration.Action("Close"),
            },
            Items = new List<LayoutFieldConfiguration>() {
                new GridConfiguration() {   ColumnSetup = new List<GridColumnConfiguration>() {
                    GridColumnConfiguration.Simple("FirstnameJalmeVo",100),
                    GridColumnConfiguration.Simple("LastnameJalmeVo",100),
                    GridColumnConfiguration.Simple("NameCanvas",100),
                    GridColumnConfiguration.Simple("CanvasEnrollmentStatus",100),
                    GridColumnConfiguration.Simple("CanvasUserID",20),
                    GridColumnConfiguration.Simple("TakeAction",100,"Action"),
                    GridColumnConfiguration.Simple("JalmeVoEmail",0),
                    GridColumnConfiguration.Simple("CanvasCourseID",0),
                    GridColumnConfiguration.Simple("StudentID",0),
                }}
            },
            BottomToolbar = new List<ToolbarItemConfiguration>() { PagingConfiguration.DefaultOn }
        };

        /// <summary>
        /// Data fields hold the values that AddNewCourse receives as p and copies into the
        /// NewCourseRequest.
        /// </summary>
        public LayoutConfiguration NewCourseParametersForm => new FormConfiguration() {
            LayoutCommand = "NewCourseParametersForm",
            DataFields = new List<string> { "Name", "CourseCode", "StartAt", "EndAt", "Licence", "IsPublic", "IsPublicToAuthUsers","PublicSyllabus", "PublicSyllabusForAuthenticated","PublicDescription",
                 "AllowStudentWikiEdits","AllowWikiComments","AllowStudentForumAttachments","OpenEnrollment", "SelfEnrollment", "RestrictEnrollmentsToCourseDates",
                  "SISCourseId", "HideFinalGrades", "CourseFormat", "DefaultView" },

            TopToolbar = new List<ToolbarItemConfiguration>() {
                ToolbarItemConfiguration.Action("Close"),
                ToolbarItemConfiguration.Action("AddNewCourse")
            },
            Items = new List<LayoutFieldConfiguration>() {
                new Fast.Horizontal {
                    // Name and CourseCode share the first row, followed by the date and licence
                    // row, then the description.
                    FieldConfiguration.Auto("Name"),
                    FieldConfiguration.Auto("CourseCode")
                },
                new Fast.Horizontal {
                    FieldConfiguration.Auto("StartAt"),
                    FieldConfiguration.Auto("EndAt"),
                    FieldConfiguration.Auto("Licence")
                },
                FieldConfiguration.Auto("PublicDescription"),
                new FieldSetConfiguration() {
                    Label = LabelConfiguration.TextOnly("Course Options"),
                    Collapsed=true,
                    Collapsible=true,
                    LabelWidth = 100,
                    Items = new List<LayoutFieldConfiguration> {
                        new Fast.Horizontal {
                            // This set starts collapsed, so these options stay at their loaded
                            // values unless the user expands it.
                            FieldConfiguration.Auto("CanvasIsPublic"),
                            FieldConfiguration.Auto("IsPublicToAuthUsers"),
                            FieldConfiguration.Auto("PublicSyllabus"),
                            FieldConfiguration.Auto("PublicSyllabusForAuthenticated")
                        },
                        FieldConfiguration.Auto("SyllabusBody"),
                        new Fast.Horizontal {
                            FieldConfiguration.Auto("AllowStudentWikiEdits"),
                            FieldConfiguration.Auto("AllowStudentForumAttachments"),
                            FieldConfiguration.Auto("OpenEnrollment"),
                            FieldConfiguration.Auto("SelfEnrollment")
                        },
                        new Fast.Horizontal {
                            FieldConfiguration.Auto("AllowStudentWikiEdits"),
                            FieldConfiguration.Auto("HideFinalGrades"),
                            FieldConfiguration.Auto("CourseFormat"),
                            FieldConfiguration.Auto("DefaultView")
                        },
                        FieldConfiguration.TemplateField("SIS CourseID: {{SISCourseId}}")
                    }
                }
            }
        };
        #endregion
    }
}
