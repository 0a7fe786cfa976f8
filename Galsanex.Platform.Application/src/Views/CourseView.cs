/*
 * Defines the admin view for courses: data fields that the grids and forms bind to, state
 * configurations that open a layout and load its data, and action configurations that change data.
 * State and action methods are either named methods on Course.App (resolved by type and name, or
 * by reflection for the two-Guid New overload) or lambdas that receive the posted values as a
 * ParameterDictionary. The lambdas read keys such as CourseID, MasterCourseID and Confirmed, call
 * Course.App or Registration.App to save, and add each call's validations into one
 * ValidationResultCollection. The AssessmentPeriods state writes a JSON map of period IDs into
 * AssessmentPeriodsSelections, and SaveNewAndCloseNoDirty later parses that map back into the list
 * of GUIDs it saves. Two configurations start from another getter's result and then override some
 * of its settings: EditFromTemplate from New, and SaveNewAndContinueNoDirty from
 * SaveNewAndCloseNoDirty.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Galsanex.Common.Admin;
using Galsanex.Common.Admin.Views;
using Galsanex.Common.Lib.Application;
using System.Reflection;
using Galsanex.Common.Lib;
using Galsanex.Common.Lib.Serialization;
using Galsanex.Common.Lib.Validation;
using Galsanex.Platform.Application.Data;

namespace Galsanex.Platform.Application.Views
{
    public partial class CourseView : CrudViewBaseSimple<Course, Course.Full, Course.App, tw_Course, Guid>
    {
        [DataField]
        [NiceName("Programs")]
        [Sortable]
        public string ProgramTitles { get; set; }

        [DataField]
        public List<AssessmentPeriod.Full> AssessmentPeriodsForBlocks { get; set; }

        [DataField]
        [NiceName("Program")]
        [Searchable]
        [Sortable]
        public string ProgramTitle { get; set; }

        /// <summary>
        /// Computed on every read from a new Course instance, so it always reports the course
        /// system class. The empty setter lets data binding assign a value without error, and that
        /// value is discarded.
        /// </summary>
        [DataField]
        [Hidden]
        public int ParentSystemClassID
        {
            get
            {
                return new Course().GetSystemClassId();
            }
            set
            {

            }
        }

        [DataField]
        [NiceName("Registered")]
        public int RegistrationCount { get; set; }

        [DataField]
        [NiceName("Teacher")]
        [Searchable]
        [Sortable]
        public string TeacherTitle { get; set; }

        [DataField]
        public Guid? TodayOccurrenceID { get; set; }

        /// <summary>
        /// Read-only and computed on every read from a new Occurrence instance. With no setter, it
        /// cannot be assigned from posted data.
        /// </summary>
        [DataField]
        public int? OccurrenceSystemClassId
        {
            get
            {
                return new Occurrence().GetSystemClassId();
            }
        }

        [DataField]
        [DoNotEncode]
        public string AssessmentPeriodTitle { get; set; }

        [DataField]
        public string AssessmentPeriodTypeTitle { get; set; }

        [DataField]
        public Guid CourseJoinAssessmentPeriodID { get; set; }

        [DataField]
        public DateTime? AssessmentPeriodDue { get; set; }

        /// <summary>
        /// Picks from AssessmentsForQuickAssessmentPickList in FinderEdit mode, with the finder
        /// disabled.
        /// </summary>
        [DataField]
        [PicklistField(PicklistName = typeof(AssessmentsForQuickAssessmentPickList), Mode = PicklistMode.FinderEdit, DisableFinder = true)]
        [NiceName("Assessment")]
        public Guid? AssessmentID { get; set; }

        [DataField]
        public List<CourseJoinAssessmentPeriod.Full> QuickAssessments { get; set; }

        /// <summary>
        /// After an edit or a new record in the finder, the picked Teacher's TeacherID and
        /// PersonTitle are mapped back into this field. SecondaryTeacherID below uses the same
        /// settings.
        /// </summary>
        [DataField]
        [NiceName("Default Teacher")]
        [PicklistField(OperatingOnType = typeof(Teacher),
              PicklistName = typeof(ActiveTeacherPickList),
              Mode = PicklistMode.FinderEdit,
              FinderEditReturnPropertyName = "TeacherID",
              FinderEditReturnTitlePropertyName = "PersonTitle",
              FinderNewReturnPropertyName = "TeacherID",
              FinderNewReturnTitlePropertyName = "PersonTitle"
        )]
        public Guid? DefaultTeacherID { get; set; }

        [DataField]
        [NiceName("Second Teacher")]
        [PicklistField(OperatingOnType = typeof(Teacher),
                      PicklistName = typeof(ActiveTeacherPickList),
                      Mode = PicklistMode.FinderEdit,
                      FinderEditReturnPropertyName = "TeacherID",
                      FinderEditReturnTitlePropertyName = "PersonTitle",
                      FinderNewReturnPropertyName = "TeacherID",
                      FinderNewReturnTitlePropertyName = "PersonTitle"
        )]
        public Guid? SecondaryTeacherID { get; set; }

        /// <summary>
        /// DynamicPropertyName ties this picklist to the form's TermID value, so the programs
        /// offered come from ProgramsInTermPickList for the selected term.
        /// </summary>
        [DataField]
        [NiceName("Program")]
        [PicklistField(Mode = PicklistMode.FinderEdit, DynamicPropertyName = "TermID", PicklistName = typeof(ProgramsInTermPickList), OperatingOnType = typeof(Program))]
        public Guid? ProgramID { get; set; }

        [DataField]
        public bool HasAssessmentPeriods { get; set; }

        [DataField]
        [NiceName("Assessment Periods")]
        public List<AssessmentPeriod.Full> PossibleAssessmentPeriods { get; set; }

        /// <summary>
        /// Holds the JSON object that AssessmentPeriods builds, whose keys are assessment period
        /// GUIDs. SaveNewAndCloseNoDirty reads the same key back from the posted
        /// AssessmentPeriodsInfo.
        /// </summary>
        [DataField]
        [DoNotEncode]
        public string AssessmentPeriodsSelections { get; set; }

        /// <summary>
        /// Opens the mass-add form with the courses returned by GetWithoutMasterCourse. DoMassAdd
        /// then links the selected rows to a master course.
        /// </summary>
        public StateConfiguration MassAddToMasterCourse
        {
            get
            {
                return new StateConfiguration
                {
                    Command = "MassAddToMasterCourse",
                    LayoutCommand = "MassAddToMasterCourseForm",
                    Label = LabelConfiguration.TextAndIcon("Mass Add", "tw-icon-addnew"),
                    Method = MethodConfiguration.MethodInvoke(typeof(Course.App), "GetWithoutMasterCourse")
                };
            }
        }

        /// <summary>
        /// Lists the courses that GetCoursesWithoutAssessmentPeriods returns.
        /// </summary>
        public StateConfiguration CoursesWithoutAssessmentPeriods
        {
            get
            {
                return new StateConfiguration
                {
                    Command = "CoursesWithoutAssessmentPeriods",
                    LayoutCommand = "CoursesWithoutAssessmentPeriodsForm",
                    Method = MethodConfiguration.MethodInvoke(typeof(Course.App), "GetCoursesWithoutAssessmentPeriods"),
                    Label = LabelConfiguration.TextAndIcon("Courses Missing Assessment Periods", "tw-icon-check")
                };
            }
        }

        /// <summary>
        /// Lists the courses that GetCoursesWithoutMasterCourses returns.
        /// </summary>
        public StateConfiguration CoursesWithoutMasterCourses
        {
            get
            {
                return new StateConfiguration
                {
                    Command = "CoursesWithoutMasterCourses",
                    LayoutCommand = "CoursesWithoutMasterCoursesForm",
                    Method = MethodConfiguration.MethodInvoke(typeof(Course.App), "GetCoursesWithoutMasterCourses"),
                    Label = LabelConfiguration.TextAndIcon("Courses Missing Master Courses", "tw-icon-check")
                };
            }
        }

        /// <summary>
        /// Opens a bare grid of courses from SearchNotInCoreRequirementArea, for selection when
        /// working with CoreRequirementAreaJoinCourse records. It sets no label.
        /// </summary>
        public StateConfiguration ForCoreRequirementAreaSelect
        {
            get
            {
                return new StateConfiguration()
                {
                    Command = "FORCOREREQUIREMENTAREASELECT",
                    LayoutCommand = "BAREGRIDFORM",
                    Method = MethodConfiguration.MethodInvoke(typeof(Course.App), "SearchNotInCoreRequirementArea"),
                    OperatingOnTypes = new List<Type>() { typeof(CoreRequirementAreaJoinCourse) }
                };
            }
        }

        /// <summary>
        /// Loads the form data from GetQuickAssessmentsFor.
        /// </summary>
        public StateConfiguration QuickAssessment
        {
            get
            {
                return new StateConfiguration
                {
                    Command = "QUICKASSESSMENT",
                    LayoutCommand = "QUICKASSESSMENTFORM",
                    Label = LabelConfiguration.TextAndIcon("Quick Assessment", "tw-icon-quick-add"),
                    Method = MethodConfiguration.MethodInvoke(typeof(Course.App), "GetQuickAssessmentsFor")
                };
            }
        }

        /// <summary>
        /// GetMethod picks the New overload that takes exactly two nullable Guid parameters. If
        /// that signature changes, GetMethod returns null and this configuration gets no target.
        /// </summary>
        public StateConfiguration AddFromTemplate
        {
            get
            {
                return new StateConfiguration
                {
                    Command = "ADDFROMTEMPLATE",
                    LayoutCommand = "FROMTEMPLATEFORM",
                    Method = MethodConfiguration.MethodInvoke(typeof(Course.App).GetMethod("New", new Type[] { typeof(Guid?), typeof(Guid?) })),
                    Label = LabelConfiguration.TextAndIconAndQtip("Add from Template", "tw-icon-addnew", "Add a class from Course Template")
                };
            }
        }

        /// <summary>
        /// Starts from the base New configuration and replaces its command, selection, label and
        /// method. It targets the same two-Guid New overload as AddFromTemplate.
        /// </summary>
        public StateConfiguration EditFromTemplate
        {
            get
            {
                var result = New;
                result.Command = "EDITFROMTEMPLATE";
                result.Selection = SelectionConfiguration.IsRequiredAndAutoSelectFirst();
                result.Label = LabelConfiguration.TextAndIcon("Continue", "tw-icon-edit");
                result.Method = MethodConfiguration.MethodInvoke(typeof(Course.App).GetMethod("New", new Type[] { typeof(Guid?), typeof(Guid?) }));
                return result;
            }
        }

        /// <summary>
        /// Loads courses for a term and program pairing through GetListOfCoursesForTermProgram. It
        /// operates on both Course and TermJoinProgram.
        /// </summary>
        public StateConfiguration ForTermAndProgram
        {
            get
            {
                return new Galsanex.Common.Admin.Views.StateConfiguration
                {
                    Command = "FORTERMANDPROGRAM",
                    LayoutCommand = "FORTERMANDPROGRAMFORM",
                    Method = MethodConfiguration.MethodInvoke(typeof(Course.App), "GetListOfCoursesForTermProgram"),
                    OperatingOnTypes = new List<Type>() { typeof(Course), typeof(TermJoinProgram) }
                };
            }
        }

        /// <summary>
        /// Loads a blank quick-entry shape from GetNewQuickShape.
        /// </summary>
        public StateConfiguration QuickNew
        {
            get
            {
                return new Galsanex.Common.Admin.Views.StateConfiguration
                {
                    Command = "QUICKNEW",
                    LayoutCommand = "QUICKNEWFORM",
                    Method = MethodConfiguration.MethodInvoke(typeof(Course.App), "GetNewQuickShape"),
                    Label = LabelConfiguration.TextAndIcon("Quick Add New Course", "tw-icon-quick-add")
                };
            }
        }

        /// <summary>
        /// Loads the assessment periods for the posted term so the form can show them as choices.
        /// The method is a lambda instead of a Course.App method.
        /// </summary>
        public StateConfiguration AssessmentPeriods
        {
            get
            {
                return new StateConfiguration
                {
                    Command = "ASSESSMENTPERIODS",
                    LayoutCommand = "ASSESSMENTPERIODSFORM",
                    Method = MethodConfiguration.LambdaMethod((p) =>
                        {
                           var termID = p.GetValueOr<Guid?>("TermID");
                           // Without a TermID, or when the term has no periods, only
                           // HasAssessmentPeriods = false is returned, with no list and no
                           // selections.
                           if (termID.HasValue)
                           {
                               // Only the PagedData of the result is used. A null list goes down
                               // the same path as an empty one.
                               var result = AssessmentPeriod.App.GetByTermID(termID.Value);
                               var currentAssessmentPeriods = result.PagedData;

                               if (currentAssessmentPeriods != null && currentAssessmentPeriods.Count > 0)
                               {
                                    // Periods are ordered by due date before display. Each title
                                    // gets the due date in the current culture's short date
                                    // format, plus " - Final" when IsFinal is set. For example, a
                                    // type titled Midterm becomes "Midterm (<short date>)", or
                                    // "Midterm (<short date> - Final)" for a final period.
                                    currentAssessmentPeriods = currentAssessmentPeriods.OrderBy(x => x.AssessmentDueDate).Select(x =>
                                    {

                                        // Builds a new Full for each period and changes the title
                                        // only on it, not on the item that GetByTermID returned.
                                        var result2 = new AssessmentPeriod.Full(x);
                                        result2.AssessmentPeriodTypeTitle = $"{x.AssessmentPeriodTypeTitle} ({x.AssessmentDueDate.ToShortDateString()}{(x.IsFinal ? " - Final" : "")})";
                                        return result2;
                                    }).ToList();

                                    // Maps every period's ID to "1", so all periods start out
                                    // selected. SaveNewAndCloseNoDirty reads only the keys, so the
                                    // "1" values carry no meaning there.
                                    var allIds = new ParameterDictionary();
                                    foreach (var item in currentAssessmentPeriods)
                                    {
                                        allIds[item.AssessmentPeriodID.ToString()] = "1";
                                    }

                                    // AssessmentPeriodsSelections is a JSON string, so the form can
                                    // post it back as it is.
                                    return new { PossibleAssessmentPeriods = currentAssessmentPeriods, HasAssessmentPeriods = currentAssessmentPeriods != null && currentAssessmentPeriods.Count > 0, AssessmentPeriodsSelections = SimpleJSON.Serialize(allIds) };
                               }
                           }

                           return new { HasAssessmentPeriods = false };
                       })
                };
            }
        }

        /// <summary>
        /// Clears the master course link of the course given by CourseID. It requires a selection
        /// and allows multiple selected rows.
        /// </summary>
        public ActionConfiguration RemoveMasterCourse
        {
            get
            {
                return new ActionConfiguration
                {
                    Command = "RemoveMasterCourse",
                    Label = LabelConfiguration.TextAndIcon("Remove", "tw-icon-delete"),
                    CausesDataChange = true,
                    Selection = SelectionConfiguration.RequiredAndEnableOnWithMulti(),
                    OperatingOnTypes = new List<Type>() { typeof(Course) },
                    Method = MethodConfiguration.LambdaMethod(p =>
                    {
                        var result = ValidationResultCollection.Success;
                        var courseId = p.GetValueOr<Guid?>("CourseID");
                        // A missing CourseID adds a MissingID result and nothing is updated.
                        if (!courseId.HasValue)
                            result.AddResult("MissingID", $"Missing a course id");
                        else
                        {
                            // The dictionary holds only MasterCourseID, set to null. Update
                            // therefore receives just that one key, which clears the link.
                            var o = new ParameterDictionary();
                            o["MasterCourseID"] = null;
                            result += Course.App.Update(courseId.Value, o);
                        }

                        return result;
                    })
                };
            }
        }

        /// <summary>
        /// Sets MasterCourseID on the posted CourseID and closes the form on success.
        /// </summary>
        public ActionConfiguration DoMassAdd
        {
            get
            {
                return new ActionConfiguration
                {
                    Command = "DoMassAdd",
                    Label = LabelConfiguration.TextAndIcon("Add and Back", "tw-icon-saveandclose"),
                    Selection = SelectionConfiguration.RequiredAndEnableOnWithMulti(),
                    Close = true,
                    OperatingOnTypes = new List<Type>() { typeof(Course) },
                    CausesDataChange = true,
                    Method = MethodConfiguration.LambdaMethod(p =>
                    {
                        var result = ValidationResultCollection.Success;
                        var masterCourseId = p.GetValueOr<Guid?>("MasterCourseID");
                        var courseID = p.GetValueOr<Guid?>("CourseID");
                        // Both IDs are required. If either is missing, a MissingID result is
                        // returned before any update.
                        if (!masterCourseId.HasValue || !courseID.HasValue)
                        {
                            result.AddResult("MissingID", $"Missing a course or master course id");
                            return result;
                        }

                        var o = new ParameterDictionary();
                        // The master course GUID is passed as its string form, not as a Guid.
                        o["MasterCourseID"] = masterCourseId.ToString();
                        result += Course.App.Update(courseID.Value, o);
                        return result;
                    })
                };
            }
        }

        /// <summary>
        /// Copies the course's transcript and GPA flags onto every registration for the course. The
        /// call works in two rounds: first an unconfirmed call that returns a warning, then a
        /// confirmed call that saves.
        /// </summary>
        public ActionConfiguration ReconcileRegistrations
        {
            get
            {
                return new ActionConfiguration
                {
                    Command = "ReconcileRegistrations",
                    Selection = SelectionConfiguration.IsRequiredAndAutoSelectFirst(),
                    Label = LabelConfiguration.TextAndIcon("Reconcile Registrations", "tw-icon-refresh"),
                    ResetDirty = true,
                    Confirmation = new ConfirmationConfiguration()
                    {
                        Title = "Reconcile ALL the registrations?",
                        Message = "Are you sure you want to do this? All student registrations will have their existing registration and transcript options changed to match the course.",
                        Type = ConfirmationType.Popup
                    },
                    Method = MethodConfiguration.LambdaMethod(p =>
                    {
                        var courseID = p.GetValueOr<Guid?>("CourseID");
                        // A missing CourseID throws instead of returning a validation result.
                        if (!courseID.HasValue)
                            throw new Exception("No CourseID Found");

                        // Registrations are loaded before the Confirmed check, so the warning can
                        // state how many will be changed.
                        var registrations = Registration.App.GetByCourseID(courseID.Value);
                        var confirmed = p.GetValueOr<bool?>("Confirmed");
                        var result = ValidationResultCollection.Success;
                        // There are three outcomes. If Confirmed is absent, a Critical warning is
                        // returned and nothing is saved. If it is false, an empty success is
                        // returned. If it is true, the course is saved and the registrations are
                        // reconciled.
                        if (!confirmed.HasValue)
                        {
                            result.AddResult(new ValidationResult
                            {
                                ResultWarningLevel = ValidationResult.ValidateResultWarningLevelEnum.Critical,
                                Message = $"This action will override any existing registration and transcript configurations that students may have for the course. Are you sure you want to proceed and reconcile all {registrations.Count} registrations for this course?"
                            });
                            return result;
                        }
                        else if (confirmed == false)
                        {
                            return result;
                        }
                        else
                        {
                            // The stored course is reloaded and the posted values are applied over
                            // it. The course is saved first, so the flags copied below reflect any
                            // edits made on the form.
                            var course = Course.App.Get(courseID.Value);
                            course.ApplyDictionary(p);
                            result += Course.App.Update(course);
                            foreach (var registration in registrations)
                            {
                                // Six flags are copied from the course: InGPA,
                                // InCollegeAdmissionGPA, IsHonors, IsWeighted, OnTranscript and
                                // OnReport. Any other registration settings are left as they are.
                                registration.InGPA = course.InGPA;
                                registration.InCollegeAdmissionGPA = course.InCollegeAdmissionGPA;
                                registration.IsHonors = course.IsHonors;
                                registration.IsWeighted = course.IsWeighted;
                                registration.OnTranscript = course.OnTranscript;
                                registration.OnReport = course.OnReport;

                                // Each update's validations are added to the result. A failed
                                // update does not stop the loop, so the other registrations are
                                // still processed.
                                result += Registration.App.Update(registration);
                            }

                            return result;
                        }
                    })
                };
            }
        }

        /// <summary>
        /// Saves nothing: the method returns the posted values unchanged, wrapped in a list. On
        /// success the view switches to EDITFROMTEMPLATE.
        /// </summary>
        public ActionConfiguration ContinueEditing
        {
            get
            {
                return new ActionConfiguration
                {
                    Command = "CONTINUEEDITING",
                    OnSuccessChangeToCommand = "EDITFROMTEMPLATE",
                    Selection = SelectionConfiguration.IsRequiredAndAutoSelectFirst(),
                    Label = LabelConfiguration.TextAndIcon("Create and Continue", "tw-icon-edit"),
                    Method = MethodConfiguration.LambdaMethod(p =>
                        new List<object>() { p }
                    )
                };
            }
        }

        /// <summary>
        /// Saves the course from the posted values together with the chosen assessment periods,
        /// then closes. ForceToList makes AssessmentPeriodsForBlocks post as a list.
        /// </summary>
        public ActionConfiguration SaveNewAndCloseNoDirty
        {
            get
            {
                return new ActionConfiguration
                {
                    Command = "SAVENEWANDCLOSENODIRTY",
                    ResetDirty = true,
                    Selection = SelectionConfiguration.IsRequiredAndAutoSelectFirst(),
                    Label = LabelConfiguration.TextAndIcon("Save and Close", "tw-icon-saveandclose"),
                    CausesDataChange = true,
                    Close = true,
                    OperatingOnTypes = new List<Type>() { typeof(Course) },
                    ForceToList = new List<string>() { "AssessmentPeriodsForBlocks" },
                    Method = MethodConfiguration.LambdaMethod(p =>
                    {
                        // The period selections arrive nested inside an AssessmentPeriodsInfo
                        // dictionary. If that dictionary is missing, or its selections string is
                        // empty, the period list passed to Update stays empty.
                        var assessmentPeriodsInfo = p.GetValueOr<Dictionary<string, object>>("AssessmentPeriodsInfo");

                        var assessmentPeriods = new List<Guid>();
                        if (assessmentPeriodsInfo != null)
                        {
                            var assessmentPeriodsSelections = new ParameterDictionary(assessmentPeriodsInfo).GetValueOr<string>("AssessmentPeriodsSelections");
                            if (!string.IsNullOrEmpty(assessmentPeriodsSelections))
                            {
                                // JavaScriptSerializer turns the selections JSON into a
                                // ParameterDictionary, whose keys are then read as GUIDs.
                                var serializer = new System.Web.Script.Serialization.JavaScriptSerializer();
                                var extraData = serializer.Deserialize<ParameterDictionary>(assessmentPeriodsSelections);
                                // Each key of the selections JSON must be a GUID string; the
                                // values are ignored, and a key that is not a GUID makes new Guid
                                // throw FormatException before anything is saved. This is the same
                                // shape that AssessmentPeriods writes into AssessmentPeriodsSelections.
                                assessmentPeriods = extraData.Keys.Select(x => new Guid(x)).ToList();
                            }
                        }
                        
                        // The posted values are applied to a new Course.Full and copied into a
                        // dictionary. AssessmentPeriodsForBlocks and Confirmed are then set on
                        // that dictionary explicitly, so Update receives them along with the
                        // course fields.
                        var jeeves = new Course.Full();
                        jeeves.ApplyDictionary(p);
                        var o = new ParameterDictionary(jeeves);
                        o["AssessmentPeriodsForBlocks"] = jeeves.AssessmentPeriodsForBlocks;
                        o["Confirmed"] = p.GetValueOr<bool?>("Confirmed");
                        // Update is keyed by the CourseID taken from the posted values. The parsed
                        // period GUIDs go in as a separate argument.
                        return Course.App.Update(jeeves.CourseID, o, assessmentPeriods);
                    })
                };
            }
        }

        public ActionConfiguration SaveNewAndContinueNoDirty
        {
            get
            {
                // The base getter builds a new configuration on every call, so changing this copy
                // leaves the close variant untouched. This copy keeps the same save method, but it
                // stays open and switches to EDIT on success.
                var result = SaveNewAndCloseNoDirty;
                result.Command = "SAVENEWANDCONTINUENODIRTY";
                result.OnSuccessChangeToCommand = "EDIT";
                result.Label = LabelConfiguration.TextAndIcon("Save and Continue", "tw-icon-saveandcontinue");
                result.Close = false;
                return result;
            }
        }
    }
}
