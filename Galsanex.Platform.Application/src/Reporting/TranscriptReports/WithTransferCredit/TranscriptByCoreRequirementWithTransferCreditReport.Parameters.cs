/*
 * Declares the settings for a DevExpress transcript report that lists courses by core requirement
 * and includes transfer credit, and describes how each setting is shown and filled. Init adds the
 * parameters to base.Parameters in display order. Each property override returns a map or list
 * keyed by the Name strings that Init registers: which settings get pick lists, which lists depend
 * on other settings, display labels, help text, starting values, text areas and required settings.
 * The only shared state is base.Parameters, and the Name strings are the link between Init and
 * every property below it.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Linq;
using System.Linq;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.Security;
using Galsanex.Common;
using Galsanex.Common.Excel;
using Galsanex.Platform.Application.Reporting.ReportDatasources.TranscriptVersion2.WithTransferCredit;
using System.Data.SqlClient;
using DevExpress.XtraReports.UI;
using Galsanex.Platform.Application.ClientSettings;

namespace Galsanex.Platform.Application.Reporting.TranscriptReports.WithTransferCredit
{
    public partial class TranscriptByCoreRequirementWithTransferCreditReport : DevExpressReportWrapper
    {
        
        /// <summary>
        /// Registers every report setting. The Name strings are the keys used by the pick list,
        /// nice name, help text, initial value and required lists below, so renaming a setting
        /// means renaming it in each of those too. Parameters without Visible=false keep the
        /// DevExpress default of visible. Here those are CoreRequirementID,
        /// LabelForTranscriptHeader, UseMasterCourses and the grouping markers.
        /// </summary>
        private void Init()
        {
            // Array order is kept as given. Entries named "__SEPARATOR:..." and
            // "begin_horizontalN"/"end_horizontalN" have no entry in any of the maps below. They
            // sit between the settings they group, so a moved setting changes group unless it
            // stays between the same markers. Each begin/end pair carries its own number, which
            // keeps every name distinct.
            base.Parameters.AddRange(new DevExpress.XtraReports.Parameters.Parameter[] {
            new DevExpress.XtraReports.Parameters.Parameter() {Name = "GatherTermID", Visible=false, Type = typeof(System.String)},
            new DevExpress.XtraReports.Parameters.Parameter() {Name = "RunForProgramID",  Visible=false, Type = typeof(System.String)},
            new DevExpress.XtraReports.Parameters.Parameter() {Name = "RunForSingleAdmissionID", Visible = false, Type = typeof(System.String)}, 
            new DevExpress.XtraReports.Parameters.Parameter() {Name = "StartProgramID", Visible=false, Type = typeof(System.String)},  
            new DevExpress.XtraReports.Parameters.Parameter() {Name = "EndProgramID",  Visible=false, Type = typeof(System.String)},  
            new DevExpress.XtraReports.Parameters.Parameter() {Name = "IncludeOnTranscriptStartTermID",  Visible=false, Type = typeof(System.String)},  
            new DevExpress.XtraReports.Parameters.Parameter() {Name = "IncludeOnTranscriptEndTermID",  Visible=false, Type = typeof(System.String)},
            new DevExpress.XtraReports.Parameters.Parameter() {Name = "CoreRequirementID",  Type = typeof(System.String)},   
            new DevExpress.XtraReports.Parameters.Parameter() {Name = "IncludeInProgressSuperTermID",  Visible=false, Type = typeof(System.String)},  
            new DevExpress.XtraReports.Parameters.Parameter() {Name = "CourseListingFontSize",  Visible=false, Type = typeof(System.String)},      
            new DevExpress.XtraReports.Parameters.Parameter() {Name = "__SEPARATOR:Report Header Options",  Type = typeof(System.String)},
            new DevExpress.XtraReports.Parameters.Parameter() {Name = "ShowLogo",  Visible=false, Type = typeof(System.Boolean)},
            new DevExpress.XtraReports.Parameters.Parameter() {Name = "LabelForTranscriptHeader",  Type = typeof(System.String)}, 
            new DevExpress.XtraReports.Parameters.Parameter() {Name = "LabelForStudentName",  Visible=false, Type = typeof(System.String)}, 
            new DevExpress.XtraReports.Parameters.Parameter(){Name = "LabelForStudentGender",  Visible=false, Type =typeof(System.String)}, 
            new DevExpress.XtraReports.Parameters.Parameter() {Name = "HideGender",  Visible=false, Type = typeof(System.Boolean)}, 
            new DevExpress.XtraReports.Parameters.Parameter() {Name = "LabelForStudentDOB",  Visible=false, Type = typeof(System.String)}, 
            new DevExpress.XtraReports.Parameters.Parameter() {Name = "LabelForStudentAdmissionDate",  Visible=false, Type = typeof(System.String)}, 
            new DevExpress.XtraReports.Parameters.Parameter() {Name = "LabelForStudentWithdrawalDate",  Visible=false, Type = typeof(System.String)}, 
            new DevExpress.XtraReports.Parameters.Parameter(){Name = "LabelForStudentGraduationDate",  Visible=false, Type = typeof(System.String)},
            new DevExpress.XtraReports.Parameters.Parameter(){Name = "UseExpectedGraduationDateInstead",  Visible=false, Type = typeof(System.Boolean)},
            new DevExpress.XtraReports.Parameters.Parameter() {Name = "ExpectedGraduationDate",  Visible=false, Type = typeof(System.String)}, 
            new DevExpress.XtraReports.Parameters.Parameter() {Name = "ShowGuardianInfo",  Visible=false, Type = typeof(System.Boolean)}, 
            new DevExpress.XtraReports.Parameters.Parameter() {Name = "ShowSchoolCode",  Visible=false, Type = typeof(System.Boolean)}, 
            new DevExpress.XtraReports.Parameters.Parameter() {Name = "LabelForSchoolCode", Visible=false, Type = typeof(System.String)}, 
            new DevExpress.XtraReports.Parameters.Parameter() {Name = "__SEPARATOR:Column Options", Type = typeof(System.String)}, 
            new DevExpress.XtraReports.Parameters.Parameter() {Name = "CenterAlignDataInColumns",  Visible=false, Type = typeof(System.Boolean)}, 
            new DevExpress.XtraReports.Parameters.Parameter() {Name = "begin_horizontal1",  Type = typeof(System.String)}, 
            new DevExpress.XtraReports.Parameters.Parameter() {Name = "LabelForAcademicYear", Visible=false, Type = typeof(System.String)}, 
            new DevExpress.XtraReports.Parameters.Parameter() {Name = "LabelForTerm", Visible=false, Type = typeof(System.String)}, 
            new DevExpress.XtraReports.Parameters.Parameter() {Name = "LabelForProgram", Visible=false, Type = typeof(System.String)}, 
            new DevExpress.XtraReports.Parameters.Parameter() {Name = "LabelForCourse", Visible=false, Type = typeof(System.String)}, 
            new DevExpress.XtraReports.Parameters.Parameter() {Name = "LabelForAssessment", Visible=false, Type = typeof(System.String)}, 
            new DevExpress.XtraReports.Parameters.Parameter() {Name = "LabelForCreditsEarned", Visible=false, Type = typeof(System.String)}, 
            new DevExpress.XtraReports.Parameters.Parameter() {Name = "end_horizontal1",  Type = typeof(System.String)}, 
            new DevExpress.XtraReports.Parameters.Parameter() {Name = "ForceCoreRequirementsToStartOnNextColumnIfNotEnoughSpace",  Visible=false, Type = typeof(System.Boolean)},
            new DevExpress.XtraReports.Parameters.Parameter() {Name = "__SEPARATOR:Footer Options",  Type = typeof(System.String)},
            new DevExpress.XtraReports.Parameters.Parameter() {Name = "begin_horizontal2",  Type = typeof(System.String)},
            new DevExpress.XtraReports.Parameters.Parameter() {Name = "ShowGPA",  Visible=false, Type = typeof(System.Boolean)}, 
            new DevExpress.XtraReports.Parameters.Parameter() {Name = "LabelForGPA", Visible=false, Type = typeof(System.String)}, 
            new DevExpress.XtraReports.Parameters.Parameter() {Name = "ShowWeightedGPA",  Visible=false, Type = typeof(System.Boolean)}, 
            new DevExpress.XtraReports.Parameters.Parameter() {Name = "LabelForWeightedGPA", Visible=false, Type = typeof(System.String)},
            new DevExpress.XtraReports.Parameters.Parameter() {Name = "end_horizontal2",  Type = typeof(System.String)},
            new DevExpress.XtraReports.Parameters.Parameter() {Name = "begin_horizontal3",  Type = typeof(System.String)}, 
            new DevExpress.XtraReports.Parameters.Parameter() {Name = "ShowCollegeGPA",  Visible=false, Type = typeof(System.Boolean)}, 
            new DevExpress.XtraReports.Parameters.Parameter() {Name = "LabelForCollegeAdmissionGPA", Visible=false, Type = typeof(System.String)}, 
            new DevExpress.XtraReports.Parameters.Parameter() {Name = "ShowCollegeWeightedGPA",  Visible=false, Type = typeof(System.Boolean)}, 
            new DevExpress.XtraReports.Parameters.Parameter() {Name = "LabelForCollegeAdmissionWeightedGPA", Visible=false, Type = typeof(System.String)},
            new DevExpress.XtraReports.Parameters.Parameter() {Name = "end_horizontal3",  Type = typeof(System.String)},      
            new DevExpress.XtraReports.Parameters.Parameter() {Name = "__SEPARATOR:Store GPA Calculations in Database?",  Type = typeof(System.String)},   
            new DevExpress.XtraReports.Parameters.Parameter() {Name = "UpdateOverallGPAInStudentRecord",  Visible=false, Type = typeof(System.Boolean)}, 
            new DevExpress.XtraReports.Parameters.Parameter() {Name = "SelectGPAToStoreInStudentRecord",  Visible=false, Type = typeof(System.String)}, 
            new DevExpress.XtraReports.Parameters.Parameter() {Name = "RecalculateClassRanks",  Visible=false, Type = typeof(System.Boolean)}, 
            new DevExpress.XtraReports.Parameters.Parameter() {Name = "__SEPARATOR:Master Courses Options",  Type = typeof(System.String)}, 
            new DevExpress.XtraReports.Parameters.Parameter() {Name = "UseMasterCourses", Type =typeof(System.Boolean)},
            new DevExpress.XtraReports.Parameters.Parameter() {Name = "TreatEarnedCreditsAsWeightsForAveragingMasterCourses",  Visible=false, Type = typeof(System.Boolean)}, 
            new DevExpress.XtraReports.Parameters.Parameter() {Name = "__SEPARATOR:Misc. Options",  Type = typeof(System.String)}, 
            new DevExpress.XtraReports.Parameters.Parameter() {Name = "HideGPAsForEachCoreRequirement",  Visible=false,  Type = typeof(System.Boolean)}, 
            new DevExpress.XtraReports.Parameters.Parameter() {Name = "HideTotalEarnedCreditsForEachCoreRequirement",  Visible=false, Type =typeof(System.Boolean)}, 
            new DevExpress.XtraReports.Parameters.Parameter() {Name = "UsePercentageForCoursesGradedByPercentage",  Visible=false,  Type = typeof(System.Boolean)}, 
            new DevExpress.XtraReports.Parameters.Parameter() {Name = "GPAFontSize",  Visible=false, Type = typeof(System.String)}, 
            new DevExpress.XtraReports.Parameters.Parameter() {Name = "GPAExplanation",  Visible=false, Type=typeof(System.String)}, 
            new DevExpress.XtraReports.Parameters.Parameter() {Name = "BoldGPA",  Visible=false, Type = typeof(System.Boolean)}, 
            new DevExpress.XtraReports.Parameters.Parameter() {Name = "IncludeCommunityServiceHours",  Visible=false, Type = typeof(System.Boolean)}, 
            new DevExpress.XtraReports.Parameters.Parameter() {Name = "IncludeSignatureLine",  Visible=false,  Type = typeof(System.Boolean)}, 
            new DevExpress.XtraReports.Parameters.Parameter() {Name = "DuplexPrint",  Visible=false, Type = typeof(System.Boolean)}
            });
        }

        /// <summary>
        /// Report title as a fixed string, the same on every read and not tied to any parameter
        /// value.
        /// </summary>
        public override string NiceReportTitle
        {
            get { return "Summary Transcript (Transcript for Core Requirements)"; }
        }

        /// <summary>
        /// GPAExplanation is the only setting listed here, so it alone is entered as a text area.
        /// </summary>
        public override List<string> TextAreas
        {
            get
            {
                // A new list is returned on every read, so a caller that changes it does not
                // affect later reads.
                return new List<string>() { "GPAExplanation" };
            }
        }

        /// <summary>
        /// Each getter builds a new dictionary on every read, and Dictionary.Add throws on a
        /// repeated key, so a setting name may appear only once in any of these maps.
        /// </summary>
        public override Dictionary<string, Type> PropertyPickListMap
        {
            get
            {
                // Only settings added to this map get a pick list here. Boolean settings and the
                // free-text label settings have no entry and are entered directly.
                Dictionary<string, Type> pickListMap = new Dictionary<string, Type>();
                // Start and end program draw from the same program list. Per their help text, they
                // limit only courses taken at the school, never transfer credit.
                pickListMap.Add("StartProgramID", typeof(Program.ProgramPickList));
                pickListMap.Add("EndProgramID", typeof(Program.ProgramPickList));
                // Unlike the start and end program lists, this one is tied to GatherTermID through
                // DynamicPickList.
                pickListMap.Add("RunForProgramID", typeof(ProgramsInTermPickList));
                // All three term settings use the same term list. Only GatherTermID is required.
                // The two IncludeOnTranscript terms are optional, and their labels say that
                // leaving them blank shows every term.
                pickListMap.Add("GatherTermID", typeof(Term.TermPickList));
                pickListMap.Add("IncludeOnTranscriptStartTermID", typeof(Term.TermPickList));
                pickListMap.Add("IncludeOnTranscriptEndTermID", typeof(Term.TermPickList));
                // CoreRequirementID is required and visible, yet has no initial value, so the user
                // must pick a core requirement from this list before the report can run.
                pickListMap.Add("CoreRequirementID", typeof(CoreRequirement.CoreRequirementPickList));
                // This list depends on both RunForProgramID and GatherTermID through
                // DynamicPickList. RunForSingleAdmissionID is hidden and not required, so it may
                // stay empty.
                pickListMap.Add("RunForSingleAdmissionID", typeof(AdmissionsForTermAndProgramPickList));
                // Its label describes it as the current academic year for showing in-progress
                // courses. Its starting value comes from the CurrentSuperTerm client setting.
                pickListMap.Add("IncludeInProgressSuperTermID", typeof(SuperTerm.SuperTermPickList));
                // Uses the nested CourseListingFontSizePicklist, whose four values are Tiny,
                // Smaller, Normal and Larger. The initial value "Normal" set in InitialValues
                // matches its NORMAL constant exactly.
                pickListMap.Add("CourseListingFontSize", typeof(CourseListingFontSizePicklist));
                // InitialValues sets this setting to the text "GPA". Its label ties it to
                // UpdateOverallGPAInStudentRecord being enabled.
                pickListMap.Add("SelectGPAToStoreInStudentRecord", typeof(GPATypePickList));
                return pickListMap;
            }
        }

        /// <summary>
        /// Maps a setting to the settings its pick list is built from, written as a comma-separated
        /// list without spaces. This forms a chain: GatherTermID feeds RunForProgramID, and both
        /// feed RunForSingleAdmissionID. Changing the term can therefore change both lists below
        /// it.
        /// </summary>
        public override Dictionary<string, string> DynamicPickList
        {
            get
            {
                var dynListMap = new Dictionary<string, string>();
                // RunForProgramID's list depends only on the term, so picking a GatherTermID
                // narrows the programs offered.
                dynListMap.Add("RunForProgramID", "GatherTermID");
                // The order in the string is RunForProgramID then GatherTermID. Both are keys in
                // PropertyPickListMap, so each parent setting has its own list.
                dynListMap.Add("RunForSingleAdmissionID", "RunForProgramID,GatherTermID");
                return dynListMap;
            }
        }

        /// <summary>
        /// Settings without an entry here, such as CoreRequirementID, LabelForTranscriptHeader and
        /// UseMasterCourses, get no label from this map.
        /// </summary>
        public override Dictionary<string, string> PropertyNiceNameMap
        {

            get
            {
                // A new dictionary is built on every read. A repeated key would make Add throw, so
                // each setting name may appear once.
                Dictionary<string, string> niceNameMap = new Dictionary<string, string>();
                // These two settings are not in RequiredParameters and have no initial value, so
                // by default the transcript is not limited by term.
                niceNameMap.Add("IncludeOnTranscriptStartTermID", "(Optional) First Term to Display on Transcript - Leave Blank to Display All Terms");
                niceNameMap.Add("IncludeOnTranscriptEndTermID", "(Optional) Last Term to Display on Transcript - Leave Blank to Display All Terms");
                niceNameMap.Add("IncludeInProgressSuperTermID", "Select Current Academic Year (For Displaying In Progress Courses)");
                
                // The four GPA switches come in two kinds. The first two cover academic and
                // non-academic courses, and the college admission pair covers academic courses
                // only. Each switch has a matching label setting further down.
                niceNameMap.Add("ShowGPA", "Show GPA (Academic & Non-Academic Courses)");
                niceNameMap.Add("ShowWeightedGPA", "Show Weighted GPA (Academic & Non-Academic Courses)");
                niceNameMap.Add("ShowCollegeGPA", "Show College Admission GPA (Academic Courses Only)");
                niceNameMap.Add("ShowCollegeWeightedGPA", "Show College Admission Weighted GPA (Academic Courses Only)");
                // GPAExplanation is also the only entry in TextAreas, so the text it describes is
                // entered in a multi-line field.
                niceNameMap.Add("GPAExplanation", "(Optional) Enter Text To Display Below GPA");
                niceNameMap.Add("LabelForGPA", "Label for GPA");
                niceNameMap.Add("LabelForWeightedGPA", "Label for Weighted GPA");
                niceNameMap.Add("LabelForCollegeAdmissionGPA", "Label for College Admission GPA");
                niceNameMap.Add("LabelForCollegeAdmissionWeightedGPA", "Label for College Admission Weighted GPA");
                // GPAFontSize is registered as a String parameter, which is why its starting value
                // is the text "10.25" rather than a number.
                niceNameMap.Add("GPAFontSize", "GPA Font Size");
                niceNameMap.Add("BoldGPA", "Bold GPA");
                // Both Hide options start as true in InitialValues, so per-requirement GPAs and
                // credit totals are hidden unless a user turns them on.
                niceNameMap.Add("HideGPAsForEachCoreRequirement", "Hide GPAs For Each Core Requirement");
                niceNameMap.Add("HideTotalEarnedCreditsForEachCoreRequirement", "Hide Total Earned Credits For Each Core Requirement");
                // These labels repeat the help-text rule that transfer credit is always shown,
                // whatever start and end program are picked.
                niceNameMap.Add("StartProgramID", "Start Program (Ignored For Transfer Credit)");
                niceNameMap.Add("EndProgramID", "End Program (Ignored For Transfer Credit)");
                niceNameMap.Add("AllowMultilineCourseListing", "Allow Multiline Course Listing (NOT RECOMMENDED, enable ONLY if necessary)");
                // Matches the help text for this setting: centering applies to data columns, while
                // course titles always stay left aligned.
                niceNameMap.Add("CenterAlignDataInColumns", "Center Align Columns (Note: Course Title column cannot be centered)");
                
                // Together with the two entries below, this forms the group under the "Store GPA
                // Calculations in Database?" separator. All three start disabled or at "GPA" in
                // InitialValues.
                niceNameMap.Add("UpdateOverallGPAInStudentRecord", "Update Cumulative GPA (calculated by this report) in Student Record");
                niceNameMap.Add("SelectGPAToStoreInStudentRecord", "Select Cumultative GPA Type to Store in Student Record (Requires Option Above to be Enabled)");
                // The help text says the recalculation covers all students in the program chosen
                // as RunForProgramID.
                niceNameMap.Add("RecalculateClassRanks", "Recalculate Class Ranks (Report May Take Longer to Run)");
                
                // This setting and UseMasterCourses both start as true in InitialValues.
                niceNameMap.Add("TreatEarnedCreditsAsWeightsForAveragingMasterCourses", "Treat Earned Credits as Weights For Averaging Master Courses (Recommended)");
                return niceNameMap;
            }
        }


        /// <summary>
        /// Only seven settings get help text. Any other name has no entry here.
        /// </summary>
        public override Dictionary<string, string> PropertyHelpText
        {
            get
            {
                // A new dictionary is built on each read. The same no-duplicate-key rule applies
                // as in the other maps.
                Dictionary<string, string> helpMap = new Dictionary<string, string>();
                // The help text for this option describes the trade-off. When checked, orphans are
                // avoided at the cost of more white space. InitialValues starts it unchecked.
                helpMap.Add("ForceCoreRequirementsToStartOnNextColumnIfNotEnoughSpace", "If you're looking to create a little extra room on each page, then you may uncheck this option. When this option is checked, it forces core requirements (and their courses) to the next column if there isn't enough room for the department and all its courses at the bottom of the column. This eliminates orphans at the expense of leaving more white space at the bottom of a column. Experiment with what works best for you.");
                // Worked rule: with Start Program set to 10th grade, a student with 9th grade
                // transfer credit still shows that 9th grade credit, while a student with no
                // transfer credit shows only 10th grade onward.
                helpMap.Add("StartProgramID", "The program you select here will be used to determine the first program to display on the transcript. This setting governs ONLY courses taken at your school. Transfer courses will be displayed on the transcript no matter what, even if they were taken for a program not selected here. For example, suppose you select 10th grade as your Start Program here. If you have a student that received transfer credit in 9th grade and then transferred to your school in 10th grade, then that student's 9th grade transfer credit will nonetheless be displayed on the transcript even though you selected a Start Program of 10th grade here. The rule is: transfer credit is always displayed on this transcript (if a student has any), no matter what. However, if you have a student that has NO transfer credit at all, and you select the 10th grade for your Start Program, then that student's transcript will contain grades only from the 10th grade onward.");
                // Worked rule: with End Program set to 11th grade, 12th grade transfer credit is
                // still shown, while a student with no transfer credit shows grades only up to
                // 11th grade.
                helpMap.Add("EndProgramID", "The program you select here will be used to determine the last program to display on the transcript. This setting governs ONLY courses taken at your school. Transfer courses will be displayed on the transcript no matter what, even if they were taken for a program not selected here. For example, suppose you select 11th grade as your End Program here. If you have a student that received transfer credit in 12th grade, then that student's 12th grade transfer credit will nonetheless be displayed on the transcript even though you selected an End Program of 11th grade here. The rule is: transfer credit is always displayed on this transcript (if a student has any), no matter what. However, if you have a student that has NO transfer credit at all, and you select the 11th grade for your End Program, then that student's transcript will contain grades only up to 11th grade.");
                helpMap.Add("AllowMultilineCourseListing", "This option may reserve extra space for each line that lists a course EVEN IF the course does not need it (e.g., even courses that only need one line will now display extra space) especially if you select a smaller font size. This will make it harder to get all the information on one page. Use only when absolutely necessary (e.g., when students have courses that need extra space) otherwise we strongly encourage you to disable this option. In fact, we recommended shortening the name of the course rather than enabling this option but we will leave it up to you to decide the best course of action.");
                // Describes alignment when the option is off: letter columns such as Term are left
                // aligned and number columns such as Credits are right aligned. The option starts
                // as true in InitialValues.
                helpMap.Add("CenterAlignDataInColumns", "When enabled, some data in columns (e.g., School Year, Semester, Grade Level, Grade Earned, and Credits) will be centered. If you disable this option, columns that normally contain letters (e.g., the Term column with SP20, FA21, etc.) will be left aligned and columns that normally contain numbers (e.g., the Credits column with 3.00, 5.00 etc.) will be right aligned. Note: Course titles will always ignore this settings since they must alays be left aligned.");
                helpMap.Add("UpdateOverallGPAInStudentRecord", "When enabled, this option will calculate and update the cumulative GPA in the student's record (based on the specific parameters selected in the current report) so that it may be exported when you export student data from the student, admissions, and other tables in the system.");
                // 'Run for Program' refers to RunForProgramID, which is required and draws its
                // list from the term chosen in GatherTermID.
                helpMap.Add("RecalculateClassRanks", "Class ranks will be recalculated for all students in the program selected under 'Run for Program'.");
                return helpMap;
            }
        }

        /// <summary>
        /// Each value's type follows its parameter: true/false for Boolean settings and text for
        /// String ones, which is why the font size is the text "10.25". Settings with no entry
        /// here, such as RunForProgramID and CoreRequirementID, start with no value.
        /// </summary>
        public override Dictionary<string, object> InitialValues
        {
            get 
            { 
                // A new dictionary is built on each read. Keys match parameter names, and
                // duplicate keys would make Add throw.
                var temp = new Dictionary<string, object>();
                // The program and term defaults are Guid? client settings and can be null, so a
                // required field such as StartProgramID or GatherTermID may still start empty.
                temp.Add("StartProgramID", ClientSettingBase<Guid?, QuickTranscriptStartProgram>.GetValue());
                // Comes from the QuickTranscriptEndProgram client setting, in the same way that
                // StartProgramID comes from QuickTranscriptStartProgram.
                temp.Add("EndProgramID", ClientSettingBase<Guid?, QuickTranscriptEndProgram>.GetValue());
                // GatherTermID reads CurrentTerm through GetOtherOrValue, while the other three
                // client-setting defaults here use GetValue.
                temp.Add("GatherTermID", ClientSettingBase<Guid?, CurrentTerm>.GetOtherOrValue());
                temp.Add("IncludeInProgressSuperTermID", ClientSettingBase<Guid?, CurrentSuperTerm>.GetValue());
                // Only ShowGPA starts enabled. ShowWeightedGPA, ShowCollegeGPA and
                // ShowCollegeWeightedGPA have no entry, so they start with no value.
                temp.Add("ShowGPA", true);
                // The four GPA label defaults are short captions. For example, "WGPA" is the
                // weighted GPA and "Academic GPA" is the college admission GPA, matching the label
                // names in PropertyNiceNameMap.
                temp.Add("LabelForGPA", "GPA");
                temp.Add("LabelForWeightedGPA", "WGPA");
                temp.Add("LabelForCollegeAdmissionGPA", "Academic GPA");
                temp.Add("LabelForCollegeAdmissionWeightedGPA", "Academic WGPA");
                // LabelForSchoolCode has a default caption, but ShowSchoolCode has no initial
                // value.
                temp.Add("LabelForSchoolCode", "CEEB Code");
                temp.Add("IncludeCommunityServiceHours", false);
                temp.Add("IncludeSignatureLine", true);
                // These six column captions belong to the settings placed between
                // begin_horizontal1 and end_horizontal1 in Init.
                temp.Add("LabelForAcademicYear", "School Year"); 
                temp.Add("LabelForTerm", "Sem.");
                temp.Add("LabelForProgram", "Grade Level");
                temp.Add("LabelForCourse", "Course Title");
                temp.Add("LabelForAssessment", "Course Grade");
                temp.Add("LabelForCreditsEarned", "Credits");
                // ShowGuardianInfo starts enabled. HideGender and ShowLogo have no entry, so they
                // start with no value.
                temp.Add("ShowGuardianInfo", true);
                // "Normal" must match the NORMAL value of CourseListingFontSizePicklist for the
                // list to show it as selected.
                temp.Add("CourseListingFontSize", "Normal");
                // Off by default, so core requirements may split across columns, trading orphans
                // for less white space, as this setting's help text explains.
                temp.Add("ForceCoreRequirementsToStartOnNextColumnIfNotEnoughSpace", false);
                temp.Add("GPAFontSize", "10.25");
                // Student header captions such as "Sex", "Entry DT" and "Withdraw DT" default to
                // short forms. LabelForStudentDOB defaults to "DOB".
                temp.Add("LabelForStudentName", "Student");
                temp.Add("LabelForStudentGender", "Sex");
                temp.Add("LabelForStudentDOB", "DOB");
                temp.Add("LabelForStudentAdmissionDate", "Entry DT");
                temp.Add("LabelForStudentWithdrawalDate", "Withdraw DT");
                temp.Add("LabelForStudentGraduationDate", "Graduation");
                // Boolean setting given an explicit false start, like the other opt-in switches in
                // this map.
                temp.Add("AllowMultilineCourseListing", false);
                // LabelForTranscriptHeader is one of the few visible settings, and it starts as
                // "Official Transcript".
                temp.Add("LabelForTranscriptHeader", "Official Transcript");
                // GPAs and earned-credit totals for each core requirement start hidden.
                temp.Add("HideGPAsForEachCoreRequirement", true);
                temp.Add("HideTotalEarnedCreditsForEachCoreRequirement", true);
                // UseMasterCourses is visible and starts as true.
                // TreatEarnedCreditsAsWeightsForAveragingMasterCourses, below it under the same
                // separator, also starts as true.
                temp.Add("UseMasterCourses", true);
                // Matches the help text: with centering on, columns such as School Year, Semester
                // and Credits are centered.
                temp.Add("CenterAlignDataInColumns", true);
                // Writing the GPA to the student record and recomputing class ranks both start
                // off. The class rank option is labelled as making the report slower to run.
                temp.Add("UpdateOverallGPAInStudentRecord", false);
                // "GPA" is the stored-GPA type selected by default. Its label says it takes effect
                // only when UpdateOverallGPAInStudentRecord is on.
                temp.Add("SelectGPAToStoreInStudentRecord", "GPA");
                temp.Add("RecalculateClassRanks", false);
                // Percentage display for percentage-graded courses starts off.
                temp.Add("UsePercentageForCoursesGradedByPercentage", false);
                temp.Add("TreatEarnedCreditsAsWeightsForAveragingMasterCourses", true);
                return temp;
            }
        }

        /// <summary>
        /// These four must have a value. EndProgramID is not listed, so a start program can be
        /// given with no end program.
        /// </summary>
        public override List<string> RequiredParameters
        {
            get
            {
                // Each required setting has a pick list in PropertyPickListMap. RunForProgramID
                // and CoreRequirementID have no initial value, so the user must choose both.
                // StartProgramID and GatherTermID may start filled from client settings.
                return new List<string>() { 
                    "GatherTermID", 
                    "StartProgramID",
                    "RunForProgramID",
                    "CoreRequirementID"
                };
            }
        }


        private void DetailReport_BeforePrint(object sender, System.Drawing.Printing.PrintEventArgs e)
        {
            var t = sender as ByCoreRequirementWithTransferCreditReportDatasource;
        }


    }
}
