/*
 * Defines the NiceView variant of the student CRUD view as a set of property getters. Each getter
 * builds a fresh configuration object for the admin framework. There are three kinds: states that
 * load data for a form, actions that run a method and may change data, and view links that open
 * other views or reports. A method is bound either as a lambda over the incoming
 * ParameterDictionary or by naming a method on an App class. Because every getter constructs a new
 * object, one getter can take another's result and override fields without affecting later reads,
 * as ForCourseForAssociate does with ForCourse. The report actions deserialize a fixed JSON block
 * of report defaults, and DownloadAsPdf then adds IDs from the request before running the report.
 */
using System;
using System.Collections.Generic;
using Galsanex.Common.Admin;
using Galsanex.Common.Admin.Views;
using Galsanex.Common.Lib;
using Galsanex.Platform.Application.Views.Emailing.Registrations;
using Galsanex.Platform.Application.Reporting;
using System.Web.SessionState;

namespace Galsanex.Platform.Application.Views
{
    public partial class StudentView : CrudViewBaseSimple<Student, Student.Full, Student.App, Data.tw_Student, Guid>
    {

        public partial class NiceView : StudentView
        {
            /// <summary>
            /// State FORCOURSE returns one course's students as a PagedResult for the FORCOURSEFORM
            /// layout, and declares that it touches AssessmentNarrative and Registration records.
            /// </summary>
            public StateConfiguration ForCourse
            {
                get
                {
                    StateConfiguration forCourse = new StateConfiguration();
                    forCourse.Command = "FORCOURSE";
                    forCourse.LayoutCommand = "FORCOURSEFORM";
                    forCourse.OperatingOnTypes = new List<Type> { typeof(AssessmentNarrative), typeof(Registration) };

                    forCourse.Method = MethodConfiguration.LambdaMethod(new Func<ParameterDictionary, object>(p =>
                    {
                        // A missing CourseID falls back to Guid.Empty rather than throwing here,
                        // so an absent value and an explicit empty value both reach the same check
                        // two lines below.
                        Guid courseIDValue = p.GetValueOr<Guid>("CourseID", Guid.Empty);
                        // ShowLeft stays null when absent and is passed to GetListByCourseID
                        // unchanged, together with the request's query modifiers and this view's
                        // full type name.
                        String showLeft = p.GetValueOr<String>("ShowLeft", null);

                        // The check comes before the query, so GetListByCourseID runs only after
                        // this validation has returned.
                        ValidateParameter.EnsureGuidIsNotEmpty<NiceView>(courseIDValue, nameof(CourseID), "ForCourse Lambda", true);

                        PagedResult<Student.Full> pr = Student.App.GetListByCourseID(courseIDValue, p.GetQueryModifiers(), showLeft, typeof(NiceView).GetFullName());
                        return pr;
                    }));

                    return forCourse;
                }
            }

            public StateConfiguration ForCourseForAssociate
            {
                get
                {
                    // Starts from a new ForCourse instance, keeping its OperatingOnTypes and
                    // replacing command, layout and method. ForCourse's lambda, and with it the
                    // CourseID check, no longer runs, because the method is swapped for
                    // GetListByCourseIDForAssociate.
                    StateConfiguration forCourse = ForCourse;
                    forCourse.LayoutCommand = "FORCOURSEFORASSOCIATEFORM";
                    forCourse.Command = "FORCOURSEFORASSOCIATE";
                    forCourse.Method = MethodConfiguration.MethodInvoke(typeof(Student.App), nameof(Student.App.GetListByCourseIDForAssociate));

                    return forCourse;
                }
            }


            /// <summary>
            /// State MYCOURSES has no lambda of its own: its data comes entirely from the bound
            /// Course.App method, and this view adds no parameter checks.
            /// </summary>
            public StateConfiguration MyCourses
            {
                get
                {
                    StateConfiguration myCourses = new StateConfiguration();
                    myCourses.Command = "MYCOURSES";
                    myCourses.LayoutCommand = "MYCOURSESFORM";

                    myCourses.Method = MethodConfiguration.MethodInvoke(typeof(Course.App), nameof(Course.App.GetForLoggedInForCurrentTerm));

                    return myCourses;
                }
            }


