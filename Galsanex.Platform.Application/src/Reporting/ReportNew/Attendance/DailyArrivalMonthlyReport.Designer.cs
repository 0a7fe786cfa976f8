namespace Galsanex.Platform.Application.Reporting.ReportNew.Attendance
{
    partial class DailyArrivalMonthlyReport
    {
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.Detail = new DevExpress.XtraReports.UI.DetailBand();
            this.xrLabel1 = new DevExpress.XtraReports.UI.XRLabel();
            this.xrLabel2 = new DevExpress.XtraReports.UI.XRLabel();
            this.xrLabel3 = new DevExpress.XtraReports.UI.XRLabel();
            this.tableGrid = new DevExpress.XtraReports.UI.XRTable();
            this.xrTableRow1 = new DevExpress.XtraReports.UI.XRTableRow();
            this.tblGrid = new DevExpress.XtraReports.UI.XRTableCell();
            this.xrTableCell2 = new DevExpress.XtraReports.UI.XRTableCell();
            this.xrTableCell3 = new DevExpress.XtraReports.UI.XRTableCell();
            this.xrLabel4 = new DevExpress.XtraReports.UI.XRLabel();
            this.xrLabel25 = new DevExpress.XtraReports.UI.XRLabel();
            this.objectDataSource2 = new DevExpress.DataAccess.ObjectBinding.ObjectDataSource();
            this.objectDataSource1 = new DevExpress.DataAccess.ObjectBinding.ObjectDataSource();
            this.HideStudentBirthday = new DevExpress.XtraReports.UI.FormattingRule();
            this.TopMargin = new DevExpress.XtraReports.UI.TopMarginBand();
            this.BottomMargin = new DevExpress.XtraReports.UI.BottomMarginBand();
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
            ((System.ComponentModel.ISupportInitialize)(this.tableGrid)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.objectDataSource2)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.objectDataSource1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this)).BeginInit();
            // 
            // Detail
            // 
            this.Detail.Controls.AddRange(new DevExpress.XtraReports.UI.XRControl[] {
            this.xrLabel1,
            this.xrLabel2,
            this.xrLabel3,
            this.tableGrid,
            this.xrLabel4,
            this.xrLabel25});
            this.Detail.HeightF = 95.25F;
            this.Detail.Name = "Detail";
            this.Detail.Padding = new DevExpress.XtraPrinting.PaddingInfo(0, 0, 0, 0, 100F);
            this.Detail.PageBreak = DevExpress.XtraReports.UI.PageBreak.AfterBandExceptLastEntry;
            this.Detail.SortFields.AddRange(new DevExpress.XtraReports.UI.GroupField[] {
            new DevExpress.XtraReports.UI.GroupField("StudentLastName", DevExpress.XtraReports.UI.XRColumnSortOrder.Ascending),
            new DevExpress.XtraReports.UI.GroupField("StudentFirstName", DevExpress.XtraReports.UI.XRColumnSortOrder.Ascending)});
            this.Detail.TextAlignment = DevExpress.XtraPrinting.TextAlignment.TopLeft;
            this.Detail.BeforePrint += new System.Drawing.Printing.PrintEventHandler(this.Detail_BeforePrint);
            // 
            // xrLabel1
            // 
            this.xrLabel1.DataBindings.AddRange(new DevExpress.XtraReports.UI.XRBinding[] {
            new DevExpress.XtraReports.UI.XRBinding("Text", null, "ProgramTitle")});
            this.xrLabel1.Font = new System.Drawing.Font("Times New Roman", 9.75F, System.Drawing.FontStyle.Bold);
            this.xrLabel1.LocationFloat = new DevExpress.Utils.PointFloat(0F, 0F);
            this.xrLabel1.Name = "xrLabel1";
            this.xrLabel1.Padding = new DevExpress.XtraPrinting.PaddingInfo(0, 0, 0, 0, 100F);
            this.xrLabel1.SizeF = new System.Drawing.SizeF(269.7917F, 23F);
            this.xrLabel1.StyleName = "GroupTextBold";
            this.xrLabel1.StylePriority.UsePadding = false;
            this.xrLabel1.StylePriority.UseTextAlignment = false;
            this.xrLabel1.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleLeft;
            // 
            // xrLabel2
            // 
            this.xrLabel2.Font = new System.Drawing.Font("Times New Roman", 12F, System.Drawing.FontStyle.Bold);
            this.xrLabel2.LocationFloat = new DevExpress.Utils.PointFloat(750F, 0F);
            this.xrLabel2.Name = "xrLabel2";
            this.xrLabel2.Padding = new DevExpress.XtraPrinting.PaddingInfo(2, 2, 0, 0, 100F);
            this.xrLabel2.SizeF = new System.Drawing.SizeF(250F, 23F);
            this.xrLabel2.StyleName = "GroupHeader3Bold";
            this.xrLabel2.StylePriority.UseTextAlignment = false;
            this.xrLabel2.Text = "Monthly Attendance Sheet";
            this.xrLabel2.TextAlignment = DevExpress.XtraPrinting.TextAlignment.TopRight;
            // 
            // xrLabel3
            // 
            this.xrLabel3.DataBindings.AddRange(new DevExpress.XtraReports.UI.XRBinding[] {
            new DevExpress.XtraReports.UI.XRBinding("Text", null, "TermTitle")});
            this.xrLabel3.Font = new System.Drawing.Font("Times New Roman", 9.75F, System.Drawing.FontStyle.Bold);
            this.xrLabel3.LocationFloat = new DevExpress.Utils.PointFloat(269.7917F, 0F);
            this.xrLabel3.Name = "xrLabel3";
            this.xrLabel3.Padding = new DevExpress.XtraPrinting.PaddingInfo(0, 0, 0, 0, 100F);
            this.xrLabel3.SizeF = new System.Drawing.SizeF(300F, 23F);
            this.xrLabel3.StyleName = "GroupTextBold";
            this.xrLabel3.StylePriority.UsePadding = false;
            this.xrLabel3.StylePriority.UseTextAlignment = false;
            this.xrLabel3.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleLeft;
            // 
            // tableGrid
            // 
            this.tableGrid.EvenStyleName = "MiniText";
            this.tableGrid.LocationFloat = new DevExpress.Utils.PointFloat(0F, 46F);
            this.tableGrid.Name = "tableGrid";
            this.tableGrid.OddStyleName = "MiniText";
            this.tableGrid.Rows.AddRange(new DevExpress.XtraReports.UI.XRTableRow[] {
            this.xrTableRow1});
            this.tableGrid.SizeF = new System.Drawing.SizeF(1000F, 25F);
            this.tableGrid.StyleName = "MiniText";
            // 
            // xrTableRow1
            // 
            this.xrTableRow1.Cells.AddRange(new DevExpress.XtraReports.UI.XRTableCell[] {
            this.tblGrid,
            this.xrTableCell2,
            this.xrTableCell3});
            this.xrTableRow1.EvenStyleName = "MiniText";
            this.xrTableRow1.Name = "xrTableRow1";
            this.xrTableRow1.OddStyleName = "MiniText";
            this.xrTableRow1.StyleName = "MiniText";
            this.xrTableRow1.Weight = 1D;
            this.xrTableRow1.StylePriority.UseFont = true;
            // 
            // tblGrid
            // 
            this.tblGrid.EvenStyleName = "MiniText";
            this.tblGrid.Name = "tblGrid";
            this.tblGrid.OddStyleName = "MiniText";
            this.tblGrid.StyleName = "MiniText";
            this.tblGrid.Text = "tblGrid";
            this.tblGrid.Weight = 1D;
            this.tblGrid.StylePriority.UseFont = true;
            // 
            // xrTableCell2
            // 
            this.xrTableCell2.EvenStyleName = "MiniText";
            this.xrTableCell2.Name = "xrTableCell2";
            this.xrTableCell2.OddStyleName = "MiniText";
            this.xrTableCell2.StyleName = "MiniText";
            this.xrTableCell2.Text = "xrTableCell2";
            this.xrTableCell2.Weight = 1D;
            this.xrTableCell2.StylePriority.UseFont = true;
            // 
            // xrTableCell3
            // 
            this.xrTableCell3.EvenStyleName = "MiniText";
            this.xrTableCell3.Name = "xrTableCell3";
            this.xrTableCell3.OddStyleName = "MiniText";
            this.xrTableCell3.StyleName = "MiniText";
            this.xrTableCell3.Text = "xrTableCell3";
            this.xrTableCell3.Weight = 2D;
            this.xrTableCell2.StylePriority.UseFont = true;
            // 
            // xrLabel4
            // 
            this.xrLabel4.DataBindings.AddRange(new DevExpress.XtraReports.UI.XRBinding[] {
            new DevExpress.XtraReports.UI.XRBinding("Text", null, "Title")});
            this.xrLabel4.Font = new System.Drawing.Font("Times New Roman", 9.75F, System.Drawing.FontStyle.Bold);
            this.xrLabel4.LocationFloat = new DevExpress.Utils.PointFloat(0F, 22.99999F);
            this.xrLabel4.Name = "xrLabel4";
            this.xrLabel4.Padding = new DevExpress.XtraPrinting.PaddingInfo(0, 0, 0, 0, 100F);
            this.xrLabel4.SizeF = new System.Drawing.SizeF(659.375F, 23.00001F);
            this.xrLabel4.StyleName = "GroupTextBold";
            this.xrLabel4.StylePriority.UsePadding = false;
            this.xrLabel4.StylePriority.UseTextAlignment = false;
            this.xrLabel4.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleLeft;
            // 
            // xrLabel25
            // 
            this.xrLabel25.LocationFloat = new DevExpress.Utils.PointFloat(0F, 72.25F);
            this.xrLabel25.Name = "xrLabel25";
            this.xrLabel25.Padding = new DevExpress.XtraPrinting.PaddingInfo(2, 2, 0, 0, 100F);
            this.xrLabel25.SizeF = new System.Drawing.SizeF(750F, 23F);
            this.xrLabel25.StyleName = "GroupText";
            this.xrLabel25.Text = "[Parameters.LegendText]";
            // 
            // objectDataSource2
            // 
            this.objectDataSource2.DataSource = typeof(Galsanex.Platform.Application.Reporting.ReportDatasources.Attendance.ForMonthly);
            this.objectDataSource2.Name = "objectDataSource2";
            // 
            // objectDataSource1
            // 
            this.objectDataSource1.DataSource = typeof(Galsanex.Platform.Application.Reporting.ReportDatasources.SchoolDirectories.FlatStudentParent);
            this.objectDataSource1.Name = "objectDataSource1";
            // 
            // HideStudentBirthday
            // 
            this.HideStudentBirthday.Condition = "[Parameters.ShowStudentBirthday] == false";
            this.HideStudentBirthday.Formatting.Visible = DevExpress.Utils.DefaultBoolean.False;
            this.HideStudentBirthday.Name = "HideStudentBirthday";
            // 
            // TopMargin
            // 
            this.TopMargin.HeightF = 11F;
            this.TopMargin.Name = "TopMargin";
            this.TopMargin.Padding = new DevExpress.XtraPrinting.PaddingInfo(0, 0, 0, 0, 100F);
            this.TopMargin.TextAlignment = DevExpress.XtraPrinting.TextAlignment.TopLeft;
            // 
            // BottomMargin
            // 
            this.BottomMargin.HeightF = 20F;
            this.BottomMargin.Name = "BottomMargin";
            this.BottomMargin.Padding = new DevExpress.XtraPrinting.PaddingInfo(0, 0, 0, 0, 100F);
            this.BottomMargin.TextAlignment = DevExpress.XtraPrinting.TextAlignment.TopLeft;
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
            // DailyArrivalMonthlyReport
            // 
            this.Bands.AddRange(new DevExpress.XtraReports.UI.Band[] {
            this.Detail,
            this.TopMargin,
            this.BottomMargin});
            this.ComponentStorage.AddRange(new System.ComponentModel.IComponent[] {
            this.objectDataSource1,
            this.objectDataSource2});
            this.DataSource = this.objectDataSource2;
            this.FormattingRuleSheet.AddRange(new DevExpress.XtraReports.UI.FormattingRule[] {
            this.HideStudentBirthday});
            this.Landscape = true;
            this.Margins = new System.Drawing.Printing.Margins(50, 50, 11, 20);
            this.PageHeight = 850;
            this.PageWidth = 1100;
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
            ((System.ComponentModel.ISupportInitialize)(this.tableGrid)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.objectDataSource2)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.objectDataSource1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this)).EndInit();

        }

        private DevExpress.XtraReports.UI.DetailBand Detail;
        private DevExpress.XtraReports.UI.TopMarginBand TopMargin;
        private DevExpress.XtraReports.UI.BottomMarginBand BottomMargin;
        private DevExpress.DataAccess.ObjectBinding.ObjectDataSource objectDataSource1;
        private DevExpress.XtraReports.UI.XRLabel xrLabel25;
        private DevExpress.XtraReports.UI.FormattingRule HideStudentBirthday;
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
        private DevExpress.DataAccess.ObjectBinding.ObjectDataSource objectDataSource2;
        private DevExpress.XtraReports.UI.XRTable tableGrid;
        private DevExpress.XtraReports.UI.XRTableRow xrTableRow1;
        private DevExpress.XtraReports.UI.XRTableCell tblGrid;
        private DevExpress.XtraReports.UI.XRTableCell xrTableCell2;
        private DevExpress.XtraReports.UI.XRTableCell xrTableCell3;
        private DevExpress.XtraReports.UI.XRLabel xrLabel4;
        private DevExpress.XtraReports.UI.XRLabel xrLabel1;
        private DevExpress.XtraReports.UI.XRLabel xrLabel2;
        private DevExpress.XtraReports.UI.XRLabel xrLabel3;
    }
}
