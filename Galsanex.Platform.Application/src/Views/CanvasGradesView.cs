/*
 * Lets a user pull a student's grades from Canvas into the platform through a form.
 * PullCanvasGrades runs first. It checks for a Canvas client, resolves the registration, checks
 * that the signed-in Canvas user has a teacher enrollment in the matching course, and loads that
 * course's grading periods and assignment groups with every item ticked. The PullCanvasGradesForm
 * layout shows those lists as checkboxes beside the option flags. Its GetGrades action sends the
 * ticked items back to build a narrative grade summary and, when a source is picked, an assessment
 * ID and percentage. Both lambdas find the registration the same way, falling back to a
 * RegistrationJoinAssessmentPeriodID parameter.
 */
using System.Collections.Generic;
using System.Linq;
using Galsanex.Common.Admin.Views;
using Galsanex.Common.Lib;
using Galsanex.Common.Lib.Application;
using Galsanex.Common.Lib.Validation;
using Galsanex.Platform.Application.Data;

using JalmeVo.Integrations.SDKs.Canvas.Lib;
using JalmeVo.Integrations.SDKs.Canvas.Lib.Models;
namespace Galsanex.Platform.Application.Views
{
    /// <summary>
    /// Serves both as the data model for the pull-grades form and as the holder of its state,
    /// action and layout configurations; each lambda returns a fresh instance or anonymous object
    /// rather than changing this one.
    /// </summary>
    public class CanvasGradesView : ViewConfiguration
    {
        /// <summary>
        /// Filled only by GetGrades when a grade source is chosen and Canvas.App.GetFinalAssessment
        /// returns data; every CanvasGradesView built by PullCanvasGrades sets it to null.
        /// </summary>
        [DataField]
        public System.Guid? AssessmentID { get; set; }

        /// <summary>
        /// The percentage paired with AssessmentID, taken from the second item of the
        /// GetFinalAssessment result.
        /// </summary>
        [DataField]
        public decimal? PercentageEntered { get; set; }
        /// <summary>
        /// Holds the summary text from Canvas.App.GetGradeSummary; marked DoNotEncode, so the
        /// summary is passed through as it is.
        /// </summary>
        [DataField, DoNotEncode]
        public string CanvasNarrativeText { get; set; }

        /// <summary>
        /// Set from Canvas.App.IsAuthenticated() on every view PullCanvasGrades returns; the form
        /// ties the no-auth message and the option containers to it.
        /// </summary>
        [DataField]
        public bool CanvasAuthenticated { get; set; }
        /// <summary>
        /// Grading periods loaded from Canvas for the course; each item carries its own
        /// IncludeGradingPeriod flag, which the form binds to a checkbox.
        /// </summary>
        [DataField]
        public List<GradingPeriods> CanvasGradingPeriods { get; set; }
        /// <summary>
        /// Assignment groups loaded from Canvas for the course; each item carries its own
        /// IncludeAssignmentGroup flag, which the form binds to a checkbox.
        /// </summary>
        [DataField]
        public List<AssignmentGroup> CanvasAssignmentGroups { get; set; }

