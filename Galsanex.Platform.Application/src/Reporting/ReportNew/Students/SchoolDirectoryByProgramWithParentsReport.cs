/*
 * Prints a directory of students and their parents from FlatStudentParent rows as a DevExpress
 * report. The constructor builds the bands, labels, formatting rules and styles, then registers
 * the report parameters by name. The overridden properties hand the host labels, pick lists, radio
 * groups, show/hide links and default values for those same names. All of these tables must
 * therefore agree on the parameter names and on the radio texts. At print time, OnBeforePrint
 * shows or hides the parent columns and the student address from four bool parameters. Formatting
 * rules work per row: they hide the student email, birthday or an empty parent phone, and they
 * italicise do-not-publish parent data.
 */
using System;
using System.Collections.Generic;

#region

using System.ComponentModel;
using System.Drawing;
using DevExpress.DataAccess.ObjectBinding;
using DevExpress.XtraPrinting;
using DevExpress.XtraReports.Parameters;
using DevExpress.XtraReports.UI;
using Galsanex.Common.Admin.Views;
using Galsanex.Platform.Application.ClientSettings;
using Galsanex.Platform.Application.Reporting.ReportDatasources.SchoolDirectories;

#endregion

namespace Galsanex.Platform.Application.Reporting.ReportNew.Students
{
	/// <summary>
	/// Lists FlatStudentParent rows grouped by term, program, student and parent, from outermost to
	/// innermost. The Detail band has zero height, so all output comes from the group headers. The
	/// term header is hidden. Each program is followed by a page break, except the last one. A
	/// student's block is kept together on one page.
	/// </summary>
	public class SchoolDirectoryByProgramWithParentsReport : DevExpressReportWrapper
	{
		/// <summary>
		/// A new query object is built on every access, so two reads never return the same
		/// instance.
		/// </summary>
		public override IReportDatasource ReportDatasource => new ByTermThenProgramQuery();

		public override bool CanDesign => true;

		#region Fields

		private DetailBand Detail;
		private TopMarginBand TopMargin;
		private BottomMarginBand BottomMargin;
		/// <summary>
		/// Its DataSource is a Type, not a list, so it only describes FlatStudentParent's members.
		/// Every binding, group field and rule expression names those members as strings, so
		/// renaming one breaks them without a compile error.
		/// </summary>
		private ObjectDataSource objectDataSource1;
		/// <summary>
		/// No Level is set, so this is the innermost group. It is keyed on ParentTitle and then
		/// ParentID, so two rows for the same parent under one student collapse into a single
		/// parent line.
		/// </summary>
		private GroupHeaderBand groupParent;
		/// <summary>
		/// Sorting by ProgramOrder first sets the printed sequence of programs. ProgramID only
		/// separates programs that share an order value, so two programs both at order 1 still get
		/// separate headers.
		/// </summary>
		private GroupHeaderBand groupProgram;
		/// <summary>
		/// Level 3 makes this the outermost group. Even though it is hidden, it still splits and
		/// sorts rows by TermEndDate and then TermID, so a program block never mixes rows from two
		/// terms.
		/// </summary>
		private GroupHeaderBand groupTerm;
		/// <summary>
		/// StudentID is the last key, so two students who are both named "Smith, Ann" still get two
		/// separate blocks rather than one block that merges their parents.
		/// </summary>
		private GroupHeaderBand groupStudent;
		/// <summary>
		/// Owns objectDataSource1 and is released in Dispose.
		/// </summary>
		private System.ComponentModel.IContainer components = null;

		#endregion

		#region Properties

		/// <summary>
		/// Ties the report to the VIEW right on the Student type.
		/// </summary>
		public override ViewSecurity SecureWith => new ViewSecurity(typeof(Student), "VIEW");

		public override string Instructions => null;

		/// <summary>
		/// Keys must match the parameter names added in Init, or the friendly label is never looked
		/// up.
		/// </summary>
		public override Dictionary<string, string> PropertyNiceNameMap => new Dictionary<string, string>
		{
			{"SuperTermID", "Academic Year"},
			{
				"StudentswhoCompletedAcademicYearandContinuedOn",
				"Students who were active in the academic year and advanced (or are on path to advance) to year after"
			},
			{"StudentswhoGraduatedatendofTermOrAcademicYear", "Students who graduated in the academic year"},
			{
				"StudentleftafterCompletingAcademicSchoolYearDidntGraduate",
				"Students who withdrew/left after completing the academic year (didn't advance or graduate)"
			},
			{
				"Inmiddleofaterm",
				"Students who withdrew/left in middle of a term (e.g., fall or spring) and did not complete the term"
			},
			{
				"Attheendofatermbutnotinnextterminacademic",
				"Students who completed a term (e.g., fall term) but didn't finish the academic year (e.g., incomplete spring term)"
			},
			{
				"StudentswhoCompletedTermandContinuedOn",
				"Students who were active in the term and advanced (or are on path to advance) to term immediately following"
			},
			{"StudentswhoGraduatedatendofTerm", "Students who graduated in the term"},
			{
				"StudentleftaftercompletingTermDidntGraduate",
				"Students who withdrew/left after completing the term (didn't advance or graduate)"
			},
			{"InmiddleoftheTerm", "Students who withdrew/left in the middle of the term"}
		};

		/// <summary>
		/// StartProgramID and EndProgramID share the program pick list, so both ends of a range
		/// offer the same choices.
		/// </summary>
		public override Dictionary<string, Type> PropertyPickListMap
		{
			get
			{
				// A new dictionary is built on every read, so a caller that edits the result does
				// not affect later reads. Parameters that are absent here, such as the bool flags
				// and RunOnDate, get no pick list.
				var pickListMap = new Dictionary<string, Type>
				{
					{"SuperTermID", typeof(SuperTerm.SuperTermPickList)},
					{"TermID", typeof(Term.TermPickList)},
					{"ProgramGroupID", typeof(ProgramGroup.ProgramGroupPickList)},
					{"ProgramID", typeof(Program.ProgramPickList)},
					{"StartProgramID", typeof(Program.ProgramPickList)},
					{"EndProgramID", typeof(Program.ProgramPickList)},
					{"SchoolDistrictID", typeof(SchoolDistrict.SchoolDistrictPickList)}
				};
				return pickListMap;
			}
		}

