/*
 * Declares the option set for the end-of-semester report. Init fills the DevExpress Parameters
 * collection with typed entries in a fixed order. The two overrides tell the wrapper base class
 * which of those entries hold multi-line text and what display title to use. Entries are grouped
 * under string-typed marker entries whose names start with "__SEPARATOR:" or "__INFORMATION:", or
 * form a begin_horizontal/end_horizontal pair, so the order of the array carries the grouping.
 * Many entries are hidden from the standard parameter panel but still exist by name. TextAreas
 * refers back to three names registered in Init, so the two lists must stay in agreement.
 */
using System;
using System.Collections.Generic;
using System.Data.SqlClient;

using Galsanex.Common;

using DevExpress.XtraReports.Parameters;
using DevExpress.XtraReports.UI;

namespace Galsanex.Platform.Application.Reporting.ReportNew.EndOfSemester
{
    public partial class EndOfSemesterStyle1Report : DevExpressReportWrapper
    {
        #region Constructor Methods and Fields

        /// <summary>
        /// Builds every report parameter in a single AddRange call. The Name strings are the keys
        /// that values are looked up by, so renaming an entry here changes its key for every
        /// reader. The Type given to each entry is the type its value carries. For example, Style
        /// is an int, while the cover-sheet font sizes and vertical locations are strings, so any
        /// numeric use of those needs a parse. This method must run before any parameter is read by
        /// name.
        /// </summary>
        private void Init()
        {
            // The array order is the order the entries land in the collection. Marker entries are
            // typed string and left visible, and their names carry text. Names starting
            // "__SEPARATOR:" are followed by a section heading. The "__INFORMATION:" name is
            // followed by a sentence. Each begin_horizontalN is closed by an end_horizontalN with
            // the same N, bracketing the entries between them. The deeper indentation inside the
            // array only mirrors these groups and has no effect. Entries marked Visible=false are
            // kept out of the DevExpress parameter panel but still hold values that code can set
            // and read.
            Parameters.AddRange(new Parameter[]{
                new Parameter{Name="Style", Type=typeof(int)},

                new Parameter{Visible=false, Name="TermID", Type=typeof(string)},
                new Parameter{Visible=false, Name="AssessmentPeriodID", Type=typeof(string)},
                new Parameter{Visible=false, Name="ProgramID", Type=typeof(string)},
                new Parameter{Visible=false, Name="EnrollmentID", Type=typeof(string)},
                new Parameter{Visible=false, Name="CourseID", Type=typeof(string)},

                new Parameter{Name="__SEPARATOR:Cover Sheet Options", Type=typeof(string)},
                    new Parameter{Visible=false, Name="CoverSheet", Type=typeof(string)},
                    new Parameter{Visible=false, Name="ShowFirstPageWatermark", Type=typeof(bool)},
                    new Parameter{Name="ShowReportTitleOnCover", Type=typeof(bool)},
                    new Parameter{Visible=false, Name="AlternativeTermTitleOnCover", Type=typeof(string)},
                    new Parameter{Visible=false, Name="ShowLogoOnCoverSheet", Type=typeof(bool)},
                    new Parameter{Visible=false, Name="URLForAlternativeLogoOnCoverSheet", Type=typeof(string)},
                    new Parameter{Name="EnableBordersForLayoutTesting", Type=typeof(bool)},
                    new Parameter{Visible=false, Name="LogoOnCoverSheetVerticalLocation", Type=typeof(string)},
                    new Parameter{Name="begin_horizontal2", Type=typeof(string)},
                        new Parameter{Name="CoverSheetStudentNameFontSize", Visible=false, Type=typeof(string)},
                        new Parameter{Name="CoverSheetStudentNameVerticalLocation", Visible=false, Type=typeof(string)},
                        new Parameter{Name="CoverSheetStudentProgramFontSize", Visible=false, Type=typeof(string)},
                        new Parameter{Name="CoverSheetStudentProgramVerticalLocation", Visible=false, Type=typeof(string)},
                    new Parameter{Name="end_horizontal2", Type=typeof(string)},
                    new Parameter{Name="begin_horizontal3", Type=typeof(string)},
                        new Parameter{Name="CoverSheetTermFontSize", Visible=false, Type=typeof(string)},
                        new Parameter{Name="CoverSheetTermVerticalLocation", Visible=false, Type=typeof(string)},
                        new Parameter{Name="CoverSheetSchoolNameFontSize", Visible=false, Type=typeof(string)},
                        new Parameter{Name="CoverSheetSchoolNameVerticalLocation", Visible=false, Type=typeof(string)},
                    new Parameter{Name="end_horizontal3", Type=typeof(string)},
                    new Parameter{Name="begin_horizontal4", Type=typeof(string)},
                        new Parameter{Name="CoverSheetSchoolAddressFontSize", Visible=false, Type=typeof(string)},
                        new Parameter{Name="CoverSheetSchoolAddressVerticalLocation", Visible=false, Type=typeof(string)},
                        new Parameter{Name="CoverSheetReportTitleFontSize", Visible=false, Type=typeof(string)},
                        new Parameter{Name="CoverSheetReportTitleVerticalLocation", Visible=false, Type=typeof(string)},
                    new Parameter{Name="end_horizontal4", Type=typeof(string)},
                    new Parameter{Name="SchoolAddressStyle", Visible=false, Type=typeof(string)},

                new Parameter{Name="__SEPARATOR:Attendance Options", Type=typeof(string)},
                    new Parameter{Visible=false, Name="ShowCourseAttendance", Type=typeof(bool)},
                    new Parameter{Name="begin_horizontal5", Type=typeof(string)},
                        new Parameter{Visible=false, Name="ShowAttendance", Type=typeof(string)},
                        new Parameter{Visible=false, Name="ShowAttendanceStyle", Type=typeof(string)},
                    new Parameter{Name="end_horizontal5", Type=typeof(string)},

                new Parameter{Name="__SEPARATOR:Display Options", Type=typeof(string)},
                    new Parameter{Visible=false, Name="ShowAbsentAndTardy", Type=typeof(bool)},
                    new Parameter{Visible=false, Name="ShowTeacher", Type=typeof(bool)},
                    new Parameter{Visible=false, Name="ShowTeacherSalutation", Type=typeof(bool)},
                    new Parameter{Visible=false, Name="ShowSemester", Type=typeof(bool)},
                    new Parameter{Visible=false, Name="ShowGrades", Type=typeof(bool)},
                    new Parameter{Visible=false, Name="ShowCourseDescription", Type=typeof(bool)},
                    new Parameter{Name="CourseDescriptionHeader", Type=typeof(string)},
                    new Parameter{Name="ItalicizeCourseDescription", Type=typeof(bool)},
                    new Parameter{Visible=false, Name="ShowNarrative", Type=typeof(bool)},
                    new Parameter{Name="NarrativeHeader", Type=typeof(string)},
                    new Parameter{Name="ShowCanvasNarrative", Type=typeof(bool)},
                    new Parameter{Name="CanvasNarrativeHeader", Type=typeof(string)},
                    new Parameter{Visible=false, Name="ShowGradebooks", Type=typeof(bool)},
                    new Parameter{Visible=false, Name="ShowLogo", Type=typeof(bool)},
                    new Parameter{Visible=false, Name="ShowSchoolName", Type=typeof(bool)},

                new Parameter{Name="__SEPARATOR:Course Grades Table (All Assessment Periods)", Type=typeof(string)},
                    new Parameter{Visible=false, Name="ShowCourseAssessmentsTable", Type=typeof(bool)},
                    new Parameter{Visible=false, Name="IncludeAllAssessmentPeriodsForMasterCoursesInTerm", Type=typeof(bool)},
                    new Parameter{Visible=false, Name="DisplayCourseTitlesForMasterCourses", Type=typeof(bool)},
                    new Parameter{Name="DisplayValuesAs", Type=typeof(string)},
                    new Parameter{Name="PercentAsDecimalOrWhole", Type=typeof(string)},
                    new Parameter{Visible=false, Name="UseAssessmentPeriodTypeAbbreviation", Type=typeof(bool)},
                    new Parameter{Visible=false, Name="DisplayWeightsInHeader", Type=typeof(bool)},
                    new Parameter{Visible=false, Name="IncludeAFinalAverage", Type=typeof(bool)},
                        new Parameter{Name="LabelForFinalAverageColumn", Type=typeof(string)},
                    new Parameter{Name="__INFORMATION:Also, include columns for averages after the following:", Type=typeof(string)},
                        new Parameter{Name="AssessmentPeriodIDsForGradeAverages", Type=typeof(string)},
                        new Parameter{Visible=false, Name="UseClosestAssessmentPeriodInstead", Type=typeof(bool)},
                        new Parameter{Visible=false, Name="HideExcludeFromWeightingAssessmentPeriods", Type=typeof(bool)},
                        new Parameter{Name="LabelForSelectedPeriodsAveragesColumns", Type=typeof(string)},

                new Parameter{Name="__SEPARATOR:Matrix Options", Type=typeof(string)},
                    new Parameter{Visible=false, Name="ShowMatrixes", Type=typeof(bool)},
                    new Parameter{Visible=false, Name="ShowComparisonMatrixes", Type=typeof(bool)},
                    new Parameter{Visible=false, Name="ShowKey", Type=typeof(string)},
                    new Parameter{Visible=false, Name="PrintMatrixKeysOnSeparatePage", Type=typeof(bool)},
                    new Parameter{Name="HideEmptyMatrixLineItems", Type=typeof(bool)},
                    new Parameter{Name="begin_horizontal1", Type=typeof(string)},
                        new Parameter{Name="MatrixTitleFontSize", Type=typeof(string)},
                        new Parameter{Name="MatrixAbbreviationTitleFontSize", Type=typeof(string)},
                    new Parameter{Name="end_horizontal1", Type=typeof(string)},
                    new Parameter{Name="ForceMatrixToNewPageToFit", Type=typeof(bool)},

                new Parameter{Name="__SEPARATOR:Transcript Options", Type=typeof(string)},
                    new Parameter{Visible=false, Name="ShowTranscriptSemesterSummary", Type=typeof(bool)},
                    new Parameter{Visible=false, Name="ShowTranscriptFullSummary", Type=typeof(bool)},
                    new Parameter{Name="TranscriptFullStartProgramID", Type=typeof(string)},
                    new Parameter{Name="TranscriptFullEndProgramID", Type=typeof(string)},

                new Parameter{Name="__SEPARATOR:Misc. Report Options", Type=typeof(string)},
                    new Parameter{Name="ForceCourseSectionGrouping", Type=typeof(bool)},
                    new Parameter{Visible=false, Name="RemovePageBreakBetweenStudents", Type=typeof(bool)},
                    new Parameter{Name="ForceNewPageForEachCourse", Type=typeof(bool)},

                new Parameter{Name="__SEPARATOR:Messages and Title Options", Type=typeof(string)},
                    new Parameter{Name="ReportMessageHeader", Type=typeof(string)},
                    new Parameter{Name="ReportMessageFooter", Type=typeof(string)},
                    new Parameter{Visible=false, Name="BlockTitle", Type=typeof(string)},
                    new Parameter{Visible=false, Name="ClassesTitle", Type=typeof(string)},
                    new Parameter{Visible=false, Name="ReportTitle", Type=typeof(string)},
                    new Parameter{Visible=false, Name="TitleFont", Type=typeof(string)},
                    new Parameter{Name="ReportFileName", Type=typeof(string)},

                new Parameter{Name="__SEPARATOR:Signature Page Options", Type=typeof(string)},
                    new Parameter{Visible=false, Name="PrintSignaturePage", Type=typeof(bool)},
                    new Parameter{Name="SignaturePageMessage", Type=typeof(string)},
                    new Parameter{Visible=false, Name="ShowLeftSignatureLine", Type=typeof(bool)},
                    new Parameter{Name="LeftSignatureLabel", Type=typeof(string)},
                    new Parameter{Visible=false, Name="ShowRightSignatureLine", Type=typeof(bool)},
                    new Parameter{Name="RightSignatureLabel", Type=typeof(string)},
                    new Parameter{Visible=false, Name="SignatureDateLocation", Type=typeof(string)},

                new Parameter{Name="__SEPARATOR:Output Options", Type=typeof(string)},
                    new Parameter{Visible=false, Name="Inhouse", Type=typeof(bool)},
                    new Parameter{Visible=false, Name="DuplexPrint", Type=typeof(bool)},
                    new Parameter{Visible=false, Name="ZipPDFs", Type=typeof(bool)}
            });
        }

        #endregion

        /// <summary>
        /// Names the parameters that the base class treats as text areas rather than single-line
        /// inputs. Each string must equal a Name registered in Init, or it points at no parameter.
        /// Renaming one of those three entries in Init therefore means renaming it here as well.
        /// </summary>
        public override List<string> TextAreas
        {
            // A fresh list is built on every read. A caller that adds to or removes from the
            // result changes nothing for the next caller or for the report itself.
            get
            {
                // All three named entries are registered in Init as string-typed and visible. They
                // are the header and footer messages from the Messages and Title section and the
                // message from the Signature Page section.
                return new List<string>{
                    "ReportMessageHeader",
                    "ReportMessageFooter",
                    "SignaturePageMessage"
                };
            }
        }

        /// <summary>
        /// Fixed display title for this report. It does not change with the Style parameter,
        /// ReportTitle or any other option value set in Init.
        /// </summary>
        public override string NiceReportTitle => "Student End of Semester Report";

    }
}
