/*
 * Sets up the parameter screen for an end-of-semester report and publishes the finished report to
 * stored documents. WriteToDisk takes a ByTermAndProgramQuery for one student, term and program.
 * From it, it builds a title, a file name and a set of ID tags, adds the course when one is
 * chosen, and passes the report to DevExpressReportHelper.WriteReportToDocuments. If the write
 * succeeds, it replaces the message with one based on whether the assessment period is released to
 * parents. The remaining properties are collections keyed by parameter name: pick lists,
 * dependencies, checkbox groups, labels, help text, required names and defaults. These collections
 * must agree on spelling with each other, and every one is rebuilt on each read.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.Linq;
using System.ComponentModel;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using DevExpress.XtraPrinting;
using DevExpress.XtraReports;
using Galsanex.Common.Lib;
using Galsanex.Common.Lib.Validation;
using DevExpress.XtraReports.UI;
using DevExpress.Utils;
using DevExpress.XtraRichEdit;
using System.Linq.Expressions;
using Galsanex.Common.Admin;
using System.Data.SqlClient;
using Galsanex.Common.Lib.Application;
using Galsanex.Common.Admin.Views;
using Galsanex.Common.Lib.Helpers;
using Galsanex.Platform.Application.Data;
using Galsanex.Platform.Application.Reporting.ReportDatasources.EndOfSemester;
using Galsanex.Platform.Application.Reporting.ReportDatasources.Transcripts;



namespace Galsanex.Platform.Application.Reporting.ReportNew.EndOfSemester
{
    public partial class EndOfSemesterStyle1Report : DevExpressReportWrapper
    {

        #region Views

        /// <summary>
        /// You can impose just basic View-level security by adding the proper view (above) to the list of views below. 
        /// This means that if any user is able to access this "master page" that contains this report, 
        /// then they will also be able to print the report (since printing the report is just using the report wrapper itself). 
        /// One way to restrict printing for select people is to use the page-level security in the admin area and organize views in a 
        /// smart and hierarchical way.
        /// </summary>
        public override ViewSecurity SecureWith
        {
            get
            {
                // A new ViewSecurity is built on each read, tied to the Enrollment type and the
                // "VIEW" action, so changing the type or action string changes who can print this
                // report.
                return new ViewSecurity(typeof (Enrollment), "VIEW");
            }
        }

        #endregion


        /// <summary>
        /// Report type string that goes with the stored document. WriteToDisk reads and rewrites it
        /// when a single course is chosen, so its value after a write can differ from the one set
        /// before.
        /// </summary>
        public override string DocumentMetaDataReportType
        {
            get
            {
                // Returns the value held in _reporttype, with no default applied here; it stays
                // unset until the setter or another member assigns it.
                return _reporttype;
            }
            set
            {
                // Stores the value as given, with no check; WriteToDisk relies on this setter when
                // it appends its course suffix.
                _reporttype = value;
            }
        }

        /// <summary>
        /// Publishes the current report as a document for one student, term and program, and
        /// returns the helper's validation result. Its message is replaced only when the write
        /// succeeds and the assessment period can be loaded. The file name prefix comes from
        /// base.Parameters, while CourseID comes from the Parameters argument, so these two
        /// dictionaries are read separately.
        /// </summary>
        public override ValidationResultCollection WriteToDisk(object DataObject, ParameterDictionary Parameters)
        {
            // DataObject must be a ByTermAndProgramQuery. The as-cast gives null for any other
            // type, and reading TermTitle on the next line would then throw before anything is
            // written.
            var ixd = DataObject as ByTermAndProgramQuery;

            // These three display titles make up the readable part of both the title and the file
            // name; each enters the string format as it stands.
            var term = ixd.TermTitle;
            var program = ixd.ProgramTitle;
            var student = ixd.StudentDisplayTitle;

            // The "ReportFileName" parameter supplies the leading words of the title and file
            // name. Convert.ToString turns a null value into an empty string, which the next check
            // then replaces.
            var customfilename = Convert.ToString(base.Parameters["ReportFileName"].Value) ?? "";
            // A null, empty or missing custom name falls back to the default prefix below.
            // Whitespace is not treated as empty, so a name of only spaces is kept and later
            // becomes underscores in the file name.
            if (string.IsNullOrEmpty(customfilename))
            {
                // Fallback prefix. It ends in "for" so the student name reads on from it, as in
                // "End of Semester report for Student One, Grade 5 - Fall".
                customfilename = "End of Semester report for";
            }

            // The prefix is argument {3} but comes first in the output. Example: student "Student
            // One", program "Grade 5", term "Fall" and the default prefix give "End of Semester
            // report for Student One, Grade 5 - Fall".
            var title = string.Format("{3} {0}, {1} - {2}", student, program, term, customfilename);
            // Same parts joined by underscores, then every space becomes an underscore. With the
            // example above, "End of Semester report for_Student One_Grade 5_Fall" becomes
            // "End_of_Semester_report_for_Student_One_Grade_5_Fall". Commas and other characters
            // are not removed.
            var filename = string.Format("{3}_{0}_{1}_{2}", student, program, term, customfilename).Replace(" ", "_");


            // These four IDs become the document tags below, so the stored document can be found
            // again by student, term, program and assessment period.
            var studentid = ixd.StudentID;
            var termid = ixd.TermID;
            var programid = ixd.ProgramID;
            // The assessment period ID is also used after the write to load the period and choose
            // the release message.
            var assessmentperiodid = ixd.AssessmentPeriodID;

            // Security context label passed to the document writer along with the title and tags;
            // the same string is used for every call.
            var securitycontexttype = "STUDENTREPORT";

            // Tag keys match the parameter names used elsewhere in this class. Each value is the
            // ToString of the ID, and a "CourseID" tag is added below only when a course is
            // chosen.
            var tags = new Dictionary<string, string>
                       {
                               {"StudentID", studentid.ToString()},
                               {"TermID", termid.ToString()},
                               {"ProgramID", programid.ToString()},
                               {"AssessmentPeriodID", assessmentperiodid.ToString()},

                       };


            // GetValueOr gives null when no course is chosen, and the report then covers every
            // course with no course tag or title suffix.
            var courseid = Parameters.GetValueOr("CourseID", default(Guid?));
            // Narrowing to one course changes three things before the write: an extra tag, a
            // longer title, and the report type suffix.
            if (courseid.HasValue)
            {
                // Dictionary.Add would throw on a duplicate key; "CourseID" is not among the four
                // tags built above, so the add succeeds here.
                tags.Add("CourseID", courseid.Value.ToString());
                // Loads the course only for its title. The result is used straight away, so
                // CourseID must identify an existing course.
                var course = GalsanexCrudApplicationLogic<Course, tw_Course, Course.Full, Guid, Course.App>.Get(courseid.Value);
                // Example: "End of Semester report for Student One, Grade 5 - Fall" plus course
                // "Algebra" gives "End of Semester report for Student One, Grade 5 - Fall -
                // Algebra". The file name is already built and does not get the course.
                title = title + " - " + course.Title;
                // Appends "_FORCOURSE" to the current report type through the property setter,
                // before this instance is passed to WriteReportToDocuments below. A type of "EOS"
                // becomes "EOS_FORCOURSE".
                DocumentMetaDataReportType = DocumentMetaDataReportType + "_FORCOURSE";
            }



            // Hands this report instance, the security context, title, file name and tags to the
            // shared helper, which returns the ValidationResultCollection that this method passes
            // back to its caller.
            var results = DevExpressReportHelper.WriteReportToDocuments(
                this,
                securitycontexttype,
                title,
                filename,
                tags
            );


            // A failed write is returned as it is, with the helper's own message; the assessment
            // period is loaded only after a successful write.
            if (results.WasSuccessful)
            {
                // Loads the assessment period to read its ReleaseToParents flag. A null result
                // leaves the helper's success message in place.
                var closed = GalsanexCrudApplicationLogic<AssessmentPeriod, tw_AssessmentPeriod, AssessmentPeriod.Full, Guid, AssessmentPeriod.App>.Get(assessmentperiodid);
                if (closed != null)
                {
                    // ReleaseToParents picks between the two messages. A successful write is still
                    // reported as published either way, and the false branch tells the user which
                    // period setting releases the reports to the portal.
                    if (closed.ReleaseToParents)
                        results.Message =
                            "Reports have been published and released to portals.";
                    else
                        results.Message =
                            "Reports have been published BUT have not been released to portal.  To release reports to portal, set Assessment Period to 'Eligible for Release to Parents.'";
                }
            }

            // Returns the same collection the helper produced, with at most its Message changed
            // above.
            return results;
        }


        /// <summary>
        /// Overwrites two entries in the dictionary it receives and returns that same dictionary,
        /// so the caller's object is changed and any earlier values for these keys are lost.
        /// </summary>
        public override ParameterDictionary AdjustReportParametersBeforeWriteToDisk(ParameterDictionary Parameters)
        {
            // Forces the in-house option, which per its help text prints a single copy per student
            // instead of one per household. This applies even though its initial value is false.
            Parameters["Inhouse"] = true;
            // Forces the "Single" print configuration; this matches the initial value and
            // overrides any other choice made on the parameter screen.
            Parameters["PrintConfig"] = "Single";


            // The caller gets back the same instance it passed in, not a copy.
            return Parameters;
        }



        /// <summary>
        /// Parameter names that must have values before the report runs. Each name also appears as
        /// a key in PropertyPickListMap, so each is chosen from a pick list, and the three match
        /// the term, program and assessment period IDs that WriteToDisk reads from its query
        /// object.
        /// </summary>
        public override List<string> RequiredParameters
        {
            // A new list is returned on each read, so a caller that changes it does not change the
            // required set.
            get
            { return new List<string> { "TermID", "AssessmentPeriodID", "ProgramID" }; }
        }

        /// <summary>
        /// Maps parameter names to the pick list type that supplies their choices. A name that is
        /// missing here gets no pick list from this map, and the keys must match the names used in
        /// InitialValues, DynamicPickList and the label maps.
        /// </summary>
        public override Dictionary<string, Type> PropertyPickListMap
        {
            get
            {
                // Both transcript program bounds use the same Program pick list, and "CourseID",
                // "EnrollmentID", "ProgramID" and "AssessmentPeriodID" also appear in
                // DynamicPickList, which names the parameters their lists depend on.
                return new Dictionary<string, Type>
                {
                     {"Style", typeof (EndOfSemesterStylePickList)}
                    ,{"TermID", typeof (Term.TermPickList)}
                    ,{"AssessmentPeriodID", typeof(AssessmentPeriodsInTermPickList)}
                    ,{"ProgramID", typeof (ProgramsInTermForReportsPickList)}
                    ,{"EnrollmentID", typeof (EnrollmentsForTermAndProgramPickList)}
                    ,{"ShowAttendance", typeof(ShowAttendancePickList)}
                    ,{"CoverSheet", typeof(CoverSheetPickList)}
                    ,{"PrintConfig", typeof(PrintConfigPickList)}
                    ,{"ShowAttendanceStyle", typeof(AttendanceStylePickList)}
                    ,{"ShowKey", typeof(ShowKeyPickList)}
                    ,{"TitleFont", typeof(FontPickList)}
                    ,{"CourseID", typeof(CoursesInTermPickList)}
                    ,{"TranscriptFullStartProgramID", typeof(Program.ProgramPickList)}
                    ,{"TranscriptFullEndProgramID", typeof(Program.ProgramPickList)}
                    ,{"SignatureDateLocation", typeof(SignatureDateLocationPickList)}
                    ,{"SchoolAddressStyle", typeof(AssessmentReportSchoolAddressStylePickList)}
                    ,{"DisplayValuesAs", typeof(DisplayAssessmentValuesAsPickList)}
                    ,{"PercentAsDecimalOrWhole", typeof(PercentAsWholeOrDecimalPickList)}
                };
            }
        }

        /// <summary>
        /// Each entry pairs a parameter name with a change configuration that names another
        /// parameter, a value and a change type (Clear or Set).
        /// </summary>
        public override Dictionary<string, DataAwareChangeConfiguration> DataAwareness
        {
            get
            {
                // The "ProgramID" entry uses Clear on "TermID" and gives its value as the string
                // "null", not a null reference. Both transcript program entries use Set to put
                // true into "ShowTranscriptFullSummary", so choosing either bound goes with
                // turning on the full transcript summary.
                return new Dictionary<string, DataAwareChangeConfiguration>
                {
                    {
                        "ProgramID", new DataAwareChangeConfiguration
                                     {
                                             PropertyName = "TermID",
                                             Value = "null",
                                             Type = DataAwareChangeTypeEnum.Clear
                                     }
                    }
                    ,{
                        "TranscriptFullStartProgramID", new DataAwareChangeConfiguration
                                     {
                                             PropertyName = "ShowTranscriptFullSummary",
                                             Value = true,
                                             Type = DataAwareChangeTypeEnum.Set
                                     }
                    }
                    ,{
                        "TranscriptFullEndProgramID", new DataAwareChangeConfiguration
                                     {
                                             PropertyName = "ShowTranscriptFullSummary",
                                             Value = true,
                                             Type = DataAwareChangeTypeEnum.Set
                                     }
                    }


                };
            }
        }
        /// <summary>
        /// Maps a parameter to a comma-separated list of the parameters its pick list depends on.
        /// "EnrollmentID" depends on both "ProgramID" and "TermID", written as one string; the
        /// others depend on "TermID" alone.
        /// </summary>
        public override Dictionary<string, string> DynamicPickList
        {
            get
            {
                // The dependency names are plain strings and must match parameter keys exactly.
                // "AssessmentPeriodIDsForGradeAverages" is listed here and in CheckboxGroups but
                // has no entry in PropertyPickListMap.
                return new Dictionary<string, string>
                {
                    {"ProgramID", "TermID"}
                    , {"EnrollmentID", "ProgramID,TermID"}
                    , {"CourseID", "TermID"}
                    , {"AssessmentPeriodID", "TermID"}
                    , {"AssessmentPeriodIDsForGradeAverages", "TermID"}
                };

            }
        }

        /// <summary>
        /// Parameters shown as a group of checkboxes, each mapped to its list of items. Only the
        /// grade-average period selector is set up this way.
        /// </summary>
        public override Dictionary<string, List<PickListItem>> CheckboxGroups
        {
            get
            {
                // GetItems runs on every read of this property because the dictionary is rebuilt
                // each time, so the checkbox items reflect the data when they are read, not when
                // the report was created.
                return new Dictionary<string, List<PickListItem>>
                {
                    {"AssessmentPeriodIDsForGradeAverages", new AssessmentPeriodsInCurrentSuperTermForReportsPicklist().GetItems()}
                };

            }
        }

        /// <summary>
        /// Display labels for parameters; a parameter without an entry has no label from this map.
        /// Several labels repeat default values and ranges, so they must be kept in step with
        /// InitialValues when those change.
        /// </summary>
        public override Dictionary<string, string> PropertyNiceNameMap
        {
            get
            {
                // The V-Location labels state defaults of 200, 510, 590, 627, 670, 698 and 741,
                // which match the strings in InitialValues. The stated minimum and maximum values
                // are label text only and are not checked in this class.
                return new Dictionary<string, string>
                {
                    {"CoverSheet", "Show a Cover Sheet"}
                    ,{"Inhouse", "In-House Copy"}
                    ,{"EnrollmentID", "Student"}
                    
                    ,{"ShowSemester", "Show Term (Semester)"}
                    ,{"ShowGrades", "Show Assessements (Grades)"}
                    ,{"ShowKey", "Show Matrix Keys"}
                    ,{"ShowAbsentAndTardy", "Show Blank Absent and Tardy Fields"}
                    ,{"ReportFileName", "Filename when saved for Parents"}
                    ,{"TranscriptFullStartProgramID", "Starting Program for inclusion in Full Transcript Summary"}
                    ,{"TranscriptFullEndProgramID", "Ending Program for inclusion in Full Transcript Summary"}
                    ,{"ShowCourseAttendance", "Show Course Attendance"}
                    ,{"ShowAttendance", "Show Daily Attendance"}
                    ,{"ShowAttendanceStyle", "Daily Attendance Style"}

                    ,{"DuplexPrint", "Duplex Print"}
                    ,{"ZipPDFs", "Zip up PDFs into single Zip File"}
                    ,{"AlternativeTermTitleOnCover", "Alternative Text for Term Title on Cover Sheet (Optional)"}
                    ,{"URLForAlternativeLogoOnCoverSheet", "URL for Alternative Logo to use on Cover Sheet (Optional)"}
                    ,{"LogoOnCoverSheetVerticalLocation", "Cover Sheet Logo V-Location (Default: 200, Min: 0, Max: 700)"}
                    ,{"CoverSheetStudentNameVerticalLocation", "V-Location (Default: 510, Min: 0, Max: 950)"}
                    ,{"CoverSheetStudentProgramVerticalLocation", "V-Location (Default: 590, Min: 0, Max: 950)"}
                    ,{"CoverSheetTermVerticalLocation", "V-Location (Default: 627, Min: 0, Max: 950)"}
                    ,{"CoverSheetSchoolNameVerticalLocation", "V-Location (Default: 670, Min: 0, Max: 950)"}
                    ,{"CoverSheetSchoolAddressVerticalLocation", "V-Location (Default: 698, Min: 0, Max: 950)"}
                    ,{"CoverSheetReportTitleVerticalLocation", "V-Location (Default: 741, Min: 0, Max: 950)"}
                    ,{"ShowFirstPageWatermark", "Display Background Image on Cover Sheet (Note: must first send image file to support@schoolreports.example)" }
                    ,{"ShowLogo", "Show Logo in Header of Report"}
                    
                    ,{"HideEmptyMatrixLineItems", "Hide rows on Matrixes where the 'None' or 'Not Answered' option on the scale is selected"}
                    ,{"ShowCourseAssessmentsTable", "Show Course Grades Tables for All Assessment Periods in Term (required for any of the options in the section below to work)"}
                    ,{"UseAssessmentPeriodTypeAbbreviation", "Use Abbreviations for Assessment Periods if Available"}
                    ,{"DisplayWeightsInHeader", "Display Weights in Table Header"}
                    ,{"IncludeAFinalAverage", "Include a Final Average Column"}
                    ,{"AssessmentPeriodIDsForGradeAverages", "Notes: (1) Averages will appear after each period selected below and will include only periods since the previous average was calculated. (2) Periods shown below are determined by Current Academic Year in Client Settings."}
                    ,{"UseClosestAssessmentPeriodInstead", "If the selected Assessment Period(s) above are not available for a particular course, use the next closest Assessment Period before them instead? (Note: Due Dates are required for this option)"}
                    ,{"LabelForFinalAverageColumn", "Label for Final Average Column"}
                    ,{"LabelForSelectedPeriodsAveragesColumns", "Label for Selected Additional Averaging Columns"}
                    ,{"DisplayValuesAs", "Display Values As:"}
                    ,{"PercentAsDecimalOrWhole", "When displaying percentage, use Whole Numbers or Decimals?"}
                    ,{"IncludeAllAssessmentPeriodsForMasterCoursesInTerm", "For Master Courses in the selected Term*, include all assessment periods (*mouse over help for more info)"}
                    ,{"HideExcludeFromWeightingAssessmentPeriods", "Hide Assessment Periods Marked as 'Exclude From Weighting'"}
                };
            }
        }


        /// <summary>
        /// Help text keyed by parameter name. Several keys map to an empty string, so a lookup by
        /// those names finds an entry but no text.
        /// </summary>
        public override Dictionary<string, string> PropertyHelpText
        {
            get
            {
                // The vertical location entries all describe the same unit, hundredths of an inch
                // below the top margin of about 45 units. A setting of 200 places the logo 2
                // inches below the margin, about 2.45 inches from the top of the page. Some
                // entries contain HTML markup such as strong tags, so this text is expected to be
                // shown as HTML.
                return new Dictionary<string, string>
                {
                    {"AssessmentPeriodID", "Pick the Assessment Period you would like to print for. This is used because you might have a " +
                              "mid-semester report as well as one at the end of the semester (Term) and you can pick which one you would like " +
                              "to print here"}
                    ,{"BlockTitle", "The name for courses with 'Block Schedules' (e.g. 'Main Lessons')"}
                    ,{"ClassesTitle", "The name for courses without 'Block Schedules' (e.g. 'Track Classes')"}
                    ,{"CourseID", "If you would like to only print one course, use this option. Just make sure that " +
                              "course is actually offered to the program you selected or you will have an empty report"}
                    ,{"CoverSheet", "Allows you to specify whether or not to include a Cover Sheet (or use this to print ONLY Cover Sheets)"}
                    ,{"EnrollmentID", "Use this option to print only the report for one student. If left blank (default) all the " +
                              "students in the Program will be printed"}
                    ,{"HideMatrixKey", ""}
                    ,{"Inhouse", "Normally, when you run a term assessment report, students who are members of different households or split families—such as " +
                                 "when the student's guardians live at separate addresses—will have one report printed for each household. If you check this box, " +
                                 "then even if a student has guardians living at different addresses, the report will generate only a single copy of the " +
                                 "student's report regardless of the number of households the student belongs to."}
                    ,{"ProgramID", ""}
                    ,{"ReportMessageHeader", "The text you enter here will display at the top of the report for each student (on the first page after the cover page, " +
                                             "just below the logo and just above the top attendance summary, if the attendance is shown) and will span the entire " +
                                             "width of the report"}
                    ,{"ReportMessageFooter", "The text you enter here will display at the end of the report for each student (on the last page, " +
                                             "just after the final class and any transcript or attendance notes are listed on the report) and will span the entire " +
                                             "width of the report"}
                    ,{"ReportTitle", "This is the title that shows in the upper right of the report, right under the student's name"}
                    ,{"ShowCourseAttendance", "Note: This option only works if you have elected to take attendance by course (rather than " +
                                              "or in addition to daily attendance). This option will display attendance summary for courses."}
                    ,{"ShowAttendance", "This option will display daily attendance summary for each student."}
                    ,{"ShowCourseDescription", "This option allows you to print the report without the Course Descriptions showing. This would be helpful for "}
                    ,{"ShowGradebooks", ""}
                    ,{"ShowGrades", ""}
                    ,{"ShowKey", "Show the keys for the Evaluation Matrices (choose above the matrix, below, or not at all)"}
                    ,{"ShowAbsentAndTardy", "The purpose of this field is to create blank spaces where you can manually enter handwritten absent and tardy counts. " +
                                            "If you have been using JalmeVo to track attendance, then you don't need these fields. Instead, choose one of the other attendance " +
                                            "parameters above to display your attendance data automatically on the report (rather than have to enter it manually)."}
                    ,{"ShowLogo", "This option displays a logo on the top corner of the pages of the report. This option does not control the logo on " +
                                  "the cover page, use the 'Show Logo on Cover Page' option to enable the logo on the cover."}
                    ,{"ShowMatrixes", ""}
                    ,{"ShowNarrative", ""}
                    ,{"ShowSchoolName", ""}
                    ,{"ShowSemester", ""}
                    ,{"ShowTeacher", "Select to show the Teacher's name next to the Course title"}
                    ,{"ShowTeacherSalutation", "Would you like to show the salutation (from the People table) for the Teachers? If you " +
                                               "select then the teacher will be displayed as 'Mr. John Smith' instead of just 'John Smith'"}
                    ,{"Style", "Pick the style of the report. We will be adding more styles as needed"}
                    ,{"TermID", "Pick the Term you would like to run this report for. This defaults to your Current Term"}
                    ,{"TitleFont", "What font would you like to use for the main titles in the report? Let us know if you would like us " +
                                   "to add your font to this list"}
                    ,{"ReportFileName", "This is the title that Parents & Guardians will see when they see the report in the Portal"}
                    ,{"ForceCourseSectionGrouping", "Important! If the report is printing with odd page spacing or huge blanks, try turning this option off to resolve the issue. " +
                                                    "This option helps to keep all of the course section grouped. The course section may include the department title, " +
                                                    "course title, assessment (grade), course description, student narrative, etc. " +
                                                    "This option helps to prevent situations such as where a <strong>course title appears as an orphan</strong> at the " +
                                                    "bottom of a page with the course description (and/or student narrative) forced onto a second page. " +
                                                    "(Note: this option affects only orphans (i.e., a word or few words in its own row that end a paragraph) " +
                                                    "and has no effect on widows " +
                                                    "(i.e., an opening line of a paragraph at the bottom of the column or a page); widows are always allowed)"}
                    ,{"ForceMatrixToNewPageToFit", "Important! If the report is printing with odd page spacing or huge blanks, try turning this option off to resolve the issue. " +
                                                   "This option helps to prevent matrixes from getting cut off at the bottom of the page when the matrix " +
                                                   "does not completely fit on the page. Matrixes that are too long to fit on a page will be forced onto a new page. " +
                                                   "Note: if the matrix is over a page long, then there is no choice but to cut if off. " +
                                                   "A good tip to avoid this issue is to split really long matrixes into multiple matrixes instead."
                    }
                    ,{"RemovePageBreakBetweenStudents", "When this option is checked, student reports will not begin on a new page, instead each student's report will appear beneath the previous student's report."}
                    ,{"DuplexPrint", "Insert blank pages to accommodate duplex printing"}
                    ,{"ZipPDFs", "When you click 'Download as Pdf' (below), this new option will create individual PDF files (named with" +
                                 " student name and your report title) and zip them all up and then give you a single zip file to download."}

                    ,{"AlternativeTermTitleOnCover", "If your prefer to use alternative text for the term title on the cover sheet, " +
                                                     "enter the alternative title here. This will override the default term title " +
                                                     "typically used on the cover sheet (which comes from the Academic Year settings). If this field is left blank, the default term" +
                                                     " title will be used on the cover sheet."}
                    ,{"URLForAlternativeLogoOnCoverSheet", "If your prefer to use an alternative logo on your cover sheet, " +
                                                           "enter the full URL for the image of the logo here. The ideal image size is 750px x 277px but this is not a required size. " +
                                                           "This will override the default logo typically used on the cover sheet. If this field is left blank, the default " +
                                                           "logo will be used on the cover sheet."}
                    ,{"LogoOnCoverSheetVerticalLocation", "This is the vertical location (Y-axis) placement of the school logo on the cover sheet relative to the top margin of the page. " +
                                                          "The unit used to represent the location is in hundredths of an inch. The top margin is roughly 45 units (which is equivalent " +
                                                          "to .45 inches), so if I set the V-Location units of the logo to be 200 units, then the text will be located 2 inches south of " +
                                                          "the margin (or 2.45 inches from the very top of the page). " +
                                                          "IMPORTANT: Be careful not to overlap with other objects or text. " +
                                                          "Use the 'Enable Borders for Layout Testing' option to view borders of each object on the cover sheet " +
                                                          "to help avoid overlapping. Overlapping will result in artifacts and errors in printing."}
                    ,{"CoverSheetStudentNameVerticalLocation", "This is the vertical location (Y-axis) placement of the student name on the cover sheet relative to the top margin of the page. " +
                                                               "The unit used to represent the location is in hundredths of an inch. The top margin is roughly 45 units (which is equivalent " +
                                                               "to .45 inches), so if I set the V-Location units of this text to be 500 units, then the text will be located 5 inches south of " +
                                                               "the margin (or 5.45 inches from the very top of the page). " +
                                                               "IMPORTANT: Be careful not to overlap with other objects or text. " +
                                                               "Use the 'Enable Borders for Layout Testing' option to view borders of each object on the cover sheet " +
                                                               "to help avoid overlapping. Overlapping will result in artifacts and errors in printing."}
                    ,{"CoverSheetStudentProgramVerticalLocation", "This is the vertical location (Y-axis) placement of the student program on the cover sheet relative to the top margin of the page. " +
                                                                  "The unit used to represent the location is in hundredths of an inch. The top margin is roughly 45 units (which is equivalent " +
                                                                  "to .45 inches), so if I set the V-Location units of this text to be 500 units, then the text will be located 5 inches south of " +
                                                                  "the margin (or 5.45 inches from the very top of the page). " +
                                                               "IMPORTANT: Be careful not to overlap with other objects or text. " +
                                                               "Use the 'Enable Borders for Layout Testing' option to view borders of each object on the cover sheet " + 
                                                               "to help avoid overlapping. Overlapping will result in artifacts and errors in printing."}
                    ,{"CoverSheetTermVerticalLocation", "This is the vertical location (Y-axis) placement of the term on the cover sheet relative to the top margin of the page. " +
                                                        "The unit used to represent the location is in hundredths of an inch. The top margin is roughly 45 units (which is equivalent " +
                                                        "to .45 inches), so if I set the V-Location units of this text to be 500 units, then the text will be located 5 inches south of " +
                                                        "the margin (or 5.45 inches from the very top of the page). " +
                                                               "IMPORTANT: Be careful not to overlap with other objects or text. " +
                                                               "Use the 'Enable Borders for Layout Testing' option to view borders of each object on the cover sheet " +
                                                               "to help avoid overlapping. Overlapping will result in artifacts and errors in printing."}
                    ,{"CoverSheetSchoolNameVerticalLocation", "This is the vertical location (Y-axis) placement of the school name on the cover sheet relative to the top margin of the page. " +
                                                              "The unit used to represent the location is in hundredths of an inch. The top margin is roughly 45 units (which is equivalent " +
                                                              "to .45 inches), so if I set the V-Location units of this text to be 500 units, then the text will be located 5 inches south of " +
                                                              "the margin (or 5.45 inches from the very top of the page). " +
                                                               "IMPORTANT: Be careful not to overlap with other objects or text. " +
                                                               "Use the 'Enable Borders for Layout Testing' option to view borders of each object on the cover sheet " +
                                                               "to help avoid overlapping. Overlapping will result in artifacts and errors in printing."}
                    ,{"CoverSheetSchoolAddressVerticalLocation", "This is the vertical location (Y-axis) placement of the school address name on the cover sheet relative to the top margin of the page. " +
                                                                 "The unit used to represent the location is in hundredths of an inch. The top margin is roughly 45 units (which is equivalent " +
                                                                 "to .45 inches), so if I set the V-Location units of this text to be 500 units, then the text will be located 5 inches south of " +
                                                                 "the margin (or 5.45 inches from the very top of the page). " +
                                                               "IMPORTANT: Be careful not to overlap with other objects or text. " +
                                                               "Use the 'Enable Borders for Layout Testing' option to view borders of each object on the cover sheet " +
                                                               "to help avoid overlapping. Overlapping will result in artifacts and errors in printing."}
                    ,{"CoverSheetReportTitleVerticalLocation", "This is the vertical location (Y-axis) placement of the report title on the cover sheet relative to the top margin of the page. " +
                                                               "The unit used to represent the location is in hundredths of an inch. The top margin is roughly 45 units (which is equivalent " +
                                                               "to .45 inches), so if I set the V-Location units of this text to be 500 units, then the text will be located 5 inches south of " +
                                                               "the margin (or 5.45 inches from the very top of the page). " +
                                                               "IMPORTANT: Be careful not to overlap with other objects or text. " +
                                                               "Use the 'Enable Borders for Layout Testing' option to view borders of each object on the cover sheet " +
                                                               "to help avoid overlapping. Overlapping will result in artifacts and errors in printing."}
                    ,{"EnableBordersForLayoutTesting", "This option places a border around each object on the cover sheet to assist you in moving objects around without overlapping them. " +
                                                       "Be careful not to allow any objects to overlap with each other. Overlapped objects will result in artifacts and other critical printing problems. " +
                                                       "Editing the vertical location (V-Location) of objects on the cover sheet is at your discretion. " +
                                                       "IMPORTANT: JalmeVo is not responsible for printing errors that may result if the default V-Locations are overridden and " +
                                                       "objects overlap; JalmeVo support to assist with these errors may incur additional charges."}
                    ,{"ShowFirstPageWatermark", "If you wish to add a background image to the cover sheet of this report, send the desired image file " +
                                                "(must have a resolution of (a) 1100px x 850px or (b) 3300px x 2550px in a PNG or JPG format) to JalmeVo by attaching and " +
                                                "emailing it to support@schoolreports.example. JalmeVo will notify you when the image is loaded and you will then be able to " +
                                                "display the image in the background of your coversheet when this option is enabled." }

                    //stuff that says, Leave empty for no header
                    ,{"CourseDescriptionHeader", "Leave empty to show no header for course description"}
                    ,{"ForceNewPageForEachCourse", "If this option is checked, then there will be a page break after each course."}
                    ,{"ShowCourseAssessmentsTable", "This option will display a table of all assessments earned by students in each course during the term."}
                    ,{"UseAssessmentPeriodTypeAbbreviation", "To set Abbreviations for Assessment Periods, edit the Assessment Period and locate the " +
                                                             "field 'Assessment Period Type and Abbreviation' and edit that field to set an abbreviation." }
                    ,{"DisplayWeightsInHeader", "If this option is enabled, then the weight value of the grade will be display in the Course Grades Table header."}
                    ,{"LabelForFinalAverageColumn", "This is the label that will be displayed above the column that lists the final average of all assessment periods."}
                    ,{"LabelForSelectedPeriodsAveragesColumns", "This is the label that will be displayed above EACH column that displays an average of the previous assessment periods."}
                    ,{"IncludeAllAssessmentPeriodsForMasterCoursesInTerm", "For this option to work, the Master Course MUST have at least one of its constituent courses " +
                                                                           "(i.e., one of the courses that makes up the Master Course) take place in the Term " +
                                                                           "selected above in the Report Parameters. Courses that do not occur in this Term " +
                                                                           "will not appear on this report (nor will any Master Courses they are members of). The following " +
                                                                           "scenarios (A) - (D) provide some examples: " +
                                                                           "(A) The Term selected is Quarter 2 and a 'Math' Master Course has consituent courses " +
                                                                           "in Quarter 1 (e.g., Algebra 1) and Quarter 2 (e.g., Algebra 2), then the 'Math' Master Course WILL " +
                                                                           "appear on this report. " +
                                                                           "(A) The Term Selected is Quarter 3, then the 'Math' Master Course WILL " +
                                                                           "NOT appear as it has no courses in Quarter 3. " +
                                                                           "(C) The Term selected is Quarter 3 and the course 'History: WWII' (which " +
                                                                           "is not part of a Master Course) occurred in Quarter 3, then it WILL appear " +
                                                                           "on this report. " +
                                                                           "(D) The Term selected is Quarter 3 and the course 'Art: Painting' (which " +
                                                                           "is not part of a Master Course) occurred in Quarter 1, then it WILL NOT appear " +
                                                                           "on this report."}
                    ,{"HideExcludeFromWeightingAssessmentPeriods", "When this option is enabled, any assessment periods with the 'Exclude From Weighting' box checked will not be displayed in the Course Grades Table."}
                };
            }
        }

        /// <summary>
        /// Default values for parameters, built again on each read so the client settings below are
        /// looked up at that time. Choice values are strings that match pick list options ("No",
        /// "Above", "Single", "Term"), and numbers such as font sizes and positions are also stored
        /// as strings.
        /// </summary>
        public override Dictionary<string, object> InitialValues
        {
            get
            {
                // "Style" is the string "0", not the integer. "TermID" comes from the current term
                // client setting through GetOtherOrValue. The two transcript program bounds come
                // straight from their client settings through GetValue, so either default can be
                // null.
                return new Dictionary<string, object>
                {
                    {"Style", 0.ToString()},
                    {"TermID", ClientSettingBase<Guid?, ClientSettings.CurrentTerm>.GetOtherOrValue() },
                    {"ClassesTitle", "Classes"},
                    {"BlockTitle", "Main Lessons"},
                    {"ReportTitle", "Block Reports"},
                    {"ShowAttendance", "No"},
                    {"ShowCourseDescription", true},
                    {"ShowNarrative", true},
                    {"NarrativeHeader", "Comments:" },
                    {"CanvasNarrativeHeader", "Canvas Narrative: "},
                    {"ShowMatrixes", true},
                    {"HideMatrixKey", false},
                    {"PrintConfig", "Single"},
                    {"CoverSheet", "Yes"},
                    {"ShowReportTitleOnCover", false},
                    {"ShowAttendanceStyle", "Term"},
                    {"ShowLogo", true},
                    {"ShowLogoOnCoverSheet", true},
                    {"ShowSchoolName", true},
                    {"ShowSemester", false},
                    {"ShowGrades", false},
                    {"ShowTeacher", true},
                    {"ShowTeacherSalutation", true},
                    {"ShowTranscriptSemesterSummary", false},
                    {"ShowTranscriptFullSummary", false},
                    {"Inhouse", false},
                    {"ShowKey", "Above"},
                    {"TitleFont", "Arial"},
                    {"ReportFileName", "End of Semester Report"},
                    {"TranscriptFullStartProgramID", ClientSettingBase<Guid?, ClientSettings.QuickTranscriptStartProgram>.GetValue()},
                    {"TranscriptFullEndProgramID", ClientSettingBase<Guid?, ClientSettings.QuickTranscriptEndProgram>.GetValue()},
            
                    {"ForceCourseSectionGrouping", true},
                    {"ForceMatrixToNewPageToFit", true},

                    {"MatrixTitleFontSize", "10"},
                    {"MatrixAbbreviationTitleFontSize", "10"},
                    
                    {"RemovePageBreakBetweenStudents", false},
                    {"DuplexPrint", false},
                    {"PrintSignaturePage", false},
                    {"SignatureDateLocation", "Center"},
                    {"LeftSignatureLabel", "Name, Title"},
                    {"RightSignatureLabel", "Name, Title"},

                    {"CoverSheetStudentNameFontSize", "36"},
                    {"CoverSheetStudentProgramFontSize", "18"},
                    {"CoverSheetTermFontSize", "14"},
                    {"CoverSheetSchoolNameFontSize", "14"},
                    {"CoverSheetSchoolAddressFontSize", "14"},
                    {"CoverSheetReportTitleFontSize", "14"},

                    //Cover Sheet Vertical Positions default values
                    {"LogoOnCoverSheetVerticalLocation", "200"},
                    {"CoverSheetStudentNameVerticalLocation", "510"},
                    {"CoverSheetStudentProgramVerticalLocation", "590"},
                    {"CoverSheetTermVerticalLocation", "627"},
                    {"CoverSheetSchoolNameVerticalLocation", "670"},
                    {"CoverSheetSchoolAddressVerticalLocation", "698"},
                    {"CoverSheetReportTitleVerticalLocation", "741"},
                    {"EnableBordersForLayoutTesting", false},
                    {"ShowFirstPageWatermark", false},
                    {"ItalicizeCourseDescription", true},
                    {"ForceNewPageForEachCourse", false},
                    {"HideEmptyMatrixLineItems", false},
                    {"SchoolAddressStyle", "City State"},

                    {"ShowCourseAssessmentsTable", false},
                    {"UseAssessmentPeriodTypeAbbreviation", true},
                    {"DisplayWeightsInHeader", true},
                    {"IncludeAFinalAverage", true},
                    {"LabelForFinalAverageColumn", "YR"},
                    {"LabelForSelectedPeriodsAveragesColumns", "SEM"},
                    {"DisplayValuesAs", "Use Course Assessment Entry Type"},
                    {"PercentAsDecimalOrWhole", "Whole Number"},
                    {"UseClosestAssessmentPeriodInstead", true},
                    {"IncludeAllAssessmentPeriodsForMasterCoursesInTerm", true},
                    {"DisplayCourseTitlesForMasterCourses", true},
                    {"HideExcludeFromWeightingAssessmentPeriods", true}
                };

            }





        }



        #region Events

        /// <summary>
        /// Handler for the top margin band's BeforePrint event, with an empty body.
        /// </summary>
        private void TopMargin_BeforePrint(object sender, System.Drawing.Printing.PrintEventArgs e)
        {
        }


        #endregion


    }
}