        /// <summary>
        /// Shares its name with the per-item flag on GradingPeriods; the NiceName is the template
        /// "{{Title}}" rather than fixed text.
        /// </summary>
        [DataField, NiceName("{{Title}}"), NewValue(true)]
        public bool IncludeGradingPeriod { get; set; }
        /// <summary>
        /// Shares its name with the per-item flag on AssignmentGroup, and the form's checkbox for
        /// that flag uses the same "{{Name}}" template.
        /// </summary>
        [DataField, NiceName("{{Name}}"), NewValue(true)]
        public bool IncludeAssignmentGroup { get; set; }
        /// <summary>
        /// Error text shown in the form's alert template; on the final failure path it is the
        /// joined messages of all exceptions, warnings and fatals.
        /// </summary>
        [DataField]
        public string ResultMessage { get; set; }
        /// <summary>
        /// Copied from the validation result; the toolbar button, the error alert and the outer
        /// container are each tied to this flag.
        /// </summary>
        [DataField]
        public bool ResultWasSuccessful { get; set; }
        /// <summary>
        /// Defaults to true for new records, and PullCanvasGrades also sets it to true on every
        /// view it returns.
        /// </summary>
        [DataField, NewValue(true)]
        public bool IncludeCategoryPercentage { get; set; }
        /// <summary>
        /// Defaults to true for new records, and PullCanvasGrades also sets it to true on every
        /// view it returns.
        /// </summary>
        [DataField, NewValue(true)]
        public bool IncludeGradingPeriodAverage { get; set; }
        /// <summary>
        /// Has no NewValue attribute and is never set by PullCanvasGrades, so it starts false
        /// unless the user ticks it.
        /// </summary>
        [DataField]
        public bool IncludeIndividualAssignments { get; set; }

        /// <summary>
        /// Picklist values are stored as text, yet GetGrades reads the same parameter as an int
        /// with 0 as its default, and 0 skips the final-assessment lookup.
        /// </summary>
        [DataField, PicklistField(PicklistName = typeof(CanvasAssessmentGradeFromPickList), Mode = PicklistMode.ValueIsTextNotID), NiceName("Get Assessment Grade / % From")]
        public string GetAssessmentGradeFrom { get; set; }

