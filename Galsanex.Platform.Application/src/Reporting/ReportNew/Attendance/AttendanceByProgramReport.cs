/*
 * Builds a DevExpress report that reads rows from a ByProgramQuery object source and prints them
 * in term and program sections, numbering the students within each program. It also describes its
 * parameters to the DevExpressReportWrapper base through several overridden maps. The constructor
 * runs InitializeComponent first, which creates the bands and styles and attaches both BeforePrint
 * handlers. It then runs Init, which registers the hidden parameters that those handlers read by
 * name. The maps for pick lists, radio groups, visibility, help text and defaults are keyed by
 * parameter name, so renaming a parameter means changing every map that uses it. At print time the
 * report-level handler sets the term header's status heading, and the detail handler runs once per
 * student row.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Printing;
using System.Linq;
using DevExpress.XtraReports.UI;
using Galsanex.Platform.Application.Reporting.ReportDatasources.Attendance;
using Galsanex.Common.Admin.Views;
using System.Collections.Generic;
using Galsanex.Common.Lib.Application;
using Galsanex.Platform.Application.ClientSettings;
using Galsanex.Platform.Application.Data;
using DevExpress.XtraReports.Parameters;

namespace Galsanex.Platform.Application.Reporting.ReportNew.Attendance
{
    /// <summary>
    /// Attendance report grouped by term and then by program, listing numbered students with an
    /// attendance description. The overrides below also supply its parameter pick lists, help text,
    /// defaults and visibility rules.
    /// </summary>
    public class AttendanceByProgramReport : DevExpressReportWrapper
    {
        /// <summary>
        /// Printed once per student row. Detail_BeforePrint receives this band as sender and
        /// searches it for the description label. KeepTogether keeps one row's number, name and
        /// description on the same page.
        /// </summary>
        DevExpress.XtraReports.UI.DetailBand Detail;
        DevExpress.XtraReports.UI.TopMarginBand TopMargin;
        DevExpress.XtraReports.UI.BottomMarginBand BottomMargin;
        /// <summary>
        /// Gives the designer ByProgramQuery as its schema and is assigned as the report's
        /// DataSource. It is created with the components container, so it is disposed along with
        /// that container.
        /// </summary>
        DevExpress.DataAccess.ObjectBinding.ObjectDataSource objectDataSource1;
        /// <summary>
        /// Outer group header at Level 1. It holds the status heading, the term title with its
        /// embedded [TermTitle] field, and the date range line.
        /// </summary>
        DevExpress.XtraReports.UI.GroupHeaderBand groupTerm;
        /// <summary>
        /// Inner group header at the default level. Its only control, xrLabel6, prints
        /// [ProgramTitle] above that program's students.
        /// </summary>
        DevExpress.XtraReports.UI.GroupHeaderBand groupProgram;
        /// <summary>
        /// Its font is replaced at print time whenever a status heading is shown, so a font chosen
        /// here in the designer can be overridden.
        /// </summary>
        DevExpress.XtraReports.UI.XRLabel txtTermTitle;
        /// <summary>
        /// Date range line. Its text embeds [BeginDateString] and [EndDateString] directly rather
        /// than using an expression binding.
        /// </summary>
        DevExpress.XtraReports.UI.XRLabel xrLabel2;
        /// <summary>
        /// Bound to [AttendanceDescription]. Its Name is the key that Detail_BeforePrint searches
        /// for.
        /// </summary>
        DevExpress.XtraReports.UI.XRLabel txtAttendanceDescription;
        /// <summary>
        /// Row number is a RecordNumber summary over StudentID with Running set to Group. With two
        /// programs of 3 and 2 students, the numbers print as 1. 2. 3. and then 1. 2. rather than
        /// continuing to 5.
        /// </summary>
        DevExpress.XtraReports.UI.XRLabel xrLabel4;
        /// <summary>
        /// Student name, bound to [StudentName]. It starts at x 40, just right of the 40-wide
        /// number column, and the description line sits under it at the same x offset.
        /// </summary>
        DevExpress.XtraReports.UI.XRLabel xrLabel3;
        /// <summary>
        /// Zero-height footers that exist only for their page breaks. footerProgram has the same
        /// AfterBandExceptLastEntry break, so each program within a term also starts a new page,
        /// except the term's last program.
        /// </summary>
        DevExpress.XtraReports.UI.GroupFooterBand footerTerm;
        DevExpress.XtraReports.UI.GroupFooterBand footerProgram;
        /// <summary>
        /// Right-aligned page footer text such as "Page 2 of 7".
        /// </summary>
        DevExpress.XtraReports.UI.XRPageInfo xrPageInfo1;
        DevExpress.XtraReports.UI.XRLabel xrLabel6;
        DevExpress.XtraReports.UI.PageFooterBand PageFooter;
        /// <summary>
        /// Labels here refer by StyleName to GroupText, GroupTextBold, GroupHeader1 and
        /// FootnoteText. The other styles are registered in the StyleSheet alongside them.
        /// </summary>
        DevExpress.XtraReports.UI.XRControlStyle ReportTitles;
        DevExpress.XtraReports.UI.XRControlStyle TopMarginStyle;
        DevExpress.XtraReports.UI.XRControlStyle OddRow;
        DevExpress.XtraReports.UI.XRControlStyle ReportTitle;
        DevExpress.XtraReports.UI.XRControlStyle CenteredVeryLargeTitle;
        DevExpress.XtraReports.UI.XRControlStyle ProgramTitle;
        DevExpress.XtraReports.UI.XRControlStyle GroupTitleA;
        DevExpress.XtraReports.UI.XRControlStyle GroupTitleB;
        DevExpress.XtraReports.UI.XRControlStyle GroupHeader1BoldItalic;
        DevExpress.XtraReports.UI.XRControlStyle GroupHeader1;
        DevExpress.XtraReports.UI.XRControlStyle GroupHeader4;
        DevExpress.XtraReports.UI.XRControlStyle GroupText;
        DevExpress.XtraReports.UI.XRControlStyle GroupHeader2;
        DevExpress.XtraReports.UI.XRControlStyle GroupHeader3;
        DevExpress.XtraReports.UI.XRControlStyle TranscriptMainHeaders;
        DevExpress.XtraReports.UI.XRControlStyle TranscriptSummaryHeaderGrey;
        DevExpress.XtraReports.UI.XRControlStyle TranscriptSummaryHeaderBlack;
        DevExpress.XtraReports.UI.XRControlStyle TranscriptSchoolTitle;
        DevExpress.XtraReports.UI.XRControlStyle FootnoteText;
        DevExpress.XtraReports.UI.XRControlStyle MiniText;
        DevExpress.XtraReports.UI.XRControlStyle GroupTextBoldItalic;
        DevExpress.XtraReports.UI.XRControlStyle GroupTextBold;
        DevExpress.XtraReports.UI.XRControlStyle GroupHeader3Bold;
        DevExpress.XtraReports.UI.XRControlStyle GroupHeader3BoldItalic;
        DevExpress.XtraReports.UI.XRControlStyle GroupHeader4Bold;
        DevExpress.XtraReports.UI.XRControlStyle GroupHeader4BoldItalic;
        DevExpress.XtraReports.UI.XRControlStyle TitleVeryLarge;
        DevExpress.XtraReports.UI.XRControlStyle TitleMedium;
        DevExpress.XtraReports.UI.XRControlStyle TitleLarge;
        DevExpress.XtraReports.UI.XRControlStyle GroupTextBigger;
        DevExpress.XtraReports.UI.XRControlStyle GreyBackground;
        /// <summary>
        /// Hidden in the designer; only the report's BeforePrint handler makes it visible.
        /// </summary>
        DevExpress.XtraReports.UI.XRLabel txtAttendanceStatusTitle;

        public override IReportDatasource ReportDatasource
        {
            get
            {
                // Returns a new query object on each read, of the same type the designer binds to
                // objectDataSource1.
                return new ByProgramQuery();
            }
        }

        public override bool CanDesign
        {
            get
            {
                return true;
            }
        }
        /// <summary>
        /// Fills the status line in the term header from the arrival and departure parameters, or
        /// hides it when neither applies.
        /// </summary>
        private void AttendanceByProgramReport_BeforePrint(object sender, PrintEventArgs e)
        {

            // Both stay Guid.Empty when parsing fails. Each is read only in a branch that requires
            // its parse to have succeeded.
            Guid idToSet;
            Guid exIdToSet;



            // A value that is not a string becomes null through "as", and TryParse then returns
            // false. That counts the same as choosing no status.
            bool successful = Guid.TryParse(Parameters["ArrivalStatusID"].Value as string, out idToSet);
            bool exSuccessful = Guid.TryParse(Parameters["DepartureStatusID"].Value as string, out exIdToSet);

            // A status appears in the heading only when its display flag is set and its ID parses
            // as a Guid. A blank or malformed ID leaves the status out even with the flag on. The
            // flag is read through .Value, so it must hold a bool.
            bool displayIn = (Parameters["DisplayArrivalStatusInTitle"].Value as bool?).Value && successful;
            bool displayOut = (Parameters["DisplayDepartureStatusInTitle"].Value as bool?).Value && exSuccessful;

            // Four cases: both statuses, arrival only, departure only, or neither. For example,
            // with the arrival flag on and a valid arrival ID but DepartureStatusID blank,
            // displayIn is true and displayOut is false, so the second branch runs.
            if (displayIn && displayOut)
            {
                txtAttendanceStatusTitle.Visible = true;
                // Each branch that shows a status heading drops the term title from its designed
                // 15.75 pt to 12 pt. The else branch leaves the font as it is.
                txtTermTitle.Font = new Font("Arial", 12, FontStyle.Bold);
                // With both statuses chosen the heading reads like "Absent - Unexcused and Left
                // Early - Excused List", and each title comes from its own lookup.
                txtAttendanceStatusTitle.Text = string.Format("{0} and {1} List",
                    GalsanexCrudApplicationLogic<AttendanceStatus, tw_AttendanceStatus, AttendanceStatus.Full, Guid, AttendanceStatus.App>.GetFull(idToSet).Title,
                     GalsanexCrudApplicationLogic<AttendanceStatus, tw_AttendanceStatus, AttendanceStatus.Full, Guid, AttendanceStatus.App>.GetFull(exIdToSet).Title);
            }
            else if (displayIn)
            {
                txtAttendanceStatusTitle.Visible = true;
                txtTermTitle.Font = new Font("Arial", 12, FontStyle.Bold);
                // GetFull loads the status record by its ID to read Title, so a single-status
                // heading reads like "Absent - Unexcused List".
                txtAttendanceStatusTitle.Text = string.Format("{0} List",
                     GalsanexCrudApplicationLogic<AttendanceStatus, tw_AttendanceStatus, AttendanceStatus.Full, Guid, AttendanceStatus.App>.GetFull(idToSet).Title);
            }
            else if (displayOut)
            {
                // Reached only when displayIn is false, so the departure title appears alone.
                txtAttendanceStatusTitle.Visible = true;
                txtTermTitle.Font = new Font("Arial", 12, FontStyle.Bold);
                txtAttendanceStatusTitle.Text = string.Format("{0} List",
                     GalsanexCrudApplicationLogic<AttendanceStatus, tw_AttendanceStatus, AttendanceStatus.Full, Guid, AttendanceStatus.App>.GetFull(exIdToSet).Title);
            }
            else
            {
                // Setting false here also undoes a true left on the same report instance by an
                // earlier print.
                txtAttendanceStatusTitle.Visible = false;
            }

        }

        /// <summary>
        /// Runs for each student row and hides the attendance description when HideAttendanceCounts
        /// is true.
        /// </summary>
        private void Detail_BeforePrint(object sender, PrintEventArgs e)
        {
            // A null or non-bool value does not equal true, so the counts stay visible unless the
            // parameter is exactly true.
            if (Parameters["HideAttendanceCounts"].Value as bool?  == true)
            {
                // sender is the Detail band being printed, the one whose BeforePrint is wired to
                // this handler in InitializeComponent.
                DetailBand detail = sender as DetailBand;
                // The label is found by name in the band being printed, so its name must stay
                // "txtAttendanceDescription". This local hides the field of the same name.
                XRLabel txtAttendanceDescription = detail.FindControl("txtAttendanceDescription", true) as XRLabel;
                // Only Visible changes. The row still prints its number and name.
                txtAttendanceDescription.Visible = false;
            }
        }

        /// <summary>
        /// Passed to the ObjectDataSource constructor in InitializeComponent. Dispose releases this
        /// container and what it holds.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        public AttendanceByProgramReport()
        {
                InitializeComponent();
                // Parameters are added after the designer setup has built the bands and handlers
                // that read them.
                Init();
        }

        private void Init()
        {
            // Every parameter is hidden from the built-in prompt. These names must match the keys
            // used by the maps below and the lookups in the BeforePrint handlers. ArrivalStatusID
            // and DepartureStatusID are strings and are parsed to Guids at print time.
            Parameters.AddRange(
              new [] {new Parameter()
                 {
                     // DisplayStyle takes one of the DisplayStylePickList values. StartDate and
                     // EndDate below are nullable DateTime, and the flags are bool. The defaults
                     // given in InitialValues fill some of these.
                     Name="DisplayStyle",
                     Visible = false,
                     Type = typeof(string)
                 }             ,new Parameter()
                 {
                     Name="ChooseTermType",
                     Visible = false,
                     Type = typeof(string)
                 }             ,new Parameter()
                 {
                     Name="SuperTermID",
                     Visible = false,
                     Type = typeof(string)
                 }             ,new Parameter()
                 {
                     Name="TermID",
                     Visible = false,
                     Type = typeof(string)
                 }             ,new Parameter()
                 {
                     Name="ChooseProgramType",
                     Visible = false,
                     Type = typeof(string)
                 }             ,new Parameter()
                 {
                     Name="ProgramID",
                     Visible = false,
                     Type = typeof(string)
                 }             ,new Parameter()
                 {
                     Name="ProgramGroupID",
                     Visible = false,
                     Type = typeof(string)
                 }             ,new Parameter()
                 {
                     Name="StartProgramID",
                     Visible = false,
                     Type = typeof(string)
                 }             ,new Parameter()
                 {
                     Name="EndProgramID",
                     Visible = false,
                     Type = typeof(string)
                 }             ,new Parameter()
                 {
                     Name="StartDate",
                     Visible = false,
                     Type = typeof(System.DateTime?)
                 }             ,new Parameter()
                 {
                     Name="EndDate",
                     Visible = false,
                     Type = typeof(System.DateTime?)
                 }             ,new Parameter()
                 {
                     Name="ShowAttritionStudents",
                     Visible = false,
                     Type = typeof(bool)
                 }             ,new Parameter()
                 {
                     Name="StudentID",
                     Visible = false,
                     Type = typeof(string)
                 }             ,new Parameter()
                 {
                     Name="HideAttendanceCounts",
                     Visible = false,
                     Type = typeof(bool)
                 }             ,new Parameter()
                 {
                     Name="ArrivalStatusID",
                     Visible = false,
                     Type = typeof(string)
                 },
                  new Parameter()
                 {
                     Name="DisplayArrivalStatusInTitle",
                     Visible = false,
                     Type = typeof(bool)
                 }             ,
                  new Parameter()
                 {
                     Name="DepartureStatusID",
                     Visible = false,
                     Type = typeof(string)
                 },
                  new Parameter()
                 {
                     Name="DisplayDepartureStatusInTitle",
                     Visible = false,
                     Type = typeof(bool)
                 }
              });
        }

        public override ViewSecurity SecureWith
        {
            get
            {
                // Running the report needs VIEW on Attendance.
                return new ViewSecurity(typeof(global::Galsanex.Platform.Application.Attendance), "VIEW");
            }
        }

        /// <summary>
        /// Maps a parameter name to the pick list type that supplies its choices. A new dictionary
        /// is built on each read, and Add throws on a repeated key, so each name can appear only
        /// once.
        /// </summary>
        public override Dictionary<string, System.Type> PropertyPickListMap
        {
            get
            {
                Dictionary<string, Type> A = new Dictionary<string, Type>();
                A.Add("ProgramGroupID", typeof(ProgramGroup.ProgramGroupPickList));
                A.Add("ProgramID", typeof(Program.ProgramPickList));
                // Both ends of a program range use the same program list as ProgramID.
                A.Add("StartProgramID", typeof(Program.ProgramPickList));
                A.Add("EndProgramID", typeof(Program.ProgramPickList));
                A.Add("SuperTermID", typeof(SuperTerm.SuperTermPickList));
                A.Add("TermID", typeof(Term.TermPickList));
                A.Add("StudentID", typeof(StudentsForReportsPickList));
                A.Add("FilterID", typeof(StudentFilterPickList));
                A.Add("DisplayStyle", typeof(DisplayStylePickList));
                // Arrival and departure statuses use separate pick lists. The chosen IDs are held
                // in string parameters that AttendanceByProgramReport_BeforePrint parses.
                A.Add("ArrivalStatusID", typeof(ArrivalAttendanceStatusPickList));
                A.Add("DepartureStatusID", typeof(DepartureAttendanceStatusPickList));
                return A;
            }
        }

        public override string Instructions
        {
            get
            {
                // Null means the report has no instructions text.
                return null;
            }
        }

        public override Dictionary<string, string> PropertyNiceNameMap
        {
            get
            {
                // Only SuperTermID gets a display name, which matches the "By Academic Year"
                // choice that reveals it.
                return new Dictionary<string, string>() { { "SuperTermID", "Academic Year" } };
            }
        }

        public override Dictionary<string, object> InitialValues
        {
            get
            {
                // A new dictionary is built on every read, so the defaults reflect the moment of
                // that read. StartDate is the begin date of the current super term, or null when
                // there is none. EndDate is the time of the read.
                return new Dictionary<string, object>() { { "DisplayStyle", "Standard" },
                                                                      { "TermID", CurrentTerm.GetOtherOrValue() },
                                                                      { "ChooseProgramType", "By Program" },
                                                                      { "ChooseTermType", "By Term" },
                                                                      { "SuperTermID", CurrentSuperTerm.GetValue() },
                                                                      { "ShowAttritionStudents", false },
                                                                       { "StartDate",  CurrentSuperTerm.GetValue().HasValue ?GalsanexCrudApplicationLogic<SuperTerm, tw_SuperTerm, SuperTerm.Full, Guid, SuperTerm.App>.GetFull(CurrentSuperTerm.GetValue().Value).BeginDate: null},  
                                                                      { "EndDate",  DateTime.Now}
                };
            }
        }

        /// <summary>
        /// Help text keyed by parameter name, given only for the two status filters.
        /// </summary>
        public override Dictionary<string, string> PropertyHelpText
        {
            get
            {
                return new Dictionary<string, string>() { { "ArrivalStatusID", @"If you select an arrival status, then only students that had this arrival attendance status at least once during the dates you select will be displayed on the report. For example, if you select Absent - Unexcused, then the report will display students that had at least one Absent - Unexcused arrival between the two dates you specify. Leave this blank if you want to run the report and include all students regardless of the arrival attendance statuses they had between the dates you selected." },
                                                      { "DepartureStatusID", @"If you select an departure status, then only students that had this departure attendance status at least once during the dates you select will be displayed on the report. For example, if you select Left Early - Excused, then the report will display students that had at least one Left Early - Excused departure between the two dates you specify. Leave this blank if you want to run the report and include all students regardless of the departure attendance statuses they had between the dates you selected." },
                };
            }
        }

        /// <summary>
        /// Supplies the options for the two radio choices, calling GetItems with a null key on each
        /// read. The InitialValues defaults "By Program" and "By Term" need to be among these
        /// options.
        /// </summary>
        public override Dictionary<string, List<PickListItem>> RadioGroups
        {
            get
            {
                return new Dictionary<string, List<PickListItem>>() { { "ChooseProgramType",new ProgramChoiceWithRangePickList().GetItems(null)  },{ "ChooseTermType", new TermChoicePickList().GetItems(null) }};
            }
        }

        public override Dictionary<string, string> DynamicPickList
        {
            get
            {
                // The student list depends on these six parameters, given as one comma-separated
                // string.
                return new Dictionary<string, string>() { { "StudentID", "ChooseTermType,ChooseProgramType,TermID,SuperTermID,ProgramID,ProgramGroupID" } };
            }
        }

        /// <summary>
        /// For example, choosing "By Range" shows StartProgramID and EndProgramID and hides
        /// ProgramID and ProgramGroupID. Choosing "By Academic Year" shows SuperTermID in place of
        /// TermID.
        /// </summary>
        public override Dictionary<string, DataAwareChangeConfiguration> DataAwareness
        {
            get
            {
                // Each selector shows only while its radio choice holds the given value, and both
                // ends of a program range share "By Range". These values must match what the
                // RadioGroups lists offer, or the field never shows.
                return new Dictionary<string, DataAwareChangeConfiguration>(){
                    { "ProgramGroupID" , new DataAwareChangeConfiguration(){Type =  DataAwareChangeTypeEnum.HideIfNot ,  PropertyName = "ChooseProgramType",Value = "By Program Group"}},
                    { "ProgramID" , new DataAwareChangeConfiguration(){Type =  DataAwareChangeTypeEnum.HideIfNot, PropertyName = "ChooseProgramType",Value = "By Program"} },
                    {"StartProgramID" , new DataAwareChangeConfiguration(){Type = DataAwareChangeTypeEnum.HideIfNot , PropertyName = "ChooseProgramType", Value = "By Range"}},
                    {"EndProgramID" , new DataAwareChangeConfiguration(){Type =  DataAwareChangeTypeEnum.HideIfNot , PropertyName = "ChooseProgramType",Value = "By Range"}},
                    {"TermID" , new DataAwareChangeConfiguration(){Type =  DataAwareChangeTypeEnum.HideIfNot , PropertyName = "ChooseTermType" ,Value = "By Term"}},
                    { "SuperTermID" , new DataAwareChangeConfiguration(){Type =  DataAwareChangeTypeEnum.HideIfNot, PropertyName = "ChooseTermType" ,Value = "By Academic Year"}}
                };
            }
        }

        /// <summary>
        /// Releases the container, and with it objectDataSource1, only when disposing is true. The
        /// base call runs in both cases.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
        /// <summary>
        /// Terms are the outer group (Level 1), ordered by TermBeginDate then TermID. Programs are
        /// the inner group, ordered by ProgramOrder then ProgramID. Students sort by last name,
        /// then first name. The row number is a record count running per group, so it restarts at 1
        /// under each program and prints as "1.", "2.". Each term footer forces a new page, except
        /// after the last term.
        /// </summary>
        private void InitializeComponent()
        {
            components = new System.ComponentModel.Container();
            DevExpress.XtraReports.UI.XRSummary xrSummary1 = new DevExpress.XtraReports.UI.XRSummary();
            this.Detail = new DevExpress.XtraReports.UI.DetailBand();
            this.txtAttendanceDescription = new DevExpress.XtraReports.UI.XRLabel();
            this.xrLabel4 = new DevExpress.XtraReports.UI.XRLabel();
            this.xrLabel3 = new DevExpress.XtraReports.UI.XRLabel();
            this.TopMargin = new DevExpress.XtraReports.UI.TopMarginBand();
            this.BottomMargin = new DevExpress.XtraReports.UI.BottomMarginBand();
            this.xrPageInfo1 = new DevExpress.XtraReports.UI.XRPageInfo();
            this.objectDataSource1 = new DevExpress.DataAccess.ObjectBinding.ObjectDataSource(this.components);
            this.groupTerm = new DevExpress.XtraReports.UI.GroupHeaderBand();
            this.txtTermTitle = new DevExpress.XtraReports.UI.XRLabel();
            this.xrLabel2 = new DevExpress.XtraReports.UI.XRLabel();
            this.groupProgram = new DevExpress.XtraReports.UI.GroupHeaderBand();
            this.xrLabel6 = new DevExpress.XtraReports.UI.XRLabel();
            this.footerTerm = new DevExpress.XtraReports.UI.GroupFooterBand();
            this.footerProgram = new DevExpress.XtraReports.UI.GroupFooterBand();
            this.PageFooter = new DevExpress.XtraReports.UI.PageFooterBand();
            this.ReportTitles = new DevExpress.XtraReports.UI.XRControlStyle();
            this.TopMarginStyle = new DevExpress.XtraReports.UI.XRControlStyle();
            this.OddRow = new DevExpress.XtraReports.UI.XRControlStyle();
            this.ReportTitle = new DevExpress.XtraReports.UI.XRControlStyle();
            this.CenteredVeryLargeTitle = new DevExpress.XtraReports.UI.XRControlStyle();
            this.ProgramTitle = new DevExpress.XtraReports.UI.XRControlStyle();
            this.GroupTitleA = new DevExpress.XtraReports.UI.XRControlStyle();
            this.GroupTitleB = new DevExpress.XtraReports.UI.XRControlStyle();
            this.GroupHeader1BoldItalic = new DevExpress.XtraReports.UI.XRControlStyle();
            this.GroupHeader1 = new DevExpress.XtraReports.UI.XRControlStyle();
            this.GroupHeader4 = new DevExpress.XtraReports.UI.XRControlStyle();
            this.GroupText = new DevExpress.XtraReports.UI.XRControlStyle();
            this.GroupHeader2 = new DevExpress.XtraReports.UI.XRControlStyle();
            this.GroupHeader3 = new DevExpress.XtraReports.UI.XRControlStyle();
            this.TranscriptMainHeaders = new DevExpress.XtraReports.UI.XRControlStyle();
            this.TranscriptSummaryHeaderGrey = new DevExpress.XtraReports.UI.XRControlStyle();
            this.TranscriptSummaryHeaderBlack = new DevExpress.XtraReports.UI.XRControlStyle();
            this.TranscriptSchoolTitle = new DevExpress.XtraReports.UI.XRControlStyle();
            this.FootnoteText = new DevExpress.XtraReports.UI.XRControlStyle();
            this.MiniText = new DevExpress.XtraReports.UI.XRControlStyle();
            this.GroupTextBoldItalic = new DevExpress.XtraReports.UI.XRControlStyle();
            this.GroupTextBold = new DevExpress.XtraReports.UI.XRControlStyle();
            this.GroupHeader3Bold = new DevExpress.XtraReports.UI.XRControlStyle();
            this.GroupHeader3BoldItalic = new DevExpress.XtraReports.UI.XRControlStyle();
            this.GroupHeader4Bold = new DevExpress.XtraReports.UI.XRControlStyle();
            this.GroupHeader4BoldItalic = new DevExpress.XtraReports.UI.XRControlStyle();
            this.TitleVeryLarge = new DevExpress.XtraReports.UI.XRControlStyle();
            this.TitleMedium = new DevExpress.XtraReports.UI.XRControlStyle();
            this.TitleLarge = new DevExpress.XtraReports.UI.XRControlStyle();
            this.GroupTextBigger = new DevExpress.XtraReports.UI.XRControlStyle();
            this.GreyBackground = new DevExpress.XtraReports.UI.XRControlStyle();
            this.txtAttendanceStatusTitle = new DevExpress.XtraReports.UI.XRLabel();
            ((System.ComponentModel.ISupportInitialize)(this.objectDataSource1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this)).BeginInit();
            // 
            // Detail
            // 
            this.Detail.Controls.AddRange(new DevExpress.XtraReports.UI.XRControl[] {
            this.txtAttendanceDescription,
            this.xrLabel4,
            this.xrLabel3});
            this.Detail.HeightF = 22.50001F;
            this.Detail.KeepTogether = true;
            this.Detail.Name = "Detail";
            this.Detail.Padding = new DevExpress.XtraPrinting.PaddingInfo(0, 0, 0, 0, 100F);
            this.Detail.SortFields.AddRange(new DevExpress.XtraReports.UI.GroupField[] {
            new DevExpress.XtraReports.UI.GroupField("StudentLastname", DevExpress.XtraReports.UI.XRColumnSortOrder.Ascending),
            new DevExpress.XtraReports.UI.GroupField("StudentFirstname", DevExpress.XtraReports.UI.XRColumnSortOrder.Ascending)});
            this.Detail.TextAlignment = DevExpress.XtraPrinting.TextAlignment.TopLeft;
            this.Detail.BeforePrint += new System.Drawing.Printing.PrintEventHandler(this.Detail_BeforePrint);
            // 
            // txtAttendanceDescription
            // 
            this.txtAttendanceDescription.ExpressionBindings.AddRange(new DevExpress.XtraReports.UI.ExpressionBinding[] {
            new DevExpress.XtraReports.UI.ExpressionBinding("BeforePrint", "Text", "[AttendanceDescription]")});
            this.txtAttendanceDescription.LocationFloat = new DevExpress.Utils.PointFloat(39.99999F, 16.75F);
            this.txtAttendanceDescription.Name = "txtAttendanceDescription";
            this.txtAttendanceDescription.Padding = new DevExpress.XtraPrinting.PaddingInfo(10, 0, 0, 0, 100F);
            this.txtAttendanceDescription.SizeF = new System.Drawing.SizeF(710F, 2F);
            this.txtAttendanceDescription.StyleName = "GroupText";
            this.txtAttendanceDescription.StylePriority.UsePadding = false;
            // 
            // xrLabel4
            // 
            this.xrLabel4.ExpressionBindings.AddRange(new DevExpress.XtraReports.UI.ExpressionBinding[] {
            new DevExpress.XtraReports.UI.ExpressionBinding("BeforePrint", "Text", "sumRecordNumber([StudentID])")});
            this.xrLabel4.Font = new System.Drawing.Font("Times New Roman", 9.75F, System.Drawing.FontStyle.Bold);
            this.xrLabel4.LocationFloat = new DevExpress.Utils.PointFloat(0F, 0F);
            this.xrLabel4.Name = "xrLabel4";
            this.xrLabel4.Padding = new DevExpress.XtraPrinting.PaddingInfo(10, 0, 0, 0, 100F);
            this.xrLabel4.SizeF = new System.Drawing.SizeF(40F, 16.75F);
            this.xrLabel4.StyleName = "GroupTextBold";
            this.xrLabel4.StylePriority.UsePadding = false;
            xrSummary1.Running = DevExpress.XtraReports.UI.SummaryRunning.Group;
            this.xrLabel4.Summary = xrSummary1;
            this.xrLabel4.TextFormatString = "{0:#}.";
            // 
            // xrLabel3
            // 
            this.xrLabel3.ExpressionBindings.AddRange(new DevExpress.XtraReports.UI.ExpressionBinding[] {
            new DevExpress.XtraReports.UI.ExpressionBinding("BeforePrint", "Text", "[StudentName]")});
            this.xrLabel3.Font = new System.Drawing.Font("Times New Roman", 9.75F, System.Drawing.FontStyle.Bold);
            this.xrLabel3.LocationFloat = new DevExpress.Utils.PointFloat(39.99999F, 0F);
            this.xrLabel3.Name = "xrLabel3";
            this.xrLabel3.Padding = new DevExpress.XtraPrinting.PaddingInfo(2, 2, 0, 0, 100F);
            this.xrLabel3.SizeF = new System.Drawing.SizeF(710F, 16.75F);
            this.xrLabel3.StyleName = "GroupTextBold";
            this.xrLabel3.StylePriority.UseTextAlignment = false;
            // 
            // TopMargin
            // 
            this.TopMargin.HeightF = 25F;
            this.TopMargin.Name = "TopMargin";
            this.TopMargin.Padding = new DevExpress.XtraPrinting.PaddingInfo(0, 0, 0, 0, 100F);
            this.TopMargin.TextAlignment = DevExpress.XtraPrinting.TextAlignment.TopLeft;
            // 
            // BottomMargin
            // 
            this.BottomMargin.HeightF = 25F;
            this.BottomMargin.Name = "BottomMargin";
            this.BottomMargin.Padding = new DevExpress.XtraPrinting.PaddingInfo(0, 0, 0, 0, 100F);
            this.BottomMargin.TextAlignment = DevExpress.XtraPrinting.TextAlignment.TopLeft;
            // 
            // xrPageInfo1
            // 
            this.xrPageInfo1.LocationFloat = new DevExpress.Utils.PointFloat(0F, 0F);
            this.xrPageInfo1.Name = "xrPageInfo1";
            this.xrPageInfo1.Padding = new DevExpress.XtraPrinting.PaddingInfo(2, 2, 0, 0, 100F);
            this.xrPageInfo1.SizeF = new System.Drawing.SizeF(750F, 23.00002F);
            this.xrPageInfo1.StyleName = "FootnoteText";
            this.xrPageInfo1.StylePriority.UseTextAlignment = false;
            this.xrPageInfo1.TextAlignment = DevExpress.XtraPrinting.TextAlignment.TopRight;
            this.xrPageInfo1.TextFormatString = "Page {0} of {1}";
            // 
            // objectDataSource1
            // 
            this.objectDataSource1.DataSource = typeof(Galsanex.Platform.Application.Reporting.ReportDatasources.Attendance.ByProgramQuery);
            this.objectDataSource1.Name = "objectDataSource1";
            // 
            // groupTerm
            // 
            this.groupTerm.Controls.AddRange(new DevExpress.XtraReports.UI.XRControl[] {
            this.txtAttendanceStatusTitle,
            this.txtTermTitle,
            this.xrLabel2});
            this.groupTerm.GroupFields.AddRange(new DevExpress.XtraReports.UI.GroupField[] {
            new DevExpress.XtraReports.UI.GroupField("TermBeginDate", DevExpress.XtraReports.UI.XRColumnSortOrder.Ascending),
            new DevExpress.XtraReports.UI.GroupField("TermID", DevExpress.XtraReports.UI.XRColumnSortOrder.Ascending)});
            this.groupTerm.HeightF = 68F;
            this.groupTerm.Level = 1;
            this.groupTerm.Name = "groupTerm";
            // 
            // txtTermTitle
            // 
            this.txtTermTitle.Font = new System.Drawing.Font("Arial", 15.75F, System.Drawing.FontStyle.Bold);
            this.txtTermTitle.LocationFloat = new DevExpress.Utils.PointFloat(0F, 2F);
            this.txtTermTitle.Name = "txtTermTitle";
            this.txtTermTitle.Padding = new DevExpress.XtraPrinting.PaddingInfo(0, 0, 0, 0, 100F);
            this.txtTermTitle.SizeF = new System.Drawing.SizeF(750F, 23F);
            this.txtTermTitle.StyleName = "GroupHeader1";
            this.txtTermTitle.StylePriority.UseFont = false;
            this.txtTermTitle.StylePriority.UsePadding = false;
            this.txtTermTitle.Text = "Attendance Summary for [TermTitle]";
            // 
            // xrLabel2
            // 
            this.xrLabel2.Font = new System.Drawing.Font("Arial", 9F, System.Drawing.FontStyle.Italic);
            this.xrLabel2.LocationFloat = new DevExpress.Utils.PointFloat(0F, 35F);
            this.xrLabel2.Name = "xrLabel2";
            this.xrLabel2.Padding = new DevExpress.XtraPrinting.PaddingInfo(10, 0, 0, 0, 100F);
            this.xrLabel2.SizeF = new System.Drawing.SizeF(750F, 23F);
            this.xrLabel2.StyleName = "GroupText";
            this.xrLabel2.StylePriority.UseFont = false;
            this.xrLabel2.StylePriority.UsePadding = false;
            this.xrLabel2.Text = "Covers attendance from [BeginDateString] through [EndDateString]";
            // 
            // groupProgram
            // 
            this.groupProgram.Controls.AddRange(new DevExpress.XtraReports.UI.XRControl[] {
            this.xrLabel6});
            this.groupProgram.GroupFields.AddRange(new DevExpress.XtraReports.UI.GroupField[] {
            new DevExpress.XtraReports.UI.GroupField("ProgramOrder", DevExpress.XtraReports.UI.XRColumnSortOrder.Ascending),
            new DevExpress.XtraReports.UI.GroupField("ProgramID", DevExpress.XtraReports.UI.XRColumnSortOrder.Ascending)});
            this.groupProgram.HeightF = 21.75F;
            this.groupProgram.Name = "groupProgram";
            // 
            // xrLabel6
            // 
            this.xrLabel6.ExpressionBindings.AddRange(new DevExpress.XtraReports.UI.ExpressionBinding[] {
            new DevExpress.XtraReports.UI.ExpressionBinding("BeforePrint", "Text", "[ProgramTitle]")});
            this.xrLabel6.LocationFloat = new DevExpress.Utils.PointFloat(0F, 0F);
            this.xrLabel6.Name = "xrLabel6";
            this.xrLabel6.Padding = new DevExpress.XtraPrinting.PaddingInfo(10, 0, 0, 0, 100F);
            this.xrLabel6.SizeF = new System.Drawing.SizeF(750F, 16.75F);
            this.xrLabel6.StyleName = "GroupText";
            this.xrLabel6.StylePriority.UsePadding = false;
            // 
            // footerTerm
            // 
            this.footerTerm.HeightF = 0F;
            this.footerTerm.Level = 1;
            this.footerTerm.Name = "footerTerm";
            this.footerTerm.PageBreak = DevExpress.XtraReports.UI.PageBreak.AfterBandExceptLastEntry;
            // 
            // footerProgram
            // 
            this.footerProgram.HeightF = 0F;
            this.footerProgram.Name = "footerProgram";
            this.footerProgram.PageBreak = DevExpress.XtraReports.UI.PageBreak.AfterBandExceptLastEntry;
            // 
            // PageFooter
            // 
            this.PageFooter.Controls.AddRange(new DevExpress.XtraReports.UI.XRControl[] {
            this.xrPageInfo1});
            this.PageFooter.HeightF = 23.00002F;
            this.PageFooter.Name = "PageFooter";
            // 
            // ReportTitles
            // 
            this.ReportTitles.BackColor = System.Drawing.Color.FromArgb(255, 255, 192);
            this.ReportTitles.BorderColor = System.Drawing.Color.FromArgb(255, 128, 0);
            this.ReportTitles.Font = new System.Drawing.Font("Arial", 15.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.ReportTitles.ForeColor = System.Drawing.Color.FromArgb(0, 128, 0);
            this.ReportTitles.Name = "ReportTitles";
            // 
            // TopMarginStyle
            // 
            this.TopMarginStyle.Name = "TopMarginStyle";
            this.TopMarginStyle.Padding = new DevExpress.XtraPrinting.PaddingInfo(0, 0, 150, 0, 100F);
            // 
            // OddRow
            // 
            this.OddRow.BackColor = System.Drawing.Color.Gainsboro;
            this.OddRow.Name = "OddRow";
            this.OddRow.Padding = new DevExpress.XtraPrinting.PaddingInfo(0, 0, 0, 0, 100F);
            // 
            // ReportTitle
            // 
            this.ReportTitle.Font = new System.Drawing.Font("Arial", 16F, System.Drawing.FontStyle.Bold | System.Drawing.FontStyle.Italic, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.ReportTitle.Name = "ReportTitle";
            // 
            // CenteredVeryLargeTitle
            // 
            this.CenteredVeryLargeTitle.Font = new System.Drawing.Font("Arial", 36F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.CenteredVeryLargeTitle.Name = "CenteredVeryLargeTitle";
            this.CenteredVeryLargeTitle.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleCenter;
            // 
            // ProgramTitle
            // 
            this.ProgramTitle.Font = new System.Drawing.Font("Arial", 16F);
            this.ProgramTitle.Name = "ProgramTitle";
            this.ProgramTitle.Padding = new DevExpress.XtraPrinting.PaddingInfo(15, 0, 0, 0, 100F);
            this.ProgramTitle.TextAlignment = DevExpress.XtraPrinting.TextAlignment.TopLeft;
            // 
            // GroupTitleA
            // 
            this.GroupTitleA.Font = new System.Drawing.Font("Arial", 10F, System.Drawing.FontStyle.Bold);
            this.GroupTitleA.Name = "GroupTitleA";
            this.GroupTitleA.Padding = new DevExpress.XtraPrinting.PaddingInfo(20, 0, 1, 0, 100F);
            // 
            // GroupTitleB
            // 
            this.GroupTitleB.Font = new System.Drawing.Font("Arial", 10F);
            this.GroupTitleB.Name = "GroupTitleB";
            this.GroupTitleB.Padding = new DevExpress.XtraPrinting.PaddingInfo(0, 0, 1, 0, 100F);
            // 
            // GroupHeader1BoldItalic
            // 
            this.GroupHeader1BoldItalic.Font = new System.Drawing.Font("Arial", 16F, System.Drawing.FontStyle.Bold | System.Drawing.FontStyle.Italic, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.GroupHeader1BoldItalic.Name = "GroupHeader1BoldItalic";
            // 
            // GroupHeader1
            // 
            this.GroupHeader1.Font = new System.Drawing.Font("Arial", 16F);
            this.GroupHeader1.Name = "GroupHeader1";
            this.GroupHeader1.Padding = new DevExpress.XtraPrinting.PaddingInfo(15, 0, 0, 0, 100F);
            this.GroupHeader1.TextAlignment = DevExpress.XtraPrinting.TextAlignment.TopLeft;
            // 
            // GroupHeader4
            // 
            this.GroupHeader4.Font = new System.Drawing.Font("Arial", 10F);
            this.GroupHeader4.Name = "GroupHeader4";
            this.GroupHeader4.Padding = new DevExpress.XtraPrinting.PaddingInfo(0, 0, 0, 0, 100F);
            // 
            // GroupText
            // 
            this.GroupText.Font = new System.Drawing.Font("Arial", 9F);
            this.GroupText.Name = "GroupText";
            this.GroupText.Padding = new DevExpress.XtraPrinting.PaddingInfo(0, 0, 0, 0, 100F);
            this.GroupText.TextAlignment = DevExpress.XtraPrinting.TextAlignment.TopLeft;
            // 
            // GroupHeader2
            // 
            this.GroupHeader2.Font = new System.Drawing.Font("Arial", 14F, System.Drawing.FontStyle.Bold);
            this.GroupHeader2.Name = "GroupHeader2";
            // 
            // GroupHeader3
            // 
            this.GroupHeader3.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.GroupHeader3.Name = "GroupHeader3";
            // 
            // TranscriptMainHeaders
            // 
            this.TranscriptMainHeaders.BackColor = System.Drawing.Color.Black;
            this.TranscriptMainHeaders.Font = new System.Drawing.Font("Arial", 9F, System.Drawing.FontStyle.Italic, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.TranscriptMainHeaders.ForeColor = System.Drawing.Color.White;
            this.TranscriptMainHeaders.Name = "TranscriptMainHeaders";
            this.TranscriptMainHeaders.Padding = new DevExpress.XtraPrinting.PaddingInfo(0, 0, 0, 0, 100F);
            this.TranscriptMainHeaders.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleCenter;
            // 
            // TranscriptSummaryHeaderGrey
            // 
            this.TranscriptSummaryHeaderGrey.BackColor = System.Drawing.Color.Gray;
            this.TranscriptSummaryHeaderGrey.BorderColor = System.Drawing.Color.Gray;
            this.TranscriptSummaryHeaderGrey.Font = new System.Drawing.Font("Arial", 8F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.TranscriptSummaryHeaderGrey.ForeColor = System.Drawing.Color.White;
            this.TranscriptSummaryHeaderGrey.Name = "TranscriptSummaryHeaderGrey";
            this.TranscriptSummaryHeaderGrey.Padding = new DevExpress.XtraPrinting.PaddingInfo(0, 0, 0, 0, 100F);
            this.TranscriptSummaryHeaderGrey.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleCenter;
            // 
            // TranscriptSummaryHeaderBlack
            // 
            this.TranscriptSummaryHeaderBlack.BackColor = System.Drawing.Color.Black;
            this.TranscriptSummaryHeaderBlack.Font = new System.Drawing.Font("Arial", 8F, System.Drawing.FontStyle.Bold);
            this.TranscriptSummaryHeaderBlack.ForeColor = System.Drawing.Color.White;
            this.TranscriptSummaryHeaderBlack.Name = "TranscriptSummaryHeaderBlack";
            this.TranscriptSummaryHeaderBlack.Padding = new DevExpress.XtraPrinting.PaddingInfo(0, 0, 0, 0, 100F);
            this.TranscriptSummaryHeaderBlack.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleCenter;
            // 
            // TranscriptSchoolTitle
            // 
            this.TranscriptSchoolTitle.Font = new System.Drawing.Font("Times New Roman", 18F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.TranscriptSchoolTitle.Name = "TranscriptSchoolTitle";
            this.TranscriptSchoolTitle.Padding = new DevExpress.XtraPrinting.PaddingInfo(2, 2, 0, 0, 100F);
            this.TranscriptSchoolTitle.TextAlignment = DevExpress.XtraPrinting.TextAlignment.TopRight;
            // 
            // FootnoteText
            // 
            this.FootnoteText.Font = new System.Drawing.Font("Arial", 8F);
            this.FootnoteText.ForeColor = System.Drawing.Color.FromArgb(0, 0, 0);
            this.FootnoteText.Name = "FootnoteText";
            this.FootnoteText.Padding = new DevExpress.XtraPrinting.PaddingInfo(0, 0, 0, 0, 100F);
            this.FootnoteText.TextAlignment = DevExpress.XtraPrinting.TextAlignment.TopLeft;
            // 
            // MiniText
            // 
            this.MiniText.Font = new System.Drawing.Font("Arial", 8F);
            this.MiniText.Name = "MiniText";
            this.MiniText.Padding = new DevExpress.XtraPrinting.PaddingInfo(0, 0, 0, 0, 100F);
            // 
            // GroupTextBoldItalic
            // 
            this.GroupTextBoldItalic.Font = new System.Drawing.Font("Arial", 9F, System.Drawing.FontStyle.Bold | System.Drawing.FontStyle.Italic, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.GroupTextBoldItalic.ForeColor = System.Drawing.Color.Black;
            this.GroupTextBoldItalic.Name = "GroupTextBoldItalic";
            this.GroupTextBoldItalic.Padding = new DevExpress.XtraPrinting.PaddingInfo(0, 0, 0, 0, 100F);
            // 
            // GroupTextBold
            // 
            this.GroupTextBold.Font = new System.Drawing.Font("Arial", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.GroupTextBold.ForeColor = System.Drawing.Color.Black;
            this.GroupTextBold.Name = "GroupTextBold";
            this.GroupTextBold.Padding = new DevExpress.XtraPrinting.PaddingInfo(0, 0, 0, 0, 100F);
            // 
            // GroupHeader3Bold
            // 
            this.GroupHeader3Bold.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.GroupHeader3Bold.Name = "GroupHeader3Bold";
            this.GroupHeader3Bold.Padding = new DevExpress.XtraPrinting.PaddingInfo(0, 0, 0, 0, 100F);
            // 
            // GroupHeader3BoldItalic
            // 
            this.GroupHeader3BoldItalic.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Bold | System.Drawing.FontStyle.Italic, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.GroupHeader3BoldItalic.Name = "GroupHeader3BoldItalic";
            this.GroupHeader3BoldItalic.Padding = new DevExpress.XtraPrinting.PaddingInfo(0, 0, 0, 0, 100F);
            // 
            // GroupHeader4Bold
            // 
            this.GroupHeader4Bold.Font = new System.Drawing.Font("Arial", 10F, System.Drawing.FontStyle.Bold);
            this.GroupHeader4Bold.Name = "GroupHeader4Bold";
            this.GroupHeader4Bold.Padding = new DevExpress.XtraPrinting.PaddingInfo(0, 0, 0, 0, 100F);
            // 
            // GroupHeader4BoldItalic
            // 
            this.GroupHeader4BoldItalic.Font = new System.Drawing.Font("Arial", 10F, System.Drawing.FontStyle.Bold | System.Drawing.FontStyle.Italic);
            this.GroupHeader4BoldItalic.Name = "GroupHeader4BoldItalic";
            this.GroupHeader4BoldItalic.Padding = new DevExpress.XtraPrinting.PaddingInfo(0, 0, 0, 0, 100F);
            // 
            // TitleVeryLarge
            // 
            this.TitleVeryLarge.Font = new System.Drawing.Font("Arial", 36F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.TitleVeryLarge.Name = "TitleVeryLarge";
            this.TitleVeryLarge.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleLeft;
            // 
            // TitleMedium
            // 
            this.TitleMedium.Font = new System.Drawing.Font("Arial", 18F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.TitleMedium.Name = "TitleMedium";
            this.TitleMedium.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleLeft;
            // 
            // TitleLarge
            // 
            this.TitleLarge.Font = new System.Drawing.Font("Arial", 24F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.TitleLarge.Name = "TitleLarge";
            // 
            // GroupTextBigger
            // 
            this.GroupTextBigger.Font = new System.Drawing.Font("Arial", 10F);
            this.GroupTextBigger.Name = "GroupTextBigger";
            this.GroupTextBigger.Padding = new DevExpress.XtraPrinting.PaddingInfo(0, 0, 0, 0, 100F);
            this.GroupTextBigger.TextAlignment = DevExpress.XtraPrinting.TextAlignment.TopLeft;
            // 
            // GreyBackground
            // 
            this.GreyBackground.BackColor = System.Drawing.Color.Gainsboro;
            this.GreyBackground.Name = "GreyBackground";
            // 
            // txtAttendanceStatusTitle
            // 
            this.txtAttendanceStatusTitle.Font = new System.Drawing.Font("Arial", 15.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.txtAttendanceStatusTitle.LocationFloat = new DevExpress.Utils.PointFloat(0F, 0F);
            this.txtAttendanceStatusTitle.Name = "txtAttendanceStatusTitle";
            this.txtAttendanceStatusTitle.Padding = new DevExpress.XtraPrinting.PaddingInfo(2, 2, 0, 0, 96F);
            this.txtAttendanceStatusTitle.SizeF = new System.Drawing.SizeF(750F, 2F);
            this.txtAttendanceStatusTitle.StylePriority.UseFont = false;
            this.txtAttendanceStatusTitle.Text = "txtAttendanceStatusTitle";
            this.txtAttendanceStatusTitle.Visible = false;
            // 
            // AttendanceByProgramReport
            // 
            this.Bands.AddRange(new DevExpress.XtraReports.UI.Band[] {
            this.Detail,
            this.TopMargin,
            this.BottomMargin,
            this.groupTerm,
            this.groupProgram,
            this.footerTerm,
            this.footerProgram,
            this.PageFooter});
            this.ComponentStorage.AddRange(new System.ComponentModel.IComponent[] {
            this.objectDataSource1});
            this.DataSource = this.objectDataSource1;
            this.Margins = new System.Drawing.Printing.Margins(50, 50, 25, 25);
            this.StyleSheet.AddRange(new DevExpress.XtraReports.UI.XRControlStyle[] {
            this.ReportTitles,
            this.TopMarginStyle,
            this.OddRow,
            this.ReportTitle,
            this.CenteredVeryLargeTitle,
            this.ProgramTitle,
            this.GroupTitleA,
            this.GroupTitleB,
            this.GroupHeader1BoldItalic,
            this.GroupHeader1,
            this.GroupHeader4,
            this.GroupText,
            this.GroupHeader2,
            this.GroupHeader3,
            this.TranscriptMainHeaders,
            this.TranscriptSummaryHeaderGrey,
            this.TranscriptSummaryHeaderBlack,
            this.TranscriptSchoolTitle,
            this.FootnoteText,
            this.MiniText,
            this.GroupTextBoldItalic,
            this.GroupTextBold,
            this.GroupHeader3Bold,
            this.GroupHeader3BoldItalic,
            this.GroupHeader4Bold,
            this.GroupHeader4BoldItalic,
            this.TitleVeryLarge,
            this.TitleMedium,
            this.TitleLarge,
            this.GroupTextBigger,
            this.GreyBackground});
            this.Version = "17.2";
            this.BeforePrint += new System.Drawing.Printing.PrintEventHandler(this.AttendanceByProgramReport_BeforePrint);
            ((System.ComponentModel.ISupportInitialize)(this.objectDataSource1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this)).EndInit();

        }

        /// <summary>
        /// The third item pairs the spaced text "Truancies Only" with the unspaced TRUANCIESONLY
        /// constant. The "Standard" default in InitialValues matches STANDARD.
        /// </summary>
        public class DisplayStylePickList : PickList
        {
            public const string STANDARD = "Standard";
            public const string SUMMARY = "Summary";
            public const string TRUANCIESONLY = "TruanciesOnly";

            /// <summary>
            /// The key is not read. Each call returns a new list holding the same three items in
            /// the same order.
            /// </summary>
            public override List<PickListItem> GetItems(object key)
            {
                return new List<PickListItem>()
                {
                    new PickListItem(STANDARD, STANDARD),
                    new PickListItem(SUMMARY, SUMMARY),
                    new PickListItem("Truancies Only", TRUANCIESONLY)
                };
            }
        }
    }
}