		/// <summary>
		/// Only these two parameters are radio groups. GetItems is called again on each read, and
		/// the item texts it yields are the values that DataAwareness and InitialValues compare
		/// against.
		/// </summary>
		public override Dictionary<string, List<PickListItem>> RadioGroups => new Dictionary<string, List<PickListItem>>
		{
			{"ChooseProgramType", new ProgramChoiceWithRangePickList().GetItems(null)},
			{"ChooseTermType", new TermChoiceWithDatePickList().GetItems(null)}
		};

		/// <summary>
		/// Each key is a parameter that is shown only while the named radio parameter holds the
		/// given Value. These Values must match, character for character, the item text produced by
		/// the pick lists in RadioGroups.
		/// </summary>
		public override Dictionary<string, DataAwareChangeConfiguration> DataAwareness => new Dictionary<string, DataAwareChangeConfiguration>
		{
			{
				"ProgramGroupID",
				new DataAwareChangeConfiguration
				{
					Type = DataAwareChangeTypeEnum.Visibility,
					PropertyName = "ChooseProgramType",
					Value = "By Program Group"
				}
			},
			{
				"ProgramID",
				new DataAwareChangeConfiguration
				{
					Type = DataAwareChangeTypeEnum.Visibility,
					PropertyName = "ChooseProgramType",
					Value = "By Program"
				}
			},
			{
				"StartProgramID",
				new DataAwareChangeConfiguration
				{
					Type = DataAwareChangeTypeEnum.Visibility,
					PropertyName = "ChooseProgramType",
					Value = "By Range"
				}
			},
			{
				"EndProgramID",
				new DataAwareChangeConfiguration
				{
					Type = DataAwareChangeTypeEnum.Visibility,
					PropertyName = "ChooseProgramType",
					Value = "By Range"
				}
			},
			{
				"TermID",
				new DataAwareChangeConfiguration
				{
					Type = DataAwareChangeTypeEnum.Visibility,
					PropertyName = "ChooseTermType",
					Value = "By Term"
				}
			},
			{
				"SuperTermID",
				new DataAwareChangeConfiguration
				{
					Type = DataAwareChangeTypeEnum.Visibility,
					PropertyName = "ChooseTermType",
					Value = "By Academic Year"
				}
			},
			{
				"StudentswhoCompletedAcademicYearandContinuedOn",
				new DataAwareChangeConfiguration
				{
					Type = DataAwareChangeTypeEnum.Visibility,
					PropertyName = "ChooseTermType",
					Value = "By Academic Year"
				}
			},
			{
				"StudentswhoGraduatedatendofTermOrAcademicYear",
				new DataAwareChangeConfiguration
				{
					Type = DataAwareChangeTypeEnum.Visibility,
					PropertyName = "ChooseTermType",
					Value = "By Academic Year"
				}
			},
			{
				"StudentleftafterCompletingAcademicSchoolYearDidntGraduate",
				new DataAwareChangeConfiguration
				{
					Type = DataAwareChangeTypeEnum.Visibility,
					PropertyName = "ChooseTermType",
					Value = "By Academic Year"
				}
			},
			{
				"Inmiddleofaterm",
				new DataAwareChangeConfiguration
				{
					Type = DataAwareChangeTypeEnum.Visibility,
					PropertyName = "ChooseTermType",
					Value = "By Academic Year"
				}
			},
			{
				"Attheendofatermbutnotinnextterminacademic",
				new DataAwareChangeConfiguration
				{
					Type = DataAwareChangeTypeEnum.Visibility,
					PropertyName = "ChooseTermType",
					Value = "By Academic Year"
				}
			},
			{
				"StudentswhoCompletedTermandContinuedOn",
				new DataAwareChangeConfiguration
				{
					Type = DataAwareChangeTypeEnum.Visibility,
					PropertyName = "ChooseTermType",
					Value = "By Term"
				}
			},
			{
				"StudentswhoGraduatedatendofTerm",
				new DataAwareChangeConfiguration
				{
					Type = DataAwareChangeTypeEnum.Visibility,
					PropertyName = "ChooseTermType",
					Value = "By Term"
				}
			},
			{
				"StudentleftaftercompletingTermDidntGraduate",
				new DataAwareChangeConfiguration
				{
					Type = DataAwareChangeTypeEnum.Visibility,
					PropertyName = "ChooseTermType",
					Value = "By Term"
				}
			},
			{
				"InmiddleoftheTerm",
				new DataAwareChangeConfiguration
				{
					Type = DataAwareChangeTypeEnum.Visibility,
					PropertyName = "ChooseTermType",
					Value = "By Term"
				}
			},
			{
				"RunOnDate",
				new DataAwareChangeConfiguration
				{
					Type = DataAwareChangeTypeEnum.Visibility,
					PropertyName = "ChooseTermType",
					Value = "By Date"
				}
			}
		};

		/// <summary>
		/// The ChooseProgramType and ChooseTermType defaults must be one of the radio texts used in
		/// DataAwareness. The academic-year and term status flags default to true. The exceptions
		/// are the withdrawal cases: mid-term and after-a-term-but-not-the-year are off.
		/// </summary>
		public override Dictionary<string, object> InitialValues => new Dictionary<string, object>
		{
			{"TermID", ClientSettings.CurrentTerm.GetOtherOrValue()},
			{"SuperTermID", ClientSettings.CurrentSuperTerm.GetOtherOrValue()},
			{"ShowAllPhones", "false"},
			{"ShowStudentBirthday", "false"},
			{"ShowStudentEmail", "false"},
			{"ReportTitle", "School Directory"},
			{ "ChooseProgramType", "By Program" },
			{ "ChooseTermType", "By Term" },
			{ "StudentswhoCompletedAcademicYearandContinuedOn", true },
			{ "StudentswhoGraduatedatendofTermOrAcademicYear", true },
			{ "StudentleftafterCompletingAcademicSchoolYearDidntGraduate", true },
			{ "Inmiddleofaterm", false },
			{ "Attheendofatermbutnotinnextterminacademic", false },
			{ "StudentswhoCompletedTermandContinuedOn", true },
			{ "StudentswhoGraduatedatendofTerm", true },
			{ "StudentleftaftercompletingTermDidntGraduate", true },
			{ "InmiddleoftheTerm", false },
			{ "RunOnDate", ClientSettingsHelper.ClientNow().ToShortDateString() },
			{ "ShowStudentAddress", true },
			{ "ShowParentAddress", true },
			{ "ShowParentPhone", true },
			{ "ShowParentEmail", true },
			{ "HideParentAddressIfIdenticalToStudentAddress", false }
		};

