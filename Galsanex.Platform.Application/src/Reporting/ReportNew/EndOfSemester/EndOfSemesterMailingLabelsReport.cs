/*
 * Prints one mailing label per row of ByTermAndProgramQuery, using the row's ParentSalutation and
 * ParentAddress values and laying the labels out in fixed-width columns that fill across and then
 * down the page. The constructor builds the layout in InitializeComponent and then adds three
 * hidden string parameters in Init. The overridden properties give the hosting report page what it
 * needs to fill those parameters: the pick list for each name, which lists rebuild when TermID
 * changes, what gets reset, the defaults, the display text and the view security. Every one of
 * these dictionaries is keyed by the parameter Name strings.
 */
namespace Galsanex.Platform.Application.Reporting.ReportNew.EndOfSemester
{
    using DevExpress.XtraReports.UI;

    public class EndOfSemesterMailingLabelsReport : DevExpressReportWrapper
    {
        /// <summary>
        /// A new ByTermAndProgramQuery is built on every read. objectDataSource1 is bound to this
        /// same type, so the rows it yields must expose the ParentSalutation and ParentAddress
        /// members that the labels bind to.
        /// </summary>
        public override IReportDatasource ReportDatasource
        {
            get
            {
                return new Galsanex.Platform.Application.Reporting.ReportDatasources.EndOfSemester.ByTermAndProgramQuery();
            }
        }