            /// <summary>
            /// Reuses the base Edit state and changes only how it opens and its title. The label is
            /// the template {{PersonTitle}} rather than fixed text.
            /// </summary>
            public override StateConfiguration Edit
            {
                get
                {
                    StateConfiguration edit = base.Edit;
                    edit.Launch = Common.Admin.Views.LaunchConfiguration.InlineSlide;


                    edit.Label = LabelConfiguration.TextOnly("{{PersonTitle}}");


                    return edit;
                }
            }

            /// <summary>
            /// State ADDSTUDENT only reads the course for the add-student form. The registration
            /// itself is made by the DoAddStudent action, which binds RegisterStudentForCourse.
            /// </summary>
            public StateConfiguration AddStudent
            {
                get
                {
                    StateConfiguration addStudent = new StateConfiguration();
                    addStudent.Command = "ADDSTUDENT";
                    addStudent.LayoutCommand = "ADDSTUDENTFORM";
                    addStudent.Label = LabelConfiguration.TextAndIcon("Add Student", "tw-icon-addnew");

                    addStudent.Method = MethodConfiguration.LambdaMethod(new Func<ParameterDictionary, object>(p =>
                    {
                        Guid? courseIDValue = p.GetValueOr<Guid?>("CourseID", null);
                        // Unlike ForCourse, a missing CourseID throws at once instead of falling
                        // back to Guid.Empty, since the course is loaded by ID on the next step.
                        if (courseIDValue == null) { throw new Exception($"A CourseID was not provided to {nameof(AddStudent)}!  This cannot be.  Please contact tech support."); }

                        var course = Course.App.Get(courseIDValue.Value);

                        // Returns a one-element list of anonymous Key/Value pairs, mapping course
                        // ID to course title.
                        var tempList = new List<object>
                        {
                            new { Key = course.CourseID, Value = course.Title}
                        };

                        return tempList ;
                    }));

                    return addStudent;
                }
            }


            /// <summary>
            /// Works like AddStudent but for a Canvas user. Both CourseID and CanvasUserID are
            /// required, and the single list entry also carries the Canvas user ID.
            /// </summary>
            public StateConfiguration AddStudentFromCanvas
            {
                get
                {
                    StateConfiguration addStudentFromCanvas = new StateConfiguration();
                    addStudentFromCanvas.Command = "AddStudentFromCanvas";
                    addStudentFromCanvas.LayoutCommand = "AddStudentFromCanvasForm";
                    addStudentFromCanvas.Label = LabelConfiguration.TextAndIcon("Add Student", "tw-icon-addnew");

                    addStudentFromCanvas.Method = MethodConfiguration.LambdaMethod(new Func<ParameterDictionary, object>(p =>
                    {
                        Guid? courseIDValue = p.GetValueOr<Guid?>("CourseID", null);
                        if (courseIDValue == null) { throw new Exception($"A CourseID was not provided to {nameof(AddStudent)}!  This cannot be.  Please contact tech support."); }

                        int? canvasUserIDValue = p.GetValueOr<int?>("CanvasUserID", null);
                        // This check runs before the course is loaded, so a missing Canvas user ID
                        // fails without a course lookup.
                        if (canvasUserIDValue == null) { throw new Exception("Could not find Canvas User ID"); }

                        var course = Course.App.Get(courseIDValue.Value);

                        // The entry has three properties here, Key, Value and CanvasUserID, where
                        // AddStudent's has two.
                        var tempList = new List<object>
                        {
                            new { Key = course.CourseID, Value = course.Title, CanvasUserID = canvasUserIDValue}
                        };

                        return tempList;
                    }));

                    return addStudentFromCanvas;
                }
            }

