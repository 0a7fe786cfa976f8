/*
 * Builds a printable sheet of student ID cards on top of the layout defined in the designer
 * partial: each data row of type StudentIDCard becomes one card, and the Detail band lays the
 * cards out in two columns. The class registers the report's parameters and then tells the hosting
 * platform how to present them, through pick lists, radio groups, friendly labels, starting values
 * and rules for which filter fields stay read-only. At print time Detail_BeforePrint, attached to
 * the Detail band in the designer, runs once for every card. It reads the display parameters and
 * sets panel visibility, the logo, text alignment, colors, crop marks and fonts on the same
 * control instances that every card reuses.
 */
#region Using Directives
using DevExpress.XtraPrinting;
using DevExpress.XtraReports.UI;
using System;
using System.Collections.Generic;
using System.Drawing.Printing;
using System.Drawing;
using System.Globalization;
using System.IO;
using System.Web;
using Galsanex.Common.Admin.Views;
using Galsanex.Platform.Application.ClientSettings;
using Galsanex.Platform.Application.Reporting.ReportDatasources.StudentIdentification;
#endregion

namespace Galsanex.Platform.Application.Reporting.ReportNew.StudentIdentification {
    public partial class StudentIdentificationCardReport : DevExpressReportWrapper {

        /// <summary>
        /// Returns a new StudentIdentificationReportDatasource each time the property is read, so
        /// callers get no shared instance from here.
        /// </summary>
        public override IReportDatasource ReportDatasource {
            get {
                return new StudentIdentificationReportDatasource();
            }
        }

        /// <summary>
        /// Controls, bindings and the BeforePrint handler are created by InitializeComponent first,
        /// and Init then adds the parameters, so both are in place before the report is printed.
        /// </summary>
        public StudentIdentificationCardReport() {
            InitializeComponent();
            Init();
        }

        #region XtraReport Properties

        /// <summary>
        /// Returning true allows the report to be opened for design.
        /// </summary>
        public override bool CanDesign {
            get {
                return true;
            }
        }