        // Returns a string (CAN CONTAIN HTML FORMATTING TAGS LIKE <b><i><font color="#ff0000">) which will be placed on the main reports page to help the user choose parameters.
        public override string Instructions
        {
            get
            {
                return "This report is designed to be used in conjunction with assessment reports: after you have printed assessment reports for a group of students, you may use this report to generate mailing labels for the families of those students. This report is not a standalone mailing label generator, it will not include mailing labels for any families whose students have no assessments yet. If you would like to generate mailing labels for all families, you may do so from the People table or the Enrollment table instead of using this report.";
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
        /// Created in InitializeComponent and handed to objectDataSource1's constructor. Dispose
        /// releases it only on the disposing path.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// The layout and the data source are built first, inside the BeginInit/EndInit pair. Init
        /// then appends the parameters after that pair has closed.
        /// </summary>
        public EndOfSemesterMailingLabelsReport()
        {
            InitializeComponent();

            Init();
        }

        // populates the filter the user will see - use this to set default values, overriding the InitialValues property is an easier way to set default values though
        private void Init()
        {
            // Each parameter is a string with no value of its own. Visible = false hides it from
            // DevExpress's built-in parameter panel, so its choices come from PropertyPickListMap
            // and TermID's default comes from InitialValues.
            Parameters.AddRange(new DevExpress.XtraReports.Parameters.Parameter[] {
                // include the term because that's an obvious choice for default values, but it also lets us exclude the ProgramIDs of any programs not occuring in the term
                new DevExpress.XtraReports.Parameters.Parameter
                {
                    // These Name strings are the keys used by DataAwareness, DynamicPickList,
                    // PropertyPickListMap and InitialValues, so renaming a parameter means
                    // changing it in each of them.
                    Visible = false, Name = "TermID", Type = typeof(string)
                },
                new DevExpress.XtraReports.Parameters.Parameter
                {
                    Visible = false, Name = "ProgramID", Type = typeof(string)
                },
                new DevExpress.XtraReports.Parameters.Parameter
                {
                    Visible = false, Name = "AssessmentPeriodID", Type = typeof(string)
                }
            });
        }

        // if the report has a datasource (that isn't deferred) then we need to secure the report view, that function calls SecureWith in the process of securing this report, so there's no need to check security yourself unless you're using a deferred datasource
        public override Galsanex.Common.Admin.Views.ViewSecurity SecureWith
        {
            get
            {
                // A new ViewSecurity is built on each read, pairing the Enrollment type with the
                // action string VIEW.
                return new Galsanex.Common.Admin.Views.ViewSecurity(typeof(Enrollment), "VIEW");
            }
        }

        public override System.Collections.Generic.Dictionary<string, Galsanex.Common.Admin.Views.DataAwareChangeConfiguration> DataAwareness
        {
            get
            {
                // Value is the four-character string "null", not a C# null. AssessmentPeriodID has
                // no entry here, so a TermID change clears ProgramID but does not reset
                // AssessmentPeriodID; its list is only rebuilt through DynamicPickList.
                return new System.Collections.Generic.Dictionary<string, Galsanex.Common.Admin.Views.DataAwareChangeConfiguration>()
                {
                    // Reset the default value when the TermID changes
                    { "ProgramID", new Galsanex.Common.Admin.Views.DataAwareChangeConfiguration() { Type = Galsanex.Common.Admin.Views.DataAwareChangeTypeEnum.Reset, Value = "null", PropertyName = "TermID" } },
                };
            }
        }

        public override System.Collections.Generic.Dictionary<string, string> DynamicPickList
        {
            get
            {
                // The key is the parameter whose list is rebuilt and the value is the parameter
                // that triggers the rebuild. For example, choosing a different TermID rebuilds
                // both the ProgramID and AssessmentPeriodID lists, while DataAwareness also clears
                // the ProgramID selection.
                return new System.Collections.Generic.Dictionary<string, string>()
                {
                    // We must use pick lists to recalc program if the term changes
                    // propertyname, refreshby "criteria"
                    { "ProgramID", "TermID" },
                    { "AssessmentPeriodID", "TermID" }
                };
            }
        }

        public override System.Collections.Generic.Dictionary<string, System.Type> PropertyPickListMap
        {
            get
            {
                // A fresh dictionary is built on every read. Dictionary.Add throws
                // ArgumentException on a repeated key, so each parameter name may be listed only
                // once.
                System.Collections.Generic.Dictionary<string, System.Type> list = new System.Collections.Generic.Dictionary<string, System.Type>();

                // add each PickList and its matching Parameter.Name to the list
                list.Add("TermID", typeof(Term.TermPickList));
                list.Add("ProgramID", typeof(ProgramsInTermForReportsPickList));
                list.Add("AssessmentPeriodID", typeof(AssessmentPeriodsInTermPickList));

                return list;
            }
        }

        // Add a property name to display to the user, otherwise the Name property of each Parameter added above is shown
        public override System.Collections.Generic.Dictionary<string, string> PropertyNiceNameMap
        {
            get
            {
                // TermID, ProgramID and AssessmentPeriodID have no entry here, so they are shown
                // under their Name values.
                return new System.Collections.Generic.Dictionary<string, string>()
                {
                    // Parameter.Name, PropertyNiceName
                    // Update when you change the Parameters.Add call above
                    { "ShowAttritionStudents", "Do Not Print Labels for Attrition (e.g., Withdrawn/Left) Students" }
                };
            }
        }

        public override System.Collections.Generic.Dictionary<string, string> PropertyHelpText
        {
            get
            {
                return new System.Collections.Generic.Dictionary<string, string>()
                {
                    // Parameter.Name, HelpText
                    // Update when you change the Parameters.Add call above
                    { "ShowAttritionStudents", "When this option is checked, reports for attrition students will be printed. For example, if you marked students as withdrawn or expelled before they completed a term, then this option will print reports for those students. If you want to print reports for all students even if they withdrew or left before completing the term or academic year, then check this option." }
                };
            }
        }

        public override System.Collections.Generic.Dictionary<string, object> InitialValues
        {
            get
            {
                // Entries are evaluated on each read, so TermID takes whatever ClientSettings
                // reports as the current term at that moment. ProgramID and AssessmentPeriodID get
                // no default and start empty until a term is chosen.
                return new System.Collections.Generic.Dictionary<string, object>()
                {
                    // Parameter.Name, DefaultValue - you can use a View.ClientSettings.GetOtherOrValue() if the "other" object is the Guid type
                    // Update when you change the Parameters.Add call above
                    { "TermID", Galsanex.Platform.Application.ClientSettings.CurrentTerm.GetOtherOrValue() },
                    { "ShowAttritionStudents", true }
                };
            }
        }

        /// <summary>
        /// components is released only when disposing is true and it was created. base.Dispose runs
        /// on both paths, last.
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
        /// The Detail band is 100 units tall and prints in 262-unit columns spaced 13 apart,
        /// filling across and then down, so each row of data becomes one label cell. Worked
        /// example: with a usable width of 831 units (an 850-unit page less the 19-unit left
        /// margin), three columns fit because 3×262 + 2×13 = 812. A fourth column would need 1087.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.Detail = new DevExpress.XtraReports.UI.DetailBand();
            this.xrPanel1 = new DevExpress.XtraReports.UI.XRPanel();
            this.lblName = new DevExpress.XtraReports.UI.XRLabel();
            this.lblAddress = new DevExpress.XtraReports.UI.XRLabel();
            this.TopMargin = new DevExpress.XtraReports.UI.TopMarginBand();
            this.BottomMargin = new DevExpress.XtraReports.UI.BottomMarginBand();
            this.objectDataSource1 = new DevExpress.DataAccess.ObjectBinding.ObjectDataSource(this.components);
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
            this.Detail.Controls.AddRange(new DevExpress.XtraReports.UI.XRControl[] {
            this.xrPanel1});
            this.Detail.HeightF = 100F;
            this.Detail.MultiColumn.ColumnSpacing = 13F;
            this.Detail.MultiColumn.ColumnWidth = 262F;
            this.Detail.MultiColumn.Layout = DevExpress.XtraPrinting.ColumnLayout.AcrossThenDown;
            this.Detail.MultiColumn.Mode = DevExpress.XtraReports.UI.MultiColumnMode.UseColumnWidth;
            this.Detail.Name = "Detail";
            this.Detail.SnapLinePadding = new DevExpress.XtraPrinting.PaddingInfo(0, 0, 0, 0, 100F);
            // 
            // xrPanel1
            // 
            this.xrPanel1.Borders = DevExpress.XtraPrinting.BorderSide.None;
            this.xrPanel1.CanGrow = false;
            this.xrPanel1.Controls.AddRange(new DevExpress.XtraReports.UI.XRControl[] {
            this.lblName,
            this.lblAddress});
            this.xrPanel1.LocationFloat = new DevExpress.Utils.PointFloat(0F, 0F);
            this.xrPanel1.Name = "xrPanel1";
            this.xrPanel1.SizeF = new System.Drawing.SizeF(262F, 100F);
            // 
            // lblName
            // 
            this.lblName.DataBindings.AddRange(new DevExpress.XtraReports.UI.XRBinding[] {
            new DevExpress.XtraReports.UI.XRBinding("Text", null, "ParentSalutation")});
            this.lblName.Font = new System.Drawing.Font("Arial", 9F, System.Drawing.FontStyle.Bold);
            this.lblName.LocationFloat = new DevExpress.Utils.PointFloat(11F, 0F);
            this.lblName.Name = "lblName";
            this.lblName.Padding = new DevExpress.XtraPrinting.PaddingInfo(2, 0, 5, 0, 100F);
            this.lblName.SizeF = new System.Drawing.SizeF(247.33F, 28F);
            this.lblName.StylePriority.UseFont = false;
            this.lblName.StylePriority.UsePadding = false;
            // 
            // lblAddress
            // 
            this.lblAddress.CanGrow = false;
            this.lblAddress.CanShrink = true;
            this.lblAddress.DataBindings.AddRange(new DevExpress.XtraReports.UI.XRBinding[] {
            new DevExpress.XtraReports.UI.XRBinding("Text", null, "ParentAddress")});
            this.lblAddress.Font = new System.Drawing.Font("Arial", 9F);
            this.lblAddress.LocationFloat = new DevExpress.Utils.PointFloat(11F, 28F);
            this.lblAddress.Multiline = true;
            this.lblAddress.Name = "lblAddress";
            this.lblAddress.Padding = new DevExpress.XtraPrinting.PaddingInfo(2, 0, 0, 0, 100F);
            this.lblAddress.SizeF = new System.Drawing.SizeF(247.33F, 72F);
            this.lblAddress.StylePriority.UseFont = false;
            this.lblAddress.StylePriority.UsePadding = false;
            // 
            // TopMargin
            // 
            this.TopMargin.HeightF = 50F;
            this.TopMargin.Name = "TopMargin";
            // 
            // BottomMargin
            // 
            this.BottomMargin.HeightF = 0F;
            this.BottomMargin.Name = "BottomMargin";
            // 
            // objectDataSource1
            // 
            this.objectDataSource1.DataSource = typeof(Galsanex.Platform.Application.Reporting.ReportDatasources.EndOfSemester.ByTermAndProgramQuery);
            this.objectDataSource1.Name = "objectDataSource1";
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
            this.ReportTitle.Font = new System.Drawing.Font("Arial", 16F, ((System.Drawing.FontStyle)((System.Drawing.FontStyle.Bold | System.Drawing.FontStyle.Italic))), System.Drawing.GraphicsUnit.Point, ((byte)(0)));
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
            this.GroupHeader1BoldItalic.Font = new System.Drawing.Font("Arial", 16F, ((System.Drawing.FontStyle)((System.Drawing.FontStyle.Bold | System.Drawing.FontStyle.Italic))), System.Drawing.GraphicsUnit.Point, ((byte)(0)));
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
            this.GroupHeader3.Font = new System.Drawing.Font("Arial", 12F);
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
            this.TranscriptSummaryHeaderGrey.Font = new System.Drawing.Font("Arial", 8F, System.Drawing.FontStyle.Bold);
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
            this.TranscriptSchoolTitle.Font = new System.Drawing.Font("Times New Roman", 18F);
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
            this.GroupTextBoldItalic.Font = new System.Drawing.Font("Arial", 9F, ((System.Drawing.FontStyle)((System.Drawing.FontStyle.Bold | System.Drawing.FontStyle.Italic))), System.Drawing.GraphicsUnit.Point, ((byte)(0)));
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
            this.GroupHeader3BoldItalic.Font = new System.Drawing.Font("Arial", 12F, ((System.Drawing.FontStyle)((System.Drawing.FontStyle.Bold | System.Drawing.FontStyle.Italic))), System.Drawing.GraphicsUnit.Point, ((byte)(0)));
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
            this.GroupHeader4BoldItalic.Font = new System.Drawing.Font("Arial", 10F, ((System.Drawing.FontStyle)((System.Drawing.FontStyle.Bold | System.Drawing.FontStyle.Italic))));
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
            // EndOfSemesterMailingLabelsReport
            // 
            this.Bands.AddRange(new DevExpress.XtraReports.UI.Band[] {
            this.Detail,
            this.TopMargin,
            this.BottomMargin});
            this.ComponentStorage.AddRange(new System.ComponentModel.IComponent[] {
            this.objectDataSource1});
            this.DataSource = this.objectDataSource1;
            this.Font = new System.Drawing.Font("Tahoma", 9.75F);
            this.Margins = new System.Drawing.Printing.Margins(19, 0, 50, 0);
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

        private DevExpress.XtraReports.UI.DetailBand Detail;
        /// <summary>
        /// Its height of 50 matches the top value in Margins(19, 0, 50, 0), so the first row of
        /// labels starts 50 units below the page edge; BottomMargin and the bottom margin are both
        /// 0.
        /// </summary>
        private DevExpress.XtraReports.UI.TopMarginBand TopMargin;
        private DevExpress.XtraReports.UI.BottomMarginBand BottomMargin;
        /// <summary>
        /// Bound to a type rather than an instance. It is registered in ComponentStorage and set as
        /// the report's DataSource.
        /// </summary>
        private DevExpress.DataAccess.ObjectBinding.ObjectDataSource objectDataSource1;
        private DevExpress.XtraReports.UI.XRControlStyle ReportTitles;
        private DevExpress.XtraReports.UI.XRControlStyle TopMarginStyle;
        private DevExpress.XtraReports.UI.XRControlStyle OddRow;
        private DevExpress.XtraReports.UI.XRControlStyle ReportTitle;
        private DevExpress.XtraReports.UI.XRControlStyle CenteredVeryLargeTitle;
        private DevExpress.XtraReports.UI.XRControlStyle ProgramTitle;
        private DevExpress.XtraReports.UI.XRControlStyle GroupTitleA;
        private DevExpress.XtraReports.UI.XRControlStyle GroupTitleB;
        private DevExpress.XtraReports.UI.XRControlStyle GroupHeader1BoldItalic;
        private DevExpress.XtraReports.UI.XRControlStyle GroupHeader1;
        private DevExpress.XtraReports.UI.XRControlStyle GroupHeader4;
        private DevExpress.XtraReports.UI.XRControlStyle GroupText;
        private DevExpress.XtraReports.UI.XRControlStyle GroupHeader2;
        private DevExpress.XtraReports.UI.XRControlStyle GroupHeader3;
        private DevExpress.XtraReports.UI.XRControlStyle TranscriptMainHeaders;
        private DevExpress.XtraReports.UI.XRControlStyle TranscriptSummaryHeaderGrey;
        private DevExpress.XtraReports.UI.XRControlStyle TranscriptSummaryHeaderBlack;
        private DevExpress.XtraReports.UI.XRControlStyle TranscriptSchoolTitle;
        private DevExpress.XtraReports.UI.XRControlStyle FootnoteText;
        private DevExpress.XtraReports.UI.XRControlStyle MiniText;
        private DevExpress.XtraReports.UI.XRControlStyle GroupTextBoldItalic;
        private DevExpress.XtraReports.UI.XRControlStyle GroupTextBold;
        private DevExpress.XtraReports.UI.XRControlStyle GroupHeader3Bold;
        private DevExpress.XtraReports.UI.XRControlStyle GroupHeader3BoldItalic;
        private DevExpress.XtraReports.UI.XRControlStyle GroupHeader4Bold;
        private DevExpress.XtraReports.UI.XRControlStyle GroupHeader4BoldItalic;
        private DevExpress.XtraReports.UI.XRControlStyle TitleVeryLarge;
        private DevExpress.XtraReports.UI.XRControlStyle TitleMedium;
        private DevExpress.XtraReports.UI.XRControlStyle TitleLarge;
        private DevExpress.XtraReports.UI.XRControlStyle GroupTextBigger;
        private DevExpress.XtraReports.UI.XRControlStyle GreyBackground;
        /// <summary>
        /// Fixed at 262 by 100, the same as the column width and the band height, with CanGrow
        /// false. This keeps every label cell the same size, so the rows and columns stay on a
        /// fixed grid.
        /// </summary>
        private DevExpress.XtraReports.UI.XRPanel xrPanel1;
        /// <summary>
        /// Bound to ParentSalutation, bold Arial 9, occupying the top 28 units of the panel.
        /// StylePriority.UseFont is false, so the font set here wins over any style.
        /// </summary>
        private DevExpress.XtraReports.UI.XRLabel lblName;
        /// <summary>
        /// Bound to ParentAddress, placed from y 28 for 72 units, so 28 + 72 = 100 fills the panel
        /// exactly. Multiline keeps line breaks in the address, CanGrow false keeps long text
        /// within the cell, and CanShrink lets a short address take less height.
        /// </summary>
        private DevExpress.XtraReports.UI.XRLabel lblAddress;
    }
}
