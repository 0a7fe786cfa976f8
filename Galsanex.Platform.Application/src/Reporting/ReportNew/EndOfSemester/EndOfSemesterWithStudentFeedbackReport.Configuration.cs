/*
 * Defines the parameters, metadata and document-writing steps for an end-of-semester student
 * feedback report built on a DevExpress report wrapper. Init registers every report parameter, and
 * the UI overrides add pick lists, dependent pick lists, linked value changes and display names
 * for those parameters. CalculateFileName builds a name from the file-name parameter, with the
 * student's name and the term code added when an enrollment and an assessment period are given.
 * AdjustReportParametersBeforeWriteToDisk sets Inhouse and PrintConfig before WriteToDisk saves a
 * report to documents. WriteToDisk builds a title, a file name and ID metadata from a query
 * object, and may append a course suffix to the report type kept in _reporttype.
 */
using DevExpress.XtraPrinting;
using DevExpress.XtraReports.Parameters;
using Parameter = DevExpress.XtraReports.Parameters.Parameter;
using System;
using System.Collections.Generic;
using System.Data.Linq;
using Galsanex.Common.Admin.Views;
using Galsanex.Common.Lib;
using Galsanex.Common.Lib.Application;
using Galsanex.Common.Lib.Validation;
using Galsanex.Platform.Application.Reporting.ReportDatasources.EndOfSemester;


namespace Galsanex.Platform.Application.Reporting.ReportNew.EndOfSemester
{
	public partial class EndOfSemesterWithStudentFeedbackReport : DevExpressReportWrapper
    {

        #region Overrides and InitDefaultParameters