        /// <summary>
        /// Entry state for Canvas records: its LayoutCommand opens PullCanvasGradesForm, and its
        /// method supplies the initial data for that form.
        /// </summary>
        public StateConfiguration PullCanvasGrades
        {
            get
            {
                StateConfiguration config = new StateConfiguration()
                {
                    Command = "PullCanvasGrades",
                    LayoutCommand = "PullCanvasGradesForm",
                    Label = LabelConfiguration.TextAndIcon("Pull Grades", "tw-icon-clouddownload"),
                    OperatingOnTypes = new System.Collections.Generic.List<System.Type>()
                    {
                        typeof(Galsanex.Platform.Application.Canvas)
                    },
                    Method = MethodConfiguration.LambdaMethod(p =>
                    {
                        // Starts as a success collection; each failed step adds a result and text
                        // to Message, and later steps run only while WasSuccessful still holds.
                        var result = ValidationResultCollection.Success;
                        var canvasClient = Canvas.CanvasClient.Current;
                        // With no current client the method records the standard no-auth message
                        // and instructions, and it assigns Message instead of appending because
                        // nothing has been written yet.
                        if (canvasClient == null)
                        {
                            result.AddResult(Canvas.App.CANVAS_NO_AUTH_MESSAGE, Canvas.App.CANVAS_NO_AUTH_INSTRUCTIONS);
                            result.Message = "No Canvas Client. ";
                        }

                        // The registration can come in directly or through a
                        // RegistrationJoinAssessmentPeriodID; the second path loads that record to
                        // read its RegistrationID.
                        var registrationID = p.GetValueOr<System.Guid?>("RegistrationID", null);
                        if (registrationID == null)
                        {
                            var registrationJoinAssessmentPeriodID = p.GetValueOr<System.Guid?>("RegistrationJoinAssessmentPeriodID", null);
                            if (registrationJoinAssessmentPeriodID == null)
                            {
                                result.AddResult("Registration", "No RegistrationID Found, contact support. Error Code: 559869856. ");
                                result.Message += "No RegistrationID Found, contact support. Error Code: 559869856. ";
                            }
                            else
                            {
                                var registrationJoinAssessmentPeriod = RegistrationJoinAssessmentPeriod.App.Get(registrationJoinAssessmentPeriodID.Value);
                                registrationID = registrationJoinAssessmentPeriod.RegistrationID;
                                // Writes the resolved ID back into the parameter set so anything
                                // reading p afterwards finds RegistrationID directly.
                                p["RegistrationID"] = registrationJoinAssessmentPeriod.RegistrationID;
                            }
                        }
                        
                        // Gates every Canvas call on the checks above. The Canvas client, the user
                        // session and registrationID.Value are all dereferenced inside this block.
                        if (result.WasSuccessful)
                        {
                            var registration = Registration.App.GetFull(registrationID.Value);
                            // Canvas identifies the course by its own ID, so the platform CourseID
                            // is first mapped to the Canvas course ID through IntegrationData.
                            var courseID = IntegrationData.App.GetCanvasCourseIDFromCourseID(registration.CourseID);
                            var canvasUserID = canvasClient.Auth.Session.AuthUser.Id;

                            // Asks for the signed-in Canvas user's enrollment in the course with
                            // type TeacherEnrollment, so only a teacher enrollment in that course
                            // gets past the null check.
                            var request = new EnrollmentRequest()
                            {
                                CourseId = courseID,
                                UserId = canvasUserID,
                                Type = "TeacherEnrollment"
                            };

                            var enrollment = canvasClient.CoursesManager.GetEnrollment(request);

                            // Without a teacher enrollment, this branch returns at once with a
                            // fixed message and no lists, skipping the message joining at the end.
                            if (enrollment == null)
                            {
                                result.AddResult("", "Currently Authenticated Canvas User is not enrolled as a teacher in this course");
                                return new CanvasGradesView()
                                {
                                    ResultWasSuccessful = result.WasSuccessful,
                                    ResultMessage = "Currently Authenticated Canvas User is not enrolled as a teacher in this course",
                                    CanvasAuthenticated = Canvas.App.IsAuthenticated(),
                                    IncludeCategoryPercentage = true,
                                    IncludeGradingPeriodAverage = true,
                                    AssessmentID = null,
                                    PercentageEntered = null
                                };
                            }
                            else
                            {
                                // Any exception from the grading-period call is caught and
                                // recorded instead of thrown, which leaves gradingPeriods null and
                                // fails the next WasSuccessful check.
                                List<GradingPeriods> gradingPeriods = null;
                                try
                                {
                                    // GetGradingPeriods returns a wrapper whose GradingPeriods
                                    // collection is copied into a list.
                                    gradingPeriods = canvasClient.CoursesManager.GetGradingPeriods(courseID).GradingPeriods.ToList();
                                }
                                catch
                                {
                                    result.AddResult("Grading Periods", "Unable to retrieve canvas grading periods");
                                    result.Message += "Unable to retrieve canvas grading periods. ";
                                }

                                
                                if (result.WasSuccessful)
                                {
                                    // Assignment groups are fetched only after grading periods
                                    // succeed; an exception here is recorded the same way.
                                    List<AssignmentGroup> groups = null;
                                    try
                                    {
                                        groups = canvasClient.CoursesManager.GetAssignmentGroups(courseID, false).ToList();
                                    }
                                    catch
                                    {
                                        result.AddResult("Assignment Groups", "Unable to retrieve canvas assignment groups");
                                        result.Message += "Unable to retrieve canvas assignment groups. ";
                                    }
                                    
                                    // Every period and group is marked as included so all
                                    // checkboxes start ticked; the user then unticks what to leave
                                    // out before running GetGrades.
                                    if (result.WasSuccessful)
                                    {
                                        groups?.ForEach(x => x.IncludeAssignmentGroup = true);
                                        gradingPeriods?.ForEach(x => x.IncludeGradingPeriod = true);

                                        // Success view: carries both lists for the inline checkbox
                                        // lists and uses result.Message for ResultMessage, while
                                        // the failure path below builds its message from the
                                        // individual results.
                                        return new CanvasGradesView()
                                        {
                                            CanvasGradingPeriods = gradingPeriods,
                                            CanvasAssignmentGroups = groups,
                                            ResultWasSuccessful = result.WasSuccessful,
                                            ResultMessage = result.Message,
                                            CanvasAuthenticated = Canvas.App.IsAuthenticated(),
                                            IncludeCategoryPercentage = true,
                                            IncludeGradingPeriodAverage = true,
                                            AssessmentID = null,
                                            PercentageEntered = null
                                        };
                                    }
                                }
                            }
                        }
                        
                        // Reached when any WasSuccessful check fails. Joins the messages of all
                        // exceptions, warnings and fatals with "<br>" so the alert template shows
                        // one per line, e.g. messages "A" and "B" give "A<br>B", and a single
                        // message has no separator.
                        string err = "";
                        foreach(var r in result.ExceptionsWarningsAndFatals)
                        {
                            if (string.IsNullOrEmpty(err))
                            {
                                err = r.Message;
                            }
                            else
                            {
                                err += "<br>" + r.Message;
                            }
                        }

                        // Failure view: both lists are null, so the form has no periods or groups
                        // to show as checkboxes.
                        return new CanvasGradesView()
                        {
                            CanvasGradingPeriods = null,
                            CanvasAssignmentGroups = null,
                            ResultMessage = err,
                            ResultWasSuccessful = result.WasSuccessful,
                            CanvasAuthenticated = Canvas.App.IsAuthenticated(),
                            IncludeCategoryPercentage = true,
                            IncludeGradingPeriodAverage = true,
                            AssessmentID = null,
                            PercentageEntered = null
                        };
                    })
                };

                return config;
            }
        }