        /// <summary>
        /// Registers every parameter this report accepts. Lookups by name elsewhere in this class
        /// depend on these exact strings: Parameters[...] in Detail_BeforePrint, and the keys in
        /// PropertyPickListMap, RadioGroups, DataAwareness, PropertyNiceNameMap and InitialValues.
        /// </summary>
        private void Init() {

            // Most parameters are hidden with Visible = false. The term and program filters and
            // the student status flags are never read in this class; Detail_BeforePrint reads only
            // the display options, colors, font sizes and DisplayCropMarks.
            // MiscTextToDisplayAtBottomOfID is also used by the designer's txtMisc expression
            // binding. The separator and begin or end horizontal entries are plain string
            // parameters that no code in this class reads.
            this.Parameters.AddRange(
                new DevExpress.XtraReports.Parameters.Parameter { 
                    Name = "ChooseTermType", 
                    Visible = false, 
                    Type = typeof(string) 
                },
                new DevExpress.XtraReports.Parameters.Parameter { 
                    Name = "SuperTermID", 
                    Visible = false, 
                    Type = typeof(string) 
                },
                new DevExpress.XtraReports.Parameters.Parameter { 
                    Name = "TermID", 
                    Visible = false, 
                    Type = typeof(string) 
                },
                new DevExpress.XtraReports.Parameters.Parameter { 
                    Name = "ChooseProgramType", 
                    Visible = false, 
                    Type = typeof(string) 
                },
                new DevExpress.XtraReports.Parameters.Parameter { 
                    Name = "ProgramID", 
                    Visible = false, 
                    Type = typeof(string) 
                }, 
                new DevExpress.XtraReports.Parameters.Parameter { 
                    Name = "ProgramGroupID", 
                    Visible = false, 
                    Type = typeof(string) 
                }, 
                new DevExpress.XtraReports.Parameters.Parameter { 
                    Name = "StartProgramID", 
                    Visible = false, 
                    Type = typeof(string) 
                }, 
                new DevExpress.XtraReports.Parameters.Parameter { 
                    Name = "EndProgramID", 
                    Visible = false, 
                    Type = typeof(string) 
                },

                new DevExpress.XtraReports.Parameters.Parameter { 
                    Name = "RunOnDate", 
                    Visible = false,
                    Type = typeof(DateTime) 
                },
                
                new DevExpress.XtraReports.Parameters.Parameter { 
                    Name = "StudentswhoCompletedAcademicYearandContinuedOn", 
                    Visible = false, 
                    Type = typeof(bool) 
                },
                new DevExpress.XtraReports.Parameters.Parameter { 
                    Name = "StudentswhoGraduatedatendofTermOrAcademicYear", 
                    Visible = false, 
                    Type = typeof(bool) 
                },
                new DevExpress.XtraReports.Parameters.Parameter {
                    Name = "StudentleftafterCompletingAcademicSchoolYearDidntGraduate", 
                    Visible = false, 
                    Type = typeof(bool) 
                },
                new DevExpress.XtraReports.Parameters.Parameter {
                    Name = "Inmiddleofaterm", 
                    Visible = false, 
                    Type = typeof(bool) 
                },
                new DevExpress.XtraReports.Parameters.Parameter {
                    Name = "Attheendofatermbutnotinnextterminacademic", 
                    Visible = false, 
                    Type = typeof(bool) 
                },
                new DevExpress.XtraReports.Parameters.Parameter {
                    Name = "StudentswhoCompletedTermandContinuedOn", 
                    Visible = false, 
                    Type = typeof(bool) 
                },
                new DevExpress.XtraReports.Parameters.Parameter {
                    Name = "StudentswhoGraduatedatendofTerm", 
                    Visible = false, 
                    Type = typeof(bool) 
                },
                new DevExpress.XtraReports.Parameters.Parameter {
                    Name = "StudentleftaftercompletingTermDidntGraduate", 
                    Visible = false, 
                    Type = typeof(bool) 
                },
                new DevExpress.XtraReports.Parameters.Parameter {
                    Name = "InmiddleoftheTerm", 
                    Visible = false, 
                    Type = typeof(bool) 
                },
                
                new DevExpress.XtraReports.Parameters.Parameter { 
                    Name = "ShowDateOfBirth", 
                    Visible = false, 
                    Type = typeof(bool) 
                },
                new DevExpress.XtraReports.Parameters.Parameter { 
                    Name = "ShowStudentID", 
                    Visible = false, 
                    Type = typeof(bool) 
                },
                new DevExpress.XtraReports.Parameters.Parameter { 
                    Name = "ShowGovernmentID", 
                    Visible = false, 
                    Type = typeof(bool) 
                },
                new DevExpress.XtraReports.Parameters.Parameter { 
                    Name = "ShowSchoolLogo", 
                    Visible = false, 
                    Type = typeof(bool) 
                },
                new DevExpress.XtraReports.Parameters.Parameter { 
                    Name = "UseSquareLogo",
                    Visible = false,
                    Type = typeof(bool)
                },
                new DevExpress.XtraReports.Parameters.Parameter {
                    Name = "URLForAlternativeSchoolLogo",
                    Visible = false,
                    Type = typeof(string)
                },
                new DevExpress.XtraReports.Parameters.Parameter {
                    Name = "AlternativeLogoImageSizing",
                    Visible = false,
                    Type = typeof(string)
                },
                new DevExpress.XtraReports.Parameters.Parameter { 
                    Name = "MiscTextToDisplayAtBottomOfID", 
                    Type = typeof(string) 
                },
                new DevExpress.XtraReports.Parameters.Parameter { 
                    Name = "MiscTextAlignment", 
                    Type = typeof(string) 
                },
                new DevExpress.XtraReports.Parameters.Parameter { 
                    Name = "StudentNameFontSize", 
                    Visible = false,
                    Type = typeof(string) 
                },
                new DevExpress.XtraReports.Parameters.Parameter { 
                    Name = "StudentProgramFontSize", 
                    Visible = false,
                    Type = typeof(string) 
                },
				new DevExpress.XtraReports.Parameters.Parameter {
                    Name = "__SEPARATOR:Background Color Values",
                    Type = typeof(string)
                },
                new DevExpress.XtraReports.Parameters.Parameter {
                    Name = "begin_horizontal2",
                    Type = typeof(string)
                },
                new DevExpress.XtraReports.Parameters.Parameter {
                    Name = "BackgroundColorRedValue",
                    Type = typeof(string)
                },
                new DevExpress.XtraReports.Parameters.Parameter {
                    Name = "BackgroundColorGreenValue",
                    Type = typeof(string)
                },
                new DevExpress.XtraReports.Parameters.Parameter {
                    Name = "BackgroundColorBlueValue",
                    Type = typeof(string)
                },
                new DevExpress.XtraReports.Parameters.Parameter {
                    Name = "end_horizontal2",
                    Type = typeof(string)
                },
                new DevExpress.XtraReports.Parameters.Parameter {
                    Name = "__SEPARATOR:Foreground Color Values",
                    Type = typeof(string)
                },
                new DevExpress.XtraReports.Parameters.Parameter {
                    Name = "begin_horizontal3",
                    Type = typeof(string)
                },
                new DevExpress.XtraReports.Parameters.Parameter {
                    Name = "ForegroundColorRedValue",
                    Type = typeof(string)
                },
                new DevExpress.XtraReports.Parameters.Parameter {
                    Name = "ForegroundColorGreenValue",
                    Type = typeof(string)
                },
                new DevExpress.XtraReports.Parameters.Parameter {
                    Name = "ForegroundColorBlueValue",
                    Type = typeof(string)
                },
                new DevExpress.XtraReports.Parameters.Parameter {
                    Name = "end_horizontal3",
                    Type = typeof(string)
                },
                new DevExpress.XtraReports.Parameters.Parameter {
                    Name = "DisplayCropMarks",
                    Visible = false,
                    Type = typeof(bool)
                }
            );
        }
        #endregion

        #region Galsanex Properties
        /// <summary>
        /// Checks the report against the VIEW permission on Student.
        /// </summary>
        public override ViewSecurity SecureWith {
            get {
                return new ViewSecurity(typeof(Student), "VIEW");
            }
        }

        /// <summary>
        /// No instructions text is supplied for this report.
        /// </summary>
        public override string Instructions {
            get {
                return null;
            }
        }