        /// <summary>
        /// Registers the full set of report parameters on the report. Parameters with Visible set
        /// to false are hidden from the DevExpress parameter prompt, but they still exist and can
        /// carry values.
        /// </summary>
        private void Init()
        {

            // Entity IDs such as TermID, ProgramID and EnrollmentID are declared as strings, while
            // CalculateFileName and WriteToDisk read them through GetValueOr as Guid?. Style is
            // the only integer parameter, and most show/hide switches are booleans.
            // ShowAttendance, ShowAttendanceStyle, ShowKey and CoverSheet are strings because
            // their values come from pick lists.
            Parameters.AddRange(
           new Parameter()
           {
               Name = "Style",
               Type = typeof(int),
           },
            new Parameter()
            {
                Visible = false,
                Name = "TermID",
                Type = typeof(string),
            },
            new Parameter()
            {
                Visible = false,
                Name = "AssessmentPeriodID",
                Type = typeof(string),
            },
            new Parameter()
            {
                Visible = false,
                Name = "ProgramID",
                Type = typeof(string),
            },
            new Parameter()
            {
                Visible = false,
                Name = "EnrollmentID",
                Type = typeof(string),
            },
            new Parameter()
            {
                Visible = false,
                Name = "CourseID",
                Type = typeof(string),
            },
            new Parameter()
            {
                Name = "ReportDescription",
                Type = typeof(string),
            },
            new Parameter()
            {
                Name = "ReportDate",
                Type = typeof(string),
            },
            new Parameter()
            {
                Visible = false,
                Name = "CoverSheet",
                Type = typeof(string),
            },
            new Parameter()
            {
                Visible = false,
                Name = "AlternativeTermTitleOnCover",
                Type = typeof(string),
            },
            new Parameter()
            {
                Name = "ShowReportTitleOnCover",
                Type = typeof(bool),
            },
             new Parameter()
            {
                Name = "ShowReportTitleOnFirstPageHeader",
                Type = typeof(bool),
            },
            new Parameter()
            {
                Visible = false,
                Name = "ShowCourseAttendance",
                Type = typeof(bool),
            },
            new Parameter()
            {
                Name = "TeacherNarrativeSectionHeader",
                Type = typeof(string),
            },
            new Parameter()
            {
                Visible = false,
                Name = "ShowAttendance",
                Type = typeof(string),
            },
            new Parameter()
            {
                Visible = false,
                Name = "ShowAttendanceStyle",
                Type = typeof(string),
            },
            new Parameter()
            {
                Visible = false,
                Name = "IncludeAttendanceGridPage",
                Type = typeof(bool),
            },
            new Parameter()
            {
                Visible = false,
                Name = "BoldAttendanceGridHeaderRow",
                Type = typeof(bool),
            },
            new Parameter()
            {
                Visible = false,
                Name = "BoldAttendanceGridFirstColumn",
                Type = typeof(bool),
            },
            new Parameter()
            {
                Visible = false,
                Name = "AttendancePageTitle",
                Type = typeof(string),
            },
            new Parameter()
            {
                Visible = false,
                Name = "AttendancePageSubTitle",
                Type = typeof(string),
            },
            new Parameter()
            {
                Visible = false,
                Name = "Inhouse",
                Type = typeof(bool),
            },
            new Parameter()
            {
                Visible = false,
                Name = "ShowTeacher",
                Type = typeof(bool),
            },
            new Parameter()
            {
                Visible = false,
                Name = "ShowTeacherSalutation",
                Type = typeof(bool),
            },
            new Parameter()
            {
                Visible = false,
                Name = "ShowSemester",
                Type = typeof(bool),
            },
            new Parameter()
            {
                Visible = false,
                Name = "ShowGrades",
                Type = typeof(bool),
            },
            new Parameter()
            {
                Visible = false,
                Name = "ShowCourseDescription",
                Type = typeof(bool),
            },
            new Parameter()
            {
                Name = "CourseDescriptionHeader",
                Type = typeof(string),
            },
            new Parameter()
            {
                Name = "ItalicizeCourseDescription",
                Type = typeof(bool),
            },
            new Parameter()
            {
                Visible = false,
                Name = "ShowStudentReflection",
                Type = typeof(bool),
            },
            new Parameter()
            {
                Name = "StudentReflectionHeader",
                Type = typeof(string),
            },
            new Parameter()
            {
                Name = "ShowStudentProgramPrompt",
                Type = typeof(bool),
            },
            new Parameter()
            {
                Name = "ShowStudentProgramReflection",
                Type = typeof(bool),
            },
            new Parameter()
            {
                Visible = false,
                Name = "ShowNarrative",
                Type = typeof(bool),
            },
            new Parameter()
            {
                Name = "NarrativeHeader",
                Type = typeof(string),
            },

            new Parameter()
            {
                Name = "RemovePageBreakBetweenCourses",
                Type = typeof(bool),
            },
            new Parameter()
            {
                Visible = false,
                Name = "ShowMatrixes",
                Type = typeof(bool),
            },
            new Parameter()
            {
                Visible = false,
                Name = "ShowKey",
                Type = typeof(string),
            },
            new Parameter()
            {
                Visible = false,
                Name = "MatrixScaleKeyTitle",
                Type = typeof(string),
            },
            new Parameter()
            {
                Visible = false,
                Name = "PrintMatrixKeysOnSeparatePage",
                Type = typeof(bool),
            },
            new Parameter()
            {
                Name = "MatrixTitleFontSize",
                Type = typeof(string),
            },
            new Parameter()
            {
                Name = "MatrixAbbreviationTitleFontSize",
                Type = typeof(string),
            },
          
            new Parameter()
            {
                Visible = false,
                Name = "ShowGradebooks",
                Type = typeof(bool),
            },
            new Parameter()
            {
                Visible = false,
                Name = "ShowLogo",
                Type = typeof(bool),
            },
            new Parameter()
            {
                Visible = false,
                Name = "URLForAlternativeLogoOnCoverSheet",
                Type = typeof(string),
            },
            new Parameter()
            {
                Visible = false,
                Name = "CoverSheetLogoImageSizing",
                Type = typeof(string),
            },
            new Parameter()
            {
                Visible = false,
                Name = "ShowSchoolName",
                Type = typeof(bool),
            },
            new Parameter()
            {
                Visible = false,
                Name = "ShowTranscriptSemesterSummary",
                Type = typeof(bool),
            },
            new Parameter()
            {
                Visible = false,
                Name = "ShowTranscriptFullSummary",
                Type = typeof(bool),
            },
            new Parameter()
            {
                Name = "TranscriptFullStartProgramID",
                Type = typeof(string),
            },
            new Parameter()
            {
                Name = "TranscriptFullEndProgramID",
                Type = typeof(string),
            },
            new Parameter()
            {
                Name = "ForceCourseSectionGrouping",
                Type = typeof(bool),
            },
            new Parameter()
            {
                Name = "ForceMatrixToNewPageToFit",
                Type = typeof(bool),
            },
            new Parameter()
            {
                Name = "ReportMessageHeader",
                Type = typeof(string),
            },
            new Parameter()
            {
                Name = "ReportMessageFooter",
                Type = typeof(string),
            },
            new Parameter()
            {
                Visible = false,
                Name = "BlockTitle",
                Type = typeof(string),
            },
            new Parameter()
            {
                Visible = false,
                Name = "ClassesTitle",
                Type = typeof(string),
            }, 
            new Parameter()
            {
                Visible = false,
                Name = "ReportTitle",
                Type = typeof(string),
            },
            new Parameter()
            {
                Visible = false,
                Name = "TitleFont",
                Type = typeof(string),
            },
            new Parameter()
            {
                Name = "ReportFileName",
                Type = typeof(string),
            },
            new Parameter()
            {
                Visible = false,
                Name = "ZipPDFs",
                Type = typeof(bool),
            }
            );

        }