            /// <summary>
            /// Action that produces an assessment report as a PDF file download, requiring a
            /// selected row and auto-selecting the first. It has three parts: reading bytes from
            /// the result, a templating step that computes the file name, and the method that runs
            /// the report.
            /// </summary>
            public ActionConfiguration DownloadAsPdf
            {
                get
                {
                    ActionConfiguration downloadReport = new ActionConfiguration();

                    downloadReport.Command = "DOWNLOADASPDF";
                    downloadReport.Label = LabelConfiguration.TextAndIcon("Download Assessment Report", "tw-icon-download");
                    downloadReport.Selection = SelectionConfiguration.IsRequiredAndAutoSelectFirst();

                    // The placeholder refers to AssessmentReportFileName, the key that the
                    // templating lambda below writes into the parameters.
                    downloadReport.DownloadFilename = "{{AssessmentReportFileName}}.pdf";

                    downloadReport.GetDownloadData = new Func<ResultConfiguration, byte[]>(result =>
                    {
                        // The as cast yields null instead of throwing when result.List holds
                        // anything other than a byte array.
                        byte[] returnResult = result.List as byte[];
                        return returnResult;
                    });

                    downloadReport.IsFileDownload = true;

                    // Computes the download file name. Example: with EnrollmentID set, Firstname
                    // A, Lastname B, Title Math and a period whose PublicMessage is Fall, the name
                    // is A_B_Math_Fall_Assessment_Report and the file
                    // A_B_Math_Fall_Assessment_Report.pdf. Without EnrollmentID it is
                    // Math_Fall_Assessment_Reports, with a plural ending.
                    downloadReport.DownloadGetAdditionalParametersForTemplating = MethodConfiguration.LambdaMethod(new Func<ParameterDictionary, object>(p =>
                    {
                        Guid? enrollmentID = p.GetValueOr<Guid?>("EnrollmentID");
                        Guid? assessmentPeriodID = p.GetValueOr<Guid?>("AssessmentPeriodID");

                        // Stays empty when no AssessmentPeriodID is supplied, which leaves a
                        // doubled underscore in the name, for example Math__Assessment_Reports.
                        var assessPeriod = "";

                        if (assessmentPeriodID != null)
                        {
                            assessPeriod = AssessmentPeriod.App.Get(assessmentPeriodID.Value).PublicMessage;
                        }

                        // Each name part is read with an empty-string default, so a missing
                        // Firstname, Lastname or Title leaves an empty segment rather than
                        // failing.
                        if (enrollmentID != null)
                        {
                            p["AssessmentReportFileName"] = $"{p.GetValueOr<String>("Firstname", "")}_{p.GetValueOr<String>("Lastname", "")}_{p.GetValueOr<String>("Title", "")}_{assessPeriod}_Assessment_Report";
                        }
                        else
                        {
                           p["AssessmentReportFileName"] = $"{p.GetValueOr<String>("Title", "")}_{assessPeriod}_Assessment_Reports";
                        }


                        // Returns the same dictionary it was given, now carrying
                        // AssessmentReportFileName.
                        return p;
                    }));

                    // Runs EndOfSemesterStyle1Report. Settings start from the fixed JSON defaults,
                    // the request's IDs are written over them, and the helper's result is returned
                    // as the action's result.
                    downloadReport.Method = MethodConfiguration.LambdaMethod(new Func<ParameterDictionary, object>(p =>
                    {
                        var ReportType = typeof(Reporting.ReportNew.EndOfSemester.EndOfSemesterStyle1Report).GetFullName();

                        // This writes into the incoming p, so the caller's dictionary also carries
                        // the report type after the lambda runs.
                        p["ReportType"] = ReportType;

                        // Fixed layout and content settings that every request starts from; only
                        // the keys set below change per call. The same text appears in
                        // ViewAssessmentReport, so both report paths begin from identical
                        // settings.
                        string defaultDictionary = @"{""Style"":""0"", ""CoverSheet"":""No"", ""ShowFirstPageWatermark"":false, ""ShowReportTitleOnCover"":false, ""AlternativeTermTitleOnCover"":"""", ""ShowLogoOnCoverSheet"":true, ""URLForAlternativeLogoOnCoverSheet"":"""", ""EnableBordersForLayoutTesting"":false, ""LogoOnCoverSheetVerticalLocation"":""200"", ""CoverSheetStudentNameFontSize"":""36"", ""CoverSheetStudentNameVerticalLocation"":""510"", ""CoverSheetStudentProgramFontSize"":""18"", ""CoverSheetStudentProgramVerticalLocation"":""590"", ""CoverSheetTermFontSize"":""14"", ""CoverSheetTermVerticalLocation"":""627"", ""CoverSheetSchoolNameFontSize"":""14"", ""CoverSheetSchoolNameVerticalLocation"":""670"", ""CoverSheetSchoolAddressFontSize"":""14"", ""CoverSheetSchoolAddressVerticalLocation"":""698"", ""CoverSheetReportTitleFontSize"":""14"", ""CoverSheetReportTitleVerticalLocation"":""741"", ""ShowCourseAttendance"":false, ""ShowAttendance"":""No"", ""ShowAttendanceStyle"":""Term"", ""ShowAbsentAndTardy"":false, ""ShowTeacher"":true, ""ShowTeacherSalutation"":true, ""ShowSemester"":false, ""ShowGrades"":true, ""ShowCourseDescription"":false, ""CourseDescriptionHeader"":"""", ""ItalicizeCourseDescription"":true, ""ShowNarrative"":true, ""NarrativeHeader"":""Comments:"", ""ShowCanvasNarrative"":false, ""CanvasNarrativeHeader"":""Canvas Narrative: "", ""ShowGradebooks"":false, ""ShowLogo"":true, ""ShowSchoolName"":true, ""ShowMatrixes"":true, ""ShowComparisonMatrixes"":false, ""ShowKey"":""Above"", ""PrintMatrixKeysOnSeparatePage"":false, ""HideEmptyMatrixLineItems"":false, ""MatrixTitleFontSize"":""10"", ""MatrixAbbreviationTitleFontSize"":""10"", ""ForceMatrixToNewPageToFit"":false, ""ShowTranscriptSemesterSummary"":false, ""ShowTranscriptFullSummary"":false, ""TranscriptFullStartProgramID"":""df78902c-c0ee-4082-ba06-6148536bd8ec"", ""TranscriptFullEndProgramID"":""154555b8-fd3d-4190-af33-f0e39fb0066a"", ""ForceCourseSectionGrouping"":true, ""RemovePageBreakBetweenStudents"":false, ""ForceNewPageForEachCourse"":false, ""ReportMessageHeader"":"""", ""ReportMessageFooter"":"""", ""BlockTitle"":""Main Lessons"", ""ClassesTitle"":""Classes"", ""ReportTitle"":""Block Reports"", ""TitleFont"":""Arial"", ""ReportFileName"":""End of Semester Report"", ""PrintSignaturePage"":false, ""SignaturePageMessage"":"""", ""ShowLeftSignatureLine"":false, ""LeftSignatureLabel"":""Name, Title"", ""ShowRightSignatureLine"":false, ""RightSignatureLabel"":""Name, Title"", ""SignatureDateLocation"":""Center"", ""Inhouse"":false, ""DuplexPrint"":false, ""ZipPDFs"":false}";
                        Dictionary<string, object> d3 = Galsanex.Common.Lib.Ajax.JsonSerializer.Deserialize(defaultDictionary) as Dictionary<string, object>;

                        // The defaults are parsed on every call, so each run gets its own
                        // dictionary, and the edits below never leak into later runs.
                        var ReportParameters = new ParameterDictionary(d3);

                        //edit the dicionary values

                        ReportParameters["ReportType"] = ReportType;
                        // Each ID is copied as a nullable Guid, so an absent value is stored as
                        // null rather than left out of the report parameters.
                        ReportParameters["AssessmentPeriodID"] = p.GetValueOr<Guid?>("AssessmentPeriodID");
                        ReportParameters["TermID"] = p.GetValueOr<Guid?>("TermID");
                        ReportParameters["EnrollmentID"] = p.GetValueOr<Guid?>("EnrollmentID");
                        ReportParameters["CourseID"] = p.GetValueOr<Guid?>("CourseID");
                        // ForReportProgramID wins when present; otherwise ProgramID is used, and
                        // null is stored when neither is given.
                        ReportParameters["ProgramID"] = p.GetValueOr<Guid?>("ForReportProgramID", p.GetValueOr<Guid?>("ProgramID"));


                        // Compiles the report
                        var report_Output_RunNumber = DevExpressReportHelper.RunReportAndReturnPDF(ReportType, ReportParameters);

                        return report_Output_RunNumber;
                    }));

                    return downloadReport;
                }
            }

