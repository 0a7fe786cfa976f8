/*
 * Declares the parameters of a transcript report and the metadata that describes them. Init adds
 * every parameter to the report's Parameters collection with its name, type and visibility. The
 * overridden properties then refer to those same names to supply display titles, help text,
 * default values, picklist types, the required set and the links between parent and child
 * picklists. Because everything is keyed by plain name strings, a renamed parameter must also be
 * renamed in every dictionary that mentions it. Each getter builds a new list or dictionary on
 * every read, so nothing here is cached or shared between callers.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Galsanex.Platform.Application;
using DevExpress.XtraReports.UI;
using DevExpress.XtraReports.Parameters;
using Galsanex.Platform.Application.ClientSettings;
using System.Web.Compilation;

namespace Galsanex.Platform.Application.Reporting.TranscriptReports.WithTransferCredit
{
    public partial class TranscriptByProgramAndSuperTermWithTransferCreditReport : DevExpressReportWrapper
    {
        /// <summary>
        /// Adds all parameters in a single AddRange call, in the array's order. That order keeps
        /// the regions together: hidden called-by values, header options, column options, GPA
        /// summary, master courses, GPA storage and misc. options. Names starting with
        /// "__SEPARATOR:", "begin_horizontal" or "end_horizontal" are string parameters that get no
        /// nice name, help text, default or picklist anywhere in this class. Each begin/end pair
        /// encloses one group of four GPA show and label options.
        /// </summary>
        void Init()
        {
            // Most entries set Visible = false. The separators, the begin/end markers,
            // UseMasterCourses and LabelForTranscriptHeader leave Visible unset, so they keep the
            // DevExpress Parameter default. Declared types must agree with InitialValues: flags
            // are bool, while labels and font sizes are string.
            Parameters.AddRange(new Parameter[]
            {
                #region Hidden Called-By Parameters

                new Parameter{ Name = "GatherTermID", Visible = false, Type = typeof(string)},
                new Parameter{ Name = "RunForProgramID", Visible = false, Type = typeof(string)},
                new Parameter{ Name = "RunForSingleAdmissionID", Visible = false, Type = typeof(string)},
                new Parameter{ Name = "StartProgramID", Visible = false, Type = typeof(string)},
                new Parameter{ Name = "EndProgramID", Visible = false, Type = typeof(string)},

                new Parameter{ Name = "IncludeOnTranscriptStartTermID", Visible = false, Type = typeof(string)},
                new Parameter{ Name = "IncludeOnTranscriptEndTermID", Visible = false, Type = typeof(string)},
                new Parameter{ Name = "IncludeInProgressSuperTermID", Visible = false, Type = typeof(string)},
                new Parameter{ Name = "CourseListingFontSize", Visible = false, Type = typeof(string)},
                new Parameter{ Name = "AllowMultilineCourseListing", Visible = false, Type = typeof(bool)},

                #endregion

                #region Report Header Options
                new Parameter{ Name = "__SEPARATOR:Report Header Options", Type = typeof(string)},
                new Parameter{ Name = "ShowLogo", Visible = false, Type = typeof(bool)},
                new Parameter{ Name = "LabelForTranscriptHeader", Type = typeof(string) }, //Visible not specified because white space can be returned from database
                new Parameter{ Name = "LabelForStudentName", Visible = false, Type = typeof(string) },
                new Parameter{ Name = "LabelForStudentGender", Visible = false, Type = typeof(string) },
                new Parameter{ Name = "HideGender", Visible = false, Type = typeof(bool) },
                new Parameter{ Name = "LabelForStudentDOB", Visible = false, Type = typeof(string) },
                new Parameter{ Name = "LabelForStudentAdmissionDate", Visible = false, Type = typeof(string) },
                new Parameter{ Name = "LabelForStudentWithdrawalDate", Visible = false, Type = typeof(string) },
                new Parameter{ Name = "LabelForStudentGraduationDate", Visible = false, Type = typeof(string) },
                new Parameter{ Name = "UseExpectedGraduationDateInstead", Visible = false, Type = typeof(bool) },
                new Parameter{ Name = "ExpectedGraduationDate", Visible = false, Type = typeof(string) },
                new Parameter{ Name = "ShowGuardianInfo", Visible = false, Type = typeof(bool) },
                new Parameter{ Name = "ShowSchoolCode", Visible = false, Type = typeof(bool) },
                new Parameter{ Name = "LabelForSchoolCode", Visible = false, Type = typeof(string) },
                #endregion

                #region Column Options
                new Parameter{ Name = "__SEPARATOR:Column Options", Type = typeof(string)},
                new Parameter{ Name = "CenterAlignDataInColumns", Visible = false, Type = typeof(bool)},
                new Parameter{ Name = "LabelForTermGPABox", Visible = false, Type = typeof(string)},
                new Parameter{ Name = "HideCourseNumber", Visible = false, Type = typeof(bool)},
                new Parameter{ Name = "HideAssessmentColumns", Visible = false, Type = typeof(bool)},
                new Parameter{ Name = "HideAttemptedCreditsColumn", Visible = false, Type = typeof(bool)},
                new Parameter{ Name = "AttemptedCreditsColumnLabel", Visible = false, Type = typeof(string)},
                new Parameter{ Name = "EarnedCreditsColumnLabel", Visible = false, Type = typeof(string)},
                new Parameter{ Name = "ForceAcademicYearsToNewColumn", Visible = false, Type = typeof(bool)},
                #endregion

                #region GPA Summary
                new Parameter{ Name = "begin_horizontal1", Type = typeof(string)},
                    new Parameter{ Name = "ShowGPA", Visible = false, Type = typeof(bool)},
                    new Parameter{ Name = "LabelForGPA", Visible = false, Type = typeof(string)},
                    new Parameter{ Name = "ShowWeightedGPA", Visible = false, Type = typeof(bool)},
                    new Parameter{ Name = "LabelForWeightedGPA", Visible = false, Type = typeof(string)},

                new Parameter{ Name = "end_horizontal1", Type = typeof(string)},
                new Parameter{ Name = "begin_horizontal2", Type = typeof(string)},
                    new Parameter{ Name = "ShowCollegeGPA", Visible = false, Type = typeof(bool)},
                    new Parameter{ Name = "LabelForCollegeAdmissionGPA", Visible = false, Type = typeof(string)},
                    new Parameter{ Name = "ShowCollegeWeightedGPA", Visible = false, Type = typeof(bool)},
                    new Parameter{ Name = "LabelForCollegeAdmissionWeightedGPA", Visible = false, Type = typeof(string)},
                new Parameter{ Name = "end_horizontal2", Type = typeof(string)},
                #endregion

                #region Master Courses Options
                new Parameter{ Name = "__SEPARATOR:Master Courses Options", Type = typeof(string)},
                new Parameter{ Name = "UseMasterCourses", Type = typeof(bool)},
                new Parameter{ Name = "TreatEarnedCreditsAsWeightsForAveragingMasterCourses", Visible = false, Type = typeof(bool)},
                new Parameter{ Name = "ShowAverageColumn", Visible = false, Type = typeof(bool)},
                #endregion

                #region Misc. Options
                new Parameter{ Name = "__SEPARATOR:Store GPA Calculations in Database?", Type = typeof(string)},
                new Parameter{ Name = "UpdateOverallGPAInStudentRecord", Visible = false, Type = typeof(bool)},
                new Parameter{ Name = "SelectGPAToStoreInStudentRecord", Visible = false, Type = typeof(string)},
                new Parameter{ Name = "RecalculateClassRanks", Visible = false, Type = typeof(bool)},
                #endregion

                #region Misc. Options
                new Parameter{ Name = "__SEPARATOR:Misc. Options", Type = typeof(string)},
                new Parameter{ Name = "UsePercentageForCoursesGradedByPercentage", Visible = false, Type = typeof(bool)},
                new Parameter{ Name = "TermGPAFontSize", Visible = false, Type = typeof(string)},
                new Parameter{ Name = "BoldTermGPA", Visible = false, Type = typeof(bool)},
                new Parameter{ Name = "OverallGPAFontSize", Visible = false, Type = typeof(string)},
                new Parameter{ Name = "BoldOverallGPA", Visible = false, Type = typeof(bool)},
                new Parameter{ Name = "GPAExplanation", Visible = false, Type = typeof(string)},
                new Parameter{ Name = "FooterStyle", Visible = false, Type = typeof(string)},
                new Parameter{ Name = "IncludeCommunityServiceHours", Visible = false, Type = typeof(bool)},
                new Parameter{ Name = "IncludeSignatureLine", Visible = false, Type = typeof(bool)},
                new Parameter{ Name = "DuplexPrint", Visible = false, Type = typeof(bool)},

                #endregion
            });

        }

        /// <summary>
        /// Lists the parameter names to be handled as text areas. The only one is GPAExplanation, a
        /// string parameter under Misc. Options whose nice name asks for text to show below the
        /// GPA.
        /// </summary>
        public override List<string> TextAreas
        {
            get
            {
                // A new list is built on each read, so a caller that changes it does not affect
                // later reads.
                return new List<string> { "GPAExplanation" };
            }
        }

        /// <summary>
        /// Returns a fixed title. It speaks of academic years, which is also how the nice name of
        /// IncludeInProgressSuperTermID refers to the super term choice.
        /// </summary>
        public override string NiceReportTitle
        {
            get
            {
                return "Transcript By Academic Year With Transfer Credit Report";
            }
        }
        
        /// <summary>
        /// Names the parameters marked as required: the gather term, the start program and the
        /// run-for program.
        /// </summary>
        public override List<string> RequiredParameters
        {
            get
            {
                // EndProgramID and the two IncludeOnTranscript term bounds are not listed. The
                // nice names mark the term bounds optional and say that leaving them blank
                // displays all terms. RunForProgramID is a child of GatherTermID in
                // DynamicPickList, so both sit in the required set together.
                return new List<string> { "GatherTermID", "StartProgramID", "RunForProgramID" };
            }
        }

        /// <summary>
        /// Gets Picklist corresponding to each parameter
        /// </summary>
        public override Dictionary<String, Type> PropertyPickListMap
        {
            // Maps each parameter name to the picklist type that supplies its choices. Programs
            // come from two types: the start and end bounds use Program.ProgramPickList, while
            // RunForProgramID uses ProgramsInTermPickList, the one whose parent in DynamicPickList
            // is GatherTermID.
            get
            {
                Dictionary<string, Type> d = new Dictionary<string, Type>();
                d.Add("StartProgramID", typeof(Program.ProgramPickList));
                d.Add("EndProgramID", typeof(Program.ProgramPickList));
                d.Add("RunForProgramID", typeof(ProgramsInTermPickList));
                d.Add("GatherTermID", typeof(Term.TermPickList));
                // The gather term and both transcript term bounds all share Term.TermPickList.
                d.Add("IncludeOnTranscriptStartTermID", typeof(Term.TermPickList));
                d.Add("IncludeOnTranscriptEndTermID", typeof(Term.TermPickList));
                // The admission picklist is the child with two parents in DynamicPickList, so its
                // choices are tied to both the program and the term selected.
                d.Add("RunForSingleAdmissionID", typeof(AdmissionsForTermAndProgramPickList));
                // The in-progress year is picked from super terms, not terms, which matches its
                // nice name asking for the current academic year.
                d.Add("IncludeInProgressSuperTermID", typeof(SuperTerm.SuperTermPickList));

                // These three pick lists are the ones nested in TranscriptByDepartmentWithTransferCreditReport.
                d.Add("CourseListingFontSize", typeof(TranscriptByDepartmentWithTransferCreditReport.CourseListingFontSizePicklist));
                // These types belong to another report class, so renaming or changing them there
                // also changes what is offered here. InitialValues gives CourseListingFontSize,
                // FooterStyle and SelectGPAToStoreInStudentRecord the strings "Smaller",
                // "InsideFinalColumn" and "GPA".
                d.Add("FooterStyle", typeof(TranscriptByDepartmentWithTransferCreditReport.FooterStylePicklist));
                d.Add("SelectGPAToStoreInStudentRecord", typeof(TranscriptByDepartmentWithTransferCreditReport.GPATypePicklist));
                // Dictionary.Add throws ArgumentException on a repeated key. A name added twice in
                // any of these getters would make every read of that property fail.
                return d;
            }
        }
        /// <summary>
        /// Declares which picklists depend on other parameters. The two entries form a chain:
        /// GatherTermID feeds RunForProgramID, and both feed RunForSingleAdmissionID.
        /// </summary>
        public override Dictionary<string, string> DynamicPickList
        {
            get
            {
                Dictionary<string, string> d = new Dictionary<string, string>();

                //Key: Child
                //Value: Parent
                d.Add("RunForProgramID", "GatherTermID");
                // A value can name several parents as one comma-joined string. Here the admission
                // list depends on both the run-for program and the gather term.
                d.Add("RunForSingleAdmissionID", "RunForProgramID,GatherTermID");

                return d;
            }
        }

        /// <summary>
        /// Supplies display titles for a subset of parameters. Parameters missing from this map,
        /// such as ShowLogo and UseMasterCourses, get no entry here.
        /// </summary>
        public override Dictionary<String, String> PropertyNiceNameMap
        {
            get
            {
                Dictionary<string, string> d = new Dictionary<string, string>();

                //ENGLISH TEXT
                d.Add("IncludeOnTranscriptStartTermID", "(Optional) First Term to Display on Transcript - Leave Blank to Display All Terms");
                d.Add("IncludeOnTranscriptEndTermID", "(Optional) Last Term to Display on Transcript - Leave Blank to Display All Terms");
                d.Add("IncludeInProgressSuperTermID", "Select Current Academic Year (For Displaying In Progress Courses)");
                d.Add("ShowGPA", "Show GPA (Academic & Non-Academic Courses)");
                d.Add("ShowWeightedGPA", "Show Weighted GPA (Academic & Non-Academic Courses)");
                d.Add("ShowCollegeGPA", "Show College Admission GPA (Academic Courses Only)");
                d.Add("ShowCollegeWeightedGPA", "Show College Admission Weighted GPA (Academic Courses Only)");
                d.Add("GPAExplanation", "(Optional) Enter Text to Display Below GPA");
                d.Add("LabelForGPA", "Label for GPA");
                d.Add("LabelForWeightedGPA", "Label for Weighted GPA");
                d.Add("LabelForCollegeAdmissionGPA", "Label for College Admission GPA");
                d.Add("LabelForCollegeAdmissionWeightedGPA", "Label for College Admission Weighted GPA");
                d.Add("TermGPAFontSize", "Font Size for Term GPA");
                d.Add("OverallGPAFontSize", "Font Size for Overall GPA");
                d.Add("LabelForTermGPABox", "(Optional) Label for Academic Year GPA Summary - Leave Blank if no Label Necessary");
                // These titles say transfer credit ignores the program bounds, the same rule the
                // help text for StartProgramID and EndProgramID spells out with examples.
                d.Add("StartProgramID", "Start Program (Ignored For Transfer Credit)");
                d.Add("EndProgramID", "End Program (Ignored For Transfer Credit)");
                d.Add("BoldTermGPA", "Bold Term GPA");
                d.Add("BoldOverallGPA", "Bold Overall GPA");
                
                // The three layout titles warn or qualify: multiline listing is discouraged, and
                // centring never applies to the course title column.
                d.Add("ForceAcademicYearsToNewColumn", "Force additional academic years onto new columns if all courses don't fit in the originating column");
                d.Add("AllowMultilineCourseListing", "Allow Multiline Course Listing (NOT RECOMMENDED, enable ONLY if necessary)");
                d.Add("CenterAlignDataInColumns", "Center Align Columns (Note: Course Title column cannot be centered)");

                // Some titles state dependencies between options, for example that the GPA type to
                // store needs the update option enabled. They are display text only; this
                // dictionary links no options.
                d.Add("UpdateOverallGPAInStudentRecord", "Update Cumulative GPA (calculated by this report) in Student Record");
                d.Add("SelectGPAToStoreInStudentRecord", "Select Cumultative GPA Type to Store in Student Record (Requires Option Above to be Enabled)");
                d.Add("RecalculateClassRanks", "Recalculate Class Ranks (Report May Take Longer to Run)");
                // Likewise, ShowAverageColumn's title says it needs UseMasterCourses, and
                // InitialValues turns both on.
                d.Add("ShowAverageColumn", "Show Average Column (Requires 'Use Master Courses' option)");
                d.Add("TreatEarnedCreditsAsWeightsForAveragingMasterCourses", "Treat Earned Credits as Weights For Averaging Master Courses (Recommended)");

                return d;
            }
        }

        /// <summary>
        /// Supplies defaults keyed by parameter name. Four come from ClientSettings and are read
        /// again on every access, because the dictionary is rebuilt each time; the rest are
        /// literals.
        /// </summary>
        public override Dictionary<String, Object> InitialValues
        {
            get
            {
                Dictionary<string, object> d = new Dictionary<string, object>();

                #region DefaultSettings

                // The start and end programs default to the quick-transcript program settings.
                // GatherTermID reads the current term through GetOtherOrValue, while the
                // in-progress super term uses GetValue.
                d.Add("StartProgramID", ClientSettings.QuickTranscriptStartProgram.GetValue());
                d.Add("EndProgramID", ClientSettings.QuickTranscriptEndProgram.GetValue());
                d.Add("GatherTermID", ClientSettings.CurrentTerm.GetOtherOrValue());
                d.Add("IncludeInProgressSuperTermID", ClientSettings.CurrentSuperTerm.GetValue());

                // ShowGPA starts on and the other three GPA show flags get no default, while all
                // four GPA labels do, so the labels are ready once those flags are turned on.
                d.Add("ShowGuardianInfo", true);
                d.Add("ShowGPA", true);

                d.Add("LabelForGPA", "GPA");
                d.Add("LabelForWeightedGPA", "WGPA");
                d.Add("LabelForCollegeAdmissionGPA", "Academic GPA");
                d.Add("LabelForCollegeAdmissionWeightedGPA", "Academic WGPA");
                d.Add("LabelForSchoolCode", "CEEB Code");
                d.Add("AttemptedCreditsColumnLabel", "Att. Credits");
                d.Add("EarnedCreditsColumnLabel", "Earned Credits");

                d.Add("IncludeCommunityServiceHours", false);
                d.Add("IncludeSignatureLine", true);

                d.Add("LabelForAcademicYear", "School Year");
                d.Add("LabelForTerm", "Sem.");
                d.Add("LabelForProgram", "Grade Level");
                d.Add("LabelForCourse", "Course Title");
                d.Add("LabelForAssessment", "Course Grade");
                d.Add("LabelForCreditsEarned", "Credits");

                d.Add("ForceDepartmentsToStartOnNextColumnIfNotEnoughSpace", false);
                // The two GPA font sizes are numeric text such as "7.5" because those parameters
                // are declared as string. CourseListingFontSize takes the word "Smaller", as its
                // choices come from a picklist.
                d.Add("TermGPAFontSize", "7.5");
                d.Add("OverallGPAFontSize", "8.5");
                d.Add("CourseListingFontSize", "Smaller");
                d.Add("FooterStyle", "InsideFinalColumn");
                // Course numbers start hidden, while the assessment and attempted-credits columns
                // start shown.
                d.Add("HideCourseNumber", true);
                d.Add("HideAverageColumn", true);
                d.Add("HideAssessmentColumns", false);
                d.Add("HideAttemptedCreditsColumn", false);
                d.Add("ShowLogo", true);
                d.Add("DuplexPrint", true);
                d.Add("BoldTermGPA", true);
                d.Add("BoldOverallGPA", true);
                d.Add("ForceAcademicYearsToNewColumn", false);

                // These defaults fill the header labels declared under Report Header Options.
                // HideGender gets no default here.
                d.Add("LabelForStudentName", "Student");
                d.Add("LabelForStudentGender", "Sex");
                d.Add("LabelForStudentDOB", "DOB");
                d.Add("LabelForStudentAdmissionDate", "Admitted DT");
                d.Add("LabelForStudentWithdrawalDate", "Withdraw DT");
                d.Add("LabelForStudentGraduationDate", "Graduation");

                // The transcript header defaults to "Official Transcript". This is the one header
                // label left visible in Init, where the existing comment notes the database may
                // return white space.
                d.Add("LabelForTranscriptHeader", "Official Transcript");

                d.Add("AllowMultilineCourseListing", false);
                d.Add("CenterAlignDataInColumns", false);
                d.Add("UsePercentageForCoursesGradedByPercentage", false);

                // Storing the cumulative GPA starts enabled with "GPA" as the stored type, which
                // meets the requirement stated in the SelectGPAToStoreInStudentRecord title.
                // Class-rank recalculation starts off, since its title warns the run may take
                // longer.
                d.Add("UpdateOverallGPAInStudentRecord", true);
                d.Add("SelectGPAToStoreInStudentRecord", "GPA");
                d.Add("RecalculateClassRanks", false);

                // Master courses, the average column and credit-weighted averaging all start
                // enabled. This matches the titles calling the weighting recommended and making
                // the average column depend on master courses.
                d.Add("UseMasterCourses", true);
                d.Add("ShowAverageColumn", true);
                d.Add("TreatEarnedCreditsAsWeightsForAveragingMasterCourses", true);

                #endregion

                // Returns the new dictionary. Changes a caller makes to it do not carry into the
                // next read.
                return d;
            }
        }

        /// <summary>
        /// Gives longer help paragraphs for seven parameters, each keyed by the same name used in
        /// Init.
        /// </summary>
        public override Dictionary<string, string> PropertyHelpText
        {
            get
            {
                Dictionary<string, string> d = new Dictionary<string, string>();

                //ENGLISH TEXT
                d.Add("StartProgramID", "The program you select here will be used to determine the first program to display on the transcript. This setting governs ONLY courses taken at your school. Transfer courses will be displayed on the transcript no matter what, even if they were taken for a program not selected here. For example, suppose you select 10th grade as your Start Program here. If you have a student that received transfer credit in 9th grade and then transferred to your school in 10th grade, then that student's 9th grade transfer credit will nonetheless be displayed on the transcript even though you selected a Start Program of 10th grade here. The rule is: transfer credit is always displayed on this transcript (if a student has any), no matter what. However, if you have a student that has NO transfer credit at all, and you select the 10th grade for your Start Program, then that student's transcript will contain grades only from the 10th grade onward.");
                // Both program help texts state one rule: the start/end programs filter only
                // courses taken at the school, and transfer credit always appears. For example,
                // with 10th grade as the start, a student with 9th grade transfer credit still
                // shows it, while a student with no transfer credit shows only 10th grade onward.
                d.Add("EndProgramID", "The program you select here will be used to determine the last program to display on the transcript. This setting governs ONLY courses taken at your school. Transfer courses will be displayed on the transcript no matter what, even if they were taken for a program not selected here. For example, suppose you select 11th grade as your End Program here. If you have a student that received transfer credit in 12th grade, then that student's 12th grade transfer credit will nonetheless be displayed on the transcript even though you selected an End Program of 11th grade here. The rule is: transfer credit is always displayed on this transcript (if a student has any), no matter what. However, if you have a student that has NO transfer credit at all, and you select the 11th grade for your End Program, then that student's transcript will contain grades only up to 11th grade.");
                d.Add("AllowMultilineCourseListing", "This option may reserve extra space for each line that lists a course EVEN IF the course does not need it (e.g., even courses that only need one line will now display extra space) especially if you select a smaller font size. This will make it harder to get all the information on one page. Use only when absolutely necessary (e.g., when students have courses that need extra space) otherwise we strongly encourage you to disable this option. In fact, we recommended shortening the name of the course rather than enabling this option but we will leave it up to you to decide the best course of action.");
                d.Add("LabelForTermGPABox", "The Academic Year GPA summary appears after all the courses have been listed for an academic year. The summary will list the GPA(s) and other information specific to that academic year. If you wish to give this summary a label, provide it here. If not, leave this blank.");
                // The alignment help says that with centring off, text columns such as Term align
                // left and numeric columns such as Credits align right.
                d.Add("CenterAlignDataInColumns", "When enable, some data in columns (e.g., School Year, Semester, Grade Level, Grade Earned, and Credits) will be centered. If you disable this option, columns that normally contain letters (e.g., the Term column with SP20, FA21, etc.) will be left aligned and columns that normally contain numbers (e.g., the Credits column with 3.00, 5.00 etc.) will be right aligned. Note: Course titles will always ignore this settings since they must alays be left aligned.");
                // The help text says the stored GPA comes from this report's own parameter
                // choices, so different runs of the report can store different values.
                d.Add("UpdateOverallGPAInStudentRecord", "When enabled, this option will calculate and update the cumulative GPA in the student's record (based on the specific parameters selected in the current report) so that it may be exported when you export student data from the student, admissions, and other tables in the system.");
                // The help text says the class-rank recalculation covers the students in the
                // program chosen for RunForProgramID.
                d.Add("RecalculateClassRanks", "Class ranks will be recalculated for all students in the program selected under 'Run for Program'.");
                // The worked numbers in this help text trace as follows. Unweighted: (95 + 65) / 2
                // = 80. Credit-weighted: (95×5 + 65×1) / 6 = (475 + 65) / 6 = 540 / 6 = 90. So the
                // 5-credit A carries 5/6 of the average. The text adds that GPA is not affected.
                d.Add("TreatEarnedCreditsAsWeightsForAveragingMasterCourses", "When averaging grades from master courses, this option takes into consideration the number of credits a course is worth when calculating the master course averaged grade. For example, suppose the Science Lab master course has two courses, Fall Lab worth 5 credits and Spring Lab worth 1 credit, and a student earns an A in the Fall Lab (5 credits) but a D in the Spring Lab (1 credit). If we ignore credits, the average for the Science Lab master course for the year would be 80 (A = 95, D = 65, (95+65)/2 = 80). That may be unfair for the student since they did so well on the much harder class worth 5x as much as the class they did poorly on yet this calculation treats both marks equally. However, if we take credits into account, the student's master course average would instead be 90 (the A in Fall Lab accounts for 5/6 of his grade, the D in Spring Lab accounts for only 1/6 of his grade). We highly recommend keeping this option enabled to calculate the most accurate grade averages for master courses.     *****NOTE: This does not affect GPA!*****");

                // A new dictionary is returned on each read, like every other property in this
                // class.
                return d;
            }
        }
    }
}
