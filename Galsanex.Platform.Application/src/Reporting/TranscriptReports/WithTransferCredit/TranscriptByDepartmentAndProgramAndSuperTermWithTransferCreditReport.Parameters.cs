/*
 * Declares a transcript report's parameters, plus what a parameter editor reads about them: a
 * display title, pick-list types, dependent pick lists, friendly labels, help text, text-area
 * fields, starting values and required names. Init appends the parameter objects to the report's
 * Parameters collection. Each override below refers back to those parameters only by their Name
 * strings, so a name must be spelled the same in Init and in every map for the entries to line up.
 * Every getter builds a new collection on each read, so nothing is cached between calls, and
 * changing a returned collection has no effect on the next read. Most parameters are created with
 * Visible set to false. The marker entries, LabelForTranscriptHeader and UseMasterCourses keep
 * DevExpress's default visibility.
 */
using DevExpress.XtraReports.UI;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Imaging;
using System.Drawing.Printing;
using System.Linq;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using Galsanex.Platform.Application.ClientSettings;
using TextAlignment = DevExpress.XtraPrinting.TextAlignment;

namespace Galsanex.Platform.Application.Reporting.TranscriptReports.WithTransferCredit
{
    public partial class TranscriptByDepartmentAndProgramAndSuperTermWithTransferCreditReport : DevExpressReportWrapper
    {
        /// <summary>
        /// Builds the whole parameter set and adds it with a single AddRange call, keeping the
        /// order written in the array. Each call creates new Parameter objects and appends all of
        /// them, so running it a second time on the same report would add a second set of
        /// parameters under the same names.
        /// </summary>
        private void Init()
        {
            // Each entry sets only Name, Type and, for most, Visible = false. None sets a value
            // here, so starting values come from InitialValues under the same Name. Types are
            // either string or bool. ID fields filled from pick lists are strings, and so are the
            // font sizes: TermGPAFontSize starts as "7.5", not a number. Entries named
            // "__SEPARATOR:..." and begin_/end_horizontal1 and 2 have no initial value, nice name,
            // help text or pick list in the maps below. They exist only as named markers placed
            // between the neighbouring parameters, and the begin/end pairs enclose the GPA
            // switches and their labels.
            Parameters.AddRange(new[]
            {
                new DevExpress.XtraReports.Parameters.Parameter()
                {
                    // GatherTermID is the root of the chain in DynamicPickList. RunForProgramID
                    // names it, and RunForSingleAdmissionID names both it and RunForProgramID.
                    // Renaming it therefore means changing those comma-separated strings,
                    // PropertyPickListMap, InitialValues and RequiredParameters together, or the
                    // entries stop matching.
                    Name = "GatherTermID",
                    Visible = false,
                    Type = typeof (string)
                },
                new DevExpress.XtraReports.Parameters.Parameter()
                {
                    Name = "RunForProgramID",
                    Visible = false,
                    Type = typeof (string)
                },
                new DevExpress.XtraReports.Parameters.Parameter()
                {
                    Name = "RunForSingleAdmissionID",
                    Visible = false,
                    Type = typeof (string)
                },
                new DevExpress.XtraReports.Parameters.Parameter()
                {
                    Name = "StartProgramID",
                    Visible = false,
                    Type = typeof (string)
                },
                new DevExpress.XtraReports.Parameters.Parameter()
                {
                    Name = "EndProgramID",
                    Visible = false,
                    Type = typeof (string)
                },
                new DevExpress.XtraReports.Parameters.Parameter()
                {
                    Name = "IncludeOnTranscriptStartTermID",
                    Visible = false,
                    Type = typeof (string)
                },
                new DevExpress.XtraReports.Parameters.Parameter()
                {
                    Name = "IncludeOnTranscriptEndTermID",
                    Visible = false,
                    Type = typeof (string)
                },
                new DevExpress.XtraReports.Parameters.Parameter()
                {
                    Name = "IncludeInProgressSuperTermID",
                    Visible = false,
                    Type = typeof (string)
                },
                new DevExpress.XtraReports.Parameters.Parameter()
                {
                    Name = "CourseListingFontSize",
                    Visible = false,
                    Type = typeof (string)
                },
                new DevExpress.XtraReports.Parameters.Parameter()
                {
                    Name = "AllowMultilineCourseListing",
                    Visible = false,
                    Type = typeof (bool)
                },
                new DevExpress.XtraReports.Parameters.Parameter()
                {
                    Name = "__SEPARATOR:Report Header Options",
                    Type = typeof (string)
                },
                new DevExpress.XtraReports.Parameters.Parameter()
                {
                    Name = "ShowLogo",
                    Visible = false,
                    Type = typeof (bool)
                },
                new DevExpress.XtraReports.Parameters.Parameter()
                {
                    Name = "LabelForTranscriptHeader",
                    Type = typeof (string)
                },
                new DevExpress.XtraReports.Parameters.Parameter()
                {
                    Name = "LabelForStudentName",
                    Visible = false,
                    Type = typeof (string)
                },
                new DevExpress.XtraReports.Parameters.Parameter()
                {
                    Name = "LabelForStudentGender",
                    Visible = false,
                    Type = typeof (string)
                },
                new DevExpress.XtraReports.Parameters.Parameter()
                {
                    Name = "HideGender",
                    Visible = false,
                    Type = typeof (bool)
                },
                new DevExpress.XtraReports.Parameters.Parameter()
                {
                    Name = "LabelForStudentDOB",
                    Visible = false,
                    Type = typeof (string)
                },
                new DevExpress.XtraReports.Parameters.Parameter()
                {
                    Name = "LabelForStudentAdmissionDate",
                    Visible = false,
                    Type = typeof (string)
                },
                new DevExpress.XtraReports.Parameters.Parameter()
                {
                    Name = "LabelForStudentWithdrawalDate",
                    Visible = false,
                    Type = typeof (string)
                },
                new DevExpress.XtraReports.Parameters.Parameter()
                {
                    Name = "LabelForStudentGraduationDate",
                    Visible = false,
                    Type = typeof (string)
                },
                new DevExpress.XtraReports.Parameters.Parameter()
                {
                    Name = "UseExpectedGraduationDateInstead",
                    Visible = false,
                    Type = typeof (bool)
                },
                new DevExpress.XtraReports.Parameters.Parameter()
                {
                    Name = "ExpectedGraduationDate",
                    Visible = false,
                    Type = typeof (string)
                },
                new DevExpress.XtraReports.Parameters.Parameter()
                {
                    Name = "ShowGuardianInfo",
                    Visible = false,
                    Type = typeof (bool)
                },
                new DevExpress.XtraReports.Parameters.Parameter()
                {
                    Name = "ShowSchoolCode",
                    Visible = false,
                    Type = typeof (bool)
                },
                new DevExpress.XtraReports.Parameters.Parameter()
                {
                    Name = "LabelForSchoolCode",
                    Visible = false,
                    Type = typeof (string)
                },
                new DevExpress.XtraReports.Parameters.Parameter()
                {
                    Name = "__SEPARATOR:Column Options",
                    Type = typeof (string)
                },
                new DevExpress.XtraReports.Parameters.Parameter()
                {
                    Name = "CenterAlignDataInColumns",
                    Visible = false,
                    Type = typeof (bool)
                },
                new DevExpress.XtraReports.Parameters.Parameter()
                {
                    Name = "LabelForTermGPABox",
                    Visible = false,
                    Type = typeof (string)
                },
                new DevExpress.XtraReports.Parameters.Parameter()
                {
                    Name = "HideCourseNumber",
                    Visible = false,
                    Type = typeof (bool)
                },
                new DevExpress.XtraReports.Parameters.Parameter()
                {
                    Name = "HideAssessmentColumns",
                    Visible = false,
                    Type = typeof (bool)
                },
                new DevExpress.XtraReports.Parameters.Parameter()
                {
                    Name = "HideAttemptedCreditsColumn",
                    Visible = false,
                    Type = typeof (bool)
                },
                new DevExpress.XtraReports.Parameters.Parameter()
                {
                    Name = "AttemptedCreditsColumnLabel",
                    Visible = false,
                    Type = typeof (string)
                },
                new DevExpress.XtraReports.Parameters.Parameter()
                {
                    Name = "EarnedCreditsColumnLabel",
                    Visible = false,
                    Type = typeof (string)
                },
                new DevExpress.XtraReports.Parameters.Parameter()
                {
                    Name = "ForceAcademicYearsToNewColumn",
                    Visible = false,
                    Type = typeof (bool)
                },
                new DevExpress.XtraReports.Parameters.Parameter()
                {
                    Name = "begin_horizontal1",
                    Type = typeof (string)
                },
                new DevExpress.XtraReports.Parameters.Parameter()
                {
                    Name = "ShowGPA",
                    Visible = false,
                    Type = typeof (bool)
                },
                new DevExpress.XtraReports.Parameters.Parameter()
                {
                    Visible = false,
                    Name = "LabelForGPA",
                    Type = typeof (string)
                },
                new DevExpress.XtraReports.Parameters.Parameter()
                {
                    Name = "ShowWeightedGPA",
                    Visible = false,
                    Type = typeof (bool)
                },
                new DevExpress.XtraReports.Parameters.Parameter()
                {
                    Visible = false,
                    Name = "LabelForWeightedGPA",
                    Type = typeof (string)
                },
                new DevExpress.XtraReports.Parameters.Parameter()
                {
                    Name = "end_horizontal1",
                    Type = typeof (string)
                },
                new DevExpress.XtraReports.Parameters.Parameter()
                {
                    Name = "begin_horizontal2",
                    Type = typeof (string)
                },
                new DevExpress.XtraReports.Parameters.Parameter()
                {
                    Name = "ShowCollegeGPA",
                    Visible = false,
                    Type = typeof (bool)
                },
                new DevExpress.XtraReports.Parameters.Parameter()
                {
                    Visible = false,
                    Name = "LabelForCollegeAdmissionGPA",
                    Type = typeof (string)
                },
                new DevExpress.XtraReports.Parameters.Parameter()
                {
                    Name = "ShowCollegeWeightedGPA",
                    Visible = false,
                    Type = typeof (bool)
                },
                new DevExpress.XtraReports.Parameters.Parameter()
                {
                    Visible = false,
                    Name = "LabelForCollegeAdmissionWeightedGPA",
                    Type = typeof (string)
                },
                new DevExpress.XtraReports.Parameters.Parameter()
                {
                    Name = "end_horizontal2",
                    Type = typeof (string)
                },
                new DevExpress.XtraReports.Parameters.Parameter()
                {
                    Name = "__SEPARATOR:Master Courses Options",
                    Type = typeof (string)
                },
                new DevExpress.XtraReports.Parameters.Parameter()
                {
                    Name = "UseMasterCourses",
                    Type = typeof (bool)
                },
                new DevExpress.XtraReports.Parameters.Parameter()
                {
                    Name = "TreatEarnedCreditsAsWeightsForAveragingMasterCourses",
                    Visible = false,
                    Type = typeof (bool)
                },
                new DevExpress.XtraReports.Parameters.Parameter()
                {
                    Name = "ShowAverageColumn",
                    Visible = false,
                    Type = typeof (bool)
                },
                new DevExpress.XtraReports.Parameters.Parameter()
                {
                    Name = "__SEPARATOR:Store GPA Calculations in Database?",
                    Type = typeof (string)
                },
                new DevExpress.XtraReports.Parameters.Parameter()
                {
                    Name = "UpdateOverallGPAInStudentRecord",
                    Visible = false,
                    Type = typeof (bool)
                },
                new DevExpress.XtraReports.Parameters.Parameter()
                {
                    Name = "SelectGPAToStoreInStudentRecord",
                    Visible = false,
                    Type = typeof (string)
                },
                new DevExpress.XtraReports.Parameters.Parameter()
                {
                    Name = "RecalculateClassRanks",
                    Visible = false,
                    Type = typeof (bool)
                },
                new DevExpress.XtraReports.Parameters.Parameter()
                {
                    Name = "__SEPARATOR:Misc. Options",
                    Type = typeof (string)
                },
                new DevExpress.XtraReports.Parameters.Parameter()
                {
                    Name = "UsePercentageForCoursesGradedByPercentage",
                    Visible = false,
                    Type = typeof (bool)
                },
                new DevExpress.XtraReports.Parameters.Parameter()
                {
                    Visible = false,
                    Name = "TermGPAFontSize",
                    Type = typeof (string)
                },
                new DevExpress.XtraReports.Parameters.Parameter()
                {
                    Name = "BoldTermGPA",
                    Visible = false,
                    Type = typeof (bool)
                },
                new DevExpress.XtraReports.Parameters.Parameter()
                {
                    Visible = false,
                    Name = "OverallGPAFontSize",
                    Type = typeof (string)
                },
                new DevExpress.XtraReports.Parameters.Parameter()
                {
                    Name = "BoldOverallGPA",
                    Visible = false,
                    Type = typeof (bool)
                },
                new DevExpress.XtraReports.Parameters.Parameter()
                {
                    Name = "GPAExplanation",
                    Visible = false,
                    Type = typeof (string)
                },
                new DevExpress.XtraReports.Parameters.Parameter()
                {
                    Name = "FooterStyle",
                    Visible = false,
                    Type = typeof (string)
                },
                new DevExpress.XtraReports.Parameters.Parameter()
                {
                    Name = "IncludeCommunityServiceHours",
                    Visible = false,
                    Type = typeof (bool)
                },
                new DevExpress.XtraReports.Parameters.Parameter()
                {
                    Name = "IncludeSignatureLine",
                    Visible = false,
                    Type = typeof (bool)
                },
                new DevExpress.XtraReports.Parameters.Parameter()
                {
                    Name = "DuplexPrint",
                    Visible = false,
                    Type = typeof (bool)
                }
            });
        }
        
