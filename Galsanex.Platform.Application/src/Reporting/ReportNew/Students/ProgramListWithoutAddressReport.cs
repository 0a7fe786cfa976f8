/*
 * Defines a student directory report that lists students grouped by term, then by program, then by
 * student, with a row number, the student's name and an optional date of birth on each student
 * row. The constructor builds the bands from the designer part and then registers hidden
 * parameters. The overridden properties below use those same parameter names to describe the pick
 * lists, radio choices, display labels, conditional rules and starting values the host uses to
 * collect them. The parameter names are the shared key across Init, every map and the header's
 * [Parameters.ReportTitle] expression, so renaming one means renaming it everywhere. Just before
 * printing, OnBeforePrint reads ShowStudentBirthday to decide whether the date-of-birth label
 * appears.
 */
using System;
using System.Collections.Generic;
using System.Data.SqlClient;
using DevExpress.XtraReports.UI;

using Galsanex.Common.Admin.Views;
using Galsanex.Platform.Application.Reporting.ReportDatasources.SchoolDirectories;

namespace Galsanex.Platform.Application.Reporting.ReportNew.Students {
    public partial class ProgramListWithoutAddressReport : DevExpressReportWrapper {
         /// <summary>
         /// InitializeComponent first builds the bands, labels and object data source; Init then
         /// appends the parameters that the layout and the property maps reference by name.
         /// </summary>
         public ProgramListWithoutAddressReport() {
            InitializeComponent();
            Init();
         }

        /// <summary>
        /// Runs when the document is about to be generated, so it sees the parameter values in
        /// effect for this run.
        /// </summary>
        protected override void OnBeforePrint(System.Drawing.Printing.PrintEventArgs e)
        {
            // Calling the base first keeps the BeforePrint event and any wrapper behavior running
            // before the label is adjusted.
            base.OnBeforePrint(e);
            // The `as bool?` cast yields null when the value is missing or is not a boolean (for
            // example a string), and null compared with false is false.
            var showBirthday = this.Parameters["ShowStudentBirthday"].Value as bool?;
            // Only a genuine boolean false hides the label; true, null or any other type leaves
            // the date of birth showing. xrLabel6 sits in the student group header and is bound to
            // StudentDob, so hiding this one control removes the date from every student row.
            if (showBirthday == false)
                this.xrLabel6.Visible = false;

        }
        /// <summary>
        /// Registers twenty report parameters, all with Visible=false so the built-in DevExpress
        /// parameter panel does not show them.
        /// </summary>
        private void Init() {
            // IDs and the two choosers are typed as string, RunOnDate as DateTime, and the nine
            // status filters as bool. Only ShowStudentBirthday is given a Value here (true); its
            // name and type must stay in step with the bool? read in OnBeforePrint.
            this.Parameters.AddRange(new DevExpress.XtraReports.Parameters.Parameter[] {
            new DevExpress.XtraReports.Parameters.Parameter {Name="ChooseTermType",Visible=false, Type = typeof(string)},
            new DevExpress.XtraReports.Parameters.Parameter {Name="SuperTermID",Visible=false, Type = typeof(string)},
            new DevExpress.XtraReports.Parameters.Parameter {Name="TermID",Visible=false, Type = typeof(string)},
            new DevExpress.XtraReports.Parameters.Parameter {Name="RunOnDate",Visible=false, Type = typeof(DateTime)},
            new DevExpress.XtraReports.Parameters.Parameter {Name="ChooseProgramType",Visible=false, Type = typeof(string)},
            new DevExpress.XtraReports.Parameters.Parameter {Name="ProgramID",Visible=false, Type = typeof(string)},
            new DevExpress.XtraReports.Parameters.Parameter {Name="ProgramGroupID",Visible=false, Type = typeof(string)},
            new DevExpress.XtraReports.Parameters.Parameter {Name="StartProgramID",Visible=false, Type = typeof(string)},
            new DevExpress.XtraReports.Parameters.Parameter {Name="EndProgramID",Visible=false, Type = typeof(string)},
            new DevExpress.XtraReports.Parameters.Parameter {Name="StudentswhoCompletedAcademicYearandContinuedOn",Visible=false, Type = typeof(bool)},
            new DevExpress.XtraReports.Parameters.Parameter {Name="StudentswhoGraduatedatendofTermOrAcademicYear",Visible=false, Type = typeof(bool)},
            new DevExpress.XtraReports.Parameters.Parameter {Name="StudentleftafterCompletingAcademicSchoolYearDidntGraduate",Visible=false, Type = typeof(bool)},
            new DevExpress.XtraReports.Parameters.Parameter {Name="Inmiddleofaterm",Visible=false, Type = typeof(bool)},
            new DevExpress.XtraReports.Parameters.Parameter {Name="Attheendofatermbutnotinnextterminacademic",Visible=false, Type = typeof(bool)},
            new DevExpress.XtraReports.Parameters.Parameter {Name="StudentswhoCompletedTermandContinuedOn",Visible=false, Type = typeof(bool)},
            new DevExpress.XtraReports.Parameters.Parameter {Name="StudentswhoGraduatedatendofTerm",Visible=false, Type = typeof(bool)},
            new DevExpress.XtraReports.Parameters.Parameter {Name="StudentleftaftercompletingTermDidntGraduate",Visible=false, Type = typeof(bool)},
            new DevExpress.XtraReports.Parameters.Parameter {Name="InmiddleoftheTerm",Visible=false, Type = typeof(bool)},
            new DevExpress.XtraReports.Parameters.Parameter {Name="ShowStudentBirthday",Visible=false,Value=true, Type = typeof(bool)},
            new DevExpress.XtraReports.Parameters.Parameter {Name="ReportTitle",Visible=false, Type = typeof(string)}});
        }