        /// <summary>
        /// Builds a new map on each read. It ties a parameter name to the pick list type that
        /// supplies its choices.
        /// </summary>
        public override System.Collections.Generic.Dictionary<string, Type> PropertyPickListMap {
            get {
                var pickLists = new Dictionary<string, System.Type>();
                pickLists.Add("SuperTermID", typeof(SuperTerm.SuperTermPickList));
                pickLists.Add("TermID", typeof(Term.TermPickList));
                pickLists.Add("ProgramGroupID", typeof(ProgramGroup.ProgramGroupPickList));
                pickLists.Add("ProgramID", typeof(Program.ProgramPickList));
                // The start and end of a program range use the same program pick list as
                // ProgramID.
                pickLists.Add("StartProgramID", typeof(Program.ProgramPickList));
                pickLists.Add("EndProgramID", typeof(Program.ProgramPickList));

                // These two nested lists supply the exact strings that Detail_BeforePrint compares
                // against, so an item added to either list also needs a matching branch there.
                pickLists.Add("MiscTextAlignment", typeof(MiscTextAlignmentPickList));
                pickLists.Add("AlternativeLogoImageSizing", typeof(AlternativeLogoImageSizingPickList));

                return pickLists;
            }
        }

        /// <summary>
        /// Supplies the choices for the two parameters that switch between filter modes. The
        /// strings these lists return must stay in step with the values used in DataAwareness and
        /// InitialValues, such as "By Program", "By Range", "By Term" and "By Date".
        /// </summary>
        public override Dictionary<string, List<PickListItem>> RadioGroups {
            get {
                Dictionary<string, List<PickListItem>> _return = new Dictionary<string, List<PickListItem>>();

                // GetItems is called with a null key, so each list returns its items without any
                // filtering context.
                _return["ChooseProgramType"] = new ProgramChoiceWithRangePickList().GetItems(null);
                _return["ChooseTermType"] = new TermChoiceWithDatePickList().GetItems(null);

                return _return;
            }
        }

		/// <summary>
		/// Twelve alignment choices, each with the same text for label and value. Each value spells
		/// a TextAlignment member name, and Detail_BeforePrint has one branch for each of the
		/// twelve.
		/// </summary>
		public class MiscTextAlignmentPickList : PickList {
            public const string TOPLEFT = "TopLeft";
            public const string TOPCENTER = "TopCenter";
            public const string TOPJUSTIFY = "TopJustify";
            public const string TOPRIGHT = "TopRight";
            public const string MIDDLELEFT = "MiddleLeft";
            public const string MIDDLECENTER = "MiddleCenter";
            public const string MIDDLEJUSTIFY = "MiddleJustify";
            public const string MIDDLERIGHT = "MiddleRight";
            public const string BOTTOMLEFT = "BottomLeft";
            public const string BOTTOMCENTER = "BottomCenter";
            public const string BOTTOMJUSTIFY = "BottomJustify";
            public const string BOTTOMRIGHT = "BottomRight";

            /// <summary>
            /// Creates a new list on every call and ignores the key.
            /// </summary>
            public override List<PickListItem> GetItems(object key) {
                return new List<PickListItem> { 
                    new PickListItem(TOPLEFT, TOPLEFT), 
                    new PickListItem(TOPCENTER, TOPCENTER), 
                    new PickListItem(TOPJUSTIFY, TOPJUSTIFY), 
                    new PickListItem(TOPRIGHT, TOPRIGHT), 
                    new PickListItem(MIDDLELEFT, MIDDLELEFT), 
                    new PickListItem(MIDDLECENTER, MIDDLECENTER), 
                    new PickListItem(MIDDLEJUSTIFY, MIDDLEJUSTIFY), 
                    new PickListItem(MIDDLERIGHT, MIDDLERIGHT), 
                    new PickListItem(BOTTOMLEFT, BOTTOMLEFT), 
                    new PickListItem(BOTTOMCENTER, BOTTOMCENTER), 
                    new PickListItem(BOTTOMJUSTIFY, BOTTOMJUSTIFY), 
                    new PickListItem(BOTTOMRIGHT, BOTTOMRIGHT)
                };
            }
        }

		/// <summary>
		/// Four image sizing modes for the alternative logo. The values match ImageSizeMode member
		/// names, and Detail_BeforePrint compares against these constants.
		/// </summary>
		public class AlternativeLogoImageSizingPickList : PickList {
            public const string NORMAL = "Normal";
            public const string STRETCHIMAGE = "StretchImage";
            public const string ZOOMIMAGE = "ZoomImage";
            public const string SQUEEZE = "Squeeze";

            /// <summary>
            /// Squeeze comes first with a longer label, but its stored value is still the SQUEEZE
            /// constant, which is also the initial value in InitialValues and the designer's
            /// setting for picSchoolLogo.
            /// </summary>
            public override List<PickListItem> GetItems(object key) {
                return new List<PickListItem> { 
                    new PickListItem("Squeeze (Recommended)", SQUEEZE),
                    new PickListItem(NORMAL, NORMAL), 
                    new PickListItem(STRETCHIMAGE, STRETCHIMAGE), 
                    new PickListItem(ZOOMIMAGE, ZOOMIMAGE)
                };
            }
        }