		#endregion

		/// <summary>
		/// Subscribed to groupStudent.BeforePrint in InitializeComponent. If this method is
		/// removed, that subscription has to go too.
		/// </summary>
		private void groupStudent_BeforePrint(object sender, System.Drawing.Printing.PrintEventArgs e)
		{
		}

		/// <summary>
		/// Runs once per print of the whole report, not once per row, so each setting applies to
		/// every parent or student block alike. Each label is set in both directions, so printing
		/// again after a parameter change takes effect.
		/// </summary>
		protected override void OnBeforePrint(System.Drawing.Printing.PrintEventArgs e)
		{
			// Only a boxed bool false hides a label. A null or string value makes "as bool?" yield
			// null, which is not equal to false, so the label stays visible.
			if (Parameters["ShowParentAddress"].Value as bool? == false)
				xrLabel2.Visible = false;
			else
				xrLabel2.Visible = true;

			if (Parameters["ShowStudentAddress"].Value as bool? == false)
				xrLabel6.Visible = false;
			else
				xrLabel6.Visible = true;

			// Setting Visible to true here does not override HideParentPrimaryIfNoPhone, which is
			// applied per row and still hides the label for a parent whose phone is empty.
			if (Parameters["ShowParentPhone"].Value as bool? == false)
				txtParentPrimaryPhone.Visible = false;
			else
				txtParentPrimaryPhone.Visible = true;

			// Student email and birthday are not handled here. Their formatting rules read
			// ShowStudentEmail and ShowStudentBirthday directly in expressions.
			if (Parameters["ShowParentEmail"].Value as bool? == false)
				xrLabel3.Visible = false;
			else
				xrLabel3.Visible = true;

			// Visibility is adjusted before calling the base, so BeforePrint handlers raised from
			// it see the final state of these labels.
			base.OnBeforePrint(e);
		}

		#region Initialization

		public SchoolDirectoryByProgramWithParentsReport()
		{
			// InitializeComponent runs first so the controls exist. Init then adds the parameters
			// that the formatting rules and the title label reference by name
			// ([Parameters.ShowStudentEmail], [Parameters.ShowStudentBirthday],
			// [Parameters.ReportTitle]). Renaming one of those parameters breaks those
			// expressions.
			InitializeComponent();
			Init();

		}

		/// <summary>
		/// Parameter types matter. OnBeforePrint tests the bool flags with "as bool?", and the rule
		/// expressions compare them with false, so a flag declared as string would stop both from
		/// hiding anything.
		/// </summary>
		private void Init()
		{
			// Every parameter except SchoolDistrictID is created with Visible = false.
			// ShowStudentBirthday and ShowStudentEmail start as true here, before any
			// InitialValues are applied.
			Parameters.AddRange(new[]
			{
				new Parameter {Name = "ChooseTermType", Visible = false, Type = typeof(string)},
				new Parameter {Name = "SuperTermID", Visible = false, Type = typeof(string)},
				new Parameter {Name = "TermID", Visible = false, Type = typeof(string)},

				new Parameter {Name = "RunOnDate", Visible = false, Type = typeof(DateTime)},

				new Parameter {Name = "ChooseProgramType", Visible = false, Type = typeof(string)},
				new Parameter {Name = "ProgramID", Visible = false, Type = typeof(string)},
				new Parameter {Name = "ProgramGroupID", Visible = false, Type = typeof(string)},
				new Parameter {Name = "StartProgramID", Visible = false, Type = typeof(string)},
				new Parameter {Name = "EndProgramID", Visible = false, Type = typeof(string)},
				new Parameter {Name = "StudentswhoCompletedAcademicYearandContinuedOn", Visible = false, Type = typeof(bool)},
				new Parameter {Name = "StudentswhoGraduatedatendofTermOrAcademicYear", Visible = false, Type = typeof(bool)},
				new Parameter {Name = "StudentleftafterCompletingAcademicSchoolYearDidntGraduate", Visible = false, Type = typeof(bool)},

				new Parameter {Name = "Inmiddleofaterm", Visible = false, Type = typeof(bool)},
				new Parameter {Name = "Attheendofatermbutnotinnextterminacademic", Visible = false, Type = typeof(bool)},
				new Parameter {Name = "StudentswhoCompletedTermandContinuedOn", Visible = false, Type = typeof(bool)},
				new Parameter {Name = "StudentswhoGraduatedatendofTerm", Visible = false, Type = typeof(bool)},
				new Parameter {Name = "StudentleftaftercompletingTermDidntGraduate", Visible = false, Type = typeof(bool)},
				new Parameter {Name = "InmiddleoftheTerm", Visible = false, Type = typeof(bool)},

				new Parameter { Name = "ShowStudentBirthday", Visible = false, Value = true, Type = typeof(bool) },
				new Parameter { Name = "ShowStudentEmail", Visible = false, Value = true, Type = typeof(bool) },

				new Parameter { Name = "ShowStudentAddress", Visible = false, Type = typeof(bool) },
				new Parameter { Name = "ShowParentAddress", Visible = false, Type = typeof(bool) },
				new Parameter { Name = "HideParentAddressIfIdenticalToStudentAddress", Visible = false, Type = typeof(bool)},
				new Parameter { Name = "ShowParentPhone", Visible = false, Type = typeof(bool) },
				new Parameter { Name = "ShowParentEmail", Visible = false, Type = typeof(bool) },
				new Parameter {Name = "SchoolDistrictID", Type = typeof(string)},
				new Parameter { Name = "ReportTitle", Visible = false, Type = typeof(string), Value = "School Directory" }

			});
		}