        /// <summary>
        /// Builds a fresh ViewSecurity on each read, pairing the Student type with the "VIEW"
        /// action string.
        /// </summary>
        public override ViewSecurity SecureWith {
            get {
                return new ViewSecurity(typeof(Student), "VIEW");
            }
        }

        /// <summary>
        /// Null means this report supplies no instruction text.
        /// </summary>
        public override string Instructions {
            get {
                return null;
            }
        }

        /// <summary>
        /// Maps each ID parameter to the pick-list type that supplies its choices. ProgramID,
        /// StartProgramID and EndProgramID all use ProgramPickList, so a range is chosen from the
        /// same list as a single program. A new dictionary is built on every read, so a caller that
        /// edits it does not alter later reads.
        /// </summary>
        public override System.Collections.Generic.Dictionary<string, System.Type> PropertyPickListMap {
            get {
                return new System.Collections.Generic.Dictionary<string, System.Type>() {
                    {"SuperTermID", typeof(Galsanex.Platform.Application.SuperTerm.SuperTermPickList) },
                    {"TermID", typeof(Galsanex.Platform.Application.Term.TermPickList) },
                    {"ProgramGroupID", typeof(Galsanex.Platform.Application.ProgramGroup.ProgramGroupPickList) },
                    {"ProgramID", typeof(Galsanex.Platform.Application.Program.ProgramPickList) },
                    {"StartProgramID", typeof(Galsanex.Platform.Application.Program.ProgramPickList) },
                    {"EndProgramID", typeof(Galsanex.Platform.Application.Program.ProgramPickList) }
                };
            }
        }

        /// <summary>
        /// Each read calls GetItems(null) on a new pick-list instance for ChooseProgramType and
        /// ChooseTermType. DataAwareness compares these two parameters against literals such as "By
        /// Range" and "By Date", and InitialValues seeds them with "By Program" and "By Term".
        /// Those literals therefore take effect only while they equal values these lists produce.
        /// </summary>
        public override System.Collections.Generic.Dictionary<string, List<PickListItem>> RadioGroups
        {
            get
            {
                return new System.Collections.Generic.Dictionary<string, List<PickListItem>>() {
                    {"ChooseProgramType",new Galsanex.Platform.Application.ProgramChoiceWithRangePickList().GetItems(null)},
                    {"ChooseTermType",new Galsanex.Platform.Application.TermChoiceWithDatePickList().GetItems(null)},
                };
            }
        }