        /// <summary>
        /// Ties each filter parameter to a selector parameter and the selector value under which it
        /// applies. The configuration type used throughout is ReadOnlyUnlessPropertyHasValue.
        /// </summary>
        public override Dictionary<string, DataAwareChangeConfiguration> DataAwareness {
            get {

                // Examples: StartProgramID and EndProgramID follow ChooseProgramType = "By Range",
                // and RunOnDate follows ChooseTermType = "By Date". The academic year flags follow
                // "By Academic Year", and the term flags follow "By Term". With the initial
                // selections "By Program" and "By Term", ProgramID, TermID and the four term flags
                // are the ones that match first.
                var configSettings = new Dictionary<string, DataAwareChangeConfiguration> { 
                    { "ProgramGroupID", new DataAwareChangeConfiguration { Type=DataAwareChangeTypeEnum.ReadOnlyUnlessPropertyHasValue, PropertyName="ChooseProgramType", Value="By Program Group" } },
                    { "ProgramID", new DataAwareChangeConfiguration { Type=DataAwareChangeTypeEnum.ReadOnlyUnlessPropertyHasValue, PropertyName="ChooseProgramType", Value="By Program" } },
                    { "StartProgramID", new DataAwareChangeConfiguration { Type=DataAwareChangeTypeEnum.ReadOnlyUnlessPropertyHasValue, PropertyName="ChooseProgramType", Value="By Range" } },
                    { "EndProgramID", new DataAwareChangeConfiguration { Type=DataAwareChangeTypeEnum.ReadOnlyUnlessPropertyHasValue, PropertyName="ChooseProgramType", Value="By Range" } },

                    { "TermID", new DataAwareChangeConfiguration { Type=DataAwareChangeTypeEnum.ReadOnlyUnlessPropertyHasValue, PropertyName="ChooseTermType", Value="By Term" } },
                    { "SuperTermID", new DataAwareChangeConfiguration { Type=DataAwareChangeTypeEnum.ReadOnlyUnlessPropertyHasValue, PropertyName="ChooseTermType", Value="By Academic Year" } },
                    { "StudentswhoCompletedAcademicYearandContinuedOn", new DataAwareChangeConfiguration { Type=DataAwareChangeTypeEnum.ReadOnlyUnlessPropertyHasValue, PropertyName="ChooseTermType", Value="By Academic Year" } },
                    { "StudentswhoGraduatedatendofTermOrAcademicYear", new DataAwareChangeConfiguration { Type=DataAwareChangeTypeEnum.ReadOnlyUnlessPropertyHasValue, PropertyName="ChooseTermType", Value="By Academic Year" } },
                    { "StudentleftafterCompletingAcademicSchoolYearDidntGraduate", new DataAwareChangeConfiguration { Type=DataAwareChangeTypeEnum.ReadOnlyUnlessPropertyHasValue, PropertyName="ChooseTermType", Value="By Academic Year" } },
                    { "Inmiddleofaterm", new DataAwareChangeConfiguration { Type=DataAwareChangeTypeEnum.ReadOnlyUnlessPropertyHasValue, PropertyName="ChooseTermType", Value="By Academic Year" } },
                    { "Attheendofatermbutnotinnextterminacademic", new DataAwareChangeConfiguration { Type=DataAwareChangeTypeEnum.ReadOnlyUnlessPropertyHasValue, PropertyName="ChooseTermType", Value="By Academic Year" } },
                    { "StudentswhoCompletedTermandContinuedOn", new DataAwareChangeConfiguration { Type=DataAwareChangeTypeEnum.ReadOnlyUnlessPropertyHasValue, PropertyName="ChooseTermType", Value="By Term" } },
                    { "StudentswhoGraduatedatendofTerm", new DataAwareChangeConfiguration { Type=DataAwareChangeTypeEnum.ReadOnlyUnlessPropertyHasValue, PropertyName="ChooseTermType", Value="By Term" } },
                    { "StudentleftaftercompletingTermDidntGraduate", new DataAwareChangeConfiguration { Type=DataAwareChangeTypeEnum.ReadOnlyUnlessPropertyHasValue, PropertyName="ChooseTermType", Value="By Term" } },
                    { "InmiddleoftheTerm", new DataAwareChangeConfiguration { Type=DataAwareChangeTypeEnum.ReadOnlyUnlessPropertyHasValue, PropertyName="ChooseTermType", Value="By Term" } },
                    { "RunOnDate", new DataAwareChangeConfiguration { Type=DataAwareChangeTypeEnum.ReadOnlyUnlessPropertyHasValue, PropertyName="ChooseTermType", Value="By Date" } }
                };

                return configSettings;
            }
        }

        /// <summary>
        /// Maps EnrollmentID to the comma-separated parameter names TermID and SuperTermID.
        /// </summary>
        public override Dictionary<string, string> DynamicPickList {
            get {
                return new Dictionary<string, string> { { "EnrollmentID", "TermID,SuperTermID" } };
            }
        }

