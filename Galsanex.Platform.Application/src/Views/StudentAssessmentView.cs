/*
 * Configures, on the server side, the view that faculty and portal users use to pick, enter and
 * read student assessments. Most members are getters that build a new configuration on each read:
 * states load data, actions save it, and layouts render it, each addressed by a command string.
 * Two paths lead to one editor. Edit feeds EDITFORM, whose tabs come from ASSESSMENTPERIODS and
 * show ASSESSMENTPERIOD and then the NARRATIVE subview. WRITEREPORTS embeds WRITEREPORTSSUB
 * student rows, and each row carries an EditNarrative button. EditNarrative gathers the narrative,
 * the matrix shape, the assessment or percentage, the reflections and an optional CANVAS-coded
 * narrative, and SaveNarrative writes those keys back in a fixed order. Layouts, states and
 * actions find each other only through matching strings, so renaming a command, layout command or
 * property on one side must be repeated on the other.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using Galsanex.Common.Admin.Views;
using Galsanex.Common.Lib.Linq;
using Galsanex.Common.Lib.Validation;
using Galsanex.Common.Lib.Application;
using Galsanex.Common.Lib;
using Galsanex.Common.Lib.Helpers;
using Galsanex.Common.Lib.Security;
using Galsanex.Platform.Application.Data;
using System.Web;
using Newtonsoft.Json;
using System.Data.SqlClient;
using System.Data.Linq.SqlClient;
using System.Data.Linq;
using Galsanex.Common.Admin;
using AuthorizeNet;

namespace Galsanex.Platform.Application.Views
{
    /// <summary>
    /// This view powers faculty student assessments
    /// As of this writing, assessments, narratives and matrices
    /// are created when faculty goes to write reports
    /// and also, in certain cases for the gradebook
    /// This view used to also power the dialog for entering an assessment period (write reports) from the 
    /// gradebook but this has been removed because matrices and narratives have been left out of this and the full
    /// written reports view is implemented
    /// The purpose of this as of 3/18/14 is to allow assessment selection and new fields entry
    /// </summary>
    public class StudentAssessmentView : ViewConfiguration
    {
        // We must check to see if the student has edited their narrative after faculty has submitted it
        // this will tell us
        [DataField]
        public DateTime ModifiedClientTime { get; set; }

        /// <summary>
        /// Filled in EditNarrative from the Modified time of the separate CANVAS-coded narrative.
        /// It is shown, together with that narrative's modifier name, under the Canvas text editor
        /// in EDITNARRATIVEFORM. It keeps its default value whenever
        /// Canvas.App.CanvasConfiguredForSite() returns false, because the Canvas branch is then
        /// skipped.
        /// </summary>
        [DataField]
        public DateTime CanvasNarrativeModified { get; set; }

        /// <summary>
        /// Resolved in EditNarrative by loading the User whose ID is the narrative's ModifiedBy and
        /// taking its UserName. When ModifiedBy is null there is no lookup, and the stamp under the
        /// narrative editor shows only the time.
        /// </summary>
        [DataField]
        public string ModifiedByUserName { get; set; }


        // We are going to keep a separate bucket on this view to make required code in the narrative
        // for adding Canvas grades.
        // The old method saved a version of the student's final course assessment, we need to be able to save
        // a copy of the received assessment from Canvas in the database.
        [DataField]
        [DoNotEncode]
        public string CanvasNarrativeText { get; set; }

        /// <summary>
        /// The whole CANVAS-coded narrative object goes to the page and comes back in the
        /// parameters. SaveNarrative reads it from there, replaces its NarrativeText with the
        /// posted CanvasNarrativeText and updates it. If the object does not come back,
        /// SaveNarrative skips the Canvas step.
        /// </summary>
        [DataField]
        public AssessmentNarrative.Full CanvasNarrative { get; set; }

        [DataField]
        public Guid? CanvasAssessmentNarrativeID { get; set; }

        [DataField]
        public bool ShowCanvas { get; set; }

        /// <summary>
        /// Set in EditNarrative from Canvas.App.CanvasConfiguredForSite(). In EDITNARRATIVEFORM,
        /// the Canvas text editor, its modified stamp and the collapsed Canvas Grades fieldset all
        /// carry an Equals condition on this property being true.
        /// </summary>
        [DataField]
        public bool CanvasEnabled { get; set; }

        /// <summary>
        /// Used by the read-only course assessments form, which wraps it in a notEmpty block under
        /// a Class Description heading. An empty value therefore produces no heading at all.
        /// DoNotEncode lets the text carry markup.
        /// </summary>
        [DataField]
        [NiceName("Description")]
        [DoNotEncode]
        public string Description { get; set; }

        /// <summary>
        /// If UseDescription is checked, even if UseDescriptionOrNarrative is checked, we should show 
        /// the description box in the report editor.
        /// </summary>
        [DataField]
        public bool UseDescriptionOrNarrative { get; set; }

        /// <summary>
        /// EDITNARRATIVEFORM attaches an Ignore rule on this property, with the string value
        /// "true", to both the narrative HTML editor and the modified stamp beneath it.
        /// </summary>
        [DataField]
        public bool HideNarrative { get; set; }

        /// <summary>
        /// Compared as a string in templates and field conditions. 'LetterGrade' selects the
        /// AssessmentID picklist and the assessment title. 'Percentage' selects the
        /// PercentageEntered number field and PercentageEnteredFormatted. A value matching neither
        /// string matches no branch, so neither the picklist nor the percentage field applies.
        /// </summary>
        [DataField]
        public string AssessmentEntryType { get; set; }

        /// <summary>
        /// Entered through a number field that refuses negatives and allows four decimal places.
        /// The Narrative states and EditNarrative copy it from the registration's assessment-period
        /// record. The PullCanvasGrades reaction can also replace it when a pulled result carries
        /// it.
        /// </summary>
        [DataField]
        [NiceName("Percentage")]
        public Decimal? PercentageEntered { get; set; }

        /// <summary>
        /// Display-only text for the percentage, used by the LetterGrade/Percentage template
        /// branches in the rows, the narrative view and the course preview. It has a getter and no
        /// setter.
        /// </summary>
        [DataField]
        [NiceName("Percentage")]
        public string PercentageEnteredFormatted
        {
            get
            {
                // The value comes from GetFromTransformObject under the key PercentageEntered, not
                // from the PercentageEntered property of this instance.
                decimal? val = GetFromTransformObject<Decimal?>("PercentageEntered");
                // When no percentage is present the text is "none entered". Otherwise the decimal
                // goes through TextHelper.FormatDecimalToTwoPlaces and a percent sign is appended
                // to that helper's output.
                if (val.HasValue)
                {
                    return TextHelper.FormatDecimalToTwoPlaces(val.Value) + "%";
                }
                else
                {
                    return "none entered";
                }
            }
        }

        /// <summary>
        /// Every scale-key template in this file wraps its content in an unless HideKeyOnPortal
        /// block. A true value on a matrix entry therefore drops its key in the editor, the
        /// read-only narrative and the course preview alike.
        /// </summary>
        [DataField]
        public bool HideKeyOnPortal { get; set; }

        [DataField]
        public bool DoNotShowScale { get; set; }

        /// <summary>
        /// A boolean for rare situations that tell us that we are simply displaying an AP/Assessment and this
        /// is not an actual assessment -- this is the case for students on Gradebook when viewing Assessments
        /// That view has the ability to add an assessment and if an assessment is not added we need to know
        /// that this is just for display and not a real assessment.
        /// </summary>
        [DataField]
        public Boolean IsForDisplayOnly {get;set;}

        [DataField]
        public Boolean CourseHideNarrative { get; set; }

        /// <summary>
        /// Computed on every read from the current HTTP context through GetOriginCode, so a value
        /// posted back from the page does not change what the getter returns. EDITNARRATIVEFORM
        /// conditions the Clear Matrix Answers button on this property being equal to "ADMIN".
        /// </summary>
        [DataField]
        public string OriginCode
        {
            get
            {
                return Galsanex.Common.Lib.Extension.GetOriginCode(HttpContext.Current);
            }
            // Empty, so any assignment made during data binding has no effect.
            set { }
        }

        /// <summary>
        /// Select a Course to work with student assessments. Useful for Associates who don't have KTA.
        /// </summary>
        [DataField]
        public Guid CourseID { get; set; }

        /// <summary>
        /// Drives the dynamic filter of the AssessmentID picklist and is required by Edit.
        /// EditNarrative also reads it from the parameters to find feedback providers and to load
        /// the CANVAS-coded narrative.
        /// </summary>
        [DataField]
        public Guid StudentID { get; set; }

        [DataField]
        public Guid RegistrationID { get; set; }

        [DataField]
        public string PersonTitle { get; set; }

        /// <summary>
        /// Identifies the registration's record for one assessment period. ClearMatrix cannot run
        /// without it. EditNarrative passes it, possibly null, to the CANVAS-coded narrative
        /// lookup.
        /// </summary>
        [DataField]
        public Guid RegistrationJoinAssessmentPeriodID { get; set; }

        /// <summary>
        /// The picklist filters its choices by the StudentID on the same record (DynamicFilter with
        /// DynamicPropertyName StudentID) and hides its finder. EDITNARRATIVEFORM puts the initial
        /// focus on this field.
        /// </summary>
        [DataField]
        [PicklistField(PicklistName=typeof(Assessment.AssessmentPickList), Mode=PicklistMode.DynamicFilter, 
            DynamicPropertyName="StudentID", DisableFinder=true)]
        [NiceName("Assessment")]
        public Guid? AssessmentID { get; set; }

        [DataField]
        public string AssessmentTitle { get; set; }

        [DataField]
        public Guid AssessmentPeriodID { get; set; }

        [DataField]
        public string AssessmentPeriodTitle { get; set; }

        /// <summary>
        /// Built in Edit with the "g" standard format, which gives the short date plus short time
        /// in the current culture. The tab title templates of the tabbed edit forms use it.
        /// </summary>
        [DataField]
        public string AssessmentPeriodDueString { get; set; }

        [DataField]
        public float NumericAssessment { get; set; }

        [DataField]
        public Guid AssessmentNarrativeID { get; set; }

        [DataField]
        public Guid AssessmentNarrativeTypeID { get; set; }

        /// <summary>
        /// Rendered as is by the {{PublicMessage}} templates in both narrative forms; DoNotEncode
        /// keeps any markup it holds.
        /// </summary>
        [DataField]
        [DoNotEncode]
        public string PublicMessage { get; set; }

        [DataField]
        public Guid? CourseJoinAssessmentPeriodID { get; set; }

        /// <summary>
        /// CheckSpelling reads this key. SaveNarrative passes it to the narrative Update along with
        /// every other posted parameter.
        /// </summary>
        [DataField]
        [IsTextArea(Rows = 20)]
        [DoNotEncode]
        public string NarrativeText { get; set; }

        /// <summary>
        /// Shown under the assessment title in each write-reports student row, and searchable
        /// because of the Searchable attribute.
        /// </summary>
        [NiceName("Description")]
        [DataField]
        [DoNotEncode]
        [Searchable]
        [IsTextArea]
        public string AssessmentNarrativeText { get; set; }

        /// <summary>
        /// The tab control of the tabbed edit forms takes its active-tab flag from this property.
        /// Edit sets it to false on every period row it returns.
        /// </summary>
        [DataField]
        public bool ActivateTab { get; set; }

        [DataField]
        public string CourseTitle { get; set; }

        [DataField]
        public string TermTitle { get; set; }

        [DataField]
        public Guid EvaluationMatrixID { get; set; }

        [DataField]
        public string EvaluationMatrixTitle { get; set; }

        /// <summary>
        /// One level of the nested matrix shape. MatrixData holds joins, each join holds
        /// EvaluationMatrixItems, and each item may hold SubItems. SaveNarrative reads back exactly
        /// these names, so they must stay in step with the layouts.
        /// </summary>
        [DataField]
        public List<EvaluationMatrixItem.Full> EvaluationMatrixItems { get; set; }

        [DataField]
        public List<Student.Full> Students { get; set; }

        /// <summary>
        /// One answer text per matrix item or sub-item. It is edited in a text area whose condition
        /// is UseDescriptionOrNarrative equal to "true", and shown read-only through a notEmpty
        /// template.
        /// </summary>
        [DataField]
        [NiceName("Matrix Item Narrative")]
        [DoNotEncode]
        public string AnswerDescription { get; set; }

        [DataField]
        public Boolean UseDescription { get; set; }

        /// <summary>
        /// Holds the EvaluationMatrixScaleItemID chosen in a radio group fed from ScaleItems. The
        /// group's clear button can return it to null, and SaveNarrative keeps a missing answer as
        /// null.
        /// </summary>
        [DataField]
        [NiceName("")]
        public Guid? AnswerEvaluationMatrixItemScaleID { get; set; }

        [DataField]
        public Boolean UseScale { get; set; }

        [DataField]
        public Boolean ReadOnly { get; set; }

        /// <summary>
        /// Rendered by the read-only course form as one collapsed box per period. Each box lists
        /// that period's RegistrationJoinAssessments with their narratives and matrices.
        /// </summary>
        public List<AssessmentPeriod.Full> AssessmentPeriods { get; set; }

        [DataField]
        [NiceName("Student Identification")]
        public string StudentIdentification { get; set; }

        /// <summary>
        /// Filled from the Inquiry of the course's feedback receiver in EditNarrative. It stays an
        /// empty string when the course has no receiver for the period.
        /// </summary>
        [DataField]
        [DoNotEncode]
        [NiceName("Student Reflection Prompt")]
        public string TeacherFeedbackInquiry { get; set; }

        /// <summary>
        /// The NiceName carries an h3 heading. EditNarrative fills the value with the provider's
        /// feedback, or with a red "No Reflection Exists Yet" placeholder when the provider is
        /// missing or its feedback is empty.
        /// </summary>
        [DataField]
        [NiceName("<h3>Student Course Reflection<h3>")]
        [DoNotEncode]
        [IsTextArea]
        public string StudentFeedback { get; set; }

        [DataField]
        public String ProgramTitle { get; set; }

        /// <summary>
        /// The NiceName contains a {{ProgramTitle}} placeholder. That placeholder depends on
        /// ProgramTitle, which EditNarrative sets from the program's Title only when it could
        /// resolve a program.
        /// </summary>
        [DataField]
        [NiceName("<h3>{{ProgramTitle}} Student Reflection<h3>")]
        [DoNotEncode]
        [IsTextArea]
        public string StudentProgramFeedback { get; set; }

        [DataField]
        public Boolean ShowStudentFeedback { get; set; }

        /// <summary>
        /// Set only when a provider row exists for the student and the course receiver.
        /// SaveEditStudentFeedback throws without it. In EDITNARRATIVEFORM the course reflection's
        /// Edit button carries an Ignore rule keyed to this value being null.
        /// </summary>
        [DataField]
        public Guid FeedbackProviderID { get; set; }

        /// <summary>
        /// Treated as three-state by the row templates. True renders "Reflection Done" in green,
        /// false renders "Reflection Not Done" in red, and null matches neither equal block, so no
        /// line appears.
        /// </summary>
        [DataField]
        [NiceName("Reflection Status")]
        public bool? FeedbackStatus { get; set; }

        /// <summary>
        /// The same three-state display as FeedbackStatus, applied to the program reflection. Each
        /// line is prefixed with ProgramTitle.
        /// </summary>
        [DataField]
        [NiceName("Program Reflection Status")]
        public bool? ProgramFeedbackStatus { get; set; }

        [DataField]
        [DoNotEncode]
        [NiceName("Student Program Reflection Prompt")]
        public string TeacherProgramFeedbackInquiry { get; set; }

        #region Actions
        /// <summary>
        /// Returns its parameters unchanged, so EditStudentFeedbackForm opens on the data of the
        /// selected row. StudentFeedback is applied back to the caller when the state returns. With
        /// IsRequiredAndAutoSelectFirst, the first row is selected when nothing else is.
        /// </summary>
        public StateConfiguration EditStudentFeedback
        {
            get
            {
                return new StateConfiguration()
                {
                    Command = "EditStudentFeedback",
                    LayoutCommand = "EditStudentFeedbackForm",
                    Label = LabelConfiguration.TextAndIcon("Edit", "tw-icon-edit"),
                    Selection = SelectionConfiguration.IsRequiredAndAutoSelectFirst(),
                    Method = MethodConfiguration.LambdaMethod(p =>
                    {
                        return p;
                    }),
                    ApplyParametersOnReturn = new List<string>() { "StudentFeedback" }
                };
            }
        }

        /// <summary>
        /// The program counterpart of EditStudentFeedback. It opens EditStudentProgramFeedbackForm
        /// and applies StudentProgramFeedback back on return.
        /// </summary>
        public StateConfiguration EditStudentProgramFeedback
        {
            get
            {
                return new StateConfiguration()
                {
                    Command = "EditStudentProgramFeedback",
                    LayoutCommand = "EditStudentProgramFeedbackForm",
                    Label = LabelConfiguration.TextAndIcon("Edit", "tw-icon-edit"),
                    Selection = SelectionConfiguration.IsRequiredAndAutoSelectFirst(),
                    Method = MethodConfiguration.LambdaMethod(p =>
                    {
                        return p;
                    }),
                    ApplyParametersOnReturn = new List<string>() { "StudentProgramFeedback" }
                };
            }
        }

        /// <summary>
        /// Loads nothing itself. It returns only the RegistrationID, which may be null. Its layout,
        /// EDITFORMINIFRAMEFORREGISTRATION, embeds the EDITFORREGISTRATION state of this same view
        /// in an iframe.
        /// </summary>
        public StateConfiguration EditInIFrameForRegistration
        {
            get
            {
                return new StateConfiguration()
                {
                    Command = "EDITINIFRAMEFORREGISTRATION",
                    LayoutCommand = "EDITFORMINIFRAMEFORREGISTRATION",
                    Method = MethodConfiguration.LambdaMethod(p =>
                    {
                        Guid? registrationID = p.GetValueOr<Guid?>("RegistrationID", null);
                        // The result is an anonymous object with the single property
                        // RegistrationID.
                        return new { RegistrationID = registrationID };
                    })
                };
            }
        }

        /// <summary>
        /// A registration's assessments opened from its assessment-period row ("Assessments and
        /// Evaluations"), as EditInIFrameForRegistration opens them.
        /// </summary>
        public StateConfiguration EditInIFrame
        {
            get
            {
                // The getter of EditInIFrameForRegistration builds a new StateConfiguration on
                // every read. Renaming the command and layout command on this copy therefore
                // leaves that state unchanged.
                var conf = EditInIFrameForRegistration;
                conf.Command = "EDITINIFRAME";
                conf.LayoutCommand = "EDITFORMINIFRAME";
                return conf;
            }
        }

        public StateConfiguration EditForRegistration
        {
            get
            {
                // Reuses Edit's lambda on a new copy of the state. Only the command and the layout
                // change, and EDITFORREGISTRATIONFORM is EditForm without its label or toolbar.
                var conf = Edit;
                conf.Command = "EDITFORREGISTRATION";
                conf.LayoutCommand = "EDITFORREGISTRATIONFORM";
                return conf;
            }
        }

        /// <summary>
        /// Resolves the student and course, from a registration when they are missing. It then
        /// checks that the student is registered and returns one row per assessment period.
        /// EDITFORM shows these rows, and its tabs, one per period, are built from
        /// ASSESSMENTPERIODS.
        /// </summary>
        public StateConfiguration Edit
        {
            get
            {
                return new StateConfiguration()
                {
                    Command = "EDIT",
                    LayoutCommand = "EDITFORM",
                    Method = MethodConfiguration.LambdaMethod(p =>
                    {
                        // All three IDs are optional on input. A registration can supply the other
                        // two, and a student and course together can locate the registration.
                        var registrationID = p.GetValueOr<Guid?>("RegistrationID", null);
                        var studentID = p.GetValueOr<Guid?>("StudentID", null);
                        var courseID = p.GetValueOr<Guid?>("CourseID", null);
                        Registration.Full registration = null;
                        
                        // The registration is loaded only when it is given and StudentID or
                        // CourseID is missing; both values are then taken from it. For example,
                        // RegistrationID R with StudentID S and no CourseID yields R's own student
                        // and course, replacing S if it differed. A RegistrationID that finds
                        // nothing leaves the inputs as they were.
                        if (registrationID.HasValue && (!studentID.HasValue || !courseID.HasValue))
                        {
                            registration = GalsanexCrudApplicationLogic<Registration, tw_Registration,
                                Registration.Full, Guid, Registration.App>.GetFull(registrationID.Value);
                            if (registration != null)
                            {
                                studentID = registration.StudentID;
                                courseID = registration.CourseID;
                            }
                        }

                        // After that fallback both IDs must be present, so a call with neither a
                        // usable registration nor the student-course pair throws here.
                        if (studentID == null) throw new Exception("StudentID is required  to use the StudentAssessmentView::Edit");
                        if (courseID == null) throw new Exception("CourseID is required to use the StudentAssessmentView::Edit");

                        // Loads the full student record; PersonTitle for every row comes from it.
                        var student = GalsanexCrudApplicationLogic<Student, tw_Student,
                           Student.Full, Guid, Student.App>.GetFull(studentID.Value);

                        if (student == null) throw new Exception("The student was unknown! " + studentID.Value.ToString());
                        
                        // This may have been loaded already above due to the potential lack of missing values in the dictionary
                        if (registration == null)
                            registration = Registration.App.FindFor(courseID.Value, studentID.Value);    
                        
                        // FindFor matches on course and student, so a student with no registration
                        // in the course cannot open this editor. A registration loaded earlier is
                        // reused without a second lookup.
                        if (registration == null) throw new Exception("The student is not registered for this course!");

                        // Because assessment periods may be og a type that is supplemental or part of an original course which
                        // is for an extended period of time, the entity naming convention above is a bit confusing, because
                        // it assumes that a course join assessment period is given as many assessmentperiods as there
                        // are students -- BUT this is not true if the course is split into another type of assessment period such as supplemental
                        // and the students only experience the course via Supplemntal and have never experienced the course otherwise
                        // So TO get around this while minimizing changes, we will use the App against a RJAP and go back to the CJAP to
                        // get the dates.
                        var assessmentPeriodsForStudent = RegistrationJoinAssessmentPeriod.App.GetOrCreateForRegistrationAndCourseAndStudent(registration.RegistrationID, courseID.Value, student.StudentID);
                        // This list is the state's result. When the period call returns null or an
                        // empty list it stays empty, and EDITFORM shows its empty-dataset text.
                        List<object> startingData = new List<object>();

                        if (assessmentPeriodsForStudent != null && assessmentPeriodsForStudent.Count > 0)
                        {
                            foreach (var cjap in assessmentPeriodsForStudent)
                            {
                                // AssessmentPeriodDue is read with .Value, so each returned record
                                // needs a due date; a null one raises InvalidOperationException
                                // and the whole state fails.
                                var dueString = string.Format("{0:g}", cjap.AssessmentPeriodDue.Value);
                                // Student fields come from the loaded student, and course, term
                                // and period fields come from each record. RegistrationID comes
                                // from the resolved registration. Every row therefore carries the
                                // keys the tab layouts list as data fields.
                                startingData.Add(new
                                {
                                    StudentID = student.StudentID,
                                    PersonTitle = student.PersonTitle,
                                    CourseID = cjap.CourseID,
                                    CourseTitle = cjap.CourseTitle,
                                    TermTitle = cjap.TermTitle,
                                    AssessmentPeriodID = cjap.AssessmentPeriodID,
                                    ActivateTab = false,
                                    AssessmentPeriodTitle = cjap.AssessmentPeriodTitle,
                                    AssessmentPeriodDueString = dueString,
                                    RegistrationID = registration.RegistrationID,
                                    AssessmentID = cjap.AssessmentID
                                });
                            }
                        }
                        
                        return startingData;
                    })
                };
            }
        }

        /// <summary>
        /// Portal version of the Edit State (function), used only when an associate logs in
        /// </summary>
        public StateConfiguration EditForAssociate
        {
            get
            {
                // Reuses Edit's lambda unchanged. Only the layout differs:
                // EDITINPORTALFORASSOCIATEFORM, whose tabs display
                // ASSESSMENTPERIODINPORTALFORASSOCIATE.
                var conf = Edit;
                conf.Command = "EDITFORASSOCIATE";
                conf.LayoutCommand = "EDITINPORTALFORASSOCIATEFORM";
                return conf;
            }
        }

        /// <summary>
        /// The read path behind the NARRATIVE subview. It gets or creates the narrative, attaches
        /// the matrix shape, copies the assessment and percentage from the registration's period
        /// record, and clears ReadOnly before returning.
        /// </summary>
        public StateConfiguration Narrative
        {
            get
            {
                return new StateConfiguration()
                {
                    Command = "NARRATIVE",
                    LayoutCommand = "NARRATIVEFORM",
                    OperatingOnTypes = new List<Type> { typeof(AssessmentNarrative) },
                    Method = MethodConfiguration.LambdaMethod(p =>
                    {
                        // Both App methods are invoked by name through MethodInvoke with the same
                        // parameter dictionary, so the compiler does not catch a renamed target.
                        // The as cast yields null for any other return type, and the state then
                        // returns null.
                        var narrative = MethodConfiguration.MethodInvoke(typeof(AssessmentNarrative.App), "GetNewOrExistingForStudentInCourse").Invoke(p) as AssessmentNarrative.Full;

                        if (narrative != null)
                        {
                            // MatrixData is a list of EvaluationMatrixJoin.Full. It has the same
                            // nested shape NARRATIVEFORM renders and SaveNarrative reads back.
                            var matrixData = MethodConfiguration.MethodInvoke(typeof(EvaluationMatrixJoin.App), "GetAssessmentShapeForCourse").Invoke(p) as List<EvaluationMatrixJoin.Full>;
                            narrative.MatrixData = matrixData;

                            // The narrative's RegistrationJoinAssessmentPeriodID points at the
                            // period record holding AssessmentID and PercentageEntered. When no
                            // record is found, the narrative keeps the values it already had.
                            var rjap = GalsanexCrudApplicationLogic<RegistrationJoinAssessmentPeriod, tw_RegistrationJoinAssessmentPeriod,
                                RegistrationJoinAssessmentPeriod.Full, Guid, RegistrationJoinAssessmentPeriod.App>.Get(narrative.RegistrationJoinAssessmentPeriodID);
                            if(rjap != null)
                            {
                               narrative.AssessmentID = rjap.AssessmentID;
                               narrative.PercentageEntered = rjap.PercentageEntered; 
                            }
                            
                            narrative.ReadOnly = false; // We may have gotten the serialized value from the page on state change
                            // if the page was read only, we need to be sure not to treat it as the asnwer to this question
                        }

                        return narrative;
                    })
                };
            }
        }

        /// <summary>
        /// A state configuration to power our reports in the student portal (Parent)
        /// </summary>
        public StateConfiguration NarrativeInPortal
        {
            get
            {
                return new StateConfiguration()
                {
                    Command = "NARRATIVEINPORTAL",
                    LayoutCommand = "NARRATIVEFORM",
                    OperatingOnTypes = new List<Type> { typeof(AssessmentNarrative) },
                    Method = MethodConfiguration.LambdaMethod(p =>
                    {
                        // Same steps as Narrative, except that ReadOnly is left as it arrived
                        // instead of being forced to false.
                        var narrative = MethodConfiguration.MethodInvoke(typeof(AssessmentNarrative.App), "GetNewOrExistingForStudentInCourse").Invoke(p) as AssessmentNarrative.Full;

                        if (narrative != null)
                        {
                            var matrixData = MethodConfiguration.MethodInvoke(typeof(EvaluationMatrixJoin.App), "GetAssessmentShapeForCourse").Invoke(p) as List<EvaluationMatrixJoin.Full>;
                            narrative.MatrixData = matrixData;

                            var rjap = GalsanexCrudApplicationLogic<RegistrationJoinAssessmentPeriod, tw_RegistrationJoinAssessmentPeriod,
                                RegistrationJoinAssessmentPeriod.Full, Guid, RegistrationJoinAssessmentPeriod.App>.Get(narrative.RegistrationJoinAssessmentPeriodID);
                            if (rjap != null)
                            {
                                narrative.AssessmentID = rjap.AssessmentID;
                                narrative.PercentageEntered = rjap.PercentageEntered;
                            }
                        }

                        return narrative;
                    })
                };
            }
        }

        /// <summary>
        /// A state configuration to power our reports in the student portal (Associate)
        /// </summary>
        public StateConfiguration NarrativeInPortalForAssociate
        {
            get
            {
                return new StateConfiguration()
                {
                    Command = "NARRATIVEINPORTALFORASSOCIATE",
                    LayoutCommand = "NARRATIVEFORM",
                    OperatingOnTypes = new List<Type> { typeof(AssessmentNarrative) },
                    Method = MethodConfiguration.LambdaMethod(p =>
                    {
                        // The flag is written into the shared parameter dictionary before both
                        // invocations. GetNewOrExistingForStudentInCourse and
                        // GetAssessmentShapeForCourse therefore both receive IsAssociate set to
                        // true.
                        p["IsAssociate"] = true;
                        var narrative = MethodConfiguration.MethodInvoke(typeof(AssessmentNarrative.App), "GetNewOrExistingForStudentInCourse").Invoke(p) as AssessmentNarrative.Full;

                        if (narrative != null)
                        {
                            var matrixData = MethodConfiguration.MethodInvoke(typeof(EvaluationMatrixJoin.App), "GetAssessmentShapeForCourse").Invoke(p) as List<EvaluationMatrixJoin.Full>;
                            narrative.MatrixData = matrixData;

                            var rjap = GalsanexCrudApplicationLogic<RegistrationJoinAssessmentPeriod, tw_RegistrationJoinAssessmentPeriod,
                                RegistrationJoinAssessmentPeriod.Full, Guid, RegistrationJoinAssessmentPeriod.App>.Get(narrative.RegistrationJoinAssessmentPeriodID);
                            if (rjap != null)
                            {
                                narrative.AssessmentID = rjap.AssessmentID;
                                narrative.PercentageEntered = rjap.PercentageEntered;
                            }
                        }

                        return narrative;
                    })
                };
            }
        }

        /// <summary>
        /// Builds the full editor record in order: resolve IDs, load the narrative and matrix, copy
        /// the assessment and percentage, read the course and program reflections, optionally load
        /// the CANVAS-coded narrative, and set the modification stamps. The returned
        /// AssessmentNarrative.Full feeds EDITNARRATIVEFORM. A selection is required.
        /// </summary>
        public StateConfiguration EditNarrative
        {
            get
            {
                return new StateConfiguration()
                {
                    Command = "EDITNARRATIVE",
                    LayoutCommand = "EDITNARRATIVEFORM",
                    OperatingOnTypes = new List<Type> { typeof(FeedbackProvider) },
                    Selection = SelectionConfiguration.IsRequired(),
                    Label = LabelConfiguration.TextAndIcon("Edit", "tw-icon-edit"),
                    Method = MethodConfiguration.LambdaMethod(p =>
                    {
                        Guid? registrationID = p.GetValueOr<Guid?>("RegistrationID", null);
                        Guid? studentID = p.GetValueOr<Guid?>("StudentID", null);
                        Guid? courseID = p.GetValueOr<Guid?>("CourseID", null);
                        // Starts null and is filled only when the registration branch below loads
                        // a registration. Program reflections are therefore looked up only on that
                        // path.
                        Guid? programID = null;

                        // programID is still null at this point, so the test comes down to
                        // registration, student and course IDs all being null or Guid.Empty. In
                        // that case a success result carrying a retry message is returned instead
                        // of a narrative.
                        if ((registrationID == null || registrationID == Guid.Empty) && (studentID == null || studentID == Guid.Empty)
                            && (courseID == null || courseID == Guid.Empty) && (programID == null || programID == Guid.Empty))
                        {
                            var returnToken = ValidationResultCollection.Success;
                            returnToken.AddResult("", "We're getting your data ready. Try again now!");
                            return returnToken;
                        }

                        Registration.Full reg = null;
                        // Runs when a RegistrationID is given and StudentID or CourseID is null or
                        // Guid.Empty.
                        if (registrationID != null && (studentID == null || courseID == null || studentID == Guid.Empty || courseID == Guid.Empty))
                        {
                            reg = GalsanexCrudApplicationLogic<Registration, tw_Registration, Registration.Full, Guid, Registration.App>
                            .GetFull(registrationID.Value);
                            if (reg != null)
                            {
                                // The parameter dictionary gets the registration's student and
                                // course even when the caller supplied them, because the methods
                                // invoked by name below receive p itself. The local variables are
                                // replaced only when they were missing.
                                p["StudentID"] = reg.StudentID;
                                if (studentID == null || studentID == Guid.Empty)
                                    studentID = reg.StudentID;
                                p["CourseID"] = reg.CourseID;
                                if(courseID == null || courseID == Guid.Empty)
                                    courseID = reg.CourseID;

                                // The program is reached in two steps: from the registration's
                                // enrollment, then from that enrollment's TermJoinProgram, whose
                                // ProgramID becomes programID.
                                var enrollment = GalsanexCrudApplicationLogic<Enrollment, tw_Enrollment, Enrollment.Full,
                                    Guid, Enrollment.App>.Get(reg.EnrollmentID);
                                var tjp = GalsanexCrudApplicationLogic<TermJoinProgram, tw_TermJoinProgram,
                                    TermJoinProgram.Full, Guid, TermJoinProgram.App>.Get(enrollment.TermJoinProgramID);
                                programID = tjp.ProgramID;
                            }
                        }

                        // Receives p after any registration values were written into it above.
                        var narrative = MethodConfiguration.MethodInvoke(typeof(AssessmentNarrative.App), "GetNewOrExistingForStudentInCourse").Invoke(p) as AssessmentNarrative.Full;

                        if (narrative != null)
                        {
                            // Starts hidden. It becomes true only when a feedback receiver exists
                            // for the course and period.
                            narrative.ShowStudentFeedback = false;
                            var matrixData = MethodConfiguration.MethodInvoke(typeof(EvaluationMatrixJoin.App), "GetAssessmentShapeForCourse").Invoke(p) as List<EvaluationMatrixJoin.Full>;
                            narrative.MatrixData = matrixData;

                            // Loads the period record behind the narrative. Assessment, percentage
                            // and both reflections are read only when this record exists.
                            var rjap = GalsanexCrudApplicationLogic<RegistrationJoinAssessmentPeriod, tw_RegistrationJoinAssessmentPeriod,
                                RegistrationJoinAssessmentPeriod.Full, Guid, RegistrationJoinAssessmentPeriod.App>.Get(narrative.RegistrationJoinAssessmentPeriodID);
                            if (rjap != null)
                            {
                                narrative.AssessmentID = rjap.AssessmentID;
                                narrative.PercentageEntered = rjap.PercentageEntered;

                                // Public Reflection - Get the status
                                narrative.StudentFeedback = "";
                                // Both reflection texts are reset to empty strings before the
                                // lookup, so with no receiver they stay empty.
                                narrative.TeacherFeedbackInquiry = "";
                                // Receivers are looked up with the course as parent and the
                                // record's period, and only the first match is used.
                                var receiver = FeedbackReceiver.App.GetByParentIDAssessmentID(courseID.Value, rjap.AssessmentPeriodID).FirstOrDefault();
                                if (receiver != null)
                                {
                                    narrative.TeacherFeedbackInquiry = receiver.Inquiry;
                                    narrative.ShowStudentFeedback = true;

                                    // Narrows the student's providers to this receiver's ID. A
                                    // student who answered several receivers gets the answer to
                                    // this course and period.
                                    var feedbackReceiverIdFilter = new QueryModifier();
                                    feedbackReceiverIdFilter.AddColumnFilter(new ColumnFilter("FeedbackReceiverID", "System.Guid", receiver.FeedbackReceiverID.ToString()));
                                    if(studentID != null)
                                    {
                                        // Only the first matching provider is used.
                                        var provider = FeedbackProvider.App.GetByStudentID(studentID.Value, feedbackReceiverIdFilter).FirstOrDefault();
                                        if (provider != null)
                                        {
                                            // Set only when a provider row exists;
                                            // SaveEditStudentFeedback needs it to save an edited
                                            // reflection.
                                            narrative.FeedbackProviderID = provider.FeedbackProviderID;
                                            // An empty or missing reply is replaced by a red "No
                                            // Reflection Exists Yet" placeholder, so the field
                                            // never shows blank when a receiver exists.
                                            if (string.IsNullOrEmpty(provider.Feedback))
                                                narrative.StudentFeedback = "<font color=\"red\">No Reflection Exists Yet</color>";
                                            else
                                                narrative.StudentFeedback = provider.Feedback;
                                        }
                                        else
                                        {
                                            //NOTE: For now this is just a message, but we may want to draw from existing templates, or allow the teachers to do so!
                                            narrative.StudentFeedback = "<font color=\"red\">No Reflection Exists Yet</color>";
                                        }
                                    }
                                }

                                // Program Reflection - Get the status
                                if (programID != null)
                                {
                                    // The program title feeds every {{ProgramTitle}} placeholder,
                                    // including the program reflection's label.
                                    var program = GalsanexCrudApplicationLogic<Program, tw_Program, Program.Full, Guid, Program.App>.Get(programID.Value);
                                    narrative.ProgramTitle = program.Title;

                                    // The same receiver lookup as for the course, with the program
                                    // as parent and the same period.
                                    var programReceiver = FeedbackReceiver.App.GetByParentIDAssessmentID(programID.Value, rjap.AssessmentPeriodID).FirstOrDefault();
                                    if (programReceiver != null)
                                    {
                                        narrative.TeacherProgramFeedbackInquiry = programReceiver.Inquiry;
                                        // Enables the program reflection row in EDITNARRATIVEFORM,
                                        // whose container has an Equals condition on this flag.
                                        narrative.ShowStudentProgramFeedback = true;

                                        var feedbackReceiverIdFilter = new QueryModifier();
                                        // Narrows the student's providers to the program receiver,
                                        // so this answer stays separate from the course
                                        // reflection.
                                        feedbackReceiverIdFilter.AddColumnFilter(new ColumnFilter("FeedbackReceiverID", "System.Guid", programReceiver.FeedbackReceiverID.ToString()));
                                        if (studentID != null)
                                        {
                                            var programProvider = FeedbackProvider.App.GetByStudentID(studentID.Value, feedbackReceiverIdFilter).FirstOrDefault();
                                            if(programProvider != null)
                                            {
                                                // Read back under the key ProgramFeedbackProviderID
                                                // by SaveEditStudentProgramFeedback.
                                                narrative.ProgramFeedbackProviderID = programProvider.FeedbackProviderID;
                                                if (string.IsNullOrEmpty(programProvider.Feedback))
                                                    narrative.StudentProgramFeedback = "<font color=\"red\">No Reflection Exists Yet</color>";
                                                else
                                                    narrative.StudentProgramFeedback = programProvider.Feedback;
                                            }
                                            else
                                            {
                                                //NOTE: For now this is just a message, but we may want to draw from existing templates, or allow the teachers to do so!
                                                narrative.StudentProgramFeedback = "<font color=\"red\">No Reflection Exists Yet</color>";
                                            }
                                        }
                                    }
                                }
                            }
                            // Carries the caller's RegistrationID onto the record when one was
                            // given, so the form's RegistrationID field matches the row that
                            // opened it.
                            if (registrationID != null)
                                narrative.RegistrationID = registrationID.Value;
                        }

                        // Evaluated on every call. When Canvas is configured for the site, a
                        // second narrative with the code "CANVAS" is loaded or created for the
                        // same student, course and period.
                        narrative.CanvasEnabled = Canvas.App.CanvasConfiguredForSite();
                        if (narrative.CanvasEnabled)
                        {

                            // Unlike the first load, this call reads StudentID, CourseID and
                            // AssessmentPeriodID from p with .Value, so each must be present in
                            // the parameters; the registration branch above writes the first two.
                            // RegistrationJoinAssessmentPeriodID may be null, and IsAssociate
                            // defaults to false.
                            var canvasNarrative = AssessmentNarrative.App.GetNewOrExistingForStudentInCourse(
                                p.GetValueOr<Guid?>("StudentID", null).Value,
                                p.GetValueOr<Guid?>("CourseID", null).Value,
                                p.GetValueOr<Guid?>("AssessmentPeriodID", null).Value,
                                p.GetValueOr<Guid?>("RegistrationJoinAssessmentPeriodID", null),
                                p.GetValueOr<bool>("IsAssociate", false),
                                "CANVAS");

                            // The object, its text and its modified time are stored separately.
                            // The form edits the text, and SaveNarrative writes that text back
                            // into the object.
                            narrative.CanvasNarrative = canvasNarrative;
                            narrative.CanvasNarrativeText = canvasNarrative.NarrativeText;
                            narrative.CanvasNarrativeModified = canvasNarrative.Modified;

                            // The modifier's user name is resolved only when ModifiedBy has a
                            // value.
                            if (canvasNarrative.ModifiedBy != null)
                            {
                                narrative.CanvasNarrativeModifiedBy = GalsanexCrudApplicationLogic<User, tw_User,
                                    User.Full, Guid, User.App>.Get(canvasNarrative.ModifiedBy.Value).UserName;
                            }

                        }

                        // Copies the server-side Modified time into the field the narrative
                        // editor's stamp displays.
                        narrative.ModifiedClientTime = narrative.Modified;

                        if (narrative.ModifiedBy != null)
                        {
                            // Looks up the user who last modified the main narrative, for the
                            // stamp under its editor.
                            narrative.ModifiedByUserName = GalsanexCrudApplicationLogic<User, tw_User,
                                User.Full, Guid, User.App>.Get(narrative.ModifiedBy.Value).UserName;
                        }
                        
                        // MethodConfiguration is declared as a dynamic remote method call, 
                        // so the ParameterDictionary does not pass through the binder and go items
                        // via properties
                        narrative.CourseID = courseID;
                        return narrative;
                    })
                };
            }
        }

        // Return the assessment periods for a course to be seen in the card layout at the top
        public StateConfiguration AssessmentPeriodsForCourse
        {
            get
            {
                // Calls GetOrCreateForRegistrationAndCourseAndStudent directly with the incoming
                // parameters. The tabbed edit forms use it as the data source for their tabs, one
                // tab per returned period.
                return new StateConfiguration
                {
                    Command = "ASSESSMENTPERIODS",
                    LayoutCommand = "ASSESSMENTPERIODFORM",
                    Method = MethodConfiguration.MethodInvoke(typeof(RegistrationJoinAssessmentPeriod.App), "GetOrCreateForRegistrationAndCourseAndStudent")
                };
            }
        }

        public StateConfiguration AssessmentPeriod
        {
            get
            {
                // Passes the tab's row through unchanged to ASSESSMENTPERIODFORM, which embeds the
                // NARRATIVE subview for that period.
                return new StateConfiguration
                {
                    Command = "ASSESSMENTPERIOD",
                    LayoutCommand = "ASSESSMENTPERIODFORM",
                    Method = MethodConfiguration.LambdaMethod(p=>
                    {
                        return p;
                    })
                };
            }
        }

        /// <summary>
        /// Defines assessment period state for student portals (Parents)
        /// </summary>
        public StateConfiguration AssessmentPeriodInPortal
        {
            get
            {
                // The parent-portal counterpart of AssessmentPeriod. Its layout embeds
                // NARRATIVEINPORTAL, which leaves ReadOnly as it arrives.
                return new StateConfiguration
                {
                    Command = "ASSESSMENTPERIODINPORTAL",
                    LayoutCommand = "ASSESSMENTPERIODINPORTALFORM",
                    Method = MethodConfiguration.LambdaMethod(p => { return p; })
                };
            }
        }

        /// <summary>
        /// Defines assessment period state for student portals (Associate)
        /// </summary>
        public StateConfiguration AssessmentPeriodInPortalForAssociate
        {
            get
            {
                // The associate-portal counterpart. Its layout embeds
                // NARRATIVEINPORTALFORASSOCIATE, which sets IsAssociate before loading.
                return new StateConfiguration
                {
                    Command = "ASSESSMENTPERIODINPORTALFORASSOCIATE",
                    LayoutCommand = "ASSESSMENTPERIODINPORTALFORASSOCIATEFORM",
                    Method = MethodConfiguration.LambdaMethod(p => { return p; })
                };
            }
        }


        public StateConfiguration CourseAssessmentsReadOnly
        {
            get
            {
                // Loads the read-only course preview through CourseJoinAssessmentPeriod.App's
                // GetFinalCourseAssessmentsReverseOrder, called by name. It requires a selection
                // and declares AssessmentNarrative and Course as its operating types.
                return new StateConfiguration
                {
                    Command = "COURSEASSESSMENTSREADONLY",
                    LayoutCommand = "COURSEASSESSMENTSREADONLYFORM",
                    Method = MethodConfiguration.MethodInvoke(typeof(CourseJoinAssessmentPeriod.App), "GetFinalCourseAssessmentsReverseOrder"),// We need to reverse the order again for this select because the
                    // serialization will reverse the order again -- feels a bit weird to do this a second time here but it works
                    Selection = SelectionConfiguration.IsRequired(),
                    OperatingOnTypes = new List<Type>() { typeof(AssessmentNarrative), typeof(Course) }
                };
            }
        }

        /// <summary>
        /// Defines the CONTROLLER that maps internal state to writing reports for faculty.
        /// This view is a top down operational approach to writing reports for teachers.
        /// </summary>
        public StateConfiguration WriteReports
        {
            get
            {
                // The top of the write-reports path. Course.App's
                // GetAssessmentPeriodForWriteReports supplies one row per assessment period, and
                // WRITEREPORTSFORM embeds a WRITEREPORTSSUB student list in each row.
                return new StateConfiguration()
                {
                    Command = "WRITEREPORTS",
                    LayoutCommand = "WRITEREPORTSFORM",
                    Mask = "Finding Reports....",
                    Method = MethodConfiguration.MethodInvoke(typeof(Course.App), "GetAssessmentPeriodForWriteReports"),
                    OperatingOnTypes = new List<Type>() { typeof(AssessmentNarrative) }
                };
            }
        }

        /// <summary>
        /// Defines the CONTROLLER that maps internal state to writing reports for faculty as an associate.
        /// This view is a top down operational approach to writing reports for teachers.
        /// </summary>
        public StateConfiguration WriteReportsForAssociate
        {
            get
            {
                // Same data method as WriteReports, rendered through WRITEREPORTSFORASSOCIATEFORM,
                // which nests WRITEREPORTSSUBFORASSOCIATE lists instead.
                return new StateConfiguration()
                {
                    Command = "WRITEREPORTSFORASSOCIATE",
                    LayoutCommand = "WRITEREPORTSFORASSOCIATEFORM",
                    Mask = "Finding Reports....",
                    Method = MethodConfiguration.MethodInvoke(typeof(Course.App), "GetAssessmentPeriodForWriteReports"),
                    OperatingOnTypes = new List<Type>() { typeof(AssessmentNarrative) }
                };
            }
        }

        /// <summary>
        /// Defines the CONTROLLER that maps internal state to writing reports for faculty.
        /// This (sub)view constitutes the detail view portion of the main writeReportsView above and shows
        /// the student list for the associate selected assessment
        /// </summary>
        public StateConfiguration WriteReportsSub
        {
            get
            {
                // Loads one period's student rows through GetStudentsForWriteReports. Each row's
                // Edit button runs EditNarrative for that registration.
                return new StateConfiguration()
                {
                    Command = "WRITEREPORTSSUB",
                    LayoutCommand = "WRITEREPORTSSUBFORM",
                    Mask = "Finding Reports....",
                    Method = MethodConfiguration.MethodInvoke(typeof(Course.App), "GetStudentsForWriteReports"),
                    OperatingOnTypes = new List<Type>() { typeof(AssessmentNarrative) }
                };
            }
        }

        /// <summary>
        /// Defines the CONTROLLER that maps internal state to writing reports for faculty.
        /// This (sub)view constitutes the detail view portion of the main writeReportsView above and shows
        /// the student list for the associate selected assessment FOR ASSOCIATES
        /// </summary>
        public StateConfiguration WriteReportsSubForAssociate
        {
            get
            {
                // The associate counterpart of WriteReportsSub. Its rows come from
                // GetStudentsForWriteReportsForLoggedInAssociate, called by name.
                return new StateConfiguration()
                {
                    Command = "WRITEREPORTSSUBFORASSOCIATE",
                    LayoutCommand = "WRITEREPORTSSUBFORASSOCIATEFORM",
                    Mask = "Finding Reports....",
                    Method = MethodConfiguration.MethodInvoke(typeof(Course.App), "GetStudentsForWriteReportsForLoggedInAssociate"),
                    OperatingOnTypes = new List<Type>() { typeof(AssessmentNarrative) }
                };
            }
        }

        public ActionConfiguration SaveEditStudentFeedback
        {
            get
            {
                // Saves the edited course reflection to its FeedbackProvider row and closes.
                // CausesDataChange is false and ResetDirty is true, and StudentFeedback is applied
                // back to the caller on return.
                return new ActionConfiguration()
                {
                    Command = "SaveEditStudentFeedback",
                    Label = LabelConfiguration.TextAndIcon("Save and Back", "tw-icon-saveandclose"),
                    Close = true,
                    OperatingOnTypes = new List<Type> { typeof(FeedbackProvider) },
                    Selection = SelectionConfiguration.IsRequiredAndAutoSelectFirst(),
                    CausesDataChange = false,
                    ResetDirty = true,
                    ApplyParametersOnReturn = new List<string>() { "StudentFeedback" },
                    Method = MethodConfiguration.LambdaMethod(p =>
                    {                        
                        // A missing value is read as null and saved as null.
                        string studentFeedback = p.GetValueOr<string>("StudentFeedback", null);
                        Guid? feedbackProviderID = p.GetValueOr<Guid?>("FeedbackProviderID", null);
                        // Without a provider ID there is no row to update, so the action throws
                        // instead of creating one.
                        if (feedbackProviderID == null)
                          throw new Exception("No FeedbackProviderID");

                        // Student Course Feedback
                        var feedback = GalsanexCrudApplicationLogic<FeedbackProvider, tw_FeedbackProvider, FeedbackProvider.Full, Guid, FeedbackProvider.App>.Get(feedbackProviderID.Value);
                        feedback.Feedback = studentFeedback;
                        var validationResult = GalsanexCrudApplicationLogic<FeedbackProvider, tw_FeedbackProvider, FeedbackProvider.Full, Guid, FeedbackProvider.App>.Update(feedback);

                        return validationResult;
                    })
                };
            }
        }

        public ActionConfiguration SaveEditStudentProgramFeedback
        {
            get
            {
                // The program counterpart of SaveEditStudentFeedback. It reads
                // StudentProgramFeedback and ProgramFeedbackProviderID instead of the course keys,
                // and throws the same message when the ID is missing.
                return new ActionConfiguration()
                {
                    Command = "SaveEditStudentProgramFeedback",
                    Label = LabelConfiguration.TextAndIcon("Save and Back", "tw-icon-saveandclose"),
                    Close = true,
                    OperatingOnTypes = new List<Type> { typeof(FeedbackProvider) },
                    Selection = SelectionConfiguration.IsRequiredAndAutoSelectFirst(),
                    CausesDataChange = false,
                    ResetDirty = true,
                    ApplyParametersOnReturn = new List<string>() { "StudentProgramFeedback" },
                    Method = MethodConfiguration.LambdaMethod(p =>
                    {
                        string studentFeedback = p.GetValueOr<string>("StudentProgramFeedback", null);
                        Guid? feedbackProviderID = p.GetValueOr<Guid?>("ProgramFeedbackProviderID", null);
                        if (feedbackProviderID == null)
                            throw new Exception("No FeedbackProviderID");

                        // Student Program Feedback
                        var feedback = GalsanexCrudApplicationLogic<FeedbackProvider, tw_FeedbackProvider, FeedbackProvider.Full, Guid, FeedbackProvider.App>.Get(feedbackProviderID.Value);
                        feedback.Feedback = studentFeedback;
                        var validationResult = GalsanexCrudApplicationLogic<FeedbackProvider, tw_FeedbackProvider, FeedbackProvider.Full, Guid, FeedbackProvider.App>.Update(feedback);

                        return validationResult;                        
                    })
                };
            }
        }

        public ActionConfiguration SaveAndNext
        {
            get
            {
                // Starts from a new SaveNarrative configuration passed through RunAdjustment, so
                // the save lambda is the same. CausesDataChange is then switched to false.
                // DataGroupPropertyNameOnSuccess names RegistrationID, the key the write-reports
                // rows send through SendDataGroupPropertyName.
                var conf = RunAdjustment(SaveNarrative);
                conf.Command = "SAVEANDNEXT";
                conf.DataGroupPropertyNameOnSuccess = "RegistrationID";
                conf.Label = LabelConfiguration.TextAndIcon("Save and Next", "tw-icon-saveandnext");
                conf.CausesDataChange = false;
                conf.OperatingOnTypes = new List<Type> { typeof(AssessmentNarrative) };
                return conf;
            }
        }

        public ActionConfiguration Next
        {
            get
            {
                // Starts from the reusable Close action passed through RunAdjustment, then takes
                // its own command and label and the RegistrationID data group. It uses the same
                // RegistrationID grouping as SaveAndNext.
                var conf = RunAdjustment(Close);
                conf.Command = "NEXT";
                conf.DataGroupPropertyNameOnSuccess = "RegistrationID";
                conf.Label = LabelConfiguration.TextAndIcon("Next", "tw-icon-next");
                conf.Dirty.Label.Text = "Cancel and Next"; // this occurs when Right Nav is clicked from within course assessments that are dirty, when the form
                                                           // is dirty it affects the label, but I feel it is important to leave it here in case the
                                                           // button is changed up
                conf.Selection = SelectionConfiguration.IsRequiredAndAutoSelectFirst();
                return conf;
            }
        }

        public ActionConfiguration Refresh
        {
            get
            {
                // A command-only action: Refresh is set to true and no method is given.
                return new ActionConfiguration()
                {
                    Command = "REFRESH",
                    Label = LabelConfiguration.TextAndIcon("Refresh", "tw-icon-refresh"),
                    Refresh = true
                };
            }
        }

        public ActionConfiguration SaveNarrativeAndBack
        {
            get
            {
                // Same save lambda as SaveNarrative, with Close added. CausesDataChange and
                // ResetDirty remain true, as set there.
                var conf = SaveNarrative;
                conf.Close = true;
                conf.Command = "SAVENARRATIVEANDBACK";
                conf.Label = LabelConfiguration.TextAndIcon("Save and Back", "tw-icon-saveandclose");
                conf.OperatingOnTypes = new List<Type> { typeof(AssessmentNarrative) };
                return conf;
            }
        }

        public ActionConfiguration ClearMatrix
        {
            get
            {
                // Clears every matrix answer of one registration period after a confirmation
                // round-trip. EDITNARRATIVEFORM shows the button under an Equals condition on
                // OriginCode being "ADMIN".
                return new ActionConfiguration()
                {
                    Command = "CLEARMATRIX",
                    Mask = "Clearing answers....",
                    Label = LabelConfiguration.TextAndIcon("Clear Matrix Answers", "tw-icon-delete"),
                    Selection = SelectionConfiguration.IsRequiredAndAutoSelectFirst(),
                    CausesDataChange = true,
                    OperatingOnTypes = new List<Type> { typeof(EvaluationMatrixItemJoinRegistrationJoinAssessmentPeriod) },

                    Method = MethodConfiguration.LambdaMethod(p =>
                       {
                           // The action is entered twice. The first call carries no Confirmed
                           // value and gets back a Question-level result, with
                           // ReturnAnyConfirmationResult set, asking the user to confirm.
                           var confirmed = p.GetValueOr<bool?>("Confirmed", null);
                           if (confirmed == null)
                           {
                               var confirmation = ValidationResultCollection.Success;
                               confirmation.AddResult(new ValidationResult()
                               {
                                   ResultWarningLevel = ValidationResult.ValidateResultWarningLevelEnum.Question,
                                   ReturnAnyConfirmationResult = true,
                                   Message = "Are you sure you want to clear Matrix Answers for this Assessment?  This action cannot be undone!"
                               });
                               return confirmation;
                           }

                           else
                           {
                               // Confirmed is non-null at this point. False means the user
                               // declined, and returning null stops the action without clearing
                               // anything.
                               if (!(confirmed ?? false))
                               {
                                   // User cancelled
                                   return null;
                               }
                               else
                               {
                                   // With a confirmed request, the registration period ID is
                                   // mandatory. ClearMatrixAnswers's result is returned, and a
                                   // missing ID throws.
                                   var registrationJoinAssessmentPeriodID = p.GetValueOr<Guid?>("RegistrationJoinAssessmentPeriodID", null);
                                   if(registrationJoinAssessmentPeriodID != null)
                                   {
                                       return RegistrationJoinAssessmentPeriod.App.ClearMatrixAnswers(registrationJoinAssessmentPeriodID.Value);
                                   }
                                   else
                                   {
                                       throw new Exception("The RegistrationJoinAssessmentPeriodID was not provided, I cannot complete this action!");
                                   }
                               }
                           }
                       })
                };
            }
        }

        public ActionConfiguration SaveNarrative
        {
            get
            {
                // Saves in a fixed order: the narrative, then the registration period record, then
                // the CANVAS-coded narrative, then the matrix answers. Each later step runs only
                // while the combined result still reports success, so a failed narrative update
                // skips all the rest.
                return new ActionConfiguration()
                {
                    Command = "SAVENARRATIVE",
                    Label = LabelConfiguration.TextAndIcon("Save", "tw-icon-save"),
                    Selection = SelectionConfiguration.IsRequiredAndAutoSelectFirst(),
                    CausesDataChange = true,
                    OperatingOnTypes = new List<Type> { typeof(AssessmentNarrative) },
                    ResetDirty = true,
                    
                    Method = MethodConfiguration.LambdaMethod(p =>
                    {
                        // The narrative ID is the one required key; without it the action throws
                        // before any write.
                        var assessmentNarrativeID = p.GetValueOr<Guid?>("AssessmentNarrativeID", null);
                        if (!assessmentNarrativeID.HasValue)
                            throw new Exception("AssessmentNarrativeID is required to save!");

                        var retVal = ValidationResultCollection.Success; 

                        // Update receives the narrative ID together with the whole parameter
                        // dictionary, so the posted narrative fields are applied in a single call.
                        retVal =
                        GalsanexCrudApplicationLogic<AssessmentNarrative, tw_AssessmentNarrative,
                        AssessmentNarrative.Full, Guid, AssessmentNarrative.App>.Update(assessmentNarrativeID.Value, p);

                        if (retVal.WasSuccessful)
                        {
                            // QuickUpdate receives the same parameters and updates the
                            // registration's period record. Its result is added into the returned
                            // collection.
                            retVal += RegistrationJoinAssessmentPeriod.App.QuickUpdate(p);
                        }

                            // Save the Canvas Narrative if we get one!
                          if (Canvas.App.CanvasConfiguredForSite() && retVal.WasSuccessful)
                           {
                                // Both values come back from the page. CanvasNarrative is the
                                // object loaded by EditNarrative, and CanvasNarrativeText is the
                                // text edited in the Canvas editor.
                                var canvasNarrative = p.GetValueOr<AssessmentNarrative.Full>("CanvasNarrative", null);
                                var canvasNarrativeText = p.GetValueOr<string>("CanvasNarrativeText", null);

                                // Without a posted CanvasNarrative object the Canvas step is
                                // skipped. With one, its text is replaced by the posted
                                // CanvasNarrativeText, even when that value is null.
                                if (canvasNarrative != null)
                                {
                                    canvasNarrative.NarrativeText = canvasNarrativeText;
                                    retVal += GalsanexCrudApplicationLogic<AssessmentNarrative, tw_AssessmentNarrative, AssessmentNarrative.Full, Guid, AssessmentNarrative.App>.Update(canvasNarrative);
                                }
                            }

                        // validation result is final point of exit
                        if (retVal.WasSuccessful)
                        {
                            // MatrixData arrives as an array of dictionaries. Each dictionary is
                            // rebuilt below into an EvaluationMatrixJoin.Full that carries only
                            // its item list.
                            var matrixData = p.GetValueOr<object[]>("MatrixData", null);
                            var converter = new FrameworkJavascriptSerializer();

                            var rm = new List<EvaluationMatrixJoin.Full>();
                            // The foreach casts each element to Dictionary<string, object>, so
                            // every MatrixData entry must arrive in that form.
                            foreach (Dictionary<string, object> j in matrixData)
                            {
                                var needs = new ParameterDictionary(j);

                                var rj = new EvaluationMatrixJoin.Full();

                                var emis = needs.GetValueOr<object[]>("EvaluationMatrixItems", null);
                                var emil = new List<EvaluationMatrixItem.Full>();
                                // Items and sub-items end up in one flat list, with each item's
                                // sub-items appended before the item itself. For a join with item
                                // A (sub-items A1 and A2) and item B, emil becomes A1, A2, A, B.
                                if (emis != null)
                                {
                                    foreach (var k in emis)
                                    {
                                        var needs2 = new ParameterDictionary(k);
                                        var rj2 = new EvaluationMatrixItem.Full();
                                        // Four values are copied per item: the period ID, the item
                                        // ID, the answer text and the chosen scale item. A missing
                                        // ID becomes Guid.Empty, and a missing scale answer stays
                                        // null.
                                        rj2.RegistrationJoinAssessmentPeriodID = needs2.GetValueOr<Guid>("RegistrationJoinAssessmentPeriodID", Guid.Empty);
                                        rj2.EvaluationMatrixItemID = needs2.GetValueOr<Guid>("EvaluationMatrixItemID", Guid.Empty);
                                        rj2.AnswerDescription = needs2.GetValueOr<string>("AnswerDescription", null);
                                        rj2.AnswerEvaluationMatrixItemScaleID = needs2.GetValueOr<Guid?>("AnswerEvaluationMatrixItemScaleID", null);
                                        // Sub-items are read only one level deep. Any SubItems
                                        // nested inside a sub-item are not read.
                                        var seis = needs2.GetValueOr<object[]>("SubItems", null);
                                        if (seis != null)
                                        {
                                            foreach (var k2 in seis)
                                            {
                                                var needs3 = new ParameterDictionary(k2);
                                                var srj2 = new EvaluationMatrixItem.Full();
                                                // Sub-items get the same four values, with the same
                                                // defaults for missing keys.
                                                srj2.RegistrationJoinAssessmentPeriodID = needs3.GetValueOr<Guid>("RegistrationJoinAssessmentPeriodID", Guid.Empty);
                                                srj2.EvaluationMatrixItemID = needs3.GetValueOr<Guid>("EvaluationMatrixItemID", Guid.Empty);
                                                srj2.AnswerDescription = needs3.GetValueOr<string>("AnswerDescription", null);
                                                srj2.AnswerEvaluationMatrixItemScaleID = needs3.GetValueOr<Guid?>("AnswerEvaluationMatrixItemScaleID", null);
                                                emil.Add(srj2);
                                            }

                                        }
                                        emil.Add(rj2);
                                    }
                                }
                                // The join holds only the rebuilt item list; its other properties
                                // keep their default values.
                                rj.EvaluationMatrixItems = emil;
                                rm.Add(rj);
                            }
                            // The whole rebuilt shape is saved in one call, and its result is
                            // added into the collection the action returns.
                            retVal += EvaluationMatrixJoin.App.SaveEvaluationMatrixShape(rm);
                        }
                        return retVal;
                    })
                };
            }
        }
        #endregion
        #region Reusable Actions
        public ActionConfiguration Close
        {
            get
            {
                // Built by ActionLibrary.Close with the labels "Close" and "Cancel". Next starts
                // from this action.
                return ActionLibrary.Close("Close", "Cancel");
            }
        }

        public ActionConfiguration CheckSpelling
        {
            get
            {
                // Checks the narrative text for unknown words and reports them in a validation
                // message. IgnoreParameters leaves out the nested MatrixData payload, which the
                // check does not need.
                return new ActionConfiguration()
                {
                    Command = "CHECKSPELLING",
                    Label = LabelConfiguration.TextAndIcon("Check Spelling", "tw-icon-book"),
                    Selection = SelectionConfiguration.IsRequiredAndAutoSelectFirst(),
                    IgnoreParameters = new List<string>() { "MatrixData" },
                    Method = MethodConfiguration.LambdaMethod(p =>
                    {
                        ValidationResultCollection result = ValidationResultCollection.Success;

                        // Only NarrativeText is checked; a missing value is passed on as null.
                        string documentContents = p.GetValueOr<string>("NarrativeText", null);

                        //load some fixup work for spell check
                        string dictionaryFile = HttpContext.Current.Server.MapPath("~/SpellCheck/en_US.dic");
                        // Server.MapPath turns the app-relative paths under ~/SpellCheck into
                        // physical paths. It needs HttpContext.Current, so the check depends on an
                        // active request.
                        string affixFile = HttpContext.Current.Server.MapPath("~/SpellCheck/en_US.aff");

                        List<string> misspelledList = SpellCheck.CheckSpelling(documentContents, dictionaryFile, affixFile);


                        // Each unknown word becomes a list item. For the words "teh" and "recieve"
                        // the message reads "Some words were unknown:" followed by a list of those
                        // two items. With none, a plain OK message is set.
                        if (misspelledList.Count > 0)
                        {
                            StringBuilder sb = new StringBuilder();
                            foreach (var x in misspelledList)
                            {
                                sb.AppendFormat("<li>{0}</li>", x);
                            }
                            result.Message = string.Format("Some words were unknown:<ul>{0}</ul>", sb.ToString());
                        }
                        else
                            result.Message = "OK:  No misspelled or unknown words were found!";

                        return result;
                    })
                };
            }
        }

        public ViewLinkConfiguration EditRegistrationJoinAssessmentPeriod
        {
            get
            {
                // Opens RegistrationJoinAssessmentPeriodView in its EDIT state in a separate
                // window. EDITNARRATIVEFORM places the button only in the admin tab it appends.
                return new ViewLinkConfiguration
                {
                    ViewName = typeof(RegistrationJoinAssessmentPeriodView),
                    Launch = LaunchConfiguration.Window,
                    Command = "EDIT",
                    Label = LabelConfiguration.TextAndIcon("Go to Registration Join AP", "tw-icon-next")
                };
            }
        }

        public ViewLinkConfiguration PullCanvasGrades
        {
            get
            {
                // Slides in CanvasGradesView's PullCanvasGrades state inline. The Canvas fieldset
                // of EDITNARRATIVEFORM also embeds that state as a subview, and its result feeds
                // the form's reaction.
                return new ViewLinkConfiguration
                {
                    ViewName = typeof(CanvasGradesView),
                    Launch = LaunchConfiguration.InlineSlide,
                    Command = "PullCanvasGrades",
                    Label = LabelConfiguration.TextAndIcon("Pull Canvas Grades", "tw-icon-checklist")
                };
            }
        }

        /// <summary>
        /// This button link when/if used will send the user back to the grading view
        /// and return all of the assessments for the bottom columns while showing the 
        /// selected assessment period (the one user was on when the button was clicked).
        /// </summary>
        public ViewLinkConfiguration ViewGradebook
        {
            get
            {
                // Returns to GradingView in its MAINFORPAST state. The selected row is passed
                // along, and the first row is selected when none is.
                return new ViewLinkConfiguration() { 
                    
                    ViewName = typeof(GradingView), 
                    Command = "MAINFORPAST", 
                    Selection = SelectionConfiguration.IsRequiredAndAutoSelectFirst(),
                    Label = LabelConfiguration.TextAndIcon("View Gradebook", "tw-icon-edit") 
                
                };
            }
        }
        #endregion
        #region Layouts
        /// <summary>
        /// Let's keep this message centrally located for now in case client wants to change it
        /// the hope would be that they do not do this due to our intentional phrasing of the
        /// message as neutral sounding as possible while still informative (This is actually something
        /// that we should eventually put into the help system eventually to pile onto our big list).
        /// </summary>
        [TemplateField]
        public string EditHeader
        {
            // Referenced by name through TemplateField("EditHeader") in the three tabbed edit
            // forms. Its PersonTitle and CourseTitle placeholders are filled from each form's
            // data.
            get
            {
                return "<img style=\"float:left; margin-right:20px;\" src=\"https://s3.amazonaws.com/galsanex/themes/images/school/assessment.png\" />" +
                    "<h4 style=\"line-height: 48px\">Assessing <b>{{PersonTitle}}</b> for <b>{{CourseTitle}}</b></h4>";
            }
        }

        public LayoutConfiguration EditStudentFeedbackForm
        {
            get
            {
                // A single-field form for the course reflection, opened by EditStudentFeedback.
                // Its toolbar offers SaveEditStudentFeedback and Close, and dirty tracking stays
                // on because IgnoreDirty is false.
                return new FormConfiguration()
                {
                    LayoutCommand = "EditStudentFeedbackForm",
                    DataFields = new List<string>() {
                        "StudentFeedback"
                    },
                    TopToolbar =
                        new List<ToolbarItemConfiguration>() {
                            ToolbarItemConfiguration.Action("SaveEditStudentFeedback"),
                            ToolbarItemConfiguration.Action("Close")
                        },
                    IgnoreDirty = false,
                    Items = new List<LayoutFieldConfiguration>() {
                        {
                            FieldConfiguration.Auto("StudentFeedback")
                        }
                    }
                };
            }
        }

        public LayoutConfiguration EditStudentProgramFeedbackForm
        {
            get
            {
                // The program reflection form. It mirrors the course one, with
                // SaveEditStudentProgramFeedback, Close and CheckSpelling on its toolbar.
                return new FormConfiguration()
                {
                    LayoutCommand = "EditStudentProgramFeedbackForm",
                    DataFields = new List<string>() {
                        "StudentProgramFeedback"
                    },
                    TopToolbar =
                        new List<ToolbarItemConfiguration>() {
                            ToolbarItemConfiguration.Action("SaveEditStudentProgramFeedback"),
                            ToolbarItemConfiguration.Action("Close"),
                            ToolbarItemConfiguration.Action("CheckSpelling")
                        },
                    IgnoreDirty = false,
                    Items = new List<LayoutFieldConfiguration>() {
                        {
                            FieldConfiguration.Auto("StudentProgramFeedback")
                        }
                    }
                };
            }
        }

        public LayoutConfiguration WriteReportsForm
        {
            get
            {
                // Lists one block per assessment period. Notes whose conditions compare
                // AssessmentEntryType with LetterGrade or Percentage explain when a report reaches
                // parents. Each block carries a heading with the due date and a WRITEREPORTSSUB
                // subview for that period's students.
                return new FormConfiguration()
                {
                    LayoutCommand = "WRITEREPORTSFORM",
                    DataFields = new List<string>(){
                        "AssessmentPeriodID", // Code to be changed
                        "AssessmentPeriodTypeTitle",
                        "AssessmentDueDate",
                        "CourseJoinAssessmentPeriodID", // Need to remove in favor of grouping and back-end work
                        "Students",
                        "AssessmentEntryType"
                    },
                    TopToolbar = AddHelpIf("WRITEREPORTSFORM", new List<ToolbarItemConfiguration>()),
                    EmptyDatasetText = "<span class='tw-no-students'>No Students Reports to display for this course.</span>",
                    Items = new List<LayoutFieldConfiguration>()
                    {
                        FieldConfiguration.TemplateField(@"<p class=""tw-assessment-note""><span>Please note:</span> To aid in filling out reports, Students who <em>LACK</em> an assessment on the Assessment Period will float to the top of each Assessment Period Student List.</p>"),
                        FieldConfiguration.TemplateField(@"<p class=""tw-assessment-note alert alert-info""><span class='text-danger'>Important:</span> Assessments, narratives, and matrixes will <strong>not</strong> appear on student reports that parents can see <strong>until</strong> you select an assessment for the student. You do not have to select a letter grade, you may select ""In Progress,"" ""Completed,"" or any other assessment along these lines. In short, if you are ready to submit your written reports, you <strong>must</strong> select an assessment. If you are not ready to submit the report, you may leave the assessment field empty.</p>").WithDataAwareness(new DataAwareChangeConfiguration()
                                {
                                    PropertyName = "AssessmentEntryType",
                                    Value = "LetterGrade",
                                    Type = DataAwareChangeTypeEnum.Equals
                                }),
                        FieldConfiguration.TemplateField(@"<p class=""tw-assessment-note alert alert-info""><span class='text-danger'>Important:</span> Assessments, narratives, and matrixes will <strong>not</strong> appear on student reports that parents can see <strong>until</strong> you enter a percentage for the student. You do not have to enter a percentage, you may leave it blank. In short, if you are ready to submit your written reports, you <strong>must</strong> enter a percentage. If you are not ready to submit the report, you may leave the percentage field empty.</p>").WithDataAwareness(new DataAwareChangeConfiguration()
                                {
                                    PropertyName = "AssessmentEntryType",
                                    Value = "Percentage",
                                    Type = DataAwareChangeTypeEnum.Equals
                                }),
                        FieldConfiguration.TemplateField(@"<p>This Course is set to use 
                                                                {{#equal AssessmentEntryType 'LetterGrade'}}<b>Letter Grades</b> for assessment entry.{{/equal}}
                                                                {{#equal AssessmentEntryType 'Percentage'}}<b>Percentage-based</b> assessment entry.{{/equal}}
                                                            </p>"),
                        new InlineListConfiguration()
                        {
                            Items=new List<LayoutFieldConfiguration>()
                            {
                                FieldConfiguration.TemplateField("<h2 class=\"tw-assessment-period-title\">{{AssessmentPeriodTypeTitle}} due {{date AssessmentDueDate \"m/d/Y h:ia\"}}</h2>"),
                                SubviewConfiguration.Simple("null", typeof(StudentAssessmentView), "WRITEREPORTSSUB")
                            }
                        }
                    }
                };
            }
        }

        public LayoutConfiguration WriteReportsForAssociateForm
        {
            get
            {
                // The associate version of the write-reports list. Headings use AssociateDueDate,
                // and student lists come from WRITEREPORTSSUBFORASSOCIATE. It carries no
                // AssessmentEntryType field and shows only the letter-grade note.
                return new FormConfiguration()
                {
                    LayoutCommand = "WRITEREPORTSFORASSOCIATEFORM",
                    DataFields = new List<string>(){
                        "AssessmentPeriodID", // Code to be changed
                        "AssessmentPeriodTypeTitle",
                        "AssessmentDueDate",
                        "AssociateDueDate",
                        "CourseJoinAssessmentPeriodID", // Need to remove in favor of grouping and back-end work
                        "Students"
                    },
                    TopToolbar = AddHelpIf("WRITEREPORTSFORM", new List<ToolbarItemConfiguration>()),
                    EmptyDatasetText = "<span class='tw-no-students'>No Students Reports to display for this course.</span>",
                    Items = new List<LayoutFieldConfiguration>()
                    {
                        FieldConfiguration.TemplateField(@"<p class=""tw-assessment-note""><span>Please note:</span> To aid in filling out reports, Students who <em>LACK</em> an assessment on the Assessment Period will float to the top of each Assessment Period Student List.</p>"),
                        FieldConfiguration.TemplateField(@"<p class=""tw-assessment-note alert alert-info""><span class='text-danger'>Important:</span> Assessments, narratives, and matrixes will <strong>not</strong> appear on student reports that parents can see <strong>until</strong> you select an assessment for the student. You do not have to select a letter grade, you may select ""In Progress,"" ""Completed,"" or any other assessment along these lines. In short, if you are ready to submit your written reports, you <strong>must</strong> select an assessment. If you are not ready to submit the report, you may leave the assessment field empty.</p>"),
                        new InlineListConfiguration()
                        {
                            Items=new List<LayoutFieldConfiguration>()
                            {
                                FieldConfiguration.TemplateField("<h2 class=\"tw-assessment-period-title\">{{AssessmentPeriodTypeTitle}} due {{date AssociateDueDate \"m/d/Y h:ia\"}}</h2>"),
                                SubviewConfiguration.Simple("null", typeof(StudentAssessmentView), "WRITEREPORTSSUBFORASSOCIATE")
                            }
                        }
                    }
                };
            }
        }
        public LayoutConfiguration WriteReportsSubForm
        {
            get
            {
                // One row per student. The row shows name and identification, reflection statuses,
                // the assessment or percentage with its narrative text, and an Edit button for
                // EditNarrative. SendDataGroupPropertyName RegistrationID ties these rows to the
                // data group that SaveAndNext and Next use.
                return new FormConfiguration()
                {
                    LayoutCommand = "WRITEREPORTSSUBFORM",
                    DataFields = new List<string>(){
                        "CourseJoinAssessmentPeriodID", // Action will call different command
                        "PersonTitle", // For selection display
                        "StudentIdentification", // FrontLine ID or whatever it is THEY call it, say Student ID's
                        "AssessmentTitle", // Narrative Text
                        "AssessmentNarrativeText", // Narrative Text
                        "RegistrationID", // To be passed to the narrative edit operation to load join aps
                        "ReadOnly", // Readonly if timeperiod expired or I return it from the UI service layer for open/closed status of the course
                                    // but NOT for a user join (that should be done server side for security)
                        "AssessmentEntryType", // So we know whether to show a controller for a percentage or not
                        "PercentageEntered", // number text field allowing user to enter percentageentered (might want a textfield here because they need 0s and 0s show as needing attention)
                        "PercentageEnteredFormatted",
                        "FeedbackStatus",
                        "ProgramFeedbackStatus"
                    },
                    ListenForDataChanges = true,
                    SendDataGroupPropertyName = "RegistrationID", // This is where we hook up command editor and narrative view (and we need track data only to change the record)
                    Items = new List<LayoutFieldConfiguration>()
                        {
                            {new InlineListConfiguration(){
                                // Turns off the list's default styling, so the horizontal row
                                // layout comes only from its own containers and CSS classes.
                                DontAttachDefaultStyles=true,
                                Items = new List<LayoutFieldConfiguration>()
                                    {
                                        new Fast.Horizontal(new Fast.Fields.Horizontal(){
                                            FieldConfiguration.TemplateField(@"<div class=""tw-student-title"">{{PersonTitle}}
{{#notEmpty StudentIdentification}}&nbsp;({{StudentIdentification}}){{/notEmpty}}
{{#equal FeedbackStatus true}}<br/><span style=""Color:Green"">Reflection Done</span>{{/equal}}
{{#equal FeedbackStatus false}}<br/><span style=""Color:Red"">Reflection Not Done</span>{{/equal}}
{{#equal ProgramFeedbackStatus true}}<br/><span style=""Color:Green"">{{ProgramTitle}} Reflection Done</span>{{/equal}}
{{#equal ProgramFeedbackStatus false}}<br/><span style=""Color:Red"">{{ProgramTitle}} Reflection Not Done</span>{{/equal}}</div>"),
                                            // Anatomy of a pretty assessment
                                            FieldConfiguration.TemplateField(
                                                @"<span class=""tw-assessment-title"">Assessment:  
                                                                        {{#equal AssessmentEntryType 'LetterGrade'}}{{AssessmentTitle}}{{/equal}}
                                                                        {{#equal AssessmentEntryType 'Percentage'}}{{PercentageEnteredFormatted}}{{/equal}}
                                                                        <br/>{{AssessmentNarrativeText}}</span>"
                                            ),
                                            FieldConfiguration.Button("EditNarrative", LabelConfiguration.TextOnly("Edit"))
                                                .WithCssClass("btn-purple btn btn-app btn-mini tw-edit-assessment-btn")
                                                .WithDataAwareness(new DataAwareChangeConfiguration()
                                                {
                                                    PropertyName = "ReadOnly",
                                                    Type = DataAwareChangeTypeEnum.Ignore,
                                                    Value = true
                                                })
                                        })
                                    }
                                }
                            }
                        }
                };
            }
        }
        public LayoutConfiguration WriteReportsSubForAssociateForm
        {
            get
            {
                // The associate row layout. It matches WriteReportsSubForm except that the
                // assessment line always shows AssessmentTitle, with no percentage branch.
                return new FormConfiguration()
                {
                    LayoutCommand = "WRITEREPORTSSUBFORASSOCIATEFORM",
                    DataFields = new List<string>(){
                        "CourseJoinAssessmentPeriodID", // Action will call different command
                        "PersonTitle", // For selection display
                        "StudentIdentification", // FrontLine ID or whatever it is THEY call it, say Student ID's
                        "AssessmentTitle", // Narrative Text
                        "AssessmentNarrativeText", // Narrative Text
                        "RegistrationID", // To be passed to the narrative edit operation to load join aps
                        "ReadOnly", // Readonly if timeperiod expired or I return it from the UI service layer for open/closed status of the course
                                    // but NOT for a user join (that should be done server side for security)
                        "AssessmentEntryType", // So we know whether to show a controller for a percentage or not
                        "PercentageEntered", // number text field allowing user to enter percentageentered (might want a textfield here because they need 0s and 0s show as needing attention)
                        "PercentageEnteredFormatted",
                        "FeedbackStatus",
                        "ProgramFeedbackStatus"
                    },
                    ListenForDataChanges = true,
                    SendDataGroupPropertyName = "RegistrationID", // This is where we hook up command editor and narrative view (and we need track data only to change the record)
                    Items = new List<LayoutFieldConfiguration>()
                        {
                            {new InlineListConfiguration(){
                                // Turns off the list's default styling, as in the non-associate
                                // rows.
                                DontAttachDefaultStyles=true,
                                Items = new List<LayoutFieldConfiguration>()
                                    {
                                        new Fast.Horizontal(new Fast.Fields.Horizontal(){
                 FieldConfiguration.TemplateField(@"<div class=""tw-student-title"">{{PersonTitle}}{{#notEmpty StudentIdentification}}&nbsp;({{StudentIdentification}}){{/notEmpty}}{{#equal FeedbackStatus true}}<br/><span style=""Color:Green"">Reflection Done</span>{{/equal}}
{{#equal FeedbackStatus false}}<br/><span style=""Color:Red"">Reflection Not Done</span>{{/equal}}
{{#equal ProgramFeedbackStatus true}}<br/><span style=""Color:Green"">{{ProgramTitle}} Reflection Done</span>{{/equal}}
{{#equal ProgramFeedbackStatus false}}<br/><span style=""Color:Red"">{{ProgramTitle}} Reflection Not Done</span>{{/equal}}</div>"), 
                                            // Anatomy of a pretty assessment
                                            FieldConfiguration.TemplateField(
                                                @"<span clas=""tw-assessment-title"">Assessment:  {{AssessmentTitle}}<br/>{{AssessmentNarrativeText}}</span>"
                                            ),
                                            FieldConfiguration.Button("EditNarrative", LabelConfiguration.TextOnly("Edit"))
                                                .WithCssClass("btn-purple btn btn-app btn-mini tw-edit-assessment-btn")
                                                .WithDataAwareness(new DataAwareChangeConfiguration()
                                                {
                                                    PropertyName = "ReadOnly",
                                                    Type = DataAwareChangeTypeEnum.Ignore,
                                                    Value = true
                                                })
                                        })
                                    }
                                }
                            }
                        }
                };
            }
        }

        public LayoutConfiguration EditFormInIFrameForRegistration
        {
            get
            {
                // Puts the whole tabbed editor in an 800 by 1000 box. The iframe loads this same
                // view through the framework page in its EDITFORREGISTRATION state, so the framed
                // page runs Edit and renders EditFormForRegistration.
                return new FormConfiguration()
                {
                    LayoutCommand = "EDITFORMINIFRAMEFORREGISTRATION",
                    Label = LabelConfiguration.TextOnly("Assessments"),
                    Size = SizeConfiguration.Box(800, 1000),
                    Items = new List<LayoutFieldConfiguration>()
                    {
                        IFrameConfiguration.SimpleWithTicket("/GalsanexFrameworkPage.ashx?viewname=Galsanex.Platform.Application.Views.StudentAssessmentView,%20Galsanex.Platform.Application&state=EDITFORREGISTRATION&framework=jquery")
                    }
                };
            }
        }
        public LayoutConfiguration EditFormInIFrame
        {
            get
            {
                // A new copy of the iframe form under its own layout command. The iframe URL
                // inside still names EDITFORREGISTRATION.
                var conf = EditFormInIFrameForRegistration;
                conf.LayoutCommand = "EDITFORMINIFRAME";
                return conf;
            }
        }
        public LayoutConfiguration EditFormForRegistration
        {
            get
            {
                // EditForm on a new copy with its label and toolbar removed, so no Close button
                // appears inside the frame.
                var conf = EditForm;
                conf.Label = null;
                conf.LayoutCommand = "EDITFORREGISTRATIONFORM";
                conf.TopToolbar = null;
                return conf;
            }
        }

        public LayoutConfiguration EditForm // SimpleForm is dated, and artifact from FBW days when app was 3 years younger
        {
            get
            {
                // The tabbed editor for one student in one course. Its data rows come from Edit,
                // and EditHeader heads it. Its tab set is built from ASSESSMENTPERIODS, with each
                // tab displaying ASSESSMENTPERIOD and titled by the period title and due string.
                return new FormConfiguration()
                {
                    LayoutCommand = "EDITFORM",
                    DataFields = new List<string>() { "StudentID", "PersonTitle", "CourseID", "CourseTitle", "AssessmentID", "TermTitle", "AssessmentPeriodID",
                            "AssessmentPeriodTitle", "RegistrationID", "AssessmentPeriodDueString", "RegistrationJoinAssessmentPeriodID" },
                    Size = SizeConfiguration.Box(1000, 800),
                    Label = LabelConfiguration.TextOnly("Assessments for {{PersonTitle}}"),
                    EmptyDatasetText="There are no assessment periods for this course.",

                    TopToolbar = new List<ToolbarItemConfiguration>()
                        {
                            ToolbarItemConfiguration.Action("Close")
                        },
                    Items = new List<LayoutFieldConfiguration>()
                        {
                            FieldConfiguration.TemplateField("EditHeader"),
                            new TabConfiguration()
                            {
                                ActivateTabPropertyName = "ActivateTab",
                                CreateTabsFromData = new DynamicTabsConfiguration()
                                {
                                    ViewName = typeof(StudentAssessmentView),
                                    Command = "ASSESSMENTPERIODS",
                                    DisplayCommand = "ASSESSMENTPERIOD",
                                    TitleTemplate="{{AssessmentPeriodTitle}}, due on {{AssessmentPeriodDueString}}"
                                }
                            }
                        }
                };
            }
        }

        public LayoutConfiguration EditInPortalForm // SimpleForm is dated, and artifact from FBW days when app was 3 years younger
        {
            get
            {
                // The same layout as EditForm under the command EDITINPORTALFORM. Its tabs display
                // ASSESSMENTPERIODINPORTAL, so they lead to NARRATIVEINPORTAL.
                return new FormConfiguration()
                {
                    LayoutCommand = "EDITINPORTALFORM",
                    DataFields = new List<string>() { "StudentID", "PersonTitle", "CourseID", "CourseTitle", "AssessmentID", "TermTitle", "AssessmentPeriodID",
                            "AssessmentPeriodTitle", "RegistrationID", "AssessmentPeriodDueString", "RegistrationJoinAssessmentPeriodID" },
                    Size = SizeConfiguration.Box(1000, 800),
                    Label = LabelConfiguration.TextOnly("Assessments for {{PersonTitle}}"),
                    EmptyDatasetText = "There are no assessment periods for this course.",

                    TopToolbar = new List<ToolbarItemConfiguration>()
                        {
                            ToolbarItemConfiguration.Action("Close")
                        },
                    Items = new List<LayoutFieldConfiguration>()
                        {
                            FieldConfiguration.TemplateField("EditHeader"),
                            new TabConfiguration()
                            {
                                ActivateTabPropertyName = "ActivateTab",
                                CreateTabsFromData = new DynamicTabsConfiguration()
                                {
                                    ViewName = typeof(StudentAssessmentView),
                                    Command = "ASSESSMENTPERIODS",
                                    DisplayCommand = "ASSESSMENTPERIODINPORTAL",
                                    TitleTemplate="{{AssessmentPeriodTitle}}, due on {{AssessmentPeriodDueString}}"
                                }
                            }
                        }
                };
            }
        }

        public LayoutConfiguration EditInPortalForAssociateForm // SimpleForm is dated, and artifact from FBW days when app was 3 years younger
        {
            get
            {
                // The associate-portal version of the tabbed editor. Its tabs display
                // ASSESSMENTPERIODINPORTALFORASSOCIATE, so they lead to
                // NARRATIVEINPORTALFORASSOCIATE.
                return new FormConfiguration()
                {
                    LayoutCommand = "EDITINPORTALFORASSOCIATEFORM",
                    DataFields = new List<string>() { "StudentID", "PersonTitle", "CourseID", "CourseTitle", "AssessmentID", "TermTitle", "AssessmentPeriodID",
                            "AssessmentPeriodTitle", "RegistrationID", "AssessmentPeriodDueString", "RegistrationJoinAssessmentPeriodID" },
                    Size = SizeConfiguration.Box(1000, 800),
                    Label = LabelConfiguration.TextOnly("Assessments for {{PersonTitle}}"),
                    EmptyDatasetText = "There are no assessment periods for this course.",

                    TopToolbar = new List<ToolbarItemConfiguration>()
                        {
                            ToolbarItemConfiguration.Action("Close")
                        },
                    Items = new List<LayoutFieldConfiguration>()
                        {
                            FieldConfiguration.TemplateField("EditHeader"),
                            new TabConfiguration()
                            {
                                ActivateTabPropertyName = "ActivateTab",
                                CreateTabsFromData = new DynamicTabsConfiguration()
                                {
                                    ViewName = typeof(StudentAssessmentView),
                                    Command = "ASSESSMENTPERIODS",
                                    DisplayCommand = "ASSESSMENTPERIODINPORTALFORASSOCIATE",
                                    TitleTemplate="{{AssessmentPeriodTitle}}, due on {{AssessmentPeriodDueString}}"
                                }
                            }
                        }
                };
            }
        }

        public LayoutConfiguration AssessmentPeriodForm
        {
            get
            {
                // One tab's body. It embeds the NARRATIVE subview, which receives this tab's
                // student, course and period values.
                return new FormConfiguration()
                {
                    LayoutCommand = "ASSESSMENTPERIODFORM",
                    DataFields = new List<string>() { "StudentID", "PersonTitle", "CourseID", "RegistrationJoinAssessmentPeriodID", "CourseTitle",
                        "TermTitle", "DueDateString", "AssessmentPeriodID", "AssessmentPeriodTitle" },
                    Items = new List<LayoutFieldConfiguration>() 
                        { 
                            SubviewConfiguration.Simple("Assessment and Narrative", typeof(StudentAssessmentView), "NARRATIVE") 
                        }
                };
            }
        }

        public LayoutConfiguration AssessmentPeriodInPortalForm
        {
            get
            {
                // The parent-portal tab body. It embeds NARRATIVEINPORTAL instead of NARRATIVE.
                return new FormConfiguration()
                {
                    LayoutCommand = "ASSESSMENTPERIODINPORTALFORM",
                    DataFields = new List<string>() { "StudentID", "PersonTitle", "CourseID", "RegistrationJoinAssessmentPeriodID", "CourseTitle",
                        "TermTitle", "DueDateString", "AssessmentPeriodID", "AssessmentPeriodTitle" },
                    Items = new List<LayoutFieldConfiguration>() 
                        { 
                            SubviewConfiguration.Simple("Assessment and Narrative", typeof(StudentAssessmentView), "NARRATIVEINPORTAL") 
                        }
                };
            }
        }

        public LayoutConfiguration AssessmentPeriodInPortalForAssociateForm
        {
            get
            {
                // The associate-portal tab body. It embeds NARRATIVEINPORTALFORASSOCIATE, so
                // IsAssociate is set before loading.
                return new FormConfiguration()
                {
                    LayoutCommand = "ASSESSMENTPERIODINPORTALFORASSOCIATEFORM",
                    DataFields = new List<string>() { "StudentID", "PersonTitle", "CourseID", "RegistrationJoinAssessmentPeriodID", "CourseTitle",
                        "TermTitle", "DueDateString", "AssessmentPeriodID", "AssessmentPeriodTitle" },
                    Items = new List<LayoutFieldConfiguration>() 
                        { 
                            SubviewConfiguration.Simple("Assessment and Narrative", typeof(StudentAssessmentView), "NARRATIVEINPORTALFORASSOCIATE") 
                        }
                };
            }
        }

        public LayoutConfiguration EditNarrativeForm
        {
            get
            {
                // Items are listed top to bottom. They cover the heading and notes, program and
                // course reflections, the assessment picklist or percentage field, and the
                // narrative editor and its stamp. The Canvas editor, stamp and collapsed grades
                // fieldset follow, then the editable matrix list, the Clear Matrix button and the
                // bottom button bar.
                var items = new List<LayoutFieldConfiguration>()
                {
                    FieldConfiguration.TemplateField("<div class=\"page-header position-relative\"> <h1>Assessing {{PersonTitle}} for {{CourseTitle}}</h1> </div>"),
                    FieldConfiguration.TemplateField("<div class=\"tw-public-message\">{{PublicMessage}}</div>"),
                    FieldConfiguration.TemplateField(@"<p class=""tw-assessment-note alert alert-info"" style=""font-style: normal;""><span><strong>Very Important:</strong></span> Plugins, such as <span><strong>Grammarly</strong></span>, can cause issues with updating reports. We highly recommend that you not make changes via Grammarly popups or suggestions (you should make them directly in the edit window below) or that you paste from Grammarly.com directly into that window in order to make sure all edits are saved.<br /><br/>We also recommend using Google Chrome if you are pasting reports from Word or other programs and are seeing formatting issues.<br /><br />When you are ready to submit a report for a student, you <strong>must</strong> select an assessment in the field below. If you are not ready to submit the report, you may leave the assessment field empty.<br /><br />You are not required to select a letter grade, instead you may select ""In Progress,"" ""Completed,"" or any other assessment along these lines. This note serves merely to make you aware that neither assessments, narratives, nor matrixes will appear on student reports for parents <strong>until</strong> you select an assessment for the student in the field below.</p>"),

                    new Fast.Horizontal(new Fast.Fields.Horizontal() {
                      FieldConfiguration.TextArea("StudentProgramFeedback").WithTemplate("<p><b><u>Prompt:</u></b></p> {{TeacherProgramFeedbackInquiry}}</p></br><p><b><u>Student Response:</u></b></p> <p>{{StudentProgramFeedback}}</p>").Flex(8),
                      FieldConfiguration.Button("EditStudentProgramFeedback").WithDataAwareness(
                        new DataAwareChangeConfiguration()
                        {
                            PropertyName = "ProgramFeedbackProviderID",
                            Type = DataAwareChangeTypeEnum.Ignore,
                            Value = null
                        }
                            ).Flex(2)
                      }).WithDataAwareness(
                      new DataAwareChangeConfiguration()
                      {
                          PropertyName = "ShowStudentProgramFeedback",
                          Type = DataAwareChangeTypeEnum.Equals,
                          Value = true
                      }
                      ),


                    FieldConfiguration.TemplateField("<hr>"),
                    new Fast.Horizontal(new Fast.Fields.Horizontal() {
                      FieldConfiguration.TextArea("StudentFeedback").WithTemplate("<p>Prompt: {{TeacherFeedbackInquiry}}</p></br><p>Response: {{StudentFeedback}}</p>").Flex(8),
                      FieldConfiguration.Button("EditStudentFeedback").WithDataAwareness(
                        new DataAwareChangeConfiguration()
                        {
                            PropertyName = "FeedbackProviderID",
                            Type = DataAwareChangeTypeEnum.Ignore,
                            Value = null
                        }
                            )
                            .Flex(2)
                      }).WithDataAwareness(
                      new DataAwareChangeConfiguration()
                      {
                          PropertyName = "ShowStudentFeedback",
                          Type = DataAwareChangeTypeEnum.Equals,
                          Value = true
                      }

                      ),
                    FieldConfiguration.Picklist("AssessmentID").WithDataAwareness(
                        new DataAwareChangeConfiguration()
                        {
                            PropertyName = "AssessmentEntryType",
                            Type = DataAwareChangeTypeEnum.Equals,
                            Value = "LetterGrade"
                        }
                       ),
                    FieldConfiguration.NumberField("PercentageEntered", "Percentage", new NumberFieldConfiguration()
                        {
                            AllowNegatives = false,
                            AllowDecimals = true,
                            DecimalPrecision = 4
                        }).WithDataAwareness(
                        new DataAwareChangeConfiguration()
                        {
                            PropertyName = "AssessmentEntryType",
                            Type = DataAwareChangeTypeEnum.Equals,
                            Value = "Percentage"
                        }),
                    FieldConfiguration.HtmlEditor("NarrativeText", "Use the box below to provide a written evaluation/assessment of the student for this course", HtmlEditorModeEnum.JustEditor, null)
                       .WithDataAwareness(
                        new DataAwareChangeConfiguration()
                        {
                            PropertyName = "HideNarrative",
                            Type = DataAwareChangeTypeEnum.Ignore,
                            Value = "true"
                        }),
                    FieldConfiguration.TemplateField("{{date ModifiedClientTime \"m/d/y g:ia\"}} {{ModifiedByUserName}}")
                        .WithDataAwareness(
                        new DataAwareChangeConfiguration()
                        {
                            PropertyName = "HideNarrative",
                            Type = DataAwareChangeTypeEnum.Ignore,
                            Value = "true"
                        }),
                    FieldConfiguration.HtmlEditor("CanvasNarrativeText", "Use this box to edit the summary brought back from Canvas", HtmlEditorModeEnum.JustEditor)
                       .WithDataAwareness(
                       new DataAwareChangeConfiguration()
                        {
                            PropertyName = "CanvasEnabled",
                            Type = DataAwareChangeTypeEnum.Equals,
                            Value = true
                        }),
                    FieldConfiguration.TemplateField("{{date CanvasNarrativeModified \"m/d/y g:ia\"}} {{CanvasNarrativeModifiedBy}}")
                        .WithDataAwareness(
                        new DataAwareChangeConfiguration()
                        {
                            PropertyName = "CanvasEnabled",
                            Type = DataAwareChangeTypeEnum.Equals,
                            Value = true
                        }),
                    new FieldSetConfiguration()
                    {
                        Label = LabelConfiguration.TextOnly("Canvas Grades"),
                        Collapsed = true,
                        Collapsible = true,
                        LabelWidth = 100,
                        DataAwareness = new DataAwareChangeConfiguration()
                         {
                             PropertyName = "CanvasEnabled",
                             Type = DataAwareChangeTypeEnum.Equals,
                             Value = true
                         },
                         Items = new List<LayoutFieldConfiguration>()
                             {
                                 new Fast.Horizontal(new Fast.Fields.Horizontal() {
                                     new BoxFormConfiguration(){
                                         // The two Canvas boxes share one row with flex values of
                                         // 8 and 4: grade options on the left, authentication
                                         // status on the right.
                                         Size=SizeConfiguration.FlexValue(8),
                                         Label=LabelConfiguration.TextOnly("Canvas Grade Options"),
                                         Items = new List<LayoutFieldConfiguration>()
                                         {
                                             SubviewConfiguration.Simple("null", typeof(CanvasGradesView), "PullCanvasGrades")
                                             .WithPropertyName("PullCanvasGrades")
                                         }
                                     },
                                     new BoxFormConfiguration(){
                                         Size=SizeConfiguration.FlexValue(4),
                                         Label=LabelConfiguration.TextOnly("Authentication Status"),
                                         Items = new List<LayoutFieldConfiguration>()
                                         {
                                             SubviewConfiguration.Simple("null", typeof(CanvasView), "AuthStatus")
                                             .WithMasking()
                                         }
                                     }
                                 }),

                                 FieldConfiguration.TemplateField("<hr>")
                             }
                    },
                    new InlineListConfiguration(){
                        PropertyName="MatrixData",
                        CssClass="tw-assessment-matrices-container",
                        Items = new List<LayoutFieldConfiguration>()
                        {
                            FieldConfiguration.TemplateField("<h4>{{EvaluationMatrixTitle}}</h4>"),
                            FieldConfiguration.TemplateField("{{#unless HideKeyOnPortal}}{{#if ScaleItems}}Scale Key:<br/>{{#each ScaleItems}}{{Abbreviation}}{{#if Description}}: {{Description}} {{else}}&nbsp;{{/if}}{{#notEmpty Title}} ({{Title}}) {{/notEmpty}}<br/>{{/each}}{{/if}}{{/unless}}"),
                            new InlineListConfiguration(){
                                 PropertyName="EvaluationMatrixItems",
                                 DontAttachDefaultStyles=true,
                                 ListItemStyles= new Dictionary<string, string>(){
                                     {"border", "solid 1px #555"},
                                     {"border-radius","4px"},
                                     {"padding","10px"},
                                     {"margin-bottom","10px"}
                                 },
                                 CssClass="tw-assessment-matrix-parent-items-container",
                                 Items= new List<LayoutFieldConfiguration>(){
                                     // Row 1
                                     ContainerConfiguration.Horizontal(SizeConfiguration.Anchor95, new List<LayoutFieldConfiguration>()
                                     {
                                         ContainerConfiguration.Horizontal(SizeConfiguration.Anchor95, new List<LayoutFieldConfiguration>()
                                         {
                                             FieldConfiguration.TemplateField("<div class=\"tw-assessment-matrix-item-title\">{{Title}}</div>").WithSize(SizeConfiguration.AnchorValue(12)).WithCssClass("col-sm-12"),
                                             FieldConfiguration.TemplateField("<div style=\"font-style: italic\">{{Description}}</div>").WithSize(SizeConfiguration.AnchorValue(12)).WithCssClass("col-sm-12"),
                                             FieldConfiguration.RadioGroup("AnswerEvaluationMatrixItemScaleID", null, new RadioGroupConfiguration()
                                             {
                                                 ShowClearButton = true,
                                                 GetItemsFromPropertyName = "ScaleItems",
                                                 GetItemsTextPropertyName = "Abbreviation",
                                                 GetItemsValuePropertyName = "EvaluationMatrixScaleItemID",
                                                 DataAwareness = new DataAwareChangeConfiguration()
                                                 {
                                                     PropertyName = "UseScale",
                                                     Type = DataAwareChangeTypeEnum.Equals,
                                                     Value = "true"
                                                 }
                                             }).WithCssClass("tw-assessment-matrix-radio-buttons tw-assessment-matrix-parent-item-radio-group col-sm-12")
                                         }).WithCssClass("tw-assessment-title-and-radio-group")
                                     }).WithCssClass("tw-assessment-matrix-parent-item"),

                                     // Row 2
                                     ContainerConfiguration.Horizontal(SizeConfiguration.Anchor95, new List<LayoutFieldConfiguration>()
                                     {
                                         FieldConfiguration.TextArea("AnswerDescription")
                                             .WithDataAwareness(new DataAwareChangeConfiguration()
                                             {
                                                 PropertyName = "UseDescriptionOrNarrative",
                                                 Type = DataAwareChangeTypeEnum.Equals,
                                                 Value = "true"
                                             }).WithCssClass("tw-assessment-matrix-item-description")
                                     }).WithCssClass("tw-assessment-matrix-parent-item"),

                                     // Subitems
                                     new InlineListConfiguration()
                                     {
                                         PropertyName="SubItems",
                                         DontAttachDefaultStyles=true,
                                         ListItemStyles= new Dictionary<string, string>(){
                                             {"border", "solid 1px #555"},
                                             {"border-radius","4px"},
                                             {"padding","10px"},
                                             {"margin-bottom","10px"}
                                         },
                                         CssClass="tw-assessment-matrix-sub-items-container",
                                         Items= new List<LayoutFieldConfiguration>(){
                                             // Row 1
                                             ContainerConfiguration.Horizontal(SizeConfiguration.Anchor95, new List<LayoutFieldConfiguration>()
                                             {
                                                 ContainerConfiguration.Horizontal(SizeConfiguration.Anchor95, new List<LayoutFieldConfiguration>()
                                                 {
                                                     FieldConfiguration.TemplateField("<div class=\"tw-assessment-matrix-subitem-title\">{{Title}}</div>").WithSize(SizeConfiguration.AnchorValue(12)).WithCssClass("col-sm-12"),
                                                     FieldConfiguration.TemplateField("<div style=\"font-style: italic; padding-left: 5px\">{{Description}}</div>").WithSize(SizeConfiguration.AnchorValue(12)).WithCssClass("col-sm-12"),
                                                     FieldConfiguration.RadioGroup("AnswerEvaluationMatrixItemScaleID", null, new RadioGroupConfiguration()
                                                     {
                                                         ShowClearButton = true,
                                                         GetItemsFromPropertyName = "ScaleItems",
                                                         GetItemsTextPropertyName = "Abbreviation",
                                                         GetItemsValuePropertyName = "EvaluationMatrixScaleItemID",
                                                         DataAwareness = new DataAwareChangeConfiguration()
                                                         {
                                                             PropertyName = "UseScale",
                                                             Type = DataAwareChangeTypeEnum.Equals,
                                                             Value = "true"
                                                         }
                                                     }).WithCssClass("tw-assessment-matrix-radio-buttons tw-assessment-matrix-sub-item-radio-group col-sm-12")
                                                 }).WithCssClass("tw-assessment-title-and-radio-group")
                                             }).WithCssClass("tw-assessment-matrix-sub-item"),
                                             // Row 2
                                             ContainerConfiguration.Horizontal(SizeConfiguration.Anchor95, new List<LayoutFieldConfiguration>()
                                             {
                                                 FieldConfiguration.TextArea("AnswerDescription")
                                                 .WithDataAwareness(new DataAwareChangeConfiguration()
                                                 {
                                                     PropertyName = "UseDescriptionOrNarrative",
                                                     Type = DataAwareChangeTypeEnum.Equals,
                                                     Value = "true"
                                                 }).WithCssClass("tw-assessment-matrix-subitem-description")
                                             }).WithCssClass("tw-assessment-matrix-sub-item")
                                         }
                                     }
                                }
                            }
                        }
                    },
                    FieldConfiguration.Button("ClearMatrix")
                     .WithDataAwareness(
                       new DataAwareChangeConfiguration()
                       {
                           PropertyName = "OriginCode",
                           Type = DataAwareChangeTypeEnum.Equals,
                           Value = "ADMIN"
                       }),
                    new InlineListConfiguration(){
                        CssClass="tw-top-toolbar",
                        Items = new List<LayoutFieldConfiguration>()
                        {
                            ContainerConfiguration.SimpleContainer(SizeConfiguration.Anchor100, new List<LayoutFieldConfiguration>()
                            {
                                 FieldConfiguration.Button("SaveNarrative"),
                                 FieldConfiguration.Button("SaveNarrativeAndBack"),
                                 FieldConfiguration.Button("SaveAndNext"),
                                 FieldConfiguration.Button("Next"),
                                 FieldConfiguration.Button("CheckSpelling"),
                                 FieldConfiguration.Button("Close")
                            }).WithCssClass("tw-toolbar-inner-wrapper")
                        }
                    }
                };

                // Only outside the portal, and for users that
                // PermissionHelper.CurrentUserIsJalmeVoAdmin accepts, a tab strip is appended
                // after the button bar. It holds a link to the registration period record and the
                // AssessmentNarrativeView narratives for it.
                if (!PermissionHelper.PageIsPortal && PermissionHelper.CurrentUserIsJalmeVoAdmin())
                {
                    items.Add(new TabConfiguration()
                    {
                        Size = SizeConfiguration.Anchor95AndHeight(400),
                        Items = new List<LayoutFieldConfiguration>()
                        {
                            new TabItemConfiguration()
                            {
                                // The first tab holds only the
                                // EditRegistrationJoinAssessmentPeriod button, relabelled in
                                // italics.
                                Label = LabelConfiguration.TextOnly("<em>Registration Join Assessment Period</em>"),
                                PanelLayout = "form",
                                Padding=20,
                                Closable=false,
                                Items=new List<LayoutFieldConfiguration>()
                                { FieldConfiguration.Button("EditRegistrationJoinAssessmentPeriod")
                                .WithLabel(LabelConfiguration.TextAndIcon("<em>Go to Registration Join AP</em>", "tw-icon-next")) }
                            },
                             SubviewConfiguration.SimpleAsFit("<em>Narratives</em>", typeof(AssessmentNarrativeView), "FORREGISTRATIONJOINASSESSMENTPERIOD"),
                        }
                    });
                }

                // DataFields lists every key the editor sends and receives, including the Canvas
                // and reflection values set on the narrative in EditNarrative. Keys that
                // SaveNarrative or the feedback actions read must appear here to come back in the
                // parameters.
                return new FormConfiguration()
                {
                    LayoutCommand = "EDITNARRATIVEFORM",
                    DataFields = new List<string>()
                        {
                            "AssessmentNarrativeID",
                            "AssessmentNarrativeTypeID",
                            "RegistrationJoinAssessmentPeriodID",
                            "RegistrationID", 
                            "AssessmentID", 
                            "AssessmentTitle", 
                            "AssessmentPeriodID", 
                            "NumericAssessment", 
                            "NarrativeText", 
                            "EvaluationMatrixID", 
                            "EvaluationMatrixTitle", 
                            "EvaluationMatrixItems", 
                            "UseDescription", 
                            "UseScale", 
                            "AnswerDescription", 
							"AnswerEvaluationMatrixItemScaleID", 
                            "MatrixData", 
                            "PublicMessage",
                            "ReadOnly",
                            "CourseTitle",
                            "PersonTitle",
                            "ProgramTitle",
                            "OriginCode",
                            "AssessmentEntryType",
                            "PercentageEntered",
                            "TeacherFeedbackInquiry",
                            "StudentFeedback",
                            "ShowStudentFeedback",
                            "FeedbackProviderID",
                            "HideNarrative",
                            "UseDescriptionOrNarrative",
                            "StudentProgramFeedback",
                            "ProgramFeedbackProviderID",
                            "ShowStudentProgramFeedback",
                            "TeacherProgramFeedbackInquiry", 
                            "CanvasNarrative", 
                            "CanvasNarrativeText", 
                            "ShowCanvas", 
                            "CanvasEnabled", 
                            "CanvasAssessmentNarrativeID", 
                            "ModifiedClientTime", 
                            "CanvasNarrativeModified", 
                            "CanvasNarrativeModifiedBy", 
                            "ModifiedByUserName", 
                            "CanvasAuthenticated",
                            "CourseID"
                        },
                    ListenForDataChanges = true,
                    FocusPropertyName = "AssessmentID", // Focus on assessment pickuplist for quick entry
                    TopToolbar = new List<ToolbarItemConfiguration>()
                    {
                        ToolbarItemConfiguration.Action("SaveNarrative"),
                        ToolbarItemConfiguration.Action("SaveNarrativeAndBack"),
                        ToolbarItemConfiguration.Action("SaveAndNext"),
                        ToolbarItemConfiguration.Action("Next"),
                        ToolbarItemConfiguration.Action("CheckSpelling"),
                        ToolbarItemConfiguration.Action("Close")
                    },
                    CssClass = "tw-assessment-portal-edit-form",
                    Items = items,
                    Reactions = new List<ReactionConfiguration>()
                    {
                        new ReactionConfiguration()
                        {
                            // The trigger name matches the WithPropertyName given to the
                            // PullCanvasGrades subview in the Canvas fieldset. A value arriving
                            // under that name runs this reaction.
                            Trigger = new ReactionTriggerConfiguration(new string[] { "PullCanvasGrades" }),
                            ReactionMethod = MethodConfiguration.ReactionLambdaMethod("MethodForPullCanvasGrades", p =>
                            {
                                // Copies three values only when all three keys are present. A
                                // pulled result holding CanvasNarrativeText, AssessmentID and
                                // PercentageEntered returns just those three. A result missing any
                                // one of them, or an empty or absent one, returns null.
                                var pulledGrades = p.GetValueOr<ParameterDictionary>("PullCanvasGrades", null);
                                var result = new ParameterDictionary();
                                if (pulledGrades != null && pulledGrades.Count > 0 && pulledGrades.ContainsKey("CanvasNarrativeText")
                                    && pulledGrades.ContainsKey("AssessmentID") && pulledGrades.ContainsKey("PercentageEntered"))
                                {
                                    result["CanvasNarrativeText"] = pulledGrades.GetValueOr<string>("CanvasNarrativeText", null);
                                    result["AssessmentID"] = pulledGrades.GetValueOr<Guid?>("AssessmentID", null);
                                    result["PercentageEntered"] = pulledGrades.GetValueOr<decimal?>("PercentageEntered", null);
                                    return result;
                                }
                                return null;
                            })
                        }
                    }
                };
            }
        }
        public LayoutConfiguration NarrativeForm
        {
            get
            {
                // The read-only narrative view inside each tab. It shows the public message, the
                // assessment or percentage, the narrative text and the matrices with disabled
                // radio groups. The Edit button's container has an Ignore rule on ReadOnly equal
                // to "true".
                return new FormConfiguration()
                {
                    LayoutCommand = "NARRATIVEFORM",
                    DataFields = new List<string>()
                    {
                        "AssessmentNarrativeID",
                        "AssessmentNarrativeTypeID",
                        "RegistrationJoinAssessmentPeriodID",
                        "RegistrationID", 
                        "AssessmentID", 
                        "AssessmentTitle", 
                        "PercentageEnteredFormatted",
                        "AssessmentEntryType",
                        "AssessmentPeriodID", 
                        "NumericAssessment", 
                        "NarrativeText", 
                        "EvaluationMatrixID", 
                        "EvaluationMatrixTitle", 
                        "EvaluationMatrixItems", 
                        "UseDescription", 
                        "UseScale", 
                        "AnswerDescription", 
                        "AnswerEvaluationMatrixItemScaleID", 
                        "MatrixData", 
                        "PublicMessage",
                        "ReadOnly"
                    },
                    ListenForDataChanges = true,
                    Items = new List<LayoutFieldConfiguration>()
                    {
                        ContainerConfiguration.Horizontal(SizeConfiguration.Anchor95,
                        new List<LayoutFieldConfiguration>()
                        {
                            ContainerConfiguration.Horizontal(SizeConfiguration.Anchor95,
                            new List<LayoutFieldConfiguration>()
                            {
                                FieldConfiguration.TemplateField("{{PublicMessage}}")
                            }),
                            ContainerConfiguration.Horizontal(SizeConfiguration.Anchor95,
                            new List<LayoutFieldConfiguration>()
                            {
                                FieldConfiguration.TemplateField("<div class='tw-special-announcement-container well' style='display: none'><strong><span class='icon-lightbulb btn-danger btn no-hover'></span> &nbsp; Did You Know?</strong><br/> You can save a lot of time by using the 'Write Reports' tab to write your student evaluations instead of writing them here. Close this page by clicking the yellow 'Back' button and then look for the 'Write Reports' tab to get started!</div>").WithCssClass("tw-dyk-write-reports-advice"),
                                FieldConfiguration.Button("EditNarrative")
                            }).WithDataAwareness(new DataAwareChangeConfiguration(){Type = DataAwareChangeTypeEnum.Ignore,  PropertyName = "ReadOnly", Value = "true"})
                        }),
                        FieldConfiguration.TemplateField(
                            @"Assessment: {{#equal AssessmentEntryType 'LetterGrade'}}{{AssessmentTitle}}{{/equal}}
                                                            {{#equal AssessmentEntryType 'Percentage'}}{{PercentageEnteredFormatted}}{{/equal}}"),
                        FieldConfiguration.TextArea("NarrativeText")
                            .WithTemplate("{{NarrativeText}}")
                            .WithSize(SizeConfiguration.Anchor95AndHeight(320)),
                        new InlineListConfiguration(){
                            PropertyName="MatrixData",
                            Items = new List<LayoutFieldConfiguration>()
                            {
                                FieldConfiguration.TemplateField("<h4>{{EvaluationMatrixTitle}}</h4>"),
                                FieldConfiguration.TemplateField("{{#unless HideKeyOnPortal}}{{#if ScaleItems}}Scale Key:<br/>{{#each ScaleItems}}{{Abbreviation}}{{#if Description}}: {{Description}} {{else}}&nbsp;{{/if}}{{#notEmpty Title}} ({{Title}}) {{/notEmpty}}<br/>{{/each}}{{/if}}{{/unless}}"),
                                new InlineListConfiguration(){
                                        PropertyName="EvaluationMatrixItems",
                                        DontAttachDefaultStyles=true,
                                        ListItemStyles= new Dictionary<string, string>(){
                                            {"border", "solid 1px #555"},
                                            {"border-radius","4px"},
                                            {"padding","10px"},
                                            {"margin-bottom","10px"}
                                        },
                                        Items= new List<LayoutFieldConfiguration>(){
                                            // Row 1
                                            ContainerConfiguration.Horizontal(SizeConfiguration.Anchor95, new List<LayoutFieldConfiguration>()
                                            {
                                                FieldConfiguration.TemplateField("<div style=\"padding-left: 5px; font-size: 1.1em\">{{Title}}</div>").Flex(6),
                                                FieldConfiguration.RadioGroup("AnswerEvaluationMatrixItemScaleID", null, new RadioGroupConfiguration()
                                                {
                                                    Disabled = true,
                                                    GetItemsFromPropertyName = "ScaleItems",
                                                    GetItemsTextPropertyName = "Abbreviation",
                                                    GetItemsValuePropertyName = "EvaluationMatrixScaleItemID",
                                                    DataAwareness = new DataAwareChangeConfiguration()
                                                    {
                                                        PropertyName = "UseScale",
                                                        Type = DataAwareChangeTypeEnum.Equals,
                                                        Value = "true"
                                                    }
                                                }).Flex(7)             
                                            }),
                                            
                                            // Row 2
                                            ContainerConfiguration.Horizontal(SizeConfiguration.Anchor95, new List<LayoutFieldConfiguration>()
                                            {
                                                FieldConfiguration.TemplateField("{{#notEmpty AnswerDescription}}Description: {{AnswerDescription}}{{/notEmpty}}")
                                                    .WithDataAwareness(new DataAwareChangeConfiguration()
                                                    {
                                                        PropertyName = "UseDescriptionOrNarrative",
                                                        Type = DataAwareChangeTypeEnum.Equals,
                                                        Value = "true"
                                                    })                                                      
                                            }),

                                            // Subitems
                                            ContainerConfiguration.Horizontal(SizeConfiguration.Anchor95, new List<LayoutFieldConfiguration>()
                                            {
                                                new InlineListConfiguration()
                                                {
                                                    // Sub-items render under their parent item with the
                                                    // same title, disabled radio group and answer text
                                                    // as the items themselves.
                                                    PropertyName="SubItems",
                                                    DontAttachDefaultStyles=true,
                                                    ListItemStyles= new Dictionary<string, string>(){
                                                        {"border", "solid 1px #555"},
                                                        {"border-radius","4px"},
                                                        {"padding","10px"},
                                                        {"margin-bottom","10px"}
                                                    },
                                                    Items= new List<LayoutFieldConfiguration>(){
                                                        // Row 1
                                                        ContainerConfiguration.Horizontal(SizeConfiguration.Anchor95, new List<LayoutFieldConfiguration>()
                                                        {
                                                            FieldConfiguration.TemplateField("<div style=\"padding-left: 5px; font-size: 1.1em\">{{Title}}</div>").Flex(6),
                                                            FieldConfiguration.RadioGroup("AnswerEvaluationMatrixItemScaleID", null, new RadioGroupConfiguration()
                                                            {
                                                                Disabled = true,
                                                                GetItemsFromPropertyName = "ScaleItems",
                                                                GetItemsTextPropertyName = "Abbreviation",
                                                                GetItemsValuePropertyName = "EvaluationMatrixScaleItemID",
                                                                DataAwareness = new DataAwareChangeConfiguration()
                                                                {
                                                                    PropertyName = "UseScale",
                                                                    Type = DataAwareChangeTypeEnum.Equals,
                                                                    Value = "true"
                                                                }
                                                            }).Flex(7)                         
                                                        }),
                                                        // Row 2
                                                        ContainerConfiguration.Horizontal(SizeConfiguration.Anchor95, new List<LayoutFieldConfiguration>()
                                                        {
                                                            FieldConfiguration.TemplateField("{{#notEmpty AnswerDescription}}Description: {{AnswerDescription}}{{/notEmpty}}")
                                                            .WithDataAwareness(new DataAwareChangeConfiguration()
                                                            {
                                                                PropertyName = "UseDescriptionOrNarrative",
                                                                Type = DataAwareChangeTypeEnum.Equals,
                                                                Value = "true"
                                                            })
                                                        })
                                                    }
                                                }
                                            })
                                       }
                                   }
                               }
                        }
                    }
                };
            }
        }

        public LayoutConfiguration CourseAssessmentsReadOnlyFormNoBack
        {
            get
            {
                // A new copy of the read-only course form with its toolbar removed, so neither
                // ViewGradebook nor Close appears.
                var c = CourseAssessmentsReadOnlyForm;
                c.LayoutCommand = "COURSEASSESSMENTSREADONLYFORMNOBACK";
                c.TopToolbar = null;
                return c;
            }
        }

        public LayoutConfiguration CourseAssessmentsReadOnlyForm
        {
            get
            {
                // Previews all final course assessments. The course description comes first, then
                // one collapsed box per assessment period listing each student's assessment or
                // percentage, narratives and matrices. The script defines two print functions that
                // add or remove the no-pagebreak class on every assessment block before calling
                // window.print().
                return new FormConfiguration()
                {
                    LayoutCommand = "COURSEASSESSMENTSREADONLYFORM",
                    DataFields = new List<string>() { "CourseID", "Description", "AssessmentPeriods", "Title", "TermTitle", "Matrices" },
                    IgnoreDirty = true,
                    ListenForDataChanges = true,
                    Label = LabelConfiguration.TextOnly("{{Title}} ({{TermTitle}})"),
                    TopToolbar = new List<ToolbarItemConfiguration>() { ToolbarItemConfiguration.Action("ViewGradebook"), ToolbarItemConfiguration.Action("Close") },
                    CssClass = "tw-assessment-portal-preview-form",
                    Items = new List<LayoutFieldConfiguration>()
                    {
                        FieldConfiguration.TemplateField(@"
                            <script>function printWithoutPageBreak(elem) {
                                var d = document.getElementsByClassName('tw-assessment-inline-field')
                                for (i = 0; i < d.length; i++) {
                                    d[i].classList.add('tw-assessment-inline-field-no-pagebreak')
                                }
                                window.print();
                            }

                            function printWithPageBreak(elem) {
                                var d = document.getElementsByClassName('tw-assessment-inline-field')
                                for (i = 0; i < d.length; i++) {
                                    d[i].classList.remove('tw-assessment-inline-field-no-pagebreak')
                                }
                                window.print();

                            }</script>    
                            <span class='btn btn-app btn-xs btn-info' style='position:absolute;right:110px;top:0;width: 100px;z-index:1000;' onclick='printWithoutPageBreak(this)'><i class='icon-print'></i>Print Without<br />Pagebreaks</span>"),
                        FieldConfiguration.TemplateField("<span class='btn btn-app btn-xs btn-info' style='position:absolute;right:0;top:0;width: 100px;z-index:1000;' onclick='printWithPageBreak(this)'><i class='icon-print'></i>Print With<br />Pagebreaks</span>"),
                        FieldConfiguration.TemplateField("{{#notEmpty Description}}<div class='tw-assessment-description-container'><h2 class='tw-nv-title' style='margin: 5px 0;' >Class Description</h2> <div class='tw-assessment-inline-field'>{{Description}}</div></div>{{/notEmpty}}"),
                        new InlineListConfiguration(){
                            DontAttachDefaultStyles=true,
                            PropertyName = "AssessmentPeriods",
                            CssClass="tw-preview-reports-collasible-boxes",
                            Items = new List<LayoutFieldConfiguration>()
                            {
                                new BoxFormConfiguration(){
                                 // Each period box starts collapsed, and its label template ends
                                 // in "[+/-]".
                                 Collapsed = true,
                                   Label = LabelConfiguration.TextOnly("{{AssessmentPeriodTypeTitle}} [+/-]"),
                                   CssClass="",
                                   Items = new List<LayoutFieldConfiguration>()
                                            {
                                                new InlineListConfiguration(){
                                                    // A period without registrations shows "No
                                                    // assessments for this period." instead of an empty
                                                    // box.
                                                    EmptyTemplate="No assessments for this period.",
                                                    DontAttachDefaultStyles=true,
                                                    PropertyName="RegistrationJoinAssessments",
                                                    ListItemStyles= new Dictionary<string, string>(){
                                                        {"margin-bottom","10px"},
                                                        {"border-bottom","solid 1px #666"},
                                                    },
                                                    CssClass="tw-assessment-inline-field",
                                                    Items = new List<LayoutFieldConfiguration>()
                                                    {
                                                        FieldConfiguration.TemplateField(@"<div class='tw-assessment-student-title'>
                                                    <h4 class='text-primary'>{{StudentTitle}} <i class='icon-angle-double-right'></i> 
                                                        <span class='text-warning'>
                                                            {{#equal AssessmentEntryType 'LetterGrade'}}{{AssessmentTitle}}{{/equal}}
                                                            {{#equal AssessmentEntryType 'Percentage'}}{{PercentageEnteredFormatted}}{{/equal}}
                                                        </span></h4>
                                                    </div>"),
                                                        new InlineListConfiguration()
                                                        {
                                                            ListItemStyles= new Dictionary<string, string>(){
                                                                {"margin-bottom","5px"},
                                                                {"margin-left","10px"},
                                                            },
                                                            DontAttachDefaultStyles=true,
                                                            PropertyName="AssessmentNarratives",
                                                            CssClass="tw-assessment-narratives-container",
                                                            Items = new List<LayoutFieldConfiguration>()
                                                            {
                                                                FieldConfiguration.TemplateField("{{#equal AssessmentNarrativeTypeCode 'GRID'}}<span class='tw-assessment-grid-true'>{{NarrativeText}}</span>{{/equal}}{{#notEqual AssessmentNarrativeTypeCode 'GRID'}}<span class='tw-assessment-grid-false'>{{NarrativeText}}</span>{{/notEqual}}")
                                                            }
                                                        },
                                                        new InlineListConfiguration()
                                                            {
                                                                PropertyName="Matrices",
                                                                CssClass="tw-assessment-matrices-container",
                                                                Items = new List<LayoutFieldConfiguration>()
                                                                {
                                                                    FieldConfiguration.TemplateField("<h3 class='tw-nv-title' style='margin: 5px 0;' >{{EvaluationMatrixTitle}}</h3>"),
                                                                    FieldConfiguration.TemplateField("{{#unless HideKeyOnPortal}}{{#if ScaleItems}}Scale Key:<br/>{{#each ScaleItems}}{{Abbreviation}}{{#if Description}}: {{Description}} {{else}}&nbsp;{{/if}}{{#notEmpty Title}} ({{Title}}) {{/notEmpty}}<br/>{{/each}}{{/if}}{{/unless}}"),
                                                                    new InlineListConfiguration(){
                                                                            PropertyName="EvaluationMatrixItems",
                                                                            DontAttachDefaultStyles=true,
                                                                            CssClass="tw-assessment-matrix-parent-items-container",
                                                                            ListItemStyles= new Dictionary<string, string>(){
                                                                                {"border", "solid 1px #555"},
                                                                                {"border-radius","4px"},
                                                                                {"padding","10px"},
                                                                                {"margin-bottom","10px"}
                                                                            },
                                                                            Items= new List<LayoutFieldConfiguration>(){
                                                                                // Row 1
                                                                                ContainerConfiguration.Horizontal(SizeConfiguration.Anchor95, new List<LayoutFieldConfiguration>()
                                                                                {
                                                                                    ContainerConfiguration.Horizontal(SizeConfiguration.Anchor95, new List<LayoutFieldConfiguration>()
                                                                                    {
                                                                                        FieldConfiguration.TemplateField("<div class='tw-assessment-matrix-item-title'>{{Title}}</div>").WithSize(SizeConfiguration.AnchorValue(12)).WithCssClass("col-sm-12"),
                                                                                        FieldConfiguration.TemplateField("<div style=\"font-style: italic\">{{Description}}</div>").WithSize(SizeConfiguration.AnchorValue(12)).WithCssClass("col-sm-12"),
                                                                                        FieldConfiguration.RadioGroup("AnswerEvaluationMatrixItemScaleID", null, new RadioGroupConfiguration()
                                                                                        {
                                                                                            Disabled=true,
                                                                                            GetItemsFromPropertyName = "ScaleItems",
                                                                                            GetItemsTextPropertyName = "Abbreviation",
                                                                                            GetItemsValuePropertyName = "EvaluationMatrixScaleItemID",
                                                                                            DataAwareness = new DataAwareChangeConfiguration()
                                                                                            {
                                                                                               PropertyName = "UseScale",
                                                                                               Type = DataAwareChangeTypeEnum.Equals,
                                                                                               Value = "true"
                                                                                            }
                                                                                        }).WithCssClass("tw-assessment-matrix-radio-buttons tw-assessment-matrix-parent-item-radio-group col-sm-12")
                                                                                    }).WithCssClass("tw-assessment-title-and-radio-group")
                                                                                }).WithCssClass("tw-assessment-matrix-parent-item"),
                                                                                // Row 2
                                                                                ContainerConfiguration.Horizontal(SizeConfiguration.Anchor95, new List<LayoutFieldConfiguration>()
                                                                                {
                                                                                    FieldConfiguration.TemplateField("{{#notEmpty AnswerDescription}}<div class='tw-assessment-matrix-item-description'><span class='tw-tw-assessment-matrix-item-description-label' style='display: none /* Hidden upon request from client */'>Description:</span> <span class='tw-tw-assessment-matrix-item-description-content'>{{AnswerDescription}}</span></div>{{/notEmpty}}").WithDataAwareness(new DataAwareChangeConfiguration()
                                                                                    {
                                                                                        PropertyName = "UseDescriptionOrNarrative",
                                                                                        Type = DataAwareChangeTypeEnum.Equals,
                                                                                        Value = "true"
                                                                                    })
                                                                                }).WithCssClass("tw-assessment-matrix-parent-item"),

                                                                                // Subitems
                                                                                ContainerConfiguration.Horizontal(SizeConfiguration.Anchor95, new List<LayoutFieldConfiguration>()
                                                                                {
                                                                                    new InlineListConfiguration()
                                                                                    {
                                                                                        // Sub-items in the preview follow the parent-item
                                                                                        // layout, with the radio group disabled and the
                                                                                        // answer text wrapped in labelled spans.
                                                                                        PropertyName="SubItems",
                                                                                        DontAttachDefaultStyles=true,
                                                                                        CssClass="tw-assessment-matrix-sub-items-container",
                                                                                        ListItemStyles= new Dictionary<string, string>(){
                                                                                            {"border", "solid 1px #555"},
                                                                                            {"border-radius","4px"},
                                                                                            {"padding","10px"},
                                                                                            {"margin-bottom","10px"}
                                                                                        },
                                                                                        Items= new List<LayoutFieldConfiguration>(){
                                                                                            // Row 1
                                                                                            ContainerConfiguration.Horizontal(SizeConfiguration.Anchor95, new List<LayoutFieldConfiguration>()
                                                                                            {
                                                                                                ContainerConfiguration.Horizontal(SizeConfiguration.Anchor95, new List<LayoutFieldConfiguration>()
                                                                                                {
                                                                                                    FieldConfiguration.TemplateField("<div class='tw-assessment-matrix-subitem-title'>{{Title}}</div>").WithSize(SizeConfiguration.AnchorValue(12)).WithCssClass("col-sm-12"),
                                                                                                    FieldConfiguration.TemplateField("<div style=\"font-style: italic; padding-left: 5px\">{{Description}}</div>").WithSize(SizeConfiguration.AnchorValue(12)).WithCssClass("col-sm-12"),
                                                                                                    FieldConfiguration.RadioGroup("AnswerEvaluationMatrixItemScaleID", null, new RadioGroupConfiguration()
                                                                                                    {
                                                                                                        Disabled=true,
                                                                                                        GetItemsFromPropertyName = "ScaleItems",
                                                                                                        GetItemsTextPropertyName = "Abbreviation",
                                                                                                        GetItemsValuePropertyName = "EvaluationMatrixScaleItemID",
                                                                                                        DataAwareness = new DataAwareChangeConfiguration()
                                                                                                        {
                                                                                                            PropertyName = "UseScale",
                                                                                                            Type = DataAwareChangeTypeEnum.Equals,
                                                                                                            Value = "true"
                                                                                                        }
                                                                                                    }).WithCssClass("tw-assessment-matrix-radio-buttons tw-assessment-matrix-sub-item-radio-group col-sm-12")
                                                                                                }).WithCssClass("tw-assessment-title-and-radio-group")
                                                                                            }).WithCssClass("tw-assessment-matrix-sub-item"),
                                                                                            // Row 2
                                                                                            ContainerConfiguration.Horizontal(SizeConfiguration.Anchor95, new List<LayoutFieldConfiguration>()
                                                                                            {
                                                                                                FieldConfiguration.TemplateField("{{#notEmpty AnswerDescription}}<div class='tw-assessment-matrix-subitem-description'><span class='tw-aromsd-label'>Description:</span> <span class='tw-aromsd-content'>{{AnswerDescription}}</span></div>{{/notEmpty}}").WithDataAwareness(new DataAwareChangeConfiguration()
                                                                                                {
                                                                                                    PropertyName = "UseDescriptionOrNarrative",
                                                                                                    Type = DataAwareChangeTypeEnum.Equals,
                                                                                                    Value = "true"
                                                                                                })
                                                                                            }).WithCssClass("tw-assessment-matrix-sub-item")
                                                                                        }
                                                                                    }
                                                                                })
                                                                       }
                                                                   }
                                                                }
                                                            }
                                                    }


                                                }
                                            }
                                }
                            }
                        }
                    }
                };
            }
        }
        #endregion
    }
}
