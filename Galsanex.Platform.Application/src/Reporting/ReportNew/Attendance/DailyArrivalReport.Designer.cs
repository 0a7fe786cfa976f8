namespace Galsanex.Platform.Application.Reporting.ReportNew.Attendance
{
    partial class DailyArrivalReport
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }


        #region Component Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new global::System.ComponentModel.Container();
            global::DevExpress.XtraReports.UI.XRSummary xrSummary1 = new global::DevExpress.XtraReports.UI.XRSummary();
            this.Detail = new global::DevExpress.XtraReports.UI.DetailBand();
            this.xrLabel7 = new global::DevExpress.XtraReports.UI.XRLabel();
            this.xrLabel8 = new global::DevExpress.XtraReports.UI.XRLabel();
            this.xrLabel9 = new global::DevExpress.XtraReports.UI.XRLabel();
            this.xrLabel6 = new global::DevExpress.XtraReports.UI.XRLabel();
            this.TopMargin = new global::DevExpress.XtraReports.UI.TopMarginBand();
            this.BottomMargin = new global::DevExpress.XtraReports.UI.BottomMarginBand();
            this.objectDataSource1 = new global::DevExpress.DataAccess.ObjectBinding.ObjectDataSource(this.components);
            this.groupProgram = new global::DevExpress.XtraReports.UI.GroupHeaderBand();
            this.xrLabel11 = new global::DevExpress.XtraReports.UI.XRLabel();
            this.xrLabel5 = new global::DevExpress.XtraReports.UI.XRLabel();
            this.xrLabel3 = new global::DevExpress.XtraReports.UI.XRLabel();
            this.xrLabel2 = new global::DevExpress.XtraReports.UI.XRLabel();
            this.xrLabel1 = new global::DevExpress.XtraReports.UI.XRLabel();
            this.xrLabel4 = new global::DevExpress.XtraReports.UI.XRLabel();
            this.footerProgram = new global::DevExpress.XtraReports.UI.GroupFooterBand();
            this.txtStudentCount = new global::DevExpress.XtraReports.UI.XRLabel();
            this.ReportTitles = new global::DevExpress.XtraReports.UI.XRControlStyle();
            this.TopMarginStyle = new global::DevExpress.XtraReports.UI.XRControlStyle();
            this.OddRow = new global::DevExpress.XtraReports.UI.XRControlStyle();
            this.ReportTitle = new global::DevExpress.XtraReports.UI.XRControlStyle();
            this.CenteredVeryLargeTitle = new global::DevExpress.XtraReports.UI.XRControlStyle();
            this.ProgramTitle = new global::DevExpress.XtraReports.UI.XRControlStyle();
            this.GroupTitleA = new global::DevExpress.XtraReports.UI.XRControlStyle();
            this.GroupTitleB = new global::DevExpress.XtraReports.UI.XRControlStyle();
            this.GroupHeader1BoldItalic = new global::DevExpress.XtraReports.UI.XRControlStyle();
            this.GroupHeader1 = new global::DevExpress.XtraReports.UI.XRControlStyle();
            this.GroupHeader4 = new global::DevExpress.XtraReports.UI.XRControlStyle();
            this.GroupText = new global::DevExpress.XtraReports.UI.XRControlStyle();
            this.GroupHeader2 = new global::DevExpress.XtraReports.UI.XRControlStyle();
            this.GroupHeader3 = new global::DevExpress.XtraReports.UI.XRControlStyle();
            this.TranscriptMainHeaders = new global::DevExpress.XtraReports.UI.XRControlStyle();
            this.TranscriptSummaryHeaderGrey = new global::DevExpress.XtraReports.UI.XRControlStyle();
            this.TranscriptSummaryHeaderBlack = new global::DevExpress.XtraReports.UI.XRControlStyle();
            this.TranscriptSchoolTitle = new global::DevExpress.XtraReports.UI.XRControlStyle();
            this.FootnoteText = new global::DevExpress.XtraReports.UI.XRControlStyle();
            this.MiniText = new global::DevExpress.XtraReports.UI.XRControlStyle();
            this.GroupTextBoldItalic = new global::DevExpress.XtraReports.UI.XRControlStyle();
            this.GroupTextBold = new global::DevExpress.XtraReports.UI.XRControlStyle();
            this.GroupHeader3Bold = new global::DevExpress.XtraReports.UI.XRControlStyle();
            this.GroupHeader3BoldItalic = new global::DevExpress.XtraReports.UI.XRControlStyle();
            this.GroupHeader4Bold = new global::DevExpress.XtraReports.UI.XRControlStyle();
            this.GroupHeader4BoldItalic = new global::DevExpress.XtraReports.UI.XRControlStyle();
            this.TitleVeryLarge = new global::DevExpress.XtraReports.UI.XRControlStyle();
            this.TitleMedium = new global::DevExpress.XtraReports.UI.XRControlStyle();
            this.TitleLarge = new global::DevExpress.XtraReports.UI.XRControlStyle();
            this.GroupTextBigger = new global::DevExpress.XtraReports.UI.XRControlStyle();
            this.GreyBackground = new global::DevExpress.XtraReports.UI.XRControlStyle();
            ((global::System.ComponentModel.ISupportInitialize)(this.objectDataSource1)).BeginInit();
            ((global::System.ComponentModel.ISupportInitialize)(this)).BeginInit();
            // 
            // Detail
            // 
            this.Detail.Controls.AddRange(new global::DevExpress.XtraReports.UI.XRControl[] {
            this.xrLabel7,
            this.xrLabel8,
            this.xrLabel9,
            this.xrLabel6});
            this.Detail.HeightF = 23.00002F;
            this.Detail.MultiColumn.ColumnCount = 3;
            this.Detail.MultiColumn.Mode = global::DevExpress.XtraReports.UI.MultiColumnMode.UseColumnCount;
            this.Detail.Name = "Detail";
            this.Detail.Padding = new global::DevExpress.XtraPrinting.PaddingInfo(0, 0, 0, 0, 100F);
            this.Detail.SortFields.AddRange(new global::DevExpress.XtraReports.UI.GroupField[] {
            new global::DevExpress.XtraReports.UI.GroupField("StudentLastName", global::DevExpress.XtraReports.UI.XRColumnSortOrder.Ascending),
            new global::DevExpress.XtraReports.UI.GroupField("StudentFirstName", global::DevExpress.XtraReports.UI.XRColumnSortOrder.Ascending)});
            this.Detail.TextAlignment = global::DevExpress.XtraPrinting.TextAlignment.TopLeft;
            // 
            // xrLabel7
            // 
            this.xrLabel7.Borders = ((global::DevExpress.XtraPrinting.BorderSide)((global::DevExpress.XtraPrinting.BorderSide.Bottom | global::DevExpress.XtraPrinting.BorderSide.Right)));
            this.xrLabel7.LocationFloat = new global::DevExpress.Utils.PointFloat(153F, 0F);
            this.xrLabel7.Name = "xrLabel7";
            this.xrLabel7.Padding = new global::DevExpress.XtraPrinting.PaddingInfo(2, 2, 0, 0, 100F);
            this.xrLabel7.SizeF = new global::System.Drawing.SizeF(30F, 23F);
            this.xrLabel7.StyleName = "GroupText";
            this.xrLabel7.StylePriority.UseBorders = false;
            this.xrLabel7.StylePriority.UseTextAlignment = false;
            this.xrLabel7.Text = " ";
            this.xrLabel7.TextAlignment = global::DevExpress.XtraPrinting.TextAlignment.MiddleLeft;
            // 
            // xrLabel8
            // 
            this.xrLabel8.Borders = ((global::DevExpress.XtraPrinting.BorderSide)((global::DevExpress.XtraPrinting.BorderSide.Bottom | global::DevExpress.XtraPrinting.BorderSide.Right)));
            this.xrLabel8.LocationFloat = new global::DevExpress.Utils.PointFloat(183F, 0F);
            this.xrLabel8.Name = "xrLabel8";
            this.xrLabel8.Padding = new global::DevExpress.XtraPrinting.PaddingInfo(2, 2, 0, 0, 100F);
            this.xrLabel8.SizeF = new global::System.Drawing.SizeF(30F, 23F);
            this.xrLabel8.StyleName = "GroupText";
            this.xrLabel8.StylePriority.UseBorders = false;
            this.xrLabel8.StylePriority.UseTextAlignment = false;
            this.xrLabel8.Text = " ";
            this.xrLabel8.TextAlignment = global::DevExpress.XtraPrinting.TextAlignment.MiddleLeft;
            // 
            // xrLabel9
            // 
            this.xrLabel9.Borders = ((global::DevExpress.XtraPrinting.BorderSide)((global::DevExpress.XtraPrinting.BorderSide.Bottom | global::DevExpress.XtraPrinting.BorderSide.Right)));
            this.xrLabel9.LocationFloat = new global::DevExpress.Utils.PointFloat(213F, 0F);
            this.xrLabel9.Name = "xrLabel9";
            this.xrLabel9.Padding = new global::DevExpress.XtraPrinting.PaddingInfo(2, 2, 0, 0, 100F);
            this.xrLabel9.SizeF = new global::System.Drawing.SizeF(30F, 23F);
            this.xrLabel9.StyleName = "GroupText";
            this.xrLabel9.StylePriority.UseBorders = false;
            this.xrLabel9.StylePriority.UseTextAlignment = false;
            this.xrLabel9.Text = " ";
            this.xrLabel9.TextAlignment = global::DevExpress.XtraPrinting.TextAlignment.MiddleLeft;
            // 
            // xrLabel6
            // 
            this.xrLabel6.Borders = ((global::DevExpress.XtraPrinting.BorderSide)(((global::DevExpress.XtraPrinting.BorderSide.Left | global::DevExpress.XtraPrinting.BorderSide.Right) 
            | global::DevExpress.XtraPrinting.BorderSide.Bottom)));
            this.xrLabel6.CanGrow = false;
            this.xrLabel6.LocationFloat = new global::DevExpress.Utils.PointFloat(0F, 0F);
            this.xrLabel6.Name = "xrLabel6";
            this.xrLabel6.Padding = new global::DevExpress.XtraPrinting.PaddingInfo(2, 0, 0, 0, 100F);
            this.xrLabel6.SizeF = new global::System.Drawing.SizeF(153F, 23F);
            this.xrLabel6.StyleName = "GroupText";
            this.xrLabel6.StylePriority.UseBorders = false;
            this.xrLabel6.StylePriority.UsePadding = false;
            this.xrLabel6.StylePriority.UseTextAlignment = false;
            this.xrLabel6.Text = "[StudentLastName], [StudentFirstName]";
            this.xrLabel6.TextAlignment = global::DevExpress.XtraPrinting.TextAlignment.MiddleLeft;
            this.xrLabel6.TextTrimming = global::System.Drawing.StringTrimming.EllipsisCharacter;
            // 
            // TopMargin
            // 
            this.TopMargin.HeightF = 25F;
            this.TopMargin.Name = "TopMargin";
            this.TopMargin.Padding = new global::DevExpress.XtraPrinting.PaddingInfo(0, 0, 0, 0, 100F);
            this.TopMargin.TextAlignment = global::DevExpress.XtraPrinting.TextAlignment.TopLeft;
            // 
            // BottomMargin
            // 
            this.BottomMargin.HeightF = 25F;
            this.BottomMargin.Name = "BottomMargin";
            this.BottomMargin.Padding = new global::DevExpress.XtraPrinting.PaddingInfo(0, 0, 0, 0, 100F);
            this.BottomMargin.TextAlignment = global::DevExpress.XtraPrinting.TextAlignment.TopLeft;
            // 
            // objectDataSource1
            // 
            this.objectDataSource1.DataSource = typeof(Galsanex.Platform.Application.Reporting.ReportDatasources.SchoolDirectories.FlatStudentParent);
            this.objectDataSource1.Name = "objectDataSource1";
            // 
            // groupProgram
            // 
            this.groupProgram.Controls.AddRange(new global::DevExpress.XtraReports.UI.XRControl[] {
            this.xrLabel11,
            this.xrLabel5,
            this.xrLabel3,
            this.xrLabel2,
            this.xrLabel1,
            this.xrLabel4});
            this.groupProgram.GroupFields.AddRange(new global::DevExpress.XtraReports.UI.GroupField[] {
            new global::DevExpress.XtraReports.UI.GroupField("ProgramOrder", global::DevExpress.XtraReports.UI.XRColumnSortOrder.Ascending),
            new global::DevExpress.XtraReports.UI.GroupField("ProgramID", global::DevExpress.XtraReports.UI.XRColumnSortOrder.Ascending)});
            this.groupProgram.HeightF = 69.00004F;
            this.groupProgram.Name = "groupProgram";
            // 
            // xrLabel11
            // 
            this.xrLabel11.Borders = global::DevExpress.XtraPrinting.BorderSide.Bottom;
            this.xrLabel11.LocationFloat = new global::DevExpress.Utils.PointFloat(0F, 0F);
            this.xrLabel11.Name = "xrLabel11";
            this.xrLabel11.Padding = new global::DevExpress.XtraPrinting.PaddingInfo(2, 2, 0, 0, 100F);
            this.xrLabel11.SizeF = new global::System.Drawing.SizeF(243F, 23F);
            this.xrLabel11.StyleName = "GroupText";
            this.xrLabel11.StylePriority.UseBorders = false;
            this.xrLabel11.Text = "Date:";
            // 
            // xrLabel5
            // 
            this.xrLabel5.Borders = ((global::DevExpress.XtraPrinting.BorderSide)(((global::DevExpress.XtraPrinting.BorderSide.Top | global::DevExpress.XtraPrinting.BorderSide.Right) 
            | global::DevExpress.XtraPrinting.BorderSide.Bottom)));
            this.xrLabel5.LocationFloat = new global::DevExpress.Utils.PointFloat(153F, 46.00003F);
            this.xrLabel5.Name = "xrLabel5";
            this.xrLabel5.Padding = new global::DevExpress.XtraPrinting.PaddingInfo(2, 2, 0, 0, 100F);
            this.xrLabel5.SizeF = new global::System.Drawing.SizeF(30F, 23F);
            this.xrLabel5.StyleName = "GroupTextBold";
            this.xrLabel5.StylePriority.UseBorders = false;
            this.xrLabel5.StylePriority.UseTextAlignment = false;
            this.xrLabel5.Text = "ab";
            this.xrLabel5.TextAlignment = global::DevExpress.XtraPrinting.TextAlignment.MiddleCenter;
            // 
            // xrLabel3
            // 
            this.xrLabel3.Borders = ((global::DevExpress.XtraPrinting.BorderSide)(((global::DevExpress.XtraPrinting.BorderSide.Top | global::DevExpress.XtraPrinting.BorderSide.Right) 
            | global::DevExpress.XtraPrinting.BorderSide.Bottom)));
            this.xrLabel3.LocationFloat = new global::DevExpress.Utils.PointFloat(213F, 46.00003F);
            this.xrLabel3.Name = "xrLabel3";
            this.xrLabel3.Padding = new global::DevExpress.XtraPrinting.PaddingInfo(2, 2, 0, 0, 100F);
            this.xrLabel3.SizeF = new global::System.Drawing.SizeF(30F, 23F);
            this.xrLabel3.StyleName = "GroupTextBold";
            this.xrLabel3.StylePriority.UseBorders = false;
            this.xrLabel3.StylePriority.UseTextAlignment = false;
            this.xrLabel3.Text = "T";
            this.xrLabel3.TextAlignment = global::DevExpress.XtraPrinting.TextAlignment.MiddleCenter;
            // 
            // xrLabel2
            // 
            this.xrLabel2.Borders = ((global::DevExpress.XtraPrinting.BorderSide)((global::DevExpress.XtraPrinting.BorderSide.All | global::DevExpress.XtraPrinting.BorderSide.Bottom)));
            this.xrLabel2.LocationFloat = new global::DevExpress.Utils.PointFloat(0F, 46.00003F);
            this.xrLabel2.Name = "xrLabel2";
            this.xrLabel2.Padding = new global::DevExpress.XtraPrinting.PaddingInfo(2, 0, 0, 0, 100F);
            this.xrLabel2.SizeF = new global::System.Drawing.SizeF(153F, 23F);
            this.xrLabel2.StyleName = "GroupTextBold";
            this.xrLabel2.StylePriority.UseBorders = false;
            this.xrLabel2.StylePriority.UsePadding = false;
            this.xrLabel2.StylePriority.UseTextAlignment = false;
            this.xrLabel2.Text = "NAME";
            this.xrLabel2.TextAlignment = global::DevExpress.XtraPrinting.TextAlignment.MiddleLeft;
            // 
            // xrLabel1
            // 
            this.xrLabel1.DataBindings.AddRange(new global::DevExpress.XtraReports.UI.XRBinding[] {
            new global::DevExpress.XtraReports.UI.XRBinding("Text", null, "ProgramTitle")});
            this.xrLabel1.Font = new global::System.Drawing.Font("Times New Roman", 9.75F, global::System.Drawing.FontStyle.Bold);
            this.xrLabel1.LocationFloat = new global::DevExpress.Utils.PointFloat(0F, 23.00002F);
            this.xrLabel1.Name = "xrLabel1";
            this.xrLabel1.Padding = new global::DevExpress.XtraPrinting.PaddingInfo(0, 0, 2, 0, 100F);
            this.xrLabel1.SizeF = new global::System.Drawing.SizeF(243F, 23F);
            this.xrLabel1.StyleName = "GroupTextBold";
            this.xrLabel1.StylePriority.UsePadding = false;
            // 
            // xrLabel4
            // 
            this.xrLabel4.Borders = ((global::DevExpress.XtraPrinting.BorderSide)(((global::DevExpress.XtraPrinting.BorderSide.Top | global::DevExpress.XtraPrinting.BorderSide.Right) 
            | global::DevExpress.XtraPrinting.BorderSide.Bottom)));
            this.xrLabel4.LocationFloat = new global::DevExpress.Utils.PointFloat(183F, 46.00003F);
            this.xrLabel4.Name = "xrLabel4";
            this.xrLabel4.Padding = new global::DevExpress.XtraPrinting.PaddingInfo(2, 2, 0, 0, 100F);
            this.xrLabel4.SizeF = new global::System.Drawing.SizeF(30F, 23F);
            this.xrLabel4.StyleName = "GroupTextBold";
            this.xrLabel4.StylePriority.UseBorders = false;
            this.xrLabel4.StylePriority.UseTextAlignment = false;
            this.xrLabel4.Text = "exc";
            this.xrLabel4.TextAlignment = global::DevExpress.XtraPrinting.TextAlignment.MiddleCenter;
            // 
            // footerProgram
            // 
            this.footerProgram.Borders = global::DevExpress.XtraPrinting.BorderSide.None;
            this.footerProgram.Controls.AddRange(new global::DevExpress.XtraReports.UI.XRControl[] {
            this.txtStudentCount});
            this.footerProgram.HeightF = 23.00002F;
            this.footerProgram.Name = "footerProgram";
            this.footerProgram.PageBreak = global::DevExpress.XtraReports.UI.PageBreak.AfterBandExceptLastEntry;
            this.footerProgram.StylePriority.UseBorders = false;
            this.footerProgram.BeforePrint += new global::System.Drawing.Printing.PrintEventHandler(this.footerProgram_BeforePrint);
            // 
            // txtStudentCount
            // 
            this.txtStudentCount.DataBindings.AddRange(new global::DevExpress.XtraReports.UI.XRBinding[] {
            new global::DevExpress.XtraReports.UI.XRBinding("Text", null, "StudentID")});
            this.txtStudentCount.LocationFloat = new global::DevExpress.Utils.PointFloat(0F, 0F);
            this.txtStudentCount.Name = "txtStudentCount";
            this.txtStudentCount.Padding = new global::DevExpress.XtraPrinting.PaddingInfo(2, 2, 0, 0, 100F);
            this.txtStudentCount.SizeF = new global::System.Drawing.SizeF(243F, 23F);
            this.txtStudentCount.StyleName = "GroupText";
            this.txtStudentCount.StylePriority.UseTextAlignment = false;
            xrSummary1.FormatString = "{0:#} Students";
            xrSummary1.Func = global::DevExpress.XtraReports.UI.SummaryFunc.RecordNumber;
            xrSummary1.Running = global::DevExpress.XtraReports.UI.SummaryRunning.Group;
            this.txtStudentCount.Summary = xrSummary1;
            this.txtStudentCount.TextAlignment = global::DevExpress.XtraPrinting.TextAlignment.MiddleLeft;
            // 
            // ReportTitles
            // 
            this.ReportTitles.BackColor = global::System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(255)))), ((int)(((byte)(192)))));
            this.ReportTitles.BorderColor = global::System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(128)))), ((int)(((byte)(0)))));
            this.ReportTitles.Font = new global::System.Drawing.Font("Arial", 15.75F, global::System.Drawing.FontStyle.Bold, global::System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.ReportTitles.ForeColor = global::System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(128)))), ((int)(((byte)(0))))); // RGB(0,128,0)
            this.ReportTitles.Name = "ReportTitles";
            // 
            // TopMarginStyle
            // 
            this.TopMarginStyle.Name = "TopMarginStyle";
            this.TopMarginStyle.Padding = new global::DevExpress.XtraPrinting.PaddingInfo(0, 0, 150, 0, 100F);
            // 
            // OddRow
            // 
            this.OddRow.BackColor = global::System.Drawing.Color.Gainsboro;
            this.OddRow.Name = "OddRow";
            this.OddRow.Padding = new global::DevExpress.XtraPrinting.PaddingInfo(0, 0, 0, 0, 100F);
            // 
            // ReportTitle
            // 
            this.ReportTitle.Font = new global::System.Drawing.Font("Arial", 16F, global::System.Drawing.FontStyle.Bold | global::System.Drawing.FontStyle.Italic, global::System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.ReportTitle.Name = "ReportTitle";
            // 
            // CenteredVeryLargeTitle
            // 
            this.CenteredVeryLargeTitle.Font = new global::System.Drawing.Font("Arial", 36F, global::System.Drawing.FontStyle.Bold, global::System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.CenteredVeryLargeTitle.Name = "CenteredVeryLargeTitle";
            this.CenteredVeryLargeTitle.TextAlignment = global::DevExpress.XtraPrinting.TextAlignment.MiddleCenter;
            // 
            // ProgramTitle
            // 
            this.ProgramTitle.Font = new global::System.Drawing.Font("Arial", 16F);
            this.ProgramTitle.Name = "ProgramTitle";
            this.ProgramTitle.Padding = new global::DevExpress.XtraPrinting.PaddingInfo(15, 0, 0, 0, 100F);
            this.ProgramTitle.TextAlignment = global::DevExpress.XtraPrinting.TextAlignment.TopLeft;
            // 
            // GroupTitleA
            // 
            this.GroupTitleA.Font = new global::System.Drawing.Font("Arial", 10F, global::System.Drawing.FontStyle.Bold);
            this.GroupTitleA.Name = "GroupTitleA";
            this.GroupTitleA.Padding = new global::DevExpress.XtraPrinting.PaddingInfo(20, 0, 1, 0, 100F);
            // 
            // GroupTitleB
            // 
            this.GroupTitleB.Font = new global::System.Drawing.Font("Arial", 10F);
            this.GroupTitleB.Name = "GroupTitleB";
            this.GroupTitleB.Padding = new global::DevExpress.XtraPrinting.PaddingInfo(0, 0, 1, 0, 100F);
            // 
            // GroupHeader1BoldItalic
            // 
            this.GroupHeader1BoldItalic.Font = new global::System.Drawing.Font("Arial", 16F, global::System.Drawing.FontStyle.Bold | global::System.Drawing.FontStyle.Italic, global::System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.GroupHeader1BoldItalic.Name = "GroupHeader1BoldItalic";
            // 
            // GroupHeader1
            // 
            this.GroupHeader1.Font = new global::System.Drawing.Font("Arial", 16F);
            this.GroupHeader1.Name = "GroupHeader1";
            this.GroupHeader1.Padding = new global::DevExpress.XtraPrinting.PaddingInfo(15, 0, 0, 0, 100F);
            this.GroupHeader1.TextAlignment = global::DevExpress.XtraPrinting.TextAlignment.TopLeft;
            // 
            // GroupHeader4
            // 
            this.GroupHeader4.Font = new global::System.Drawing.Font("Arial", 10F);
            this.GroupHeader4.Name = "GroupHeader4";
            this.GroupHeader4.Padding = new global::DevExpress.XtraPrinting.PaddingInfo(0, 0, 0, 0, 100F);
            // 
            // GroupText
            // 
            this.GroupText.Font = new global::System.Drawing.Font("Arial", 9F);
            this.GroupText.Name = "GroupText";
            this.GroupText.Padding = new global::DevExpress.XtraPrinting.PaddingInfo(0, 0, 0, 0, 100F);
            this.GroupText.TextAlignment = global::DevExpress.XtraPrinting.TextAlignment.TopLeft;
            // 
            // GroupHeader2
            // 
            this.GroupHeader2.Font = new global::System.Drawing.Font("Arial", 14F, global::System.Drawing.FontStyle.Bold);
            this.GroupHeader2.Name = "GroupHeader2";
            // 
            // GroupHeader3
            // 
            this.GroupHeader3.Font = new global::System.Drawing.Font("Arial", 12F, global::System.Drawing.FontStyle.Regular, global::System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.GroupHeader3.Name = "GroupHeader3";
            // 
            // TranscriptMainHeaders
            // 
            this.TranscriptMainHeaders.BackColor = global::System.Drawing.Color.Black;
            this.TranscriptMainHeaders.Font = new global::System.Drawing.Font("Arial", 9F, global::System.Drawing.FontStyle.Italic, global::System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.TranscriptMainHeaders.ForeColor = global::System.Drawing.Color.White;
            this.TranscriptMainHeaders.Name = "TranscriptMainHeaders";
            this.TranscriptMainHeaders.Padding = new global::DevExpress.XtraPrinting.PaddingInfo(0, 0, 0, 0, 100F);
            this.TranscriptMainHeaders.TextAlignment = global::DevExpress.XtraPrinting.TextAlignment.MiddleCenter;
            // 
            // TranscriptSummaryHeaderGrey
            // 
            this.TranscriptSummaryHeaderGrey.BackColor = global::System.Drawing.Color.Gray;
            this.TranscriptSummaryHeaderGrey.BorderColor = global::System.Drawing.Color.Gray;
            this.TranscriptSummaryHeaderGrey.Font = new global::System.Drawing.Font("Arial", 8F, global::System.Drawing.FontStyle.Bold, global::System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.TranscriptSummaryHeaderGrey.ForeColor = global::System.Drawing.Color.White;
            this.TranscriptSummaryHeaderGrey.Name = "TranscriptSummaryHeaderGrey";
            this.TranscriptSummaryHeaderGrey.Padding = new global::DevExpress.XtraPrinting.PaddingInfo(0, 0, 0, 0, 100F);
            this.TranscriptSummaryHeaderGrey.TextAlignment = global::DevExpress.XtraPrinting.TextAlignment.MiddleCenter;
            // 
            // TranscriptSummaryHeaderBlack
            // 
            this.TranscriptSummaryHeaderBlack.BackColor = global::System.Drawing.Color.Black;
            this.TranscriptSummaryHeaderBlack.Font = new global::System.Drawing.Font("Arial", 8F, global::System.Drawing.FontStyle.Bold);
            this.TranscriptSummaryHeaderBlack.ForeColor = global::System.Drawing.Color.White;
            this.TranscriptSummaryHeaderBlack.Name = "TranscriptSummaryHeaderBlack";
            this.TranscriptSummaryHeaderBlack.Padding = new global::DevExpress.XtraPrinting.PaddingInfo(0, 0, 0, 0, 100F);
            this.TranscriptSummaryHeaderBlack.TextAlignment = global::DevExpress.XtraPrinting.TextAlignment.MiddleCenter;
            // 
            // TranscriptSchoolTitle
            // 
            this.TranscriptSchoolTitle.Font = new global::System.Drawing.Font("Times New Roman", 18F, global::System.Drawing.FontStyle.Regular, global::System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.TranscriptSchoolTitle.Name = "TranscriptSchoolTitle";
            this.TranscriptSchoolTitle.Padding = new global::DevExpress.XtraPrinting.PaddingInfo(2, 2, 0, 0, 100F);
            this.TranscriptSchoolTitle.TextAlignment = global::DevExpress.XtraPrinting.TextAlignment.TopRight;
            // 
            // FootnoteText
            // 
            this.FootnoteText.Font = new global::System.Drawing.Font("Arial", 8F);
            this.FootnoteText.ForeColor = global::System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(0)))), ((int)(((byte)(0)))));
            this.FootnoteText.Name = "FootnoteText";
            this.FootnoteText.Padding = new global::DevExpress.XtraPrinting.PaddingInfo(0, 0, 0, 0, 100F);
            this.FootnoteText.TextAlignment = global::DevExpress.XtraPrinting.TextAlignment.TopLeft;
            // 
            // MiniText
            // 
            this.MiniText.Font = new global::System.Drawing.Font("Arial", 8F);
            this.MiniText.Name = "MiniText";
            this.MiniText.Padding = new global::DevExpress.XtraPrinting.PaddingInfo(0, 0, 0, 0, 100F);
            // 
            // GroupTextBoldItalic
            // 
            this.GroupTextBoldItalic.Font = new global::System.Drawing.Font("Arial", 9F, global::System.Drawing.FontStyle.Bold | global::System.Drawing.FontStyle.Italic, global::System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.GroupTextBoldItalic.ForeColor = global::System.Drawing.Color.Black;
            this.GroupTextBoldItalic.Name = "GroupTextBoldItalic";
            this.GroupTextBoldItalic.Padding = new global::DevExpress.XtraPrinting.PaddingInfo(0, 0, 0, 0, 100F);
            // 
            // GroupTextBold
            // 
            this.GroupTextBold.Font = new global::System.Drawing.Font("Arial", 9F, global::System.Drawing.FontStyle.Bold, global::System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.GroupTextBold.ForeColor = global::System.Drawing.Color.Black;
            this.GroupTextBold.Name = "GroupTextBold";
            this.GroupTextBold.Padding = new global::DevExpress.XtraPrinting.PaddingInfo(0, 0, 0, 0, 100F);
            // 
            // GroupHeader3Bold
            // 
            this.GroupHeader3Bold.Font = new global::System.Drawing.Font("Arial", 12F, global::System.Drawing.FontStyle.Bold, global::System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.GroupHeader3Bold.Name = "GroupHeader3Bold";
            this.GroupHeader3Bold.Padding = new global::DevExpress.XtraPrinting.PaddingInfo(0, 0, 0, 0, 100F);
            // 
            // GroupHeader3BoldItalic
            // 
            this.GroupHeader3BoldItalic.Font = new global::System.Drawing.Font("Arial", 12F, global::System.Drawing.FontStyle.Bold | global::System.Drawing.FontStyle.Italic, global::System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.GroupHeader3BoldItalic.Name = "GroupHeader3BoldItalic";
            this.GroupHeader3BoldItalic.Padding = new global::DevExpress.XtraPrinting.PaddingInfo(0, 0, 0, 0, 100F);
            // 
            // GroupHeader4Bold
            // 
            this.GroupHeader4Bold.Font = new global::System.Drawing.Font("Arial", 10F, global::System.Drawing.FontStyle.Bold);
            this.GroupHeader4Bold.Name = "GroupHeader4Bold";
            this.GroupHeader4Bold.Padding = new global::DevExpress.XtraPrinting.PaddingInfo(0, 0, 0, 0, 100F);
            // 
            // GroupHeader4BoldItalic
            // 
            this.GroupHeader4BoldItalic.Font = new global::System.Drawing.Font("Arial", 10F, global::System.Drawing.FontStyle.Bold | global::System.Drawing.FontStyle.Italic);
            this.GroupHeader4BoldItalic.Name = "GroupHeader4BoldItalic";
            this.GroupHeader4BoldItalic.Padding = new global::DevExpress.XtraPrinting.PaddingInfo(0, 0, 0, 0, 100F);
            // 
            // TitleVeryLarge
            // 
            this.TitleVeryLarge.Font = new global::System.Drawing.Font("Arial", 36F, global::System.Drawing.FontStyle.Bold, global::System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.TitleVeryLarge.Name = "TitleVeryLarge";
            this.TitleVeryLarge.TextAlignment = global::DevExpress.XtraPrinting.TextAlignment.MiddleLeft;
            // 
            // TitleMedium
            // 
            this.TitleMedium.Font = new global::System.Drawing.Font("Arial", 18F, global::System.Drawing.FontStyle.Bold, global::System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.TitleMedium.Name = "TitleMedium";
            this.TitleMedium.TextAlignment = global::DevExpress.XtraPrinting.TextAlignment.MiddleLeft;
            // 
            // TitleLarge
            // 
            this.TitleLarge.Font = new global::System.Drawing.Font("Arial", 24F, global::System.Drawing.FontStyle.Bold, global::System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.TitleLarge.Name = "TitleLarge";
            // 
            // GroupTextBigger
            // 
            this.GroupTextBigger.Font = new global::System.Drawing.Font("Arial", 10F);
            this.GroupTextBigger.Name = "GroupTextBigger";
            this.GroupTextBigger.Padding = new global::DevExpress.XtraPrinting.PaddingInfo(0, 0, 0, 0, 100F);
            this.GroupTextBigger.TextAlignment = global::DevExpress.XtraPrinting.TextAlignment.TopLeft;
            // 
            // GreyBackground
            // 
            this.GreyBackground.BackColor = global::System.Drawing.Color.Gainsboro;
            this.GreyBackground.Name = "GreyBackground";
            // 
            // DailyArrivalReport
            // 
            this.Bands.AddRange(new global::DevExpress.XtraReports.UI.Band[] {
            this.Detail,
            this.TopMargin,
            this.BottomMargin,
            this.groupProgram,
            this.footerProgram});
            this.ComponentStorage.AddRange(new global::System.ComponentModel.IComponent[] {
            this.objectDataSource1});
            this.DataSource = this.objectDataSource1;
            this.Margins = new global::System.Drawing.Printing.Margins(50, 50, 25, 25);
            this.StyleSheet.AddRange(new global::DevExpress.XtraReports.UI.XRControlStyle[] {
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
            this.BeforePrint += new global::System.Drawing.Printing.PrintEventHandler(this.DailyArrivalReport_BeforePrint);
            ((global::System.ComponentModel.ISupportInitialize)(this.objectDataSource1)).EndInit();
            ((global::System.ComponentModel.ISupportInitialize)(this)).EndInit();

        }

        #endregion

        private DevExpress.XtraReports.UI.DetailBand Detail;
        private DevExpress.XtraReports.UI.TopMarginBand TopMargin;
        private DevExpress.XtraReports.UI.BottomMarginBand BottomMargin;
        private DevExpress.DataAccess.ObjectBinding.ObjectDataSource objectDataSource1;
        private DevExpress.XtraReports.UI.GroupHeaderBand groupProgram;
        private DevExpress.XtraReports.UI.XRLabel xrLabel1;
        private DevExpress.XtraReports.UI.XRLabel xrLabel6;
        private DevExpress.XtraReports.UI.XRLabel xrLabel5;
        private DevExpress.XtraReports.UI.XRLabel xrLabel3;
        private DevExpress.XtraReports.UI.XRLabel xrLabel2;
        private DevExpress.XtraReports.UI.XRLabel xrLabel4;
        private DevExpress.XtraReports.UI.XRLabel xrLabel7;
        private DevExpress.XtraReports.UI.XRLabel xrLabel8;
        private DevExpress.XtraReports.UI.XRLabel xrLabel9;
        private DevExpress.XtraReports.UI.GroupFooterBand footerProgram;
        private DevExpress.XtraReports.UI.XRLabel txtStudentCount;
        private DevExpress.XtraReports.UI.XRLabel xrLabel11;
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
    }
}