        /// <summary>
        /// Names the two message parameters that the wrapper is to treat as text areas. They must
        /// match the names registered in Init.
        /// </summary>
        public override List<string> TextAreas
        {
            get
            {
                return new List<string>() { "ReportMessageHeader", "ReportMessageFooter" };
            }
        }

        /// <summary>
        /// Fixed human-readable title for this report, independent of any parameter value.
        /// </summary>
        public override string NiceReportTitle
        {
            get
            {
                return "Student End of Semester Report";
            }
        }

        /// <summary>
        /// Access to the report is tied to the VIEW right on the Enrollment type.
        /// </summary>
        public override ViewSecurity SecureWith
        {
            get
            {
                return new ViewSecurity(typeof(Enrollment), "VIEW");
            }
        }



        /// <summary>
        /// Builds the file name in up to three layers. The base is ReportFileName, or a default
        /// text when it is absent. The student's first and last name go in front when EnrollmentID
        /// is set, and the term code goes in front of that when AssessmentPeriodID is set. With the
        /// default text, an enrollment for First Last and a term coded FA, the result is "FA First
        /// Last End of Semester Student Feedback Report".
        /// </summary>
        public override string CalculateFileName(ParameterDictionary Parameters)
        {
            string suffix = Parameters.GetValueOr<string>("ReportFileName", "End of Semester Student Feedback Report");

            var enrollmentID = Parameters.GetValueOr<Guid?>("EnrollmentID");

            if (enrollmentID.HasValue)
            {
                // The name is found in two steps: the enrollment gives the AdmissionID, and the
                // person is then looked up by that admission.
                var enrollment = Enrollment.App.Get(enrollmentID.Value);
                var person = Person.App.GetByAdmissionID(enrollment.AdmissionID);
                suffix = string.Format("{0} {1} {2}", person.Firstname, person.Lastname, suffix);
            }

            var assessmentPeriodID = Parameters.GetValueOr<Guid?>("AssessmentPeriodID");

            // Without an assessment period, no term code is added, so the name is either the base
            // text alone or the student name plus the base text.
            if (!assessmentPeriodID.HasValue) return suffix;

            // The term is reached through the assessment period's TermID, not through the TermID
            // parameter.
            var asP = AssessmentPeriod.App.Get(assessmentPeriodID.Value);
            var t = Term.App.Get(asP.TermID);
            suffix = string.Format("{0} {1}", t.Code, suffix);

            return suffix;


        }