        /// <summary>
        /// Close action built from the shared ActionLibrary helper, with the texts "Close" and
        /// "Cancel".
        /// </summary>
        public ActionConfiguration Close 
        {
            get
            {
                return ActionLibrary.Close("Close", "Cancel");
            }
        }

        /// <summary>
        /// Action that turns the user's checkbox choices into a grade summary and, optionally, an
        /// assessment and percentage.
        /// </summary>
        public ActionConfiguration GetGrades
        {
            get
            {
                // ApplyParametersOnReturn names exactly the three properties that the lambda's
                // anonymous return objects can carry, so these values go back into the form's
                // data. A selection is required and the first is picked automatically.
                ActionConfiguration config = new ActionConfiguration()
                {
                    Command = "GetGrades",
                    ApplyParametersOnReturn = new List<string>()
                    {
                        "CanvasNarrativeText",
                        "AssessmentID",
                        "PercentageEntered"
                    },
                    Label = LabelConfiguration.TextAndIcon("Pull Grades", "tw-icon-clouddownload"),
                    PropertyName = "GetGradesButton",
                    Selection = SelectionConfiguration.IsRequiredAndAutoSelectFirst(),
                    OperatingOnTypes = new List<System.Type>()
                    {
                        typeof(Galsanex.Platform.Application.Canvas)
                    },
                    Refresh = true,
                    Method = MethodConfiguration.LambdaMethod(p =>
                    {
                        var result = ValidationResultCollection.Success;

                        // Same registration lookup as PullCanvasGrades but with its own error
                        // code; registrationID.Value is read below whether or not this lookup
                        // succeeded.
                        var registrationID = p.GetValueOr<System.Guid?>("RegistrationID", null);
                        if (registrationID == null)
                        {
                            var registrationJoinAssessmentPeriodID = p.GetValueOr<System.Guid?>("RegistrationJoinAssessmentPeriodID", null);
                            if (registrationJoinAssessmentPeriodID == null)
                            {
                                result.AddResult("Registration", "No RegistrationID Found, contact support. Error Code: 559869857.");
                                result.Message += "No RegistrationID Found, contact support. Error Code: 559869857. ";
                            }
                            else
                            {
                                var registrationJoinAssessmentPeriod = RegistrationJoinAssessmentPeriod.App.Get(registrationJoinAssessmentPeriodID.Value);
                                registrationID = registrationJoinAssessmentPeriod.RegistrationID;
                                p["RegistrationID"] = registrationJoinAssessmentPeriod.RegistrationID;
                            }
                        }

                        var registration = Registration.App.GetFull(registrationID.Value);

                        // Read as an int with 0 as the default; any non-zero value is passed to
                        // GetFinalAssessment as the grade source.
                        var getInfo = p.GetValueOr<int>("GetAssessmentGradeFrom", 0);
                        // The lists come back from the form with the user's per-item checkbox
                        // states; when they are missing they stay null.
                        var gradingPeriods = p.GetValueOr<List<GradingPeriods>>("CanvasGradingPeriods", null);
                        var groups = p.GetValueOr<List<AssignmentGroup>>("CanvasAssignmentGroups", null);

                        // Only items still ticked are passed on; e.g. four groups with one
                        // unticked gives three. A null list stays null through the ?. operator,
                        // and each option flag defaults to false when absent.
                        var summary = Canvas.App.GetGradeSummary(registration.StudentID.Value, registration.CourseID, groups?.Where(x => x.IncludeAssignmentGroup).ToList(), gradingPeriods?.Where(x => x.IncludeGradingPeriod).ToList(), 
                            p.GetValueOr<bool>("IncludeCategoryPercentage", false), p.GetValueOr<bool>("IncludeGradingPeriodAverage", false), p.GetValueOr<bool>("IncludeIndividualAssignments", false));


                        // With no grade source chosen, AssessmentID and PercentageEntered are set
                        // to null explicitly, which clears any earlier values on the form.
                        if (getInfo != 0)
                        {
                            // AssessmentGroupID is optional and passed through to
                            // GetFinalAssessment as null when absent.
                            var assessmentGroupID = p.GetValueOr<System.Guid?>("AssessmentGroupID", null);
                            var data = Canvas.App.GetFinalAssessment(registration.StudentID.Value, registration.CourseID, getInfo, assessmentGroupID);
                            // Item1 of the result becomes AssessmentID and Item2 becomes
                            // PercentageEntered.
                            if (data != null)
                            {
                                return new { CanvasNarrativeText = summary, AssessmentID = data.Item1, PercentageEntered = data.Item2  };
                            }
                            else
                            {
                                // With no final assessment found, only the narrative is returned,
                                // and AssessmentID and PercentageEntered are left out of the
                                // returned object.
                                return new { CanvasNarrativeText = summary };
                            }
                        }
                        else
                        {
                            return new { CanvasNarrativeText = summary, AssessmentID = (System.Guid?)null, PercentageEntered = (decimal?)null  };
                        }
                        
                        
                    })
                };

                return config;
            }
        }