        /// <summary>
        /// Lists the parameter names that are to be edited as text areas. GPAExplanation is the
        /// only entry. It is declared as a string parameter, its nice name marks it as optional
        /// text shown below the GPA, and InitialValues gives it no starting value.
        /// </summary>
        public override List<string> TextAreas
        {
            // Only names listed here are treated as text areas; the other string parameters,
            // including every Label... field and the font-size strings, are absent from the list.
            get { return new List<string> {"GPAExplanation"}; }
        }

        /// <summary>
        /// A fixed display title returned as a literal. It does not use any parameter value, so it
        /// reads the same whatever term, program range or options are chosen.
        /// </summary>
        public override string NiceReportTitle
        {
            get { return "Transcript By Academic Year and Department With Transfer Credit Report"; }
        }

        /// <summary>
        /// Maps a parameter name to the pick-list type that supplies its choices. The three term
        /// fields share Term.TermPickList, and both ends of the program range share
        /// Program.ProgramPickList. RunForProgramID and RunForSingleAdmissionID each use their own
        /// list type, and these are the two keys that also appear in DynamicPickList.
        /// Course-listing font size, footer style and column snaking use picklist types nested in
        /// this report class. SelectGPAToStoreInStudentRecord uses GPATypePickList.
        /// </summary>
        public override Dictionary<string, Type> PropertyPickListMap
        {
            get
            {
                // Keys are matched to parameter names as plain strings, so a string parameter with
                // no entry here, such as LabelForTranscriptHeader or TermGPAFontSize, gets no
                // pick-list type from this map. Three of the keyed parameters start from literal
                // strings in InitialValues rather than from settings: CourseListingFontSize starts
                // as "Smaller", FooterStyle as "InsideFinalColumn" and
                // SelectGPAToStoreInStudentRecord as "GPA".
                return new Dictionary<string, Type>()
                {
                    {"StartProgramID", typeof(Program.ProgramPickList) },
                    {"EndProgramID", typeof(Program.ProgramPickList) },
                    {"RunForProgramID", typeof(ProgramsInTermPickList) },
                    {"GatherTermID", typeof(Term.TermPickList) },
                    {"IncludeOnTranscriptStartTermID", typeof(Term.TermPickList) },
                    {"IncludeOnTranscriptEndTermID", typeof(Term.TermPickList) },
                    {"RunForSingleAdmissionID", typeof(AdmissionsForTermAndProgramPickList) },
                    {"IncludeInProgressSuperTermID", typeof(SuperTerm.SuperTermPickList) },
                    {"CourseListingFontSize", typeof(TranscriptByDepartmentAndProgramAndSuperTermWithTransferCreditReport.CourseListingFontSizePicklist) },
                    {"ColumnSnakingStyle", typeof(TranscriptByDepartmentAndProgramAndSuperTermWithTransferCreditReport.ColumnSnakingPicklist) },
                    {"FooterStyle", typeof(TranscriptByDepartmentAndProgramAndSuperTermWithTransferCreditReport.FooterStylePicklist) },
                    {"SelectGPAToStoreInStudentRecord", typeof(GPATypePickList) }
                };
            }
        }