        /// <summary>
        /// Gives readable labels to parameters whose names are run-together phrases or single
        /// channel letters. Each of the two color groups, background and foreground, uses the
        /// labels R, G and B.
        /// </summary>
        public override Dictionary<string, string> PropertyNiceNameMap {
            get {
                return new Dictionary<string, string> {
                    { "StudentswhoCompletedAcademicYearandContinuedOn", "Students who were active in the academic year and advanced (or are on path to advance) to year after" },
                    { "StudentswhoGraduatedatendofTermOrAcademicYear", "Students who graduated in the academic year" },
                    { "StudentleftafterCompletingAcademicSchoolYearDidntGraduate", "Students who withdrew/left after completing the academic year (didn't advance or graduate)" },
                    { "Inmiddleofaterm", "Students who withdrew/left in middle of a term (e.g., fall or spring) and did not complete the term" },
                    { "Attheendofatermbutnotinnextterminacademic", "Students who completed a term (e.g., fall term) but didn't finish the academic year (e.g., incomplete spring term)" },
                    { "StudentswhoCompletedTermandContinuedOn", "Students who were active in the term and advanced (or are on path to advance) to term immediately following" },
                    { "StudentswhoGraduatedatendofTerm", "Students who graduated in the term" },
                    { "StudentleftaftercompletingTermDidntGraduate", "Students who withdrew/left after completing the term (didn't advance or graduate)" },
                    { "InmiddleoftheTerm", "Students who withdrew/left in the middle of the term" },
                    { "ShowStudentID", "Show the student's ID on the card" },
                    { "ShowGovernmentID", "Show the student's government ID on the card" },
                    { "MiscTextToDisplayAtBottomOfID", "Misc. Text to Display at the Bottom of the ID card" },
                    { "UseSquareLogo", "Use Square Logo (uses the square version of the default logo)" },
                    { "URLForAlternativeSchoolLogo", "URL for Alternative School Logo to use on Student ID (optional, overrides all default logo options)" },
                    { "BackgroundColorRedValue", "R" },
                    { "BackgroundColorGreenValue", "G" },
                    { "BackgroundColorBlueValue", "B" },
                    { "ForegroundColorRedValue", "R" },
                    { "ForegroundColorGreenValue", "G" },
                    { "ForegroundColorBlueValue", "B" },
                    { "StudentNameFontSize", "Student Name Font Size (default = 12.25, warning: making it too big may push ID cards out of alignment if some students have long names)" },
                    { "StudentProgramFontSize", "Student Program Font Size (default = 10.25, warning: making it too big may push ID cards out of alignment if some programs have long names)" }
                };
            }
        }

        /// <summary>
        /// Builds the default value of each parameter on every read, so the date-based values
        /// reflect the moment of the call.
        /// </summary>
        public override Dictionary<string, object> InitialValues {
            get {

                DateTime currentDate = DateTime.Now;
                int academicYear = currentDate.Year;
                // The academic year is treated as starting on 1 July. On a day in March of year N,
                // the current date falls before 1 July of N, so academicYear becomes N - 1 and the
                // misc text reads "Academic Year N-1/N". On any day from 1 July onward it stays N,
                // giving "N/N+1".
                DateTime startOfAcademicYear = new DateTime(academicYear, 7, 1);
                if (currentDate < startOfAcademicYear) {
                    academicYear -= 1;
                }

                // Keys match the names registered in Init. The color strings give white
                // (255,255,255) on black (0,0,0), the same as the fallbacks in Detail_BeforePrint.
                // RunOnDate comes from ClientSettingsHelper.ClientNow() as a short date string,
                // whereas the academic year above uses DateTime.Now. DisplayCropMarks and
                // URLForAlternativeSchoolLogo have no entry here.
                return new Dictionary<string, object> {
                    { "TermID", CurrentTerm.GetOtherOrValue() },
                    { "SuperTermID", CurrentSuperTerm.GetOtherOrValue() },
                    { "ChooseProgramType", "By Program" },
                    { "ChooseTermType", "By Term" },
                    { "StudentswhoCompletedAcademicYearandContinuedOn", true },
                    { "StudentswhoGraduatedatendofTermOrAcademicYear", true },
                    { "StudentleftafterCompletingAcademicSchoolYearDidntGraduate", true },
                    { "Inmiddleofaterm", false },
                    { "Attheendofatermbutnotinnextterminacademic", false},
                    { "StudentswhoCompletedTermandContinuedOn", true },
                    { "StudentswhoGraduatedatendofTerm", true },
                    { "StudentleftaftercompletingTermDidntGraduate", true },
                    { "InmiddleoftheTerm", false },
                    { "ShowDateOfBirth", false },
                    { "ShowStudentID", true },
                    { "ShowGovernmentID", false },
                    { "ShowSchoolLogo", true },
                    { "UseSquareLogo", false },
                    { "MiscTextToDisplayAtBottomOfID", string.Format("Academic Year {0}/{1}",academicYear,(academicYear+1)) },
                    { "MiscTextAlignment", "BottomLeft" },
                    { "RunOnDate", ClientSettingsHelper.ClientNow().ToShortDateString() },
                    { "AlternativeLogoImageSizing", "Squeeze" },
                    { "BackgroundColorRedValue", "255" },
                    { "BackgroundColorGreenValue", "255" },
                    { "BackgroundColorBlueValue", "255" },
                    { "ForegroundColorRedValue", "0" },
                    { "ForegroundColorGreenValue", "0" },
                    { "ForegroundColorBlueValue", "0" },
                    { "StudentNameFontSize", "12.25" },
                    { "StudentProgramFontSize", "10.25" }
                };
            }
        }
        #endregion