            /// <summary>
            /// Action that calls Registration.App's Delete for the selected registration. It marks
            /// data as changed, and a selected row enables it.
            /// </summary>
            public ActionConfiguration RemoveStudent
            {
                get
                {
                    ActionConfiguration removeStud = new ActionConfiguration();
                    removeStud.Command = "REMOVESTUDENT";
                    removeStud.Selection = SelectionConfiguration.RequiredAndEnableOn();
                    removeStud.Label = LabelConfiguration.TextAndIcon("Remove Student", "tw-icon-delete");
                    // Delete is looked up by name and by the parameter types (Guid, Boolean), so
                    // only a method with exactly that signature is bound; changing the signature
                    // breaks this lookup.
                    removeStud.Method = MethodConfiguration.MethodInvoke(typeof(Registration.App).GetMethodFlat("Delete", new Type[] { typeof(Guid), typeof(Boolean)}));
                    removeStud.CausesDataChange = true;
                    // Pairs RegistrationID with PrimaryKeyID; renaming either side changes how the
                    // selected registration's key is passed to Delete.
                    removeStud.ParameterMapping = new ParameterMap("RegistrationID", "PrimaryKeyID");

                    removeStud.OperatingOnTypes = new List<Type>(0);
                    removeStud.OperatingOnTypes.Add(typeof(Registration));

                    return removeStud;
                }
            }