        /// <summary>
        /// Form opened by the PullCanvasGrades state; it shows the result alert, the no-auth texts,
        /// the grade-source picklist and the checkbox containers.
        /// </summary>
        public LayoutConfiguration PullCanvasGradesForm
        {
            get
            {
                // DataFields lists the values the form binds, including "CourseID", which is not a
                // property of this view. IgnoreDirty and ListenForDataChanges are both turned on.
                FormConfiguration configuration = new FormConfiguration()
                {
                    LayoutCommand = "PullCanvasGradesForm",
                    DataFields = new List<string>()
                    {
                        "CanvasGradingPeriods",
                        "CanvasNarrativeText",
                        "CanvasAssignmentGroups",
                        "CanvasAuthenticated",
                        "ResultMessage",
                        "ResultWasSuccessful",
                        "IncludeCategoryPercentage",
                        "IncludeGradingPeriodAverage",
                        "IncludeIndividualAssignments",
                        "CourseID",

                        "GetAssessmentGradeFrom",
                        "AssessmentID",
                        "PercentageEntered"
                    },
                    IgnoreDirty = true,
                    ListenForDataChanges = true,

                    TopToolbar = new List<ToolbarItemConfiguration>()
                    {
                        ToolbarItemConfiguration.Action("GetGrades").WithDataAwareness(
                        new DataAwareChangeConfiguration()
                        {
                            PropertyName = nameof(ResultWasSuccessful),
                            Value = true,
                            Type = DataAwareChangeTypeEnum.ReadOnly
                        })
                    },

                    Items = new List<LayoutFieldConfiguration>()
                    {
                        FieldConfiguration.TemplateField("<div class=\"alert alert-danger\" role=\"alert\">{{ResultMessage}}</div>")
                            .WithDataAwareness(
                            new DataAwareChangeConfiguration()
                            {
                                PropertyName = nameof(ResultWasSuccessful),
                                Value = false,
                                Type = DataAwareChangeTypeEnum.ReadOnly
                            }),

                        ContainerConfiguration.SimpleContainer(SizeConfiguration.Anchor100, new List<LayoutFieldConfiguration>()
                        {
                            FieldConfiguration.TemplateField(Canvas.App.CANVAS_NO_AUTH_MESSAGE)
                            .WithDataAwareness(
                            new DataAwareChangeConfiguration()
                                {
                                    PropertyName = "CanvasAuthenticated",
                                    Value = true,
                                    Type = DataAwareChangeTypeEnum.Collapsed
                                }),

                            FieldConfiguration.TemplateField(Canvas.App.CANVAS_NO_AUTH_INSTRUCTIONS)
                            .WithDataAwareness(
                            new DataAwareChangeConfiguration()
                            {
                                PropertyName = "CanvasAuthenticated",
                                Value = true,
                                Type = DataAwareChangeTypeEnum.Collapsed
                            }),

                            FieldConfiguration.Auto("GetAssessmentGradeFrom"),

                            new FH(new FFH()
                            {
                                ContainerConfiguration.SimpleContainer(SizeConfiguration.Anchor100, new List<LayoutFieldConfiguration>()
                                {
                                    FieldConfiguration.TemplateField("<h2>Grading Periods to Include From Canvas:</h2>"),
                                    new InlineListConfiguration()
                                    {
                                        PropertyName = "CanvasGradingPeriods",
                                        Items = new List<LayoutFieldConfiguration>()
                                        {
                                            FieldConfiguration.CheckBox("IncludeGradingPeriod")
                                        }
                                    }
                                }),

                                ContainerConfiguration.SimpleContainer(SizeConfiguration.Anchor100, new List<LayoutFieldConfiguration>()
                                {
                                    FieldConfiguration.TemplateField("<h2>Assignment Groups to Include From Canvas:</h2>"),
                                    new InlineListConfiguration()
                                    {
                                        PropertyName = "CanvasAssignmentGroups",
                                        Items = new List<LayoutFieldConfiguration>()
                                        {
                                            FieldConfiguration.CheckBox("IncludeAssignmentGroup", "{{Name}}")
                                        }
                                    }
                                }),

                                ContainerConfiguration.SimpleContainer(SizeConfiguration.Anchor100, new List<LayoutFieldConfiguration>()
                                {
                                    FieldConfiguration.TemplateField("<h2>Options:</h2>"),
                                    FieldConfiguration.CheckBox("IncludeCategoryPercentage", "Include Category %"),
                                    FieldConfiguration.CheckBox("IncludeGradingPeriodAverage", "Include Grading Period Average"),
                                    FieldConfiguration.CheckBox("IncludeIndividualAssignments", "Include Individual Assignments")
                                })
                            }).WithDataAwareness(new DataAwareChangeConfiguration()
                            {
                                PropertyName = nameof(CanvasAuthenticated),
                                Value = true,
                                Type = DataAwareChangeTypeEnum.ReadOnly
                            })
                        }).WithDataAwareness(new DataAwareChangeConfiguration()
                        {
                            PropertyName = nameof(ResultWasSuccessful),
                            Value = true,
                            Type = DataAwareChangeTypeEnum.ReadOnly
                        })
                    }
                };

                // Each data-awareness rule ties a part's read-only or collapsed state to one
                // boolean field, ResultWasSuccessful or CanvasAuthenticated. Those flags are set
                // by PullCanvasGrades, so its result decides which parts of this form are usable.
                return configuration;
            }
        }
    }
}