        /// <summary>
        /// Gives display labels for SuperTermID and the nine status filters. The year-based and
        /// term-based filters have separate wording, matching which chooser value makes each one
        /// apply in DataAwareness.
        /// </summary>
        public override Dictionary<string, string> PropertyNiceNameMap
        {
            get
            {

                return new System.Collections.Generic.Dictionary<string, string>()
                    {
                        {"SuperTermID" , "Academic Year" },
                        {"StudentswhoCompletedAcademicYearandContinuedOn" ,"Students who were active in the academic year and advanced (or are on path to advance) to year after" },
                        {"StudentswhoGraduatedatendofTermOrAcademicYear", "Students who graduated in the academic year"},
                        {"StudentleftafterCompletingAcademicSchoolYearDidntGraduate", "Students who withdrew/left after completing the academic year (didn't advance or graduate)"},
                        {"Inmiddleofaterm", "Students who withdrew/left in middle of a term (e.g., fall or spring) and did not complete the term"},
                        {"Attheendofatermbutnotinnextterminacademic", "Students who completed a term (e.g., fall term) but didn't finish the academic year (e.g., incomplete spring term)" },
                        {"StudentswhoCompletedTermandContinuedOn", "Students who were active in the term and advanced (or are on path to advance) to term immediately following" },
                        {"StudentswhoGraduatedatendofTerm", "Students who graduated in the term"},
                        {"StudentleftaftercompletingTermDidntGraduate", "Students who withdrew/left after completing the term (didn't advance or graduate)"},
                        {"InmiddleoftheTerm", "Students who withdrew/left in the middle of the term"},
                    };
            }
        }

        /// <summary>
        /// Each entry names a parameter, the chooser parameter it depends on, and the chooser value
        /// it is matched against via LookupMatchValue. For ChooseTermType, "By Term" pairs with
        /// TermID and the four term filters, "By Academic Year" with SuperTermID and the five year
        /// filters, and "By Date" with RunOnDate alone. For ChooseProgramType, "By Program" pairs
        /// with ProgramID, "By Program Group" with ProgramGroupID, and "By Range" with both
        /// StartProgramID and EndProgramID. ChooseProgramType, ChooseTermType, ShowStudentBirthday
        /// and ReportTitle have no entry.
        /// </summary>
        public override Dictionary<string, DataAwareChangeConfiguration> DataAwareness
        {
            get
            {
                return new System.Collections.Generic.Dictionary<string,DataAwareChangeConfiguration>(){
                    {"ProgramGroupID",new DataAwareChangeConfiguration(){
                            Type = DataAwareChangeTypeEnum.LookupMatchValue,
                            PropertyName = "ChooseProgramType",
                            Value = "By Program Group"
                        }
                    },
                    {"ProgramID",new DataAwareChangeConfiguration(){
                            Type = DataAwareChangeTypeEnum.LookupMatchValue,
                            PropertyName = "ChooseProgramType",
                            Value = "By Program"
                        }
                    },
                    {"StartProgramID",new DataAwareChangeConfiguration(){
                            Type = DataAwareChangeTypeEnum.LookupMatchValue,
                            PropertyName = "ChooseProgramType",
                            Value = "By Range"
                        }
                    },
                    {"EndProgramID",new DataAwareChangeConfiguration(){
                            Type = DataAwareChangeTypeEnum.LookupMatchValue,
                            PropertyName = "ChooseProgramType", 
                            Value = "By Range"
                        }
                    },
                    {"TermID",new DataAwareChangeConfiguration(){
                            Type = DataAwareChangeTypeEnum.LookupMatchValue,
                            PropertyName = "ChooseTermType",
                            Value = "By Term"
                        }
                    },
                    {"SuperTermID", new DataAwareChangeConfiguration(){
                            Type = DataAwareChangeTypeEnum.LookupMatchValue,
                            PropertyName =  "ChooseTermType",
                            Value = "By Academic Year"

                        }
                    },
                    {"StudentswhoCompletedAcademicYearandContinuedOn" ,new DataAwareChangeConfiguration(){
                            Type = DataAwareChangeTypeEnum.LookupMatchValue,
                            PropertyName ="ChooseTermType",
                            Value = "By Academic Year"
                        }
                    },
                    {"StudentswhoGraduatedatendofTermOrAcademicYear",new DataAwareChangeConfiguration(){
                            Type= DataAwareChangeTypeEnum.LookupMatchValue,
                            PropertyName = "ChooseTermType",
                            Value = "By Academic Year"
                        }
                    },
                    {"StudentleftafterCompletingAcademicSchoolYearDidntGraduate",new DataAwareChangeConfiguration(){
                            Type = DataAwareChangeTypeEnum.LookupMatchValue, 
                            PropertyName = "ChooseTermType",
                            Value = "By Academic Year"
                        }
                    },
                    {"Inmiddleofaterm",new DataAwareChangeConfiguration(){
                            Type = DataAwareChangeTypeEnum.LookupMatchValue,
                            PropertyName = "ChooseTermType",
                            Value = "By Academic Year"
                        }
                    },
                    {"Attheendofatermbutnotinnextterminacademic",new DataAwareChangeConfiguration(){
                            Type = DataAwareChangeTypeEnum.LookupMatchValue,
                            PropertyName = "ChooseTermType",
                            Value = "By Academic Year"
                        }
                    },
                    {"StudentswhoCompletedTermandContinuedOn",new DataAwareChangeConfiguration(){
                            Type = DataAwareChangeTypeEnum.LookupMatchValue,
                            PropertyName = "ChooseTermType",
                            Value = "By Term"
                        }
                    },
                    {"StudentswhoGraduatedatendofTerm",new DataAwareChangeConfiguration(){
                            Type= DataAwareChangeTypeEnum.LookupMatchValue,
                            PropertyName = "ChooseTermType",
                            Value = "By Term"
                        }
                    },
                    {"StudentleftaftercompletingTermDidntGraduate",new DataAwareChangeConfiguration(){
                            Type = DataAwareChangeTypeEnum.LookupMatchValue, 
                            PropertyName = "ChooseTermType",
                            Value = "By Term"
                        }
                    },
                    {"InmiddleoftheTerm",new DataAwareChangeConfiguration(){
                            Type = DataAwareChangeTypeEnum.LookupMatchValue,
                            PropertyName = "ChooseTermType",
                            Value = "By Term"
                        }
                    },
                    {"RunOnDate",new DataAwareChangeConfiguration(){
                            Type = DataAwareChangeTypeEnum.LookupMatchValue,
                            PropertyName = "ChooseTermType",
                            Value = "By Date"
                        }
                    }
                };
            }
        }