            /// <summary>
            /// Action that commits the add-student form through
            /// Registration.App.RegisterStudentForCourse. It marks data as changed, closes the form
            /// and clears its dirty flag.
            /// </summary>
            public ActionConfiguration DoAddStudent
            {
                get
                {
                    ActionConfiguration doAddStud = new ActionConfiguration();
                    doAddStud.Command = "DOADDSTUDENT";
                    doAddStud.Selection = SelectionConfiguration.IsRequiredAndAutoSelectFirst();
                    doAddStud.Label = LabelConfiguration.TextAndIcon("Add Student", "tw-icon-saveandclose");
                    doAddStud.OperatingOnTypes = new List<Type>(0);
                    doAddStud.OperatingOnTypes.Add(typeof(Registration));
                    doAddStud.CausesDataChange = true;
                    doAddStud.Close = true;

                    doAddStud.Method = MethodConfiguration.MethodInvoke(typeof(Registration.App), nameof(Registration.App.RegisterStudentForCourse));



                    // set to reset the dirty flag
                    doAddStud.ResetDirty = true;

                    return doAddStud;
                }
            }




            /// <summary>
            /// Same as DoAddStudent but bound to RegisterStudentForCourseFromCanvas, and it
            /// declares Canvas as well as Registration among the types it touches.
            /// </summary>
            public ActionConfiguration DoAddStudentFromCanvas
            {
                get
                {
                    ActionConfiguration DoAddStudentFromCanvas = new ActionConfiguration();
                    DoAddStudentFromCanvas.Command = "DoAddStudentFromCanvas";
                    DoAddStudentFromCanvas.Selection = SelectionConfiguration.IsRequiredAndAutoSelectFirst();
                    DoAddStudentFromCanvas.Label = LabelConfiguration.TextAndIcon("Add Student", "tw-icon-saveandclose");

                    DoAddStudentFromCanvas.OperatingOnTypes = new List<Type>(0);
                    DoAddStudentFromCanvas.OperatingOnTypes.Add(typeof(Registration));
                    DoAddStudentFromCanvas.OperatingOnTypes.Add(typeof(Canvas));
                    DoAddStudentFromCanvas.CausesDataChange = true;
                    DoAddStudentFromCanvas.Close = true;

                    DoAddStudentFromCanvas.Method = MethodConfiguration.MethodInvoke(typeof(Registration.App), nameof(Registration.App.RegisterStudentForCourseFromCanvas));

                    // set to reset the dirty flag
                    DoAddStudentFromCanvas.ResetDirty = true;

                    return DoAddStudentFromCanvas;
                }
            }