        /// <summary>
        /// Maps a parameter whose pick list depends on other parameters to the names of those
        /// parameters, written as one comma-separated string with no spaces. A consumer that splits
        /// the RunForSingleAdmissionID value on commas gets exactly "RunForProgramID" and
        /// "GatherTermID". A space after the comma would leave a leading blank on the second name,
        /// and that name would then no longer match.
        /// </summary>
        public override Dictionary<string, string> DynamicPickList
        {
            get
            {
                // The chain runs from term to program to single admission, and GatherTermID has no
                // entry of its own. Of the three, RunForSingleAdmissionID is the only one not
                // listed in RequiredParameters, and InitialValues gives neither it nor
                // RunForProgramID a starting value.
                return new Dictionary<string, string>()
                {
                    {"RunForProgramID", "GatherTermID"},
                    {"RunForSingleAdmissionID", "RunForProgramID,GatherTermID"}
                };
            }
        }

        /// <summary>
        /// Supplies the human-readable label for a parameter, keyed by its Name. Several labels
        /// carry usage notes as well as a title. The start and end term fields say to leave them
        /// blank to show all terms, and the program-range fields say they are ignored for transfer
        /// credit. ShowAverageColumn and SelectGPAToStoreInStudentRecord each say they need another
        /// option enabled.
        /// </summary>
        public override Dictionary<string, string> PropertyNiceNameMap
        {
            get
            {
                // These requirement notes are text only. The map does not link ShowAverageColumn
                // to UseMasterCourses, or SelectGPAToStoreInStudentRecord to
                // UpdateOverallGPAInStudentRecord, and none of the members here enforce them. The
                // starting values do satisfy both pairs: UseMasterCourses and ShowAverageColumn
                // both start true, and UpdateOverallGPAInStudentRecord starts true with "GPA"
                // selected.
                return new Dictionary<string, string>()
                {
                    {"IncludeOnTranscriptStartTermID", "(Optional) First Term to Display on Transcript - Leave Blank to Display All Terms"},
                    {"IncludeOnTranscriptEndTermID", "(Optional) Last Term to Display on Transcript - Leave Blank to Display All Terms"},
                    {"IncludeInProgressSuperTermID", "Select Current Academic Year (For Displaying In Progress Courses)"},
                    {"ShowGPA", "Show GPA (Academic & Non-Academic Courses)" },
                    {"ShowWeightedGPA", "Show Weighted GPA (Academic & Non-Academic Courses)"},
                    {"ShowCollegeGPA", "Show College Admission GPA (Academic Courses Only)"},
                    {"ShowCollegeWeightedGPA", "Show College Admission Weighted GPA (Academic Courses Only)"},
                    {"GPAExplanation", "(Optional) Enter Text To Display Below GPA" },
                    {"LabelForGPA", "Label for GPA" },
                    {"LabelForWeightedGPA", "Label for Weighted GPA" },
                    {"LabelForCollegeAdmissionGPA", "Label for College Admission GPA" },
                    {"LabelForCollegeAdmissionWeightedGPA", "Label for College Admission Weighted GPA" },
                    {"LabelForTermGPABox", "(Optional) Label for Academic Year GPA Summary - Leave Blank if no Label Necessary"},
                    {"GPAFontSize", "GPA Font Size"},
                    {"StartProgramID", "Start Program (Ignored For Transfer Credit)"},
                    {"EndProgramID", "End Program (Ignored For Transfer Credit)"},
                    {"BoldTermGPA", "Bold Term GPA"},
                    {"BoldOverallGPA", "Bold Overall GPA"},
                    {"TermGPAFontSize", "Term GPA Font Size"},
                    {"OverallGPAFontSize", "Overall GPA Font Size"},
                    {"ForceAcademicYearsToNewColumn", "Force additional academic years onto new columns if all courses don't fit in the originating column"},
                    {"AllowMultilineCourseListing", "Allow Multiline Course Listing (NOT RECOMMENDED, enable ONLY if necessary)"},
                    {"CenterAlignDataInColumns", "Center Align Columns (Note: Course Title column cannot be centered)"},
                    {"UpdateOverallGPAInStudentRecord", "Update Cumulative GPA (calculated by this report) in Student Record" },
                    {"SelectGPAToStoreInStudentRecord", "Select Cumultative GPA Type to Store in Student Record (Requires Option Above to be Enabled)" },
                    {"RecalculateClassRanks", "Recalculate Class Ranks (Report May Take Longer to Run)" },
                    {"ShowAverageColumn", "Show Average Column (Requires 'Use Master Courses' option)" },
                    {"TreatEarnedCreditsAsWeightsForAveragingMasterCourses", "Treat Earned Credits as Weights For Averaging Master Courses (Recommended)" }
                };
            }
        }