		#endregion

		#region Methods

		protected override void Dispose(bool disposing)
		{
			// objectDataSource1 was created inside the components container, so disposing the
			// container releases the data source as well.
			if (disposing && (components != null))
			{
				components.Dispose();
			}
			// Runs whether or not disposing is true, so the base class always gets its own
			// cleanup.
			base.Dispose(disposing);
		}

		#endregion

		#region Component Designer generated code

		/// <summary>
		///     Required method for Designer support - do not modify
		///     the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			this.Detail = new DevExpress.XtraReports.UI.DetailBand();
			this.TopMargin = new DevExpress.XtraReports.UI.TopMarginBand();
			this.BottomMargin = new DevExpress.XtraReports.UI.BottomMarginBand();
			this.objectDataSource1 = new DevExpress.DataAccess.ObjectBinding.ObjectDataSource(this.components);
			this.groupParent = new DevExpress.XtraReports.UI.GroupHeaderBand();
			this.xrPanel2 = new DevExpress.XtraReports.UI.XRPanel();
			this.xrLabel1 = new DevExpress.XtraReports.UI.XRLabel();
			this.xrLabel2 = new DevExpress.XtraReports.UI.XRLabel();
			this.AddressItalicIfDNP = new DevExpress.XtraReports.UI.FormattingRule();
			this.xrLabel3 = new DevExpress.XtraReports.UI.XRLabel();
			this.EmailAddressItalicDNP = new DevExpress.XtraReports.UI.FormattingRule();
			this.txtParentPrimaryPhone = new DevExpress.XtraReports.UI.XRLabel();
			this.PhoneItalicDNP = new DevExpress.XtraReports.UI.FormattingRule();
			this.HideParentPrimaryIfNoPhone = new DevExpress.XtraReports.UI.FormattingRule();
			this.groupProgram = new DevExpress.XtraReports.UI.GroupHeaderBand();
			this.xrLabel8 = new DevExpress.XtraReports.UI.XRLabel();
			this.groupTerm = new DevExpress.XtraReports.UI.GroupHeaderBand();
			this.groupStudent = new DevExpress.XtraReports.UI.GroupHeaderBand();
			this.xrPanel1 = new DevExpress.XtraReports.UI.XRPanel();
			this.xrLabel4 = new DevExpress.XtraReports.UI.XRLabel();
			this.HideStudentEmail = new DevExpress.XtraReports.UI.FormattingRule();
			this.xrLabel10 = new DevExpress.XtraReports.UI.XRLabel();
			this.HideStudentBirthday = new DevExpress.XtraReports.UI.FormattingRule();
			this.xrLabel5 = new DevExpress.XtraReports.UI.XRLabel();
			this.xrLabel6 = new DevExpress.XtraReports.UI.XRLabel();
			this.xrLabel7 = new DevExpress.XtraReports.UI.XRLabel();
			this.footerParent = new DevExpress.XtraReports.UI.GroupFooterBand();
			this.footerStudent = new DevExpress.XtraReports.UI.GroupFooterBand();
			this.footerProgram = new DevExpress.XtraReports.UI.GroupFooterBand();
			this.ReportHeader = new DevExpress.XtraReports.UI.ReportHeaderBand();
			this.xrLabel9 = new DevExpress.XtraReports.UI.XRLabel();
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
			((System.ComponentModel.ISupportInitialize)(this.objectDataSource1)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this)).BeginInit();
			// 
			// Detail
			// 
			this.Detail.HeightF = 0F;
			this.Detail.Name = "Detail";
			this.Detail.Padding = new DevExpress.XtraPrinting.PaddingInfo(0, 0, 0, 0, 100F);
			this.Detail.TextAlignment = DevExpress.XtraPrinting.TextAlignment.TopLeft;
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
			// objectDataSource1
			// 
			this.objectDataSource1.DataSource = typeof(Galsanex.Platform.Application.Reporting.ReportDatasources.SchoolDirectories.FlatStudentParent);
			this.objectDataSource1.Name = "objectDataSource1";
			// 
			// groupParent
			// 
			this.groupParent.Controls.AddRange(new DevExpress.XtraReports.UI.XRControl[] {
            this.xrPanel2});
			this.groupParent.GroupFields.AddRange(new DevExpress.XtraReports.UI.GroupField[] {
            new DevExpress.XtraReports.UI.GroupField("ParentTitle", DevExpress.XtraReports.UI.XRColumnSortOrder.Ascending),
            new DevExpress.XtraReports.UI.GroupField("ParentID", DevExpress.XtraReports.UI.XRColumnSortOrder.Ascending)});
			this.groupParent.HeightF = 21.33334F;
			this.groupParent.Name = "groupParent";
			// 
			// xrPanel2
			// 
			this.xrPanel2.Controls.AddRange(new DevExpress.XtraReports.UI.XRControl[] {
            this.xrLabel1,
            this.xrLabel2,
            this.xrLabel3,
            this.txtParentPrimaryPhone});
			this.xrPanel2.LocationFloat = new DevExpress.Utils.PointFloat(0F, 0F);
			this.xrPanel2.Name = "xrPanel2";
			this.xrPanel2.SizeF = new System.Drawing.SizeF(800F, 21.33334F);
			// 
			// xrLabel1
			// 
			this.xrLabel1.DataBindings.AddRange(new DevExpress.XtraReports.UI.XRBinding[] {
            new DevExpress.XtraReports.UI.XRBinding("Text", null, "ParentTitle")});
			this.xrLabel1.LocationFloat = new DevExpress.Utils.PointFloat(4.768372E-05F, 2.333323F);
			this.xrLabel1.Name = "xrLabel1";
			this.xrLabel1.Padding = new DevExpress.XtraPrinting.PaddingInfo(5, 5, 0, 0, 100F);
			this.xrLabel1.SizeF = new System.Drawing.SizeF(164.2784F, 16F);
			this.xrLabel1.StyleName = "GroupText";
			this.xrLabel1.StylePriority.UsePadding = false;
			// 
			// xrLabel2
			// 
			this.xrLabel2.DataBindings.AddRange(new DevExpress.XtraReports.UI.XRBinding[] {
            new DevExpress.XtraReports.UI.XRBinding("Text", null, "ParentAddressDisplay")});
			this.xrLabel2.FormattingRules.Add(this.AddressItalicIfDNP);
			this.xrLabel2.LocationFloat = new DevExpress.Utils.PointFloat(164.2784F, 2.333355F);
			this.xrLabel2.Name = "xrLabel2";
			this.xrLabel2.Padding = new DevExpress.XtraPrinting.PaddingInfo(2, 2, 0, 0, 100F);
			this.xrLabel2.SizeF = new System.Drawing.SizeF(299.125F, 16F);
			this.xrLabel2.StyleName = "GroupText";
			// 
			// AddressItalicIfDNP
			// 
			this.AddressItalicIfDNP.Condition = "[ParentAddressDoNotPublish] == true";
			this.AddressItalicIfDNP.Formatting.Font = new System.Drawing.Font("Times New Roman", 9.75F, System.Drawing.FontStyle.Italic, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.AddressItalicIfDNP.Name = "AddressItalicIfDNP";
			// 
			// xrLabel3
			// 
			this.xrLabel3.DataBindings.AddRange(new DevExpress.XtraReports.UI.XRBinding[] {
            new DevExpress.XtraReports.UI.XRBinding("Text", null, "ParentPrimaryEmail")});
			this.xrLabel3.FormattingRules.Add(this.EmailAddressItalicDNP);
			this.xrLabel3.LocationFloat = new DevExpress.Utils.PointFloat(463.4034F, 2.333323F);
			this.xrLabel3.Name = "xrLabel3";
			this.xrLabel3.Padding = new DevExpress.XtraPrinting.PaddingInfo(2, 2, 0, 0, 100F);
			this.xrLabel3.SizeF = new System.Drawing.SizeF(189.5967F, 16F);
			this.xrLabel3.StyleName = "GroupText";
			this.xrLabel3.StylePriority.UseTextAlignment = false;
			this.xrLabel3.TextAlignment = DevExpress.XtraPrinting.TextAlignment.TopRight;
			// 
			// EmailAddressItalicDNP
			// 
			this.EmailAddressItalicDNP.Condition = "[ParentPrimaryEmailDoNotPublish] == true";
			this.EmailAddressItalicDNP.Formatting.Font = new System.Drawing.Font("Times New Roman", 9.75F, System.Drawing.FontStyle.Italic, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.EmailAddressItalicDNP.Name = "EmailAddressItalicDNP";
			// 
			// txtParentPrimaryPhone
			// 
			this.txtParentPrimaryPhone.FormattingRules.Add(this.PhoneItalicDNP);
			this.txtParentPrimaryPhone.FormattingRules.Add(this.HideParentPrimaryIfNoPhone);
			this.txtParentPrimaryPhone.LocationFloat = new DevExpress.Utils.PointFloat(656.9999F, 2.33334F);
			this.txtParentPrimaryPhone.Multiline = true;
			this.txtParentPrimaryPhone.Name = "txtParentPrimaryPhone";
			this.txtParentPrimaryPhone.Padding = new DevExpress.XtraPrinting.PaddingInfo(0, 5, 0, 0, 100F);
			this.txtParentPrimaryPhone.SizeF = new System.Drawing.SizeF(143F, 16F);
			this.txtParentPrimaryPhone.StyleName = "GroupText";
			this.txtParentPrimaryPhone.StylePriority.UsePadding = false;
			this.txtParentPrimaryPhone.StylePriority.UseTextAlignment = false;
			this.txtParentPrimaryPhone.Text = "[ParentPrimaryPhone] ([ParentPrimaryPhoneType])";
			this.txtParentPrimaryPhone.TextAlignment = DevExpress.XtraPrinting.TextAlignment.TopRight;
			// 
			// PhoneItalicDNP
			// 
			this.PhoneItalicDNP.Condition = "[ParentPrimaryPhoneDoNotPublish] == true";
			this.PhoneItalicDNP.Formatting.Font = new System.Drawing.Font("Times New Roman", 9.75F, System.Drawing.FontStyle.Italic, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.PhoneItalicDNP.Name = "PhoneItalicDNP";
			// 
			// HideParentPrimaryIfNoPhone
			// 
			this.HideParentPrimaryIfNoPhone.Condition = "IsNullOrEmpty([ParentPrimaryPhone])";
			this.HideParentPrimaryIfNoPhone.Formatting.Visible = DevExpress.Utils.DefaultBoolean.False;
			this.HideParentPrimaryIfNoPhone.Name = "HideParentPrimaryIfNoPhone";
			// 
			// groupProgram
			// 
			this.groupProgram.Controls.AddRange(new DevExpress.XtraReports.UI.XRControl[] {
            this.xrLabel8});
			this.groupProgram.GroupFields.AddRange(new DevExpress.XtraReports.UI.GroupField[] {
            new DevExpress.XtraReports.UI.GroupField("ProgramOrder", DevExpress.XtraReports.UI.XRColumnSortOrder.Ascending),
            new DevExpress.XtraReports.UI.GroupField("ProgramID", DevExpress.XtraReports.UI.XRColumnSortOrder.Ascending)});
			this.groupProgram.HeightF = 31.25F;
			this.groupProgram.Level = 2;
			this.groupProgram.Name = "groupProgram";
			// 
			// xrLabel8
			// 
			this.xrLabel8.Font = new System.Drawing.Font("Arial", 15.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.xrLabel8.LocationFloat = new DevExpress.Utils.PointFloat(0F, 0F);
			this.xrLabel8.Name = "xrLabel8";
			this.xrLabel8.Padding = new DevExpress.XtraPrinting.PaddingInfo(5, 0, 0, 0, 100F);
			this.xrLabel8.SizeF = new System.Drawing.SizeF(800F, 23F);
			this.xrLabel8.StyleName = "GroupHeader1";
			this.xrLabel8.StylePriority.UsePadding = false;
			this.xrLabel8.Text = "[ProgramTitle] ([TermTitle])";
			// 
			// groupTerm
			// 
			this.groupTerm.Expanded = false;
			this.groupTerm.GroupFields.AddRange(new DevExpress.XtraReports.UI.GroupField[] {
            new DevExpress.XtraReports.UI.GroupField("TermEndDate", DevExpress.XtraReports.UI.XRColumnSortOrder.Ascending),
            new DevExpress.XtraReports.UI.GroupField("TermID", DevExpress.XtraReports.UI.XRColumnSortOrder.Ascending)});
			this.groupTerm.HeightF = 44.79167F;
			this.groupTerm.Level = 3;
			this.groupTerm.Name = "groupTerm";
			this.groupTerm.Visible = false;
			// 
			// groupStudent
			// 
			this.groupStudent.Borders = DevExpress.XtraPrinting.BorderSide.None;
			this.groupStudent.BorderWidth = 1F;
			this.groupStudent.Controls.AddRange(new DevExpress.XtraReports.UI.XRControl[] {
            this.xrPanel1});
			this.groupStudent.GroupFields.AddRange(new DevExpress.XtraReports.UI.GroupField[] {
            new DevExpress.XtraReports.UI.GroupField("StudentLastName", DevExpress.XtraReports.UI.XRColumnSortOrder.Ascending),
            new DevExpress.XtraReports.UI.GroupField("StudentFirstName", DevExpress.XtraReports.UI.XRColumnSortOrder.Ascending),
            new DevExpress.XtraReports.UI.GroupField("StudentID", DevExpress.XtraReports.UI.XRColumnSortOrder.Ascending)});
			this.groupStudent.GroupUnion = DevExpress.XtraReports.UI.GroupUnion.WholePage;
			this.groupStudent.HeightF = 26.12502F;
			this.groupStudent.KeepTogether = true;
			this.groupStudent.Level = 1;
			this.groupStudent.Name = "groupStudent";
			this.groupStudent.StylePriority.UseBackColor = false;
			this.groupStudent.BeforePrint += new System.Drawing.Printing.PrintEventHandler(this.groupStudent_BeforePrint);
			// 
			// xrPanel1
			// 
			this.xrPanel1.BackColor = System.Drawing.Color.Gainsboro;
			this.xrPanel1.CanShrink = true;
			this.xrPanel1.Controls.AddRange(new DevExpress.XtraReports.UI.XRControl[] {
            this.xrLabel4,
            this.xrLabel10,
            this.xrLabel5,
            this.xrLabel6,
            this.xrLabel7});
			this.xrPanel1.LocationFloat = new DevExpress.Utils.PointFloat(4.768372E-05F, 0F);
			this.xrPanel1.Name = "xrPanel1";
			this.xrPanel1.SizeF = new System.Drawing.SizeF(800F, 26F);
			this.xrPanel1.StylePriority.UseBackColor = false;
			// 
			// xrLabel4
			// 
			this.xrLabel4.CanShrink = true;
			this.xrLabel4.DataBindings.AddRange(new DevExpress.XtraReports.UI.XRBinding[] {
            new DevExpress.XtraReports.UI.XRBinding("Text", null, "StudentPrimaryEmail", "{0:d}")});
			this.xrLabel4.Font = new System.Drawing.Font("Arial", 10F, System.Drawing.FontStyle.Italic);
			this.xrLabel4.FormattingRules.Add(this.HideStudentEmail);
			this.xrLabel4.LocationFloat = new DevExpress.Utils.PointFloat(0F, 23.00002F);
			this.xrLabel4.Name = "xrLabel4";
			this.xrLabel4.Padding = new DevExpress.XtraPrinting.PaddingInfo(5, 5, 0, 0, 100F);
			this.xrLabel4.SizeF = new System.Drawing.SizeF(562.7914F, 2F);
			this.xrLabel4.StyleName = "GroupHeader4";
			this.xrLabel4.StylePriority.UseFont = false;
			this.xrLabel4.StylePriority.UsePadding = false;
			this.xrLabel4.StylePriority.UseTextAlignment = false;
			this.xrLabel4.TextAlignment = DevExpress.XtraPrinting.TextAlignment.TopLeft;
			// 
			// HideStudentEmail
			// 
			this.HideStudentEmail.Condition = "[Parameters.ShowStudentEmail] == false";
			this.HideStudentEmail.Formatting.Visible = DevExpress.Utils.DefaultBoolean.False;
			this.HideStudentEmail.Name = "HideStudentEmail";
			// 
			// xrLabel10
			// 
			this.xrLabel10.DataBindings.AddRange(new DevExpress.XtraReports.UI.XRBinding[] {
            new DevExpress.XtraReports.UI.XRBinding("Text", null, "StudentDob", "{0:d}")});
			this.xrLabel10.FormattingRules.Add(this.HideStudentBirthday);
			this.xrLabel10.LocationFloat = new DevExpress.Utils.PointFloat(573F, 0F);
			this.xrLabel10.Name = "xrLabel10";
			this.xrLabel10.Padding = new DevExpress.XtraPrinting.PaddingInfo(0, 0, 0, 0, 100F);
			this.xrLabel10.SizeF = new System.Drawing.SizeF(80F, 23F);
			this.xrLabel10.StyleName = "GroupHeader4";
			this.xrLabel10.StylePriority.UsePadding = false;
			this.xrLabel10.StylePriority.UseTextAlignment = false;
			this.xrLabel10.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleRight;
			// 
			// HideStudentBirthday
			// 
			this.HideStudentBirthday.Condition = "[Parameters.ShowStudentBirthday] == false";
			this.HideStudentBirthday.Formatting.Visible = DevExpress.Utils.DefaultBoolean.False;
			this.HideStudentBirthday.Name = "HideStudentBirthday";
			// 
			// xrLabel5
			// 
			this.xrLabel5.DataBindings.AddRange(new DevExpress.XtraReports.UI.XRBinding[] {
            new DevExpress.XtraReports.UI.XRBinding("Text", null, "StudentTitle")});
			this.xrLabel5.Font = new System.Drawing.Font("Arial", 10F, System.Drawing.FontStyle.Bold);
			this.xrLabel5.LocationFloat = new DevExpress.Utils.PointFloat(0F, 0F);
			this.xrLabel5.Name = "xrLabel5";
			this.xrLabel5.Padding = new DevExpress.XtraPrinting.PaddingInfo(5, 5, 0, 0, 100F);
			this.xrLabel5.SizeF = new System.Drawing.SizeF(164.2784F, 23F);
			this.xrLabel5.StyleName = "GroupHeader4";
			this.xrLabel5.StylePriority.UseFont = false;
			this.xrLabel5.StylePriority.UsePadding = false;
			this.xrLabel5.StylePriority.UseTextAlignment = false;
			this.xrLabel5.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleLeft;
			// 
			// xrLabel6
			// 
			this.xrLabel6.DataBindings.AddRange(new DevExpress.XtraReports.UI.XRBinding[] {
            new DevExpress.XtraReports.UI.XRBinding("Text", null, "StudentAddressDisplay")});
			this.xrLabel6.LocationFloat = new DevExpress.Utils.PointFloat(164.2784F, 0F);
			this.xrLabel6.Name = "xrLabel6";
			this.xrLabel6.Padding = new DevExpress.XtraPrinting.PaddingInfo(2, 2, 0, 0, 100F);
			this.xrLabel6.SizeF = new System.Drawing.SizeF(398.513F, 23F);
			this.xrLabel6.StyleName = "GroupHeader4";
			this.xrLabel6.StylePriority.UseTextAlignment = false;
			this.xrLabel6.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleLeft;
			// 
			// xrLabel7
			// 
			this.xrLabel7.DataBindings.AddRange(new DevExpress.XtraReports.UI.XRBinding[] {
            new DevExpress.XtraReports.UI.XRBinding("Text", null, "StudentPhonesDisplay")});
			this.xrLabel7.LocationFloat = new DevExpress.Utils.PointFloat(656.9999F, 0.9583473F);
			this.xrLabel7.Name = "xrLabel7";
			this.xrLabel7.Padding = new DevExpress.XtraPrinting.PaddingInfo(0, 5, 0, 0, 100F);
			this.xrLabel7.SizeF = new System.Drawing.SizeF(143F, 23F);
			this.xrLabel7.StyleName = "GroupHeader4";
			this.xrLabel7.StylePriority.UsePadding = false;
			this.xrLabel7.StylePriority.UseTextAlignment = false;
			this.xrLabel7.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleRight;
			// 
			// footerParent
			// 
			this.footerParent.HeightF = 0F;
			this.footerParent.Name = "footerParent";
			// 
			// footerStudent
			// 
			this.footerStudent.HeightF = 2.083333F;
			this.footerStudent.Level = 1;
			this.footerStudent.Name = "footerStudent";
			// 
			// footerProgram
			// 
			this.footerProgram.HeightF = 9.375F;
			this.footerProgram.Level = 2;
			this.footerProgram.Name = "footerProgram";
			this.footerProgram.PageBreak = DevExpress.XtraReports.UI.PageBreak.AfterBandExceptLastEntry;
			// 
			// ReportHeader
			// 
			this.ReportHeader.Controls.AddRange(new DevExpress.XtraReports.UI.XRControl[] {
            this.xrLabel9});
			this.ReportHeader.HeightF = 28.20834F;
			this.ReportHeader.Name = "ReportHeader";
			// 
			// xrLabel9
			// 
			this.xrLabel9.LocationFloat = new DevExpress.Utils.PointFloat(0F, 0F);
			this.xrLabel9.Multiline = true;
			this.xrLabel9.Name = "xrLabel9";
			this.xrLabel9.Padding = new DevExpress.XtraPrinting.PaddingInfo(0, 0, 0, 5, 100F);
			this.xrLabel9.SizeF = new System.Drawing.SizeF(800F, 28.20834F);
			this.xrLabel9.StyleName = "ReportTitle";
			this.xrLabel9.StylePriority.UsePadding = false;
			this.xrLabel9.Text = "[Parameters.ReportTitle]";
			// 
			// ReportTitles
			// 
			this.ReportTitles.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(255)))), ((int)(((byte)(192)))));
			this.ReportTitles.BorderColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(128)))), ((int)(((byte)(0)))));
			this.ReportTitles.Font = new System.Drawing.Font("Arial", 15.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.ReportTitles.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(128)))), ((int)(((byte)(0)))));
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
			this.FootnoteText.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(0)))), ((int)(((byte)(0)))));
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
			// SchoolDirectoryByProgramWithParentsReport
			// 
			this.Bands.AddRange(new DevExpress.XtraReports.UI.Band[] {
            this.Detail,
            this.TopMargin,
            this.BottomMargin,
            this.groupParent,
            this.groupProgram,
            this.groupTerm,
            this.groupStudent,
            this.footerParent,
            this.footerStudent,
            this.footerProgram,
            this.ReportHeader});
			this.ComponentStorage.AddRange(new System.ComponentModel.IComponent[] {
            this.objectDataSource1});
			this.DataSource = this.objectDataSource1;
			this.ExportOptions.Xls.RawDataMode = true;
			this.FormattingRuleSheet.AddRange(new DevExpress.XtraReports.UI.FormattingRule[] {
            this.HideStudentBirthday,
            this.PhoneItalicDNP,
            this.EmailAddressItalicDNP,
            this.AddressItalicIfDNP,
            this.HideStudentEmail,
            this.HideParentPrimaryIfNoPhone});
			this.Margins = new System.Drawing.Printing.Margins(25, 25, 25, 25);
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
			this.Version = "15.2";
			((System.ComponentModel.ISupportInitialize)(this.objectDataSource1)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this)).EndInit();

		}

		#endregion

		/// <summary>
		/// Parent address label. It is italicised when ParentAddressDoNotPublish is true, and
		/// hidden in OnBeforePrint when ShowParentAddress is false.
		/// </summary>
		private XRLabel xrLabel2;
		/// <summary>
		/// First column of the parent row, bound to ParentTitle. No parameter or rule hides it, so
		/// every parent line shows at least its title.
		/// </summary>
		private XRLabel xrLabel1;
		/// <summary>
		/// Parent email label. It is italicised when ParentPrimaryEmailDoNotPublish is true, and
		/// hidden in OnBeforePrint when ShowParentEmail is false.
		/// </summary>
		private XRLabel xrLabel3;
		/// <summary>
		/// Besides the ShowParentPhone check in OnBeforePrint, a formatting rule hides this label
		/// when ParentPrimaryPhone is null or empty. Another rule italicises it when the phone is
		/// flagged do-not-publish.
		/// </summary>
		private XRLabel txtParentPrimaryPhone;
		/// <summary>
		/// OnBeforePrint sets this label's visibility from ShowStudentAddress on every print, in
		/// both directions.
		/// </summary>
		private XRLabel xrLabel6;
		/// <summary>
		/// Bold student title at the left of the grey student row. It is always shown.
		/// </summary>
		private XRLabel xrLabel5;
		/// <summary>
		/// Bound to StudentPhonesDisplay. No parameter or rule controls it, so student phones print
		/// whenever the field has text.
		/// </summary>
		private XRLabel xrLabel7;
		/// <summary>
		/// Because the term header is hidden, the term only appears here. A program titled "Grade
		/// 3" in a term titled "Fall" prints as "Grade 3 (Fall)".
		/// </summary>
		private XRLabel xrLabel8;
		/// <summary>
		/// Zero height, so it adds no space after each parent.
		/// </summary>
		private GroupFooterBand footerParent;
		/// <summary>
		/// About two units high, which leaves a thin gap between student blocks.
		/// </summary>
		private GroupFooterBand footerStudent;
		/// <summary>
		/// Besides the page break, its 9.375-unit height leaves a gap after the last student of a
		/// program.
		/// </summary>
		private GroupFooterBand footerProgram;
		/// <summary>
		/// Holds the four parent columns left to right: title at 0, address at about 164, email at
		/// about 463 and phone at about 657. They fill the 800-unit width, so widening one column
		/// means shifting the others.
		/// </summary>
		private XRPanel xrPanel2;
		/// <summary>
		/// Grey student row. CanShrink lets it lose height when a shrinkable child, such as the
		/// two-unit email line, prints nothing.
		/// </summary>
		private XRPanel xrPanel1;
		/// <summary>
		/// Student birthday label. The HideStudentBirthday rule hides it when ShowStudentBirthday
		/// is false.
		/// </summary>
		private XRLabel xrLabel10;
		/// <summary>
		/// Compares the parameter with false, so it relies on ShowStudentBirthday being a bool
		/// parameter. A true value or any other value leaves the birthday shown.
		/// </summary>
		private FormattingRule HideStudentBirthday;
		/// <summary>
		/// Like the other do-not-publish rules, it only changes the font to Times New Roman 9.75
		/// italic in place of the GroupText Arial 9. The flagged value is still printed.
		/// </summary>
		private FormattingRule EmailAddressItalicDNP;
		private FormattingRule PhoneItalicDNP;
		private FormattingRule AddressItalicIfDNP;
		/// <summary>
		/// Prints once at the top of the report and holds only the title label.
		/// </summary>
		private ReportHeaderBand ReportHeader;
		/// <summary>
		/// Its text is the ReportTitle parameter, which Init and InitialValues both default to
		/// "School Directory". Multiline lets a title with line breaks print on several lines.
		/// </summary>
		private XRLabel xrLabel9;
		/// <summary>
		/// Every style here is registered in StyleSheet. Controls pick one by matching their
		/// StyleName string to a style's Name, so renaming a style leaves its controls unstyled.
		/// </summary>
		private XRControlStyle ReportTitles;
		private XRControlStyle TopMarginStyle;
		private XRControlStyle OddRow;
		/// <summary>
		/// Shares its name with the ReportTitle parameter. xrLabel9 uses this style through
		/// StyleName and uses the parameter through its Text expression.
		/// </summary>
		private XRControlStyle ReportTitle;
		private XRControlStyle CenteredVeryLargeTitle;
		private XRControlStyle ProgramTitle;
		private XRControlStyle GroupTitleA;
		private XRControlStyle GroupTitleB;
		private XRControlStyle GroupHeader1BoldItalic;
		/// <summary>
		/// Used by the program header label. The label's own Font and padding override parts of
		/// this style.
		/// </summary>
		private XRControlStyle GroupHeader1;
		/// <summary>
		/// Used by the student row labels. Several of them override the font or alignment locally.
		/// </summary>
		private XRControlStyle GroupHeader4;
		/// <summary>
		/// Used by all four parent labels. The do-not-publish rules replace its font per row.
		/// </summary>
		private XRControlStyle GroupText;
		private XRControlStyle GroupHeader2;
		private XRControlStyle GroupHeader3;
		private XRControlStyle TranscriptMainHeaders;
		private XRControlStyle TranscriptSummaryHeaderGrey;
		private XRControlStyle TranscriptSummaryHeaderBlack;
		private XRControlStyle TranscriptSchoolTitle;
		private XRControlStyle FootnoteText;
		private XRControlStyle MiniText;
		private XRControlStyle GroupTextBoldItalic;
		private XRControlStyle GroupTextBold;
		private XRControlStyle GroupHeader3Bold;
		private XRControlStyle GroupHeader3BoldItalic;
		private XRControlStyle GroupHeader4Bold;
		private XRControlStyle GroupHeader4BoldItalic;
		private XRControlStyle TitleVeryLarge;
		private XRControlStyle TitleMedium;
		private XRControlStyle TitleLarge;
		private XRControlStyle GroupTextBigger;
		private XRControlStyle GreyBackground;
		/// <summary>
		/// Student email label. The HideStudentEmail rule hides it when ShowStudentEmail is false.
		/// It can shrink, so a hidden or empty email takes no height in the student panel.
		/// </summary>
		private XRLabel xrLabel4;
		/// <summary>
		/// Condition compares the ShowStudentEmail parameter with false. Init gives that parameter
		/// a true default, so the email shows unless the value is changed to false.
		/// </summary>
		private FormattingRule HideStudentEmail;
		/// <summary>
		/// IsNullOrEmpty catches only null and "". A phone of a single space still prints, for
		/// example " (Home)" when the phone type is Home.
		/// </summary>
		private FormattingRule HideParentPrimaryIfNoPhone;
	}
}