            /// <summary>
            /// Link that opens EndOfSemesterStyle1Report through ReportActionLibrary with the same
            /// default settings as DownloadAsPdf. Unlike that action, this getter adds no request
            /// IDs to the parameters.
            /// </summary>
            public ViewLinkConfiguration ViewAssessmentReport
            {
                get
                {
                    //LINK TO DEVEXPRESS REPORT FRAMEWORK
                    string defaultDictionary = @"{""Style"":""0"", ""CoverSheet"":""No"", ""ShowFirstPageWatermark"":false, ""ShowReportTitleOnCover"":false, ""AlternativeTermTitleOnCover"":"""", ""ShowLogoOnCoverSheet"":true, ""URLForAlternativeLogoOnCoverSheet"":"""", ""EnableBordersForLayoutTesting"":false, ""LogoOnCoverSheetVerticalLocation"":""200"", ""CoverSheetStudentNameFontSize"":""36"", ""CoverSheetStudentNameVerticalLocation"":""510"", ""CoverSheetStudentProgramFontSize"":""18"", ""CoverSheetStudentProgramVerticalLocation"":""590"", ""CoverSheetTermFontSize"":""14"", ""CoverSheetTermVerticalLocation"":""627"", ""CoverSheetSchoolNameFontSize"":""14"", ""CoverSheetSchoolNameVerticalLocation"":""670"", ""CoverSheetSchoolAddressFontSize"":""14"", ""CoverSheetSchoolAddressVerticalLocation"":""698"", ""CoverSheetReportTitleFontSize"":""14"", ""CoverSheetReportTitleVerticalLocation"":""741"", ""ShowCourseAttendance"":false, ""ShowAttendance"":""No"", ""ShowAttendanceStyle"":""Term"", ""ShowAbsentAndTardy"":false, ""ShowTeacher"":true, ""ShowTeacherSalutation"":true, ""ShowSemester"":false, ""ShowGrades"":true, ""ShowCourseDescription"":false, ""CourseDescriptionHeader"":"""", ""ItalicizeCourseDescription"":true, ""ShowNarrative"":true, ""NarrativeHeader"":""Comments:"", ""ShowCanvasNarrative"":false, ""CanvasNarrativeHeader"":""Canvas Narrative: "", ""ShowGradebooks"":false, ""ShowLogo"":true, ""ShowSchoolName"":true, ""ShowMatrixes"":true, ""ShowComparisonMatrixes"":false, ""ShowKey"":""Above"", ""PrintMatrixKeysOnSeparatePage"":false, ""HideEmptyMatrixLineItems"":false, ""MatrixTitleFontSize"":""10"", ""MatrixAbbreviationTitleFontSize"":""10"", ""ForceMatrixToNewPageToFit"":false, ""ShowTranscriptSemesterSummary"":false, ""ShowTranscriptFullSummary"":false, ""TranscriptFullStartProgramID"":""df78902c-c0ee-4082-ba06-6148536bd8ec"", ""TranscriptFullEndProgramID"":""154555b8-fd3d-4190-af33-f0e39fb0066a"", ""ForceCourseSectionGrouping"":true, ""RemovePageBreakBetweenStudents"":false, ""ForceNewPageForEachCourse"":false, ""ReportMessageHeader"":"""", ""ReportMessageFooter"":"""", ""BlockTitle"":""Main Lessons"", ""ClassesTitle"":""Classes"", ""ReportTitle"":""Block Reports"", ""TitleFont"":""Arial"", ""ReportFileName"":""End of Semester Report"", ""PrintSignaturePage"":false, ""SignaturePageMessage"":"""", ""ShowLeftSignatureLine"":false, ""LeftSignatureLabel"":""Name, Title"", ""ShowRightSignatureLine"":false, ""RightSignatureLabel"":""Name, Title"", ""SignatureDateLocation"":""Center"", ""Inhouse"":false, ""DuplexPrint"":false, ""ZipPDFs"":false}";
                    Dictionary<string, object> d3 = Galsanex.Common.Lib.Ajax.JsonSerializer.Deserialize(defaultDictionary) as Dictionary<string, object>;

                    // Built fresh on each read of the property, so every returned link holds its
                    // own parameter dictionary.
                    ParameterDictionary report_Output_Parameters = new ParameterDictionary(d3);

                    ViewLinkConfiguration result = ReportActionLibrary.LaunchReportDictionary(
                        "ViewAssessmentReport",
                        typeof(Galsanex.Platform.Application.Reporting.ReportNew.EndOfSemester.EndOfSemesterStyle1Report),
                        "View Assessment Report",
                        "tw-icon-calculator",
                        report_Output_Parameters);

                    // Set after LaunchReportDictionary returns, so this selection rule replaces
                    // whatever rule that call assigned.
                    result.Selection = SelectionConfiguration.IsRequiredAndAutoSelectFirst();

                    return result;
                }
            }


