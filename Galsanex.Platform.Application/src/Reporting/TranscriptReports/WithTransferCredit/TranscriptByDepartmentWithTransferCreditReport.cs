/*
 * Declares the parameters of a DevExpress transcript report that lists courses grouped by
 * department and includes transfer credit. It also supplies the metadata that the
 * DevExpressReportWrapper overrides expose for those parameters: picklist sources, dependent
 * picklists, display names, help text, default values and which ones are required. Init registers
 * every parameter on the report's Parameters collection, and each override below refers to those
 * parameters only by name string, so renaming a parameter means repeating the rename in every
 * dictionary and in the print handler. Each property getter builds a new collection on every read.
 * At print time Detail1_BeforePrint reads two parameters back to size the detail band and
 * department title font and to decide whether departments stay together with their detail reports.
 */
using DevExpress.XtraReports.Parameters;
using DevExpress.XtraReports.UI;
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Drawing;
using System.Linq;
using Galsanex.Platform.Application.ClientSettings;
using static Galsanex.Platform.Application.Program;

namespace Galsanex.Platform.Application.Reporting.TranscriptReports.WithTransferCredit
{
    public partial class TranscriptByDepartmentWithTransferCreditReport : DevExpressReportWrapper
    {
        /// <summary>
        /// Registers all of the report's parameters in one AddRange call, in the order listed. The
        /// dictionaries below and Detail1_BeforePrint look parameters up by these same names, so a
        /// name changed here must be changed there as well.
        /// </summary>
        void Init()
        {
            // Most value parameters set Visible = false, which keeps DevExpress from showing them
            // in its own parameters panel. The __SEPARATOR: entries, the
            // begin_horizontal/end_horizontal entries and LabelForTranscriptHeader leave Visible
            // at its default. The separator and horizontal entries are string-typed and sit
            // between the value parameters, so moving one changes which parameters fall between
            // them.
            Parameters.AddRange(
                new Parameter
                {
                    Name = "GatherTermID",
                    Visible = false,
                    Type = typeof(String)
                },
                new Parameter
                {
                    Name = "RunForProgramID",
                    Visible = false,
                    Type = typeof(string)
                },
                new Parameter
                {
                    Name = "RunForSingleAdmissionID",
                    Visible = false,
                    Type = typeof(string)
                },
                new Parameter
                {
                    Name = "StartProgramID",
                    Visible = false,
                    Type = typeof(string)
                },
                new Parameter
                {
                    Name = "EndProgramID",
                    Visible = false,
                    Type = typeof(string)
                },
                new Parameter
                {
                    Name = "IncludeOnTranscriptStartTermID",
                    Visible = false,
                    Type = typeof(string)
                },
                new Parameter
                {
                    Name = "IncludeOnTranscriptEndTermID",
                    Visible = false,
                    Type = typeof(string)
                },
                new Parameter
                {
                    Name = "IncludeInProgressSuperTermID",
                    Visible = false,
                    Type = typeof(string)
                },
                new Parameter
                {
                    Name = "CourseListingFontSize",
                    Visible = false,
                    Type = typeof(string)
                },
                new Parameter
                {
                    Name = "AllowMultilineCourseListing",
                    Visible = false,
                    Type = typeof(bool),
                },
                new Parameter
                {
                    Name = "__SEPARATOR:Report Header Options",
                    Type = typeof(string)
                },
                new Parameter
                {
                    Name = "ShowLogo",
                    Visible = false,
                    Type = typeof(bool)
                },
                new Parameter
                {
                    Name = "LabelForTranscriptHeader",
                    Type = typeof(string)
                },
                new Parameter
                {
                    Name = "LabelForStudentName",
                    Visible = false,
                    Type = typeof(string)
                },
                new Parameter
                {
                    Name = "LabelForStudentGender",
                    Visible = false,
                    Type = typeof(string)
                },
                new Parameter
                {
                    Name = "HideGender",
                    Visible = false,
                    Type = typeof(bool)
                },
                new Parameter
                {
                    Name = "LabelForStudentDOB",
                    Visible = false,
                    Type = typeof(string)
                },
                new Parameter
                {
                    Name = "LabelForStudentAdmissionDate",
                    Visible = false,
                    Type = typeof(string)
                },
                new Parameter
                {
                    Name = "LabelForStudentWithdrawalDate",
                    Visible = false,
                    Type = typeof(string)
                },
                new Parameter
                {
                    Name = "LabelForStudentGraduationDate",
                    Visible = false,
                    Type = typeof(string)
                },
                new Parameter
                {
                    Name = "UseExpectedGraduationDateInstead",
                    Visible = false,
                    Type = typeof(bool)
                },
                new Parameter
                {
                    Name = "ExpectedGraduationDate",
                    Visible = false,
                    Type = typeof(string)
                },
                new Parameter
                {
                    Name = "ShowGuardianInfo",
                    Visible = false,
                    Type = typeof(bool)
                },
                new Parameter
                {
                    Name = "ShowSchoolCode",
                    Visible = false,
                    Type = typeof(bool)
                },
                new Parameter
                {
                    Visible = false,
                    Name = "LabelForSchoolCode",
                    Type = typeof(string)
                },
                new Parameter
                {
                    Name = "__SEPARATOR:Column Options",
                    Type = typeof(string)
                },

               #region - Begin Horizontal Line -
               new Parameter
               {
                   Name = "CenterAlignDataInColumns",
                   Visible = false,
                   Type = typeof(bool)
               },
               new Parameter
               {
                   Name = "begin_horizontal1",
                   Type = typeof(string)
               },
               new Parameter
               {
                   Visible = false,
                   Name = "LabelForAcademicYear",
                   Type = typeof(string)
               },
               new Parameter
               {
                   Visible = false,
                   Name = "LabelForTerm",
                   Type = typeof(string)
               },
               new Parameter
               {
                   Visible = false,
                   Name = "LabelForProgram",
                   Type = typeof(string)
               },
               new Parameter
               {
                   Visible = false,
                   Name = "LabelForCourse",
                   Type = typeof(string)
               },
               new Parameter
               {
                   Visible = false,
                   Name = "LabelForAssessment",
                   Type = typeof(string)
               },
               new Parameter
               {
                   Visible = false,
                   Name = "LabelForCreditsEarned",
                   Type = typeof(string)
               },
               new Parameter
               {
                   Name = "end_horizontal1",
                   Type = typeof(string)
               },

               #endregion - End Horizontal Line -

               new Parameter
               {
                   Name = "ColumnSnakingStyle",
                   Visible = false,
                   Type = typeof(string)
               },
               new Parameter
               {
                   Name = "ForceDepartmentsToStartOnNextColumnIfNotEnoughSpace",
                   Visible = false,
                   Type = typeof(bool)
               },
                    new Parameter
                    {
                        Name = "__SEPARATOR:Footer Options",
                        Type = typeof(string)
                    },
                    new Parameter
                    {
                        Name = "FooterStyle",
                        Visible = false,
                        Type = typeof(string)
                    },

               #region - Begin Horizontal Line -

               new Parameter
               {
                   Name = "begin_horizontal2",
                   Type = typeof(string)
               },
               new Parameter
               {
                   Name = "ShowGPA",
                   Visible = false,
                   Type = typeof(bool)
               },
               new Parameter
               {
                   Visible = false,
                   Name = "LabelForGPA",
                   Type = typeof(string)
               },
               new Parameter
               {
                   Name = "ShowWeightedGPA",
                   Visible = false,
                   Type = typeof(bool)
               },
               new Parameter
               {
                   Visible = false,
                   Name = "LabelForWeightedGPA",
                   Type = typeof(string)
               },
               new Parameter
               {
                   Name = "end_horizontal2",
                   Type = typeof(string)
               },


                new Parameter
                {
                    Name = "begin_horizontal3",
                    Type = typeof(string)
                },
                new Parameter
                {
                    Name = "ShowCollegeGPA",
                    Visible = false,
                    Type = typeof(bool)
                },
                new Parameter
                {
                    Visible = false,
                    Name = "LabelForCollegeAdmissionGPA",
                    Type = typeof(string)
                },
                new Parameter
                {
                    Name = "ShowCollegeWeightedGPA",
                    Visible = false,
                    Type = typeof(bool)
                },
                new Parameter
                {
                    Visible = false,
                    Name = "LabelForCollegeAdmissionWeightedGPA",
                    Type = typeof(string)
                },
                new Parameter
                {
                    Name = "end_horizontal3",
                    Type = typeof(string)
                },
               #endregion - End Horizontal Line -

               new Parameter
               {
                   Name = "__SEPARATOR:Store GPA Calculations in Database?",
                   Type = typeof(string)
               },
               new Parameter
               {
                   Name = "UpdateOverallGPAInStudentRecord",
                   Visible = false,
                   Type = typeof(bool)
               },
               new Parameter
               {
                   Name = "SelectGPAToStoreInStudentRecord",
                   Visible = false,
                   Type = typeof(string)
               },
               new Parameter
               {
                   Name = "RecalculateClassRanks",
                   Visible = false,
                   Type = typeof(bool)
               },
                    new Parameter
                    {
                        Name = "__SEPARATOR:Misc. Options",
                        Type = typeof(string)
                    },
                    new Parameter
                    {
                        Visible = false,
                        Name = "GPAFontSize",
                        Type = typeof(string)
                    },
                    new Parameter
                    {
                        Name = "GPAExplanation",
                        Visible = false,
                        Type = typeof(string)
                    },
                    new Parameter
                    {
                        Name = "IncludeCommunityServiceHours",
                        Visible = false,
                        Type = typeof(bool)
                    },
                    new Parameter
                    {
                        Name = "IncludeSignatureLine",
                        Visible = false,
                        Type = typeof(bool)
                    },
                    new Parameter
                    {
                        Name = "DuplexPrint",
                        Visible = false,
                        Type = typeof(bool)
                    }
                );
        }
        /// <summary>
        /// Names the parameters that take multi-line text. Only GPAExplanation is listed; its
        /// display name invites free text to be shown below the GPA.
        /// </summary>
        public override List<string> TextAreas
        {
            get
            {
                // A new list is returned on each read, so a caller that changes it does not affect
                // later reads.
                return new List<string> { "GPAExplanation" };
            }
        }
        /// <summary>
        /// Maps each parameter that is filled from a picklist to the type that supplies its
        /// choices. Parameters not listed here, such as the labels and toggles, have no picklist in
        /// this map.
        /// </summary>
        public override Dictionary<string, Type> PropertyPickListMap
        {
            get
            {
                // Dictionary.Add throws ArgumentException on a repeated key, so each parameter
                // name may appear only once in this map.
                Dictionary<string, Type> toReturn = new Dictionary<string, Type>();
                // StartProgramID and EndProgramID draw from the same ProgramPickList. Their help
                // text says they bound only courses taken at the school, never transfer credit.
                toReturn.Add("StartProgramID", typeof(ProgramPickList));
                toReturn.Add("EndProgramID", typeof(ProgramPickList));

                // RunForProgramID uses ProgramsInTermPickList rather than the list used by the two
                // range ends, and DynamicPickList ties its choices to GatherTermID.
                toReturn.Add("RunForProgramID", typeof(ProgramsInTermPickList));
                // GatherTermID and the two transcript term bounds below all use Term.TermPickList.
                // The bounds are optional, as their display names state.
                toReturn.Add("GatherTermID", typeof(Term.TermPickList));

                toReturn.Add("IncludeOnTranscriptStartTermID", typeof(Term.TermPickList));
                toReturn.Add("IncludeOnTranscriptEndTermID", typeof(Term.TermPickList));

                // The single-admission choice depends on both the term and the program; see
                // DynamicPickList for that dependency.
                toReturn.Add("RunForSingleAdmissionID", typeof(AdmissionsForTermAndProgramPickList));

                // The in-progress academic year comes from SuperTerm.SuperTermPickList. Its
                // default is read from CurrentSuperTerm in InitialValues.
                toReturn.Add("IncludeInProgressSuperTermID", typeof(SuperTerm.SuperTermPickList));

                // Detail1_BeforePrint compares CourseListingFontSize against the exact strings
                // Tiny, Smaller and Larger. The choices this picklist yields need those spellings
                // to change the size; any other value, including the default Normal, keeps the
                // middle size.
                toReturn.Add("CourseListingFontSize", typeof(CourseListingFontSizePicklist));
                toReturn.Add("ColumnSnakingStyle", typeof(ColumnSnakingPicklist));
                toReturn.Add("FooterStyle", typeof(FooterStylePicklist));
                // SelectGPAToStoreInStudentRecord defaults to GPA in InitialValues. Its display
                // name says it takes effect only when UpdateOverallGPAInStudentRecord is enabled.
                toReturn.Add("SelectGPAToStoreInStudentRecord", typeof(GPATypePicklist));
               
                return toReturn;
            }
        }
        /// <summary>
        /// Declares which picklists depend on other parameters. The key is the dependent parameter,
        /// and the value is a comma-separated string of the parameters it depends on. Together the
        /// two entries form a chain: GatherTermID, then RunForProgramID, then
        /// RunForSingleAdmissionID.
        /// </summary>
        public override Dictionary<string, string> DynamicPickList
        {
            get
            {
                Dictionary<string, string> toReturn = new Dictionary<string, string>();

                // The programs offered for RunForProgramID depend on the chosen GatherTermID. Both
                // parameters also appear in RequiredParameters.
                toReturn.Add("RunForProgramID", "GatherTermID");

                // RunForSingleAdmissionID depends on two parameters, given in one string with the
                // program first and the term second and no space after the comma.
                toReturn.Add("RunForSingleAdmissionID", "RunForProgramID,GatherTermID");
                return toReturn;
            }
        }
        /// <summary>
        /// Supplies display names for some parameters. Only the parameters listed get one here;
        /// others, such as GatherTermID, ShowLogo and FooterStyle, have no entry in this map.
        /// </summary>
        public override Dictionary<string, string> PropertyNiceNameMap
        {
            get
            {
                // The dictionary is filled by a collection initializer, which calls Add for each
                // pair, so a repeated key would throw when the property is read.
                return new Dictionary<string, string>()
                {
                    { "IncludeOnTranscriptStartTermID", "(Optional) First Term to Display on Transcript - Leave Blank to Display All Terms" },
                    { "IncludeOnTranscriptEndTermID", "(Optional) Last Term to Display on Transcript - Leave Blank to Display All Terms" },
                    { "IncludeInProgressSuperTermID", "Select Current Academic Year (For Displaying In Progress Courses)" },

                    { "ShowGPA", "Show GPA (Academic & Non-Academic Courses)" },
                    { "ShowWeightedGPA", "Show Weighted GPA (Academic & Non-Academic Courses)" },

                    { "ShowCollegeGPA", "Show College Admission GPA (Academic Courses Only)" },
                    { "ShowCollegeWeightedGPA", "Show College Admission Weighted GPA (Academic Courses Only)" },

                    { "GPAExplanation", "(Optional) Enter Text To Display Below GPA" },

                    { "LabelForGPA", "Label for GPA" },
                    { "LabelForWeightedGPA", "Label for Weighted GPA" },
                    { "LabelForCollegeAdmissionGPA", "Label for College Admission GPA" },
                    { "LabelForCollegeAdmissionWeightedGPA", "Label for College Admission Weighted GPA" },

                    { "GPAFontSize", "GPA Font Size" },

                    { "StartProgramID", "Start Program (Ignored For Transfer Credit)" },
                    { "EndProgramID", "End Program (Ignored For Transfer Credit)" },
                    { "AllowMultilineCourseListing", "Allow Multiline Course Listing (NOT RECOMMENDED, enable ONLY if necessary)" },
                    { "CenterAlignDataInColumns", "Center Align Columns (Note: Course Title column cannot be centered)" },
                    { "UseExpectedGraduationDateInstead", "Use Expected Graduation Date Instead (Overrides Default Graduation Date Display)" },
                    { "UpdateOverallGPAInStudentRecord", "Update Cumulative GPA (calculated by this report) in Student Record" },
                    { "SelectGPAToStoreInStudentRecord", "Select Cumultative GPA Type to Store in Student Record (Requires Option Above to be Enabled)" },
                    { "RecalculateClassRanks", "Recalculate Class Ranks (Report May Take Longer to Run)" },
                };
            }
        }
        /// <summary>
        /// Gives longer explanations for seven parameters. The entry for
        /// ForceDepartmentsToStartOnNextColumnIfNotEnoughSpace describes the keep-together
        /// behaviour that Detail1_BeforePrint switches off when that parameter is false.
        /// </summary>
        public override Dictionary<string, string> PropertyHelpText
        {
            get
            {
                // The StartProgramID and EndProgramID texts state the rule that the program range
                // limits only courses taken at the school and that transfer credit is always
                // shown. The display names for those two parameters repeat this in short form.
                return new Dictionary<string, string>
                {
                    { "ForceDepartmentsToStartOnNextColumnIfNotEnoughSpace", "If you're looking to create a little extra room on each page, then you may uncheck this option. When this option is checked, it forces departments (and their courses) to the next column if there isn't enough room for the department and all its courses at the bottom of the column. This eliminates orphans at the expense of leaving more white space at the bottom of a column. Experiment with what works best for you." },
                    { "StartProgramID", "The program you select here will be used to determine the first program to display on the transcript. This setting governs ONLY courses taken at your school. Transfer courses will be displayed on the transcript no matter what, even if they were taken for a program not selected here. For example, suppose you select 10th grade as your Start Program here. If you have a student that received transfer credit in 9th grade and then transferred to your school in 10th grade, then that student's 9th grade transfer credit will nonetheless be displayed on the transcript even though you selected a Start Program of 10th grade here. The rule is: transfer credit is always displayed on this transcript (if a student has any), no matter what. However, if you have a student that has NO transfer credit at all, and you select the 10th grade for your Start Program, then that student's transcript will contain grades only from the 10th grade onward." },
                    { "EndProgramID", "The program you select here will be used to determine the last program to display on the transcript. This setting governs ONLY courses taken at your school. Transfer courses will be displayed on the transcript no matter what, even if they were taken for a program not selected here. For example, suppose you select 11th grade as your End Program here. If you have a student that received transfer credit in 12th grade, then that student's 12th grade transfer credit will nonetheless be displayed on the transcript even though you selected an End Program of 11th grade here. The rule is: transfer credit is always displayed on this transcript (if a student has any), no matter what. However, if you have a student that has NO transfer credit at all, and you select the 11th grade for your End Program, then that student's transcript will contain grades only up to 11th grade." },
                    { "AllowMultilineCourseListing", "This option may reserve extra space for each line that lists a course EVEN IF the course does not need it (e.g., even courses that only need one line will now display extra space) especially if you select a smaller font size. This will make it harder to get all the information on one page. Use only when absolutely necessary (e.g., when students have courses that need extra space) otherwise we strongly encourage you to disable this option. In fact, we recommended shortening the name of the course rather than enabling this option but we will leave it up to you to decide the best course of action." },
                    { "CenterAlignDataInColumns", "When enabled, some data in columns (e.g., School Year, Semester, Grade Level, Grade Earned, and Credits) will be centered. If you disable this option, columns that normally contain letters (e.g., the Term column with SP20, FA21, etc.) will be left aligned and columns that normally contain numbers (e.g., the Credits column with 3.00, 5.00 etc.) will be right aligned. Note: Course titles will always ignore this settings since they must alays be left aligned." },
                    { "UpdateOverallGPAInStudentRecord", "When enabled, this option will calculate and update the cumulative GPA in the student's record (based on the specific parameters selected in the current report) so that it may be exported when you export student data from the student, admissions, and other tables in the system." },
                    { "RecalculateClassRanks", "Class ranks will be recalculated for all students in the program selected under 'Run for Program'." }
                };
            }
        }
        /// <summary>
        /// Default values keyed by parameter name. The value types follow the types declared in
        /// Init: bools for the toggles and strings for labels, IDs and numeric-looking settings.
        /// For example, GPAFontSize is "10.25" as text because that parameter is string-typed.
        /// </summary>
        public override Dictionary<string, object> InitialValues
        {
            // With these defaults, CourseListingFontSize = Normal matches none of the named sizes
            // in Detail1_BeforePrint and gives 7.25 pt text in a band 19 high.
            // ForceDepartmentsToStartOnNextColumnIfNotEnoughSpace = false makes that handler turn
            // KeepTogetherWithDetailReports off.
            get
            {
                // Four defaults are read from client settings on each read of this property: the
                // quick-transcript start program, the quick-transcript end program, the current
                // term through GetOtherOrValue and the current super term. The rest are constants.
                return new Dictionary<string, object>
                {
                    { "StartProgramID", Platform.Application.ClientSettings.QuickTranscriptStartProgram.GetValue() },
                    { "EndProgramID", QuickTranscriptEndProgram.GetValue() },
                    { "GatherTermID", CurrentTerm.GetOtherOrValue() },
                    { "IncludeInProgressSuperTermID",CurrentSuperTerm.GetValue() },
                    { "ShowGPA", true },
                    { "LabelForGPA", "GPA" },
                    { "LabelForWeightedGPA", "WGPA" },
                    { "LabelForCollegeAdmissionGPA", "Academic GPA" },
                    { "LabelForCollegeAdmissionWeightedGPA", "Academic WGPA" },
                    { "LabelForSchoolCode", "CEEB Code" },
                    { "IncludeCommunityServiceHours", false },
                    { "IncludeSignatureLine", true },
                    { "LabelForAcademicYear", "School Year" },
                    { "LabelForTerm", "Sem." },
                    { "LabelForProgram", "Grade Level" },
                    { "LabelForCourse", "Course Title" },
                    { "LabelForAssessment", "Course Grade" },
                    { "LabelForCreditsEarned", "Credits" },

                    { "ShowGuardianInfo", true },
                    { "CourseListingFontSize", "Normal" },

                    { "ColumnSnakingStyle", "DownThenAcross" },
                    { "FooterStyle", "AtTheEndOfColumns" },
                    { "ForceDepartmentsToStartOnNextColumnIfNotEnoughSpace", false },

                    { "GPAFontSize", "10.25" },

                    { "LabelForStudentName", "Student" },
                    { "LabelForStudentGender", "Sex" },
                    { "LabelForStudentDOB", "DOB" },
                    { "LabelForStudentAdmissionDate", "Entry DT" },
                    { "LabelForStudentWithdrawalDate", "Withdraw DT" },
                    { "LabelForStudentGraduationDate", "Graduation" },
                    { "LabelForTranscriptHeader", "Official Transcript" },

                    { "AllowMultilineCourseListing", false },

                    { "CenterAlignDataInColumns", false },
                    { "UseExpectedGraduationDateInstead", false },
                    { "UsePercentageForCoursesGradedByPercentage", false },
                    { "UpdateOverallGPAInStudentRecord", true },
                    { "SelectGPAToStoreInStudentRecord", "GPA" },
                    { "RecalculateClassRanks", false },
                };
            }
        }
        /// <summary>
        /// Names the parameters that must have a value. StartProgramID is required but EndProgramID
        /// is not, and the single-admission choice is optional.
        /// </summary>
        public override List<string> RequiredParameters
        {
            get
            {
                // GatherTermID and RunForProgramID are also the two inputs that DynamicPickList
                // feeds into the single-admission picklist.
                return new List<string> {
                    "GatherTermID",
                    "StartProgramID",
                    "RunForProgramID" };
            }
        }
        /// <summary>
        /// Runs before the detail band prints. It applies the chosen course-listing size to the
        /// band height and to the department title font, then, only when the keep-together
        /// parameter is false, stops the band from being kept together with its detail reports.
        /// </summary>
        private void Detail1_BeforePrint(object sender, System.Drawing.Printing.PrintEventArgs e)
        {
            // A sender that is not a DetailBand yields null here, and detail is used below without
            // a null check. The handler therefore has to be wired to a detail band.
            DetailBand detail = sender as DetailBand;
            // The cast gives null when the value is unset or not a string, and null matches no
            // branch below, so the middle size is kept.
            string bigOrSmallFont = Parameters["CourseListingFontSize"].Value as string;
            // These are the defaults for Normal or any unmatched value: 7.25 pt text in a band 19
            // high.
            float fontSize = 7.25f;
            // bandHeightBy7 is the band height paired with each font size. Each step changes the
            // font by 1 pt and the height by 2, from 5.25 and 15 for Tiny up to 8.25 and 21 for
            // Larger.
            float bandHeightBy7 = 19f;
            // The comparisons are exact and case-sensitive, so tiny or TINY would fall through to
            // the default size.
            if (bigOrSmallFont == "Tiny")
            {
                // Tiny is two steps below the default: 2 pt smaller with a band 4 shorter.
                fontSize = 5.25f;
                bandHeightBy7 = 15f;
            }
            else if (bigOrSmallFont == "Smaller")
            {
                // Smaller is one step below the default: 1 pt smaller with a band 2 shorter.
                fontSize = 6.25f;
                bandHeightBy7 = 17f;
            }
            else if (bigOrSmallFont == "Larger")
            {
                // Larger is one step above the default: 1 pt bigger with a band 2 taller.
                fontSize = 8.25f;
                bandHeightBy7 = 21f;
            }

            // HeightF is in the report's measurement units. It is set on every print of the band,
            // so the height follows the parameter for each row.
            detail.HeightF = bandHeightBy7;

            // FindControl looks the label up by name inside the band. The result is cast with as
            // and used without a null check, so the band must contain an XRLabel with this name.
            XRLabel txtDepartmentTitle = detail.FindControl("txtDepartmentTitle", true) as XRLabel;
            // Only the department title label gets the new size in this handler. A new bold Arial
            // font is created each time the band prints.
            txtDepartmentTitle.Font = new Font("Arial", fontSize, FontStyle.Bold);

            // The cast gives null when the parameter has no bool value.
            bool? turnOffKeeptogether = Parameters["ForceDepartmentsToStartOnNextColumnIfNotEnoughSpace"].Value as bool?;

            // Only an explicit false changes the band. True and null both compare unequal to
            // false, so in those cases the band keeps whatever KeepTogetherWithDetailReports it
            // already had.
            if (turnOffKeeptogether == false)
            {
                // Lets the band and its detail reports split across columns or pages instead of
                // moving together. The parameter's help text describes this as trading orphans for
                // less white space at the bottom of a column.
                detail.KeepTogetherWithDetailReports = false;
            }


        }
    }
}