        /// <summary>
        /// Report type recorded in document metadata, backed by _reporttype. WriteToDisk can change
        /// it.
        /// </summary>
        public override string DocumentMetaDataReportType
        {
            get
            {
                return _reporttype;
            }
            set
            {
                _reporttype = value;
            }
        }
        /// <summary>
        /// Expects DataObject to be a ByTermAndProgramQuery, which supplies the student, program
        /// and term titles and IDs for one generated report. The next lines read from it directly.
        /// </summary>
        public override ValidationResultCollection WriteToDisk(object DataObject, ParameterDictionary Parameters)
        {

            var q = DataObject as ByTermAndProgramQuery;
            var termtitle = q.TermTitle;
            var programTitle = q.ProgramTitle;
            var studentDisplayTitle = q.StudentDisplayTitle;

            // The cover title comes from this report's own ReportFileName parameter value, not
            // from the Parameters argument passed in.
            var coverTitle = Convert.ToString(base.Parameters["ReportFileName"].Value) ?? "";

            // An empty or missing file-name parameter falls back to a sentence opener that reads
            // naturally before the student name.
            if (string.IsNullOrEmpty(coverTitle))
            {
                coverTitle = "End of Semester report for";
            }

            // The placeholders are reordered so the cover title comes first. With the default
            // cover title, a student S, a program P and a term T, this gives "End of Semester
            // report for S, P - T".
            var title = string.Format("{3} {0}, {1} - {2}", studentDisplayTitle, programTitle, termtitle, coverTitle);

            // Uses the same four parts joined by underscores, then turns every space into an
            // underscore. This includes spaces inside the titles, so the example gives
            // "End_of_Semester_report_for_S_P_T". Characters other than spaces are left as they
            // are.
            var fname = string.Format("{3}_{0}_{1}_{2}", studentDisplayTitle, programTitle, termtitle, coverTitle)
                .Replace(" ", "_");

            Guid studentID = q.StudentID;

            Guid termID = q.TermID;
            Guid programID = q.ProgramID;
            Guid assessmentPeriodID = q.AssessmentPeriodID;


            // ID metadata stored with the written document. Each Guid is saved in its default
            // string form under a fixed key.
            var moreData = new Dictionary<string, string>();
            moreData["StudentID"] = studentID.ToString();
            moreData["TermID"] = termID.ToString();
            moreData["ProgramID"] = programID.ToString();
            moreData["AssessmentPeriodID"] = assessmentPeriodID.ToString();

            // CourseID is read from the Parameters argument. When it is present, the output is
            // marked as course-specific in three ways: extra metadata, a title suffix and a
            // report-type suffix.
            var courseID = Parameters.GetValueOr<Guid?>("CourseID");

            if (courseID.HasValue)
            {
                moreData["CourseID"] = courseID.Value.ToString();
                var course = Course.App.Get(courseID.Value);
                title = title + " - " + course.Title;
                // The suffix is appended to the stored report type itself, so the new value stays
                // on this instance for later reads of DocumentMetaDataReportType.
                DocumentMetaDataReportType = DocumentMetaDataReportType + "_FORCOURSE";
            }

   




            // The report is handed to the documents helper with the fixed category "STUDENTREPORT"
            // and the title, file name and metadata built above. The helper's result is returned
            // as it is, apart from the message below.
            var r = DevExpressReportHelper.WriteReportToDocuments(this, "STUDENTREPORT", title, fname, moreData);
            // The success message is replaced only after a successful write. It depends on whether
            // the assessment period is released to parents. If the period lookup returns null, the
            // helper's own message is kept.
            if (r.WasSuccessful)
            {
                var assessmentPeriod = AssessmentPeriod.App.Get(assessmentPeriodID);
                if (assessmentPeriod != null)
                {
                    if (assessmentPeriod.ReleaseToParents)
                        r.Message = "Reports have been published and released to portals.";
                    else
                        r.Message = "Reports have been published BUT have not been released to portal.  To release reports to portal, set Assessment Period to 'Eligible for Release to Parents.'";
                }

            }
            return r;

        }
        public override ParameterDictionary AdjustReportParametersBeforeWriteToDisk(ParameterDictionary Parameters)
        {
            //The document generation process calls the report iteratively.  Therefore, declare the pdf/excel type version so everything 
            //is written to the most compact format.
            Parameters["Inhouse"] = true;
            // PrintConfig is not registered in Init, but it has a pick list in
            // PropertyPickListMap. This fixes it to "Single" for document generation. The same
            // dictionary instance that was passed in is changed and returned.
            Parameters["PrintConfig"] = "Single";
            return Parameters;
        }

        /// <summary>
        /// These three parameters must have values for the report to run. EnrollmentID and CourseID
        /// are optional and only narrow the output.
        /// </summary>
        public override List<string> RequiredParameters
        {
            get
            {
                return new List<string>() { "TermID", "AssessmentPeriodID", "ProgramID" };
            }
        }




        #endregion

        #region UI
        /// <summary>
        /// Maps each listed parameter to the pick list type that supplies its choices. Both
        /// transcript program bounds use the same program pick list, and the other parameters get
        /// no pick list from this map.
        /// </summary>
        public override Dictionary<string, Type> PropertyPickListMap
        {
            get
            {
                var dicMap = new Dictionary<string, Type>();
                dicMap.Add("Style", typeof(EndOfSemesterStylePickList));
                dicMap.Add("TermID", typeof(Term.TermPickList));
                dicMap.Add("AssessmentPeriodID", typeof(AssessmentPeriodsInTermPickList));
                dicMap.Add("ProgramID", typeof(ProgramsInTermForReportsPickList));
                dicMap.Add("EnrollmentID", typeof(EnrollmentsForTermAndProgramPickList));
                dicMap.Add("ShowAttendance", typeof(ShowAttendancePickList));
                dicMap.Add("CoverSheet", typeof(CoverSheetPickList));
                dicMap.Add("PrintConfig", typeof(PrintConfigPickList));
                dicMap.Add("ShowAttendanceStyle", typeof(AttendanceStylePickList));
                dicMap.Add("ShowKey", typeof(ShowKeyPickList));
                dicMap.Add("TitleFont", typeof(FontPickList));
                dicMap.Add("CourseID", typeof(CoursesInTermPickList));
                dicMap.Add("TranscriptFullStartProgramID", typeof(Program.ProgramPickList));
                dicMap.Add("TranscriptFullEndProgramID", typeof(Program.ProgramPickList));
                dicMap.Add("CoverSheetLogoImageSizing", typeof(CoverSheetLogoImageSizingPickList));
               return dicMap;
            }
        }