            /// <summary>
            /// Opens PersonView's QuickViewWithMetaData command in a window for a selected row,
            /// labeled with text and an icon.
            /// </summary>
            public ViewLinkConfiguration QuickViewPortal
            {
                get
                {
                    ViewLinkConfiguration quickView = new ViewLinkConfiguration();
                    quickView.ViewName = typeof(PersonView);
                    quickView.Command = "QuickViewWithMetaData";
                    quickView.Launch = LaunchConfiguration.Window;
                    quickView.Label = LabelConfiguration.TextAndIcon("View", "tw-icon-quick-view");
                    quickView.Selection = SelectionConfiguration.RequiredAndEnableOn();

                    return quickView;
                }
            }

            /// <summary>
            /// Same link as QuickViewPortal except the label, which is raw HTML for an icon with a
            /// Quick View tooltip instead of text and an icon.
            /// </summary>
            public ViewLinkConfiguration QuickViewPortalGrid
            {
                get
                {
                    ViewLinkConfiguration quickView = new ViewLinkConfiguration();
                    quickView.ViewName = typeof(PersonView);
                    quickView.Command = "QuickViewWithMetaData";
                    quickView.Launch = LaunchConfiguration.Window;
                    quickView.Label = LabelConfiguration.TextOnly("<i class=\"icon-lightbulb-o\" title=\"Quick View\"></i>");
                    quickView.Selection = SelectionConfiguration.RequiredAndEnableOn();

                    return quickView;
                }
            }