        /// <summary>
        /// Starting values are rebuilt on every read, so the term, academic year and date reflect
        /// client settings at that moment. With the defaults "By Program" and "By Term", the
        /// entries paired with those values in DataAwareness are the ones in play at first:
        /// ProgramID, TermID and the four term filters. Of those filters, the middle-of-term
        /// withdrawal one starts false and the other three start true.
        /// </summary>
        public override Dictionary<string, object> InitialValues
        {
            get
            {
                // RunOnDate is seeded as a string from ToShortDateString, so its text follows the
                // current culture's short date pattern rather than being a DateTime value. TermID
                // and SuperTermID come from GetOtherOrValue on the current client settings.
                return new System.Collections.Generic.Dictionary<string, object>() {
                    {"TermID" , ClientSettings.CurrentTerm.GetOtherOrValue() },
                    {"SuperTermID" , ClientSettings.CurrentSuperTerm.GetOtherOrValue() },
                    {"ShowAllPhones" , "false"},
                    {"ShowStudentBirthday" , "false"},
                    {"ReportTitle" , "School Directory" },
                    {"ChooseProgramType" , "By Program" },
                    {"ChooseTermType" , "By Term" },
                    {"StudentswhoCompletedAcademicYearandContinuedOn" , true },
                    {"StudentswhoGraduatedatendofTermOrAcademicYear" , true },
                    {"StudentleftafterCompletingAcademicSchoolYearDidntGraduate" , true },
                    {"Inmiddleofaterm" , false },
                    {"Attheendofatermbutnotinnextterminacademic" , false },
                    {"StudentswhoCompletedTermandContinuedOn" , true },
                    {"StudentswhoGraduatedatendofTerm" , true },
                    {"StudentleftaftercompletingTermDidntGraduate" , true },
                    {"InmiddleoftheTerm" , false },
                    {"RunOnDate", Galsanex.Platform.Application.ClientSettings.ClientSettingsHelper.ClientNow().ToShortDateString()}
                };
            }
        }      
         
    }
}