        /// <summary>
        /// Longer help text for a parameter, keyed by name. Each entry is built by joining literals
        /// with +, so it becomes one block with no line breaks. The StartProgramID and EndProgramID
        /// entries state the rule users are given: the program range limits only courses taken at
        /// the school, while transfer credit always appears. With a start of 10th grade, a student
        /// who has 9th-grade transfer credit still shows that credit, but a student with no
        /// transfer credit shows grades only from 10th grade on.
        /// </summary>
        public override Dictionary<string, string> PropertyHelpText
        {
            get
            {
                // In the master-course averaging entry the figures work out as stated. Unweighted,
                // (95 + 65) / 2 = 80. Weighted by credits, (95 × 5 + 65 × 1) / 6 = 540 / 6 = 90,
                // because the 5-credit course carries 5/6 of the weight. The entry also tells
                // users that this option does not affect GPA. The RecalculateClassRanks entry ties
                // the recalculation to the program chosen under Run for Program.
                return new Dictionary<string, string>()
                {
                    {
                        "ForceDepartmentsToStartOnNextColumnIfNotEnoughSpace",
                        "If you're looking to create a little extra room on each page, then you may uncheck this option. When this option is checked, " +
                        "it forces departments (and their courses) to the next column if there isn't enough room for the department and all its courses " +
                        "at the bottom of the column. This eliminates orphans at the expense of leaving more white space at the bottom of a column. Experiment with what works best for you."
                    },
                    {
                        "StartProgramID",
                        "The program you select here will be used to determine the first program to display on the transcript. This setting governs ONLY courses taken at your school. " +
                        "Transfer courses will be displayed on the transcript no matter what, even if they were taken for a program not selected here. For example, suppose you select 10th grade as your " +
                        "Start Program here. If you have a student that received transfer credit in 9th grade and then transferred to your school in 10th grade, then that student's " +
                        "9th grade transfer credit will nonetheless be displayed on the transcript even though you selected a Start Program of 10th grade here. The rule is: transfer credit is always " +
                        "displayed on this transcript (if a student has any), no matter what. However, if you have a student that has NO transfer credit at all, and you select " +
                        "the 10th grade for your Start Program, then that student's transcript will contain grades only from the 10th grade onward."
                    },
                    {
                        "EndProgramID",
                        "The program you select here will be used to determine the last program to display on the transcript. This setting governs ONLY courses taken at your school. " +
                        "Transfer courses will be displayed on the transcript no matter what, even if they were taken for a program not selected here. For example, suppose you select 11th grade as your " +
                        "End Program here. If you have a student that received transfer credit in 12th grade, then that student's 12th grade transfer credit will nonetheless be displayed on the transcript " +
                        "even though you selected an End Program of 11th grade here. The rule is: transfer credit is always displayed on this transcript (if a student has any), no matter what. However, if you " +
                        "have a student that has NO transfer credit at all, and you select the 11th grade for your End Program, then that student's transcript will contain grades " +
                        "only up to 11th grade."
                    },
                    {
                        "AllowMultilineCourseListing",
                        "This option may reserve extra space for each line that lists a course EVEN IF the course does not need it (e.g., even courses that only need one " +
                        "line will now display extra space) especially if you select a smaller font size. This will make it harder to get all the information on one page. Use only " +
                        "when absolutely necessary (e.g., when students have courses that need extra space) otherwise we strongly encourage you to disable this option. In fact, we recommended " +
                        "shortening the name of the course rather than enabling this option but we will leave it up to you to decide the best course of action."
                    },
                    {
                        "LabelForTermGPABox",
                        "The Academic Year GPA summary appears after all the courses " +
                        "have been listed for an academic year. The summary will list the GPA(s) and other information specific to that academic year. If you wish to give this summary a label, " +
                        "provide it here. If not, leave this blank." 
                    },
                    {
                        "CenterAlignDataInColumns",
                        "When enabled, some data in columns (e.g., School Year, Semester, Grade Level, Grade Earned, and Credits) will be centered. If you disable this option, "+
                        "columns that normally contain letters (e.g., the Term column with SP20, FA21, etc.) will be left aligned and columns that normally contain numbers (e.g., the Credits column with 3.00, 5.00 etc.) "+
                        "will be right aligned. Note: Course titles will always ignore this settings since they must alays be left aligned."
                    },
                    {
                        "UpdateOverallGPAInStudentRecord",
                        "When enabled, this option will calculate and update the cumulative GPA in the student's record (based on the specific parameters selected in the current report) " +
                        "so that it may be exported when you export student data from the student, admissions, and other tables in the system."
                    },
                    {
                        "RecalculateClassRanks",
                        "Class ranks will be recalculated for all students in the program selected under 'Run for Program'."
                    },
                    {
                        "TreatEarnedCreditsAsWeightsForAveragingMasterCourses",
                        "When averaging grades from master courses, this option takes into consideration the number of credits a course is worth " +
                        "when calculating the master course averaged grade. For example, suppose the Science Lab master course has two courses, " +
                        "Fall Lab worth 5 credits and Spring Lab worth 1 credit, and a student earns an A in the Fall Lab (5 credits) but a D in the Spring Lab (1 credit). " +
                        "If we ignore credits, the average for the Science Lab master course for the year would be 80 (A = 95, D = 65, (95+65)/2 = 80). That may be unfair for the student " +
                        "since they did so well on the much harder class worth 5x as much as the class they did poorly on yet this calculation treats both marks equally. However, " +
                        "if we take credits into account, the student's master course average would instead be 90 (the A in Fall Lab accounts for 5/6 of his grade, the D in Spring " +
                        "Lab accounts for only 1/6 of his grade). We highly recommend keeping this option enabled to calculate the most accurate grade averages for master courses. " +
                        "    *****NOTE: This does not affect GPA!*****"
                    }
                };
            }
        }