            /// <summary>
            /// Opens StudentAssessmentView's EDIT command with the EDITINPORTALFORM layout as an
            /// inline slide. A selected row is required.
            /// </summary>
            public ViewLinkConfiguration Assessments
            {
                get
                {
                    ViewLinkConfiguration assessments = new ViewLinkConfiguration();

                    assessments.ViewName = typeof(StudentAssessmentView);
                    assessments.Command = "EDIT";
                    assessments.LayoutCommand = "EDITINPORTALFORM";

                    assessments.Selection = SelectionConfiguration.IsRequired();
                    assessments.Label = LabelConfiguration.TextOnly("<i class=\"icon-file-text-o\" title=\"View Report\"></i>");
                    assessments.Launch = LaunchConfiguration.InlineSlide;

                    return assessments;
                }
            }

            /// <summary>
            /// Associate variant of Assessments, with its own command and layout names and a plain
            /// text label instead of an icon.
            /// </summary>
            public ViewLinkConfiguration AssessmentsForAssociate
            {
                get
                {
                    ViewLinkConfiguration assessments = new ViewLinkConfiguration();

                    assessments.ViewName = typeof(StudentAssessmentView);
                    assessments.Command = "EDITFORASSOCIATE";
                    assessments.LayoutCommand = "EDITINPORTALFORASSOCIATEFORM";

                    assessments.Selection = SelectionConfiguration.IsRequired();
                    assessments.Label = LabelConfiguration.TextOnly("View Report");
                    assessments.Launch = LaunchConfiguration.InlineSlide;
                    return assessments;
                }
            }

            /// <summary>
            /// Opens StudentAssessmentView's EDITNARRATIVE command as an inline slide. Unlike the
            /// two links above, no LayoutCommand is set here.
            /// </summary>
            public ViewLinkConfiguration EditAssessments
            {
                get
                {
                    ViewLinkConfiguration editAssessments = new ViewLinkConfiguration();

                    editAssessments.ViewName = typeof(StudentAssessmentView);
                    editAssessments.Command = "EDITNARRATIVE";
                    editAssessments.Selection = SelectionConfiguration.IsRequired();
                    editAssessments.Label = LabelConfiguration.TextOnly("Write Report");
                    editAssessments.Launch = LaunchConfiguration.InlineSlide;

                    return editAssessments;
                }
            }
            /// <summary>
            /// Opens GuardianSendEmailView's MAIN command in a window. Unlike the single-row links
            /// above, it uses the WithMulti selection rule.
            /// </summary>
            public ViewLinkConfiguration GuardianSendEmailView
            {
                get
                {
                    ViewLinkConfiguration GuardianSendEmailTo = new ViewLinkConfiguration();
                    GuardianSendEmailTo.Command = "MAIN";
                    GuardianSendEmailTo.ViewName = typeof(Galsanex.Platform.Application.Views.Emailing.Registrations.GuardianSendEmailView);
                    GuardianSendEmailTo.Label = LabelConfiguration.TextAndIcon("Email Parents", "tw-icon-sendnewemail");
                    GuardianSendEmailTo.Launch = LaunchConfiguration.Window;
                    GuardianSendEmailTo.Selection = SelectionConfiguration.RequiredAndEnableOnWithMulti();
                   
                    return GuardianSendEmailTo;
                }
            }

            /// <summary>
            /// Student counterpart of GuardianSendEmailView, with the same command, launch and
            /// selection but a different target view and label.
            /// </summary>
            public ViewLinkConfiguration StudentSendEmailView
            {
                get
                {
                    ViewLinkConfiguration StudentSendEmailTo = new ViewLinkConfiguration();
                    StudentSendEmailTo.Command = "MAIN";
                    StudentSendEmailTo.ViewName = typeof(Galsanex.Platform.Application.Views.Emailing.Registrations.StudentSendEmailView);
                    StudentSendEmailTo.Label = LabelConfiguration.TextAndIcon("Email Students", "tw-icon-sendnewemail-alternate");
                    StudentSendEmailTo.Launch = LaunchConfiguration.Window;
                    StudentSendEmailTo.Selection = SelectionConfiguration.RequiredAndEnableOnWithMulti();

                    return StudentSendEmailTo;
                }
            }
        }

    }
}