        /// <summary>
        /// Runs before every card in the Detail band is printed. Parameter values are the same for
        /// all cards, but the controls are shared, so the handler sets each property on every run
        /// rather than relying on the designer state.
        /// </summary>
        private void Detail_BeforePrint(object sender, PrintEventArgs e) {
            // The sender is the Detail band this handler is attached to in the designer. Its
            // Report gives the current data row, and its FindControl searches nested controls by
            // Name.
            DetailBand db = sender as DetailBand;

            // Convert.ToBoolean turns a null value into false. That is what happens for
            // DisplayCropMarks, which has no entry in InitialValues, unless a value is supplied.
            var showDateOfBirth = Convert.ToBoolean(Parameters["ShowDateOfBirth"].Value);
            var showStudentID = Convert.ToBoolean(Parameters["ShowStudentID"].Value);
            var showGovtID = Convert.ToBoolean(Parameters["ShowGovernmentID"].Value);
            var showSchoolLogo = Convert.ToBoolean(Parameters["ShowSchoolLogo"].Value);
            var displayCropMarks = Convert.ToBoolean(Parameters["DisplayCropMarks"].Value);

            StudentIDCard data = db.Report.GetCurrentRow() as StudentIDCard;

            // The search uses the Name string set in the designer, so renaming the panel there
            // means changing this string too. This local variable hides the field of the same
            // name.
            XRPanel pnlDOB = db.FindControl("pnlDOB", true) as XRPanel;
            // Both branches are set because the same panel instance serves every card.
            if (showDateOfBirth) pnlDOB.Visible = true;
            else pnlDOB.Visible = false;

            XRPanel pnlStudentID = db.FindControl("pnlStudentID", true) as XRPanel;
            if (showStudentID) pnlStudentID.Visible = true;
            else pnlStudentID.Visible = false;

            XRPanel pnlGovtID = db.FindControl("pnlGovtID", true) as XRPanel;
            if (showGovtID) pnlGovtID.Visible = true;
            else pnlGovtID.Visible = false;

            // With the logo turned on, a non-empty URLForAlternativeSchoolLogo takes precedence
            // over the bundled default logo files. With the logo turned off, the picture is
            // hidden.
            if (showSchoolLogo) {

                var customLogoUrl = Parameters["URLForAlternativeSchoolLogo"].Value as string;
                if (!string.IsNullOrEmpty(customLogoUrl)) {
                    // The alternative logo is given by address through ImageUrl rather than loaded
                    // into Image here.
                    picSchoolLogo.ImageUrl = customLogoUrl;
                    picSchoolLogo.Visible = true;

                    // If the sizing value matches none of the four constants, including null,
                    // Sizing keeps its current value, which is Squeeze from the designer unless an
                    // earlier run changed it.
                    var alternativeImageSizingValue = Parameters["AlternativeLogoImageSizing"].Value as string;
                    if (alternativeImageSizingValue == AlternativeLogoImageSizingPickList.NORMAL) {
                        picSchoolLogo.Sizing = ImageSizeMode.Normal;
                    }
                    else if (alternativeImageSizingValue == AlternativeLogoImageSizingPickList.STRETCHIMAGE) {
                        picSchoolLogo.Sizing = ImageSizeMode.StretchImage;
                    }
                    else if (alternativeImageSizingValue == AlternativeLogoImageSizingPickList.ZOOMIMAGE) {
                        picSchoolLogo.Sizing = ImageSizeMode.ZoomImage;
                    }
                    else if (alternativeImageSizingValue == AlternativeLogoImageSizingPickList.SQUEEZE) {
                        picSchoolLogo.Sizing = ImageSizeMode.Squeeze;
                    }
                }
                else {
                    // Any exception while resolving or reading the default logo, such as an
                    // unreadable image file, is caught below, and the card prints without the
                    // logo.
                    try {

                        Bitmap schoolLogo = null;
                        // HttpContext.Current is null when there is no current web request. In
                        // that case no default logo is loaded and the picture keeps whatever image
                        // and visibility it already had.
                        HttpContext context = HttpContext.Current;
                        if (context != null) {
                            // UseSquareLogo chooses between a square and a wide logo file under
                            // the site's client-assets logo folder. MapPath converts the virtual
                            // path into a physical path on the server.
                            string imagePath = Convert.ToBoolean(Parameters["UseSquareLogo"].Value) ?
                                context.Server.MapPath("~/client-assets/images/logos/logo-admin-square-md.png") :
                                context.Server.MapPath("~/client-assets/images/logos/logo-admin-wide-xs.png");

                            // A missing file is not treated as an error; the picture is left
                            // without a loaded image.
                            if (File.Exists(imagePath)) {
                                // A new Bitmap is read from disk for every card that prints with
                                // the default logo.
                                schoolLogo = new Bitmap(imagePath);
                                picSchoolLogo.Image = schoolLogo;
                                picSchoolLogo.Visible = true;
                            }
                        }
                    }
                    catch {
                        // swallow errors for image processing
                    }
                }
            }
            else picSchoolLogo.Visible = false;

            // Maps the stored string onto the TextAlignment member of the same name. String
            // equality is exact and case-sensitive, so a value such as "bottomleft", an unlisted
            // value, or null leaves the current alignment in place, which is BottomLeft from the
            // designer.
            var miscTextAlignment = Parameters["MiscTextAlignment"].Value as string;
            if (miscTextAlignment == MiscTextAlignmentPickList.TOPLEFT) txtMisc.TextAlignment = TextAlignment.TopLeft;
            else if (miscTextAlignment == MiscTextAlignmentPickList.TOPCENTER) txtMisc.TextAlignment = TextAlignment.TopCenter;
            else if (miscTextAlignment == MiscTextAlignmentPickList.TOPJUSTIFY) txtMisc.TextAlignment = TextAlignment.TopJustify;
            else if (miscTextAlignment == MiscTextAlignmentPickList.TOPRIGHT) txtMisc.TextAlignment = TextAlignment.TopRight;
            else if (miscTextAlignment == MiscTextAlignmentPickList.MIDDLELEFT) txtMisc.TextAlignment = TextAlignment.MiddleLeft;
            else if (miscTextAlignment == MiscTextAlignmentPickList.MIDDLECENTER) txtMisc.TextAlignment = TextAlignment.MiddleCenter;
            else if (miscTextAlignment == MiscTextAlignmentPickList.MIDDLEJUSTIFY) txtMisc.TextAlignment = TextAlignment.MiddleJustify;
            else if (miscTextAlignment == MiscTextAlignmentPickList.MIDDLERIGHT) txtMisc.TextAlignment = TextAlignment.MiddleRight;
            else if (miscTextAlignment == MiscTextAlignmentPickList.BOTTOMLEFT) txtMisc.TextAlignment = TextAlignment.BottomLeft;
            else if (miscTextAlignment == MiscTextAlignmentPickList.BOTTOMCENTER) txtMisc.TextAlignment = TextAlignment.BottomCenter;
            else if (miscTextAlignment == MiscTextAlignmentPickList.BOTTOMJUSTIFY) txtMisc.TextAlignment = TextAlignment.BottomJustify;
            else if (miscTextAlignment == MiscTextAlignmentPickList.BOTTOMRIGHT) txtMisc.TextAlignment = TextAlignment.BottomRight;

            // The starting values give a white card with black text. Each channel below is
            // replaced only when its parameter holds a non-blank string.
            Int32 backgroundColorRedValue = 255;
            Int32 backgroundColorGreenValue = 255;
            Int32 backgroundColorBlueValue = 255;
            Int32 foregroundColorRedValue = 0;
            Int32 foregroundColorGreenValue = 0;
            Int32 foregroundColorBlueValue = 0;

            // Values are read as strings, and a value that is not a string becomes null through
            // the as cast. A null value counts as blank and keeps the default.
            if (!string.IsNullOrEmpty(Parameters["BackgroundColorRedValue"].Value as string)) {
                Int32 backgroundColorRedValueNumber = 255;
                // Int32.TryParse accepts whole numbers only. "300" parses and is clamped further
                // down, while "12.5" or "red" fails.
                if (Int32.TryParse(Parameters["BackgroundColorRedValue"].Value as string, out backgroundColorRedValueNumber)) {
                    backgroundColorRedValue = backgroundColorRedValueNumber;
                }
                else {
                    // A failed parse gives 255 for this channel, the same value as its default.
                    backgroundColorRedValue = 255;
                }
            }

            if (!string.IsNullOrEmpty(Parameters["BackgroundColorGreenValue"].Value as string)) {
                Int32 backgroundColorGreenValueNumber = 255;
                if (Int32.TryParse(Parameters["BackgroundColorGreenValue"].Value as string, out backgroundColorGreenValueNumber)) {
                    backgroundColorGreenValue = backgroundColorGreenValueNumber;
                }
                else {
                    backgroundColorGreenValue = 255;
                }
            }

            if (!string.IsNullOrEmpty(Parameters["BackgroundColorBlueValue"].Value as string)) {
                Int32 backgroundColorBlueValueNumber = 255;
                if (Int32.TryParse(Parameters["BackgroundColorBlueValue"].Value as string, out backgroundColorBlueValueNumber)) {
                    backgroundColorBlueValue = backgroundColorBlueValueNumber;
                }
                else {
                    backgroundColorBlueValue = 255;
                }
            }


            // Foreground channels are read in the same pattern as the background channels but
            // start from 0, so a blank value leaves that channel of the text color at zero.
            if (!string.IsNullOrEmpty(Parameters["ForegroundColorRedValue"].Value as string)) {
                Int32 foregroundColorRedValueNumber = 255;
                if (Int32.TryParse(Parameters["ForegroundColorRedValue"].Value as string, out foregroundColorRedValueNumber)) {
                    foregroundColorRedValue = foregroundColorRedValueNumber;
                }
                else {
                    foregroundColorRedValue = 255;
                }
            }

            if (!string.IsNullOrEmpty(Parameters["ForegroundColorGreenValue"].Value as string)) {
                Int32 foregroundColorGreenValueNumber = 255;
                if (Int32.TryParse(Parameters["ForegroundColorGreenValue"].Value as string, out foregroundColorGreenValueNumber)) {
                    foregroundColorGreenValue = foregroundColorGreenValueNumber;
                }
                else {
                    foregroundColorGreenValue = 255;
                }
            }

            if (!string.IsNullOrEmpty(Parameters["ForegroundColorBlueValue"].Value as string)) {
                Int32 foregroundColorBlueValueNumber = 255;
                if (Int32.TryParse(Parameters["ForegroundColorBlueValue"].Value as string, out foregroundColorBlueValueNumber)) {
                    foregroundColorBlueValue = foregroundColorBlueValueNumber;
                }
                else {
                    foregroundColorBlueValue = 255;
                }
            }

            // Limits each channel to 0 to 255. For example, a parsed "300" becomes 255 and "-20"
            // becomes 0.
            backgroundColorRedValue = Math.Min(255, Math.Max(0, backgroundColorRedValue));
            backgroundColorGreenValue = Math.Min(255, Math.Max(0, backgroundColorGreenValue));
            backgroundColorBlueValue = Math.Min(255, Math.Max(0, backgroundColorBlueValue));
            foregroundColorRedValue = Math.Min(255, Math.Max(0, foregroundColorRedValue));
            foregroundColorGreenValue = Math.Min(255, Math.Max(0, foregroundColorGreenValue));
            foregroundColorBlueValue = Math.Min(255, Math.Max(0, foregroundColorBlueValue));

            // Color.FromArgb throws ArgumentException when any channel is outside 0 to 255, so
            // each channel is clamped to that range just above.
            this.pnlISO7810.BackColor = System.Drawing.Color.FromArgb(backgroundColorRedValue, backgroundColorGreenValue, backgroundColorBlueValue);
            // One foreground color goes to every label on the card, including the fixed captions
            // "Student ID:", "DOB:" and "Gov. ID:" and the misc text. The picture boxes and crop
            // mark lines keep their own colors.
            xrLabel1.ForeColor = System.Drawing.Color.FromArgb(foregroundColorRedValue, foregroundColorGreenValue, foregroundColorBlueValue);
            xrLabel2.ForeColor = System.Drawing.Color.FromArgb(foregroundColorRedValue, foregroundColorGreenValue, foregroundColorBlueValue);
            xrLabel3.ForeColor = System.Drawing.Color.FromArgb(foregroundColorRedValue, foregroundColorGreenValue, foregroundColorBlueValue);
            xrLabel4.ForeColor = System.Drawing.Color.FromArgb(foregroundColorRedValue, foregroundColorGreenValue, foregroundColorBlueValue);
            xrLabel5.ForeColor = System.Drawing.Color.FromArgb(foregroundColorRedValue, foregroundColorGreenValue, foregroundColorBlueValue);
            xrLabel6.ForeColor = System.Drawing.Color.FromArgb(foregroundColorRedValue, foregroundColorGreenValue, foregroundColorBlueValue);
            xrLabel11.ForeColor = System.Drawing.Color.FromArgb(foregroundColorRedValue, foregroundColorGreenValue, foregroundColorBlueValue);
            xrLabel12.ForeColor = System.Drawing.Color.FromArgb(foregroundColorRedValue, foregroundColorGreenValue, foregroundColorBlueValue);
            txtMisc.ForeColor = System.Drawing.Color.FromArgb(foregroundColorRedValue, foregroundColorGreenValue, foregroundColorBlueValue);


            // Shows or hides all twelve crop mark lines together. The designer places three near
            // each corner of pnlISO7810 and starts all of them hidden.
            if (displayCropMarks) {
                xrLine1.Visible = true;
                xrLine2.Visible = true;
                xrLine3.Visible = true;
                xrLine4.Visible = true;
                xrLine5.Visible = true;
                xrLine6.Visible = true;
                xrLine7.Visible = true;
                xrLine8.Visible = true;
                xrLine9.Visible = true;
                xrLine10.Visible = true;
                xrLine11.Visible = true;
                xrLine12.Visible = true;
            }
            else {
                xrLine1.Visible = false;
                xrLine2.Visible = false;
                xrLine3.Visible = false;
                xrLine4.Visible = false;
                xrLine5.Visible = false;
                xrLine6.Visible = false;
                xrLine7.Visible = false;
                xrLine8.Visible = false;
                xrLine9.Visible = false;
                xrLine10.Visible = false;
                xrLine11.Visible = false;
                xrLine12.Visible = false;
            }

            // Example: "14" parses to 14 with the invariant culture. "14,5" fails that first parse
            // and then succeeds only if the current culture uses a comma as its decimal separator;
            // otherwise the size falls back to 12.25.
            float studentNameFontSize = 12.25f;
            if (!string.IsNullOrEmpty(Parameters["StudentNameFontSize"].Value as string)) {
                // The text is read with the invariant culture first and then the current thread
                // culture. Text that isn't a number uses the default size. A blank value skips the
                // whole block and leaves the designer font, Arial 12.25 bold, in place.
                if (!float.TryParse(Parameters["StudentNameFontSize"].Value as string, NumberStyles.Float, CultureInfo.InvariantCulture, out studentNameFontSize) && !float.TryParse(Parameters["StudentNameFontSize"].Value as string, out studentNameFontSize)) studentNameFontSize = 12.25f;
                // Replaces the whole font with Arial bold at the chosen size, matching the
                // designer's family and style. The label has CanGrow off and a fixed height, so a
                // larger size does not make the label taller.
                xrLabel1.Font = new Font("Arial", studentNameFontSize, FontStyle.Bold);
            }

            // Follows the same parsing rules as the name size, with 10.25 as the default to match
            // the designer's font for the program label.
            float studentProgramFontSize = 10.25f;
            if (!string.IsNullOrEmpty(Parameters["StudentProgramFontSize"].Value as string)) {
                if (!float.TryParse(Parameters["StudentProgramFontSize"].Value as string, NumberStyles.Float, CultureInfo.InvariantCulture, out studentProgramFontSize) && !float.TryParse(Parameters["StudentProgramFontSize"].Value as string, out studentProgramFontSize)) studentProgramFontSize = 10.25f;
                // The program label also has CanGrow off and a fixed height of 22, so its height
                // stays the same whatever the font size.
                xrLabel4.Font = new Font("Arial", studentProgramFontSize, FontStyle.Bold);
            }
        }
    }
}