        /// <summary>
        /// Gives the starting value for each named parameter, boxed as object. Every literal here
        /// has the runtime type that Init declares for that name. Switches such as ShowGPA,
        /// DuplexPrint and UseMasterCourses are bools, and labels and font sizes are strings. For
        /// example, TermGPAFontSize is "7.5" and OverallGPAFontSize is "8.5", each stored as text
        /// rather than a number.
        /// </summary>
        public override Dictionary<string, object> InitialValues
        {
            get
            {
                // The four ID entries call settings accessors each time this property is read, so
                // the defaults are whatever those calls return at that moment, not values fixed
                // when the report is built. GatherTermID uses CurrentTerm.GetOtherOrValue, while
                // the program range and the super term use GetValue. RunForProgramID and
                // RunForSingleAdmissionID get no starting value here. Among the switches,
                // RecalculateClassRanks starts false, which matches its nice name warning that
                // enabling it may make the report take longer.
                return new Dictionary<string, object>()
                {
                    { "StartProgramID", QuickTranscriptStartProgram.GetValue() },
                    { "EndProgramID", QuickTranscriptEndProgram.GetValue() },
                    { "GatherTermID", CurrentTerm.GetOtherOrValue() },
                    { "IncludeInProgressSuperTermID", CurrentSuperTerm.GetValue() },
                    { "ShowGPA", true },
                    { "LabelForGPA", "GPA" },
                    { "LabelForWeightedGPA", "WGPA" },
                    { "LabelForCollegeAdmissionGPA", "Academic GPA" },
                    { "LabelForCollegeAdmissionWeightedGPA", "Academic WGPA" },
                    { "LabelForSchoolCode", "CEEB Code" },
                    { "AttemptedCreditsColumnLabel", "Att. Credits" },
                    { "EarnedCreditsColumnLabel", "Earned Credits" },
                    { "IncludeCommunityServiceHours", false },
                    { "IncludeSignatureLine", true },
                    { "LabelForAcademicYear", "School Year" },
                    { "LabelForTerm", "Sem." },
                    { "LabelForProgram", "Grade Level" },
                    { "LabelForCourse", "Course Title" },
                    { "LabelForAssessment", "Course Grade" },
                    { "LabelForCreditsEarned", "Credits" },
                    { "ShowGuardianInfo", true },
                    { "FooterStyle", "InsideFinalColumn" },
                    { "ForceDepartmentsToStartOnNextColumnIfNotEnoughSpace", false },
                    { "TermGPAFontSize", "7.5" },
                    { "OverallGPAFontSize", "8.5" },
                    { "CourseListingFontSize", "Smaller" },
                    { "HideCourseNumber", true },
                    { "HideAssessmentColumns", false },
                    { "HideAttemptedCreditsColumn", false },
                    { "ShowLogo", true },
                    { "DuplexPrint", true },
                    { "BoldTermGPA", true },
                    { "BoldOverallGPA", true },
                    { "ForceAcademicYearsToNewColumn", false },
                    { "LabelForStudentName", "Student" },
                    { "LabelForStudentGender", "Sex" },
                    { "LabelForStudentDOB", "DOB" },
                    { "LabelForStudentAdmissionDate", "Admitted DT" },
                    { "LabelForStudentWithdrawalDate", "Withdraw DT" },
                    { "LabelForStudentGraduationDate", "Graduation" },
                    { "LabelForTranscriptHeader", "Official Transcript" },
                    { "AllowMultilineCourseListing", false },
                    { "CenterAlignDataInColumns", true },
                    { "UsePercentageForCoursesGradedByPercentage", false },
                    { "UpdateOverallGPAInStudentRecord", true },
                    { "SelectGPAToStoreInStudentRecord", "GPA" },
                    { "RecalculateClassRanks", false},
                    { "UseMasterCourses", true },
                    { "ShowAverageColumn", true },
                    { "TreatEarnedCreditsAsWeightsForAveragingMasterCourses", true }
                };
            }
        }
        /// <summary>
        /// Lists the parameter names treated as required, as a new list on each read. GatherTermID
        /// and StartProgramID both take starting values from settings in InitialValues.
        /// RunForProgramID has no starting value, and its pick list depends on GatherTermID through
        /// DynamicPickList. EndProgramID, the other end of the program range, is not listed.
        /// </summary>
        public override List<string> RequiredParameters => new List<string>() {
            "GatherTermID",
            "StartProgramID",
            "RunForProgramID"
        };
    }
}