        /// <summary>
        /// Pairs parameters with automatic value changes of type ClearValue or SetValue, where each
        /// change targets the parameter named in PropertyName. A new dictionary is built on every
        /// read.
        /// </summary>
        public override Dictionary<string, DataAwareChangeConfiguration> DataAwareness
        {
            get
            {
                var dic = new Dictionary<string, DataAwareChangeConfiguration>();
                // Links ProgramID with TermID through a ClearValue change. Value here is the
                // string "null", unlike the boolean true used in the entries below.
                dic.Add("ProgramID", new DataAwareChangeConfiguration()
                {
                    Type = DataAwareChangeTypeEnum.ClearValue,
                    Value = "null",
                    PropertyName = "TermID"
                });
                // Both transcript program bounds are linked to setting ShowTranscriptFullSummary
                // to true, so picking either bound goes together with switching on the full
                // transcript summary.
                dic.Add("TranscriptFullStartProgramID", new DataAwareChangeConfiguration()
                {
                    PropertyName="ShowTranscriptFullSummary",
                    Value = true,
                    Type = DataAwareChangeTypeEnum.SetValue
                });
                dic.Add("TranscriptFullEndProgramID", new DataAwareChangeConfiguration()
                {
                    PropertyName = "ShowTranscriptFullSummary",
                    Value = true,
                    Type = DataAwareChangeTypeEnum.SetValue
                });
                return dic;
            }
        }

        /// <summary>
        /// Each value is a comma-separated list of the parameters that a pick list depends on.
        /// EnrollmentID depends on both ProgramID and TermID, and the other three depend only on
        /// TermID. These dependencies match the names of their pick lists in PropertyPickListMap.
        /// </summary>
        public override Dictionary<String, String> DynamicPickList
        {
            get
            {
                var dic = new Dictionary<string, string>();
                dic["ProgramID"] = "TermID";
                dic["EnrollmentID"] = "ProgramID,TermID";
                dic["CourseID"] = "TermID";
                dic["AssessmentPeriodID"] = "TermID";
                return dic;
            }
        }



        /// <summary>
        /// Display labels for selected parameters. Several labels differ from the parameter names,
        /// for example EnrollmentID is shown as "Student" and ShowAttendance as "Show Daily
        /// Attendance". Only the keys listed here receive a label from this map.
        /// </summary>
        public override Dictionary<string, string> PropertyNiceNameMap
        {
            get
            {
                Dictionary<string, string> dic = new Dictionary<string, string>();

                dic["CoverSheet"] = "Show a Cover Sheet";
                dic["Inhouse"] = "In-House Copy";
                dic["EnrollmentID"] = "Student";

                dic["ShowSemester"] = "Show Term (Semester)";
                dic["ShowGrades"] = "Show Assessements (Grades)";
                dic["ShowKey"] = "Show Matrix Keys";

                dic["ReportFileName"] = "Filename when saved for Parents";

                dic["TranscriptFullStartProgramID"] = "Starting Program for inclusion in Full Transcript Summary";
                dic["TranscriptFullEndProgramID"] = "Ending Program for inclusion in Full Transcript Summary";
                dic["ShowCourseAttendance"] = "Show Course Attendance";
                dic["ShowAttendance"] = "Show Daily Attendance";
                dic["ShowAttendanceStyle"] = "Daily Attendance Style";
                dic["ZipPDFs"] = "Zip up PDFs into single Zip File";
                dic["AlternativeTermTitleOnCover"] = "Alternative Text for Term Title on Cover Sheet (Optional)";
                dic["URLForAlternativeLogoOnCoverSheet"] = "URL for Alternative Logo to use on Cover Sheet (Optional)";


                return dic;
            }
        }
        #endregion
    }
}
