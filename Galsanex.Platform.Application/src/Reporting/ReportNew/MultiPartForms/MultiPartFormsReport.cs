/*
 * Lays out and prints multi-part form instances read from MultiPartFormsQuery rows. Each row's
 * Pages run through one detail report band and each page's PageItems through a nested one, where
 * xrPanelTarget_BeforePrint asks an MPF view for that item's controls and fills a shared panel
 * with them. Before printing, MultiPartFormsReport_BeforePrint reads the first row's options to
 * switch on the watermark, the logo and school address in the page header or the GroupingNumber
 * group header, the page numbers and the unofficial footer. In mixed logo and address modes it
 * stores both modes in fields that the two header handlers read on every page. After printing, the
 * finished pages are scanned to give top borders to table cells that start a page.
 */
using DevExpress.Utils;
using DevExpress.XtraPrinting;
using DevExpress.XtraReports.UI;
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Printing;
using System.Linq;
using System.Data.SqlClient;
using System.Web;
using System.IO;
using Galsanex.Platform.Application.Reporting.ReportDatasources.MultiPartForms;


namespace Galsanex.Platform.Application.Reporting.ReportNew.MultiPartForms {
    /// <summary>
    /// Designer-built report: InitializeComponent creates the bands and controls and attaches the
    /// BeforePrint and AfterPrint handlers defined below.
    /// </summary>
    public class MultiPartFormsReport : DevExpressReportWrapper {

        /// <summary>
        /// This is an application-relative path, resolved through Server.MapPath only while a
        /// request is active.
        /// </summary>
        public const string _watermark_location = "~\\client-assets\\images\\watermarks\\mpf.png";

        /// <summary>
        /// Every read creates a new MultiPartFormsQuery.
        /// </summary>
        public override IReportDatasource ReportDatasource => new MultiPartFormsQuery();

        /// <summary>
        /// This field and the counter below carry state between PageHeader_BeforePrint calls during
        /// one print run.
        /// </summary>
        private System.Nullable<System.Guid> LastMultiPartFormInstanceID = null;
        /// <summary>
        /// It is only ever set to 0 or raised by 1, so it never goes negative.
        /// </summary>
        private int CurrentInstancePageCount = 0;

        /// <summary>
        /// Null until MultiPartFormsReport_BeforePrint sets it from the first row's ShowAddress.
        /// </summary>
        private string ShowAddressMode = null;
        /// <summary>
        /// Set only together with ShowAddressMode in the mixed-mode branch; the header handlers
        /// test whether it is non-empty.
        /// </summary>
        private string ShowLogoMode = null;

        /// <summary>
        /// The band and control fields are assigned in InitializeComponent. PageHeader_BeforePrint
        /// reaches the header controls by Name through FindControl rather than through these
        /// fields.
        /// </summary>
        private DetailBand Detail;
        private TopMarginBand TopMargin;
        private BottomMarginBand BottomMargin;
        private DevExpress.DataAccess.ObjectBinding.ObjectDataSource objectDataSource1;
        private DetailReportBand DetailReport;
        private DetailBand Detail1;
        private XRLabel xrLabel3;
        private DetailReportBand DetailReport1;
        private DetailBand Detail2;
        private XRLabel xrLabel1;
        private XRLabel xrLabel5;
        private XRLabel xrLabel2;
        private XRPanel xrPanelTarget;
        private XRLabel lblVerified;
        private CalculatedField VerifiedDisplay;
        private XRLabel xrLabel4;
        private XRPageInfo xrPageInfo2;
        private XRPictureBox picLogo1;
        private XRLabel txtSchoolAddress;
        private XRLabel txtSchoolPhone;
        private XRLabel txtSchoolWebsite;
        private PageHeaderBand PageHeader;
        private PageFooterBand PageFooter;
        private GroupHeaderBand groupGroupingNumber;
        private XRLabel txtGroupSchoolPhone;
        private XRLabel txtGroupSchoolWebsite;
        private XRLabel txtGroupSchoolAddress;
        private XRPictureBox groupPicLogo;
        private XRLabel txtSchoolTitle;
        private XRLabel txtGroupSchoolTitle;
        private XRLabel txtUnofficial;

        /// <summary>
        /// InitializeComponent runs after the base constructor, so every band, control and handler
        /// exists before any print event.
        /// </summary>
        public MultiPartFormsReport() : base() {
            InitializeComponent();
        }

        private void PageHeader_BeforePrint(object sender, PrintEventArgs e) {

            // call this to pull in MultiPartFormsQuery property based on the id (tells us when an id changed)
            MultiPartFormsQuery currentRow = GetCurrentRow() as MultiPartFormsQuery;

            // cast as a pageheaderband
            PageHeaderBand header = sender as PageHeaderBand;

            // The instance id of the row being printed when this header starts decides whether a
            // new form instance has begun.
            Guid mpfInstanceid = currentRow.MultiPartFormInstanceID;

            // CurrentInstancePageCount is 0 on the first header printed for each form instance and
            // grows by one on each later header for the same instance. "HeaderOnly" therefore
            // means the first page of each instance. For example, an instance spanning three pages
            // yields counts 0, 1 and 2.
            if (LastMultiPartFormInstanceID != mpfInstanceid) {

                // reset the defaults here...
                CurrentInstancePageCount = 0;
                LastMultiPartFormInstanceID = mpfInstanceid;


            } else {

                // Same instance as the previous header, so this is a later page of it.
                CurrentInstancePageCount += 1;
            }

            // ShowLogoMode is only assigned in the mixed-mode branch of
            // MultiPartFormsReport_BeforePrint. So this per-page toggling runs only when logo and
            // address use different modes, neither of them "None".
            if (!string.IsNullOrEmpty(ShowLogoMode) && !string.IsNullOrEmpty(ShowAddressMode) && ShowLogoMode!="None" && ShowAddressMode!="None") {

                // Shows the logo on the instance's first page only, and the school title, address,
                // phone and website on every page. For a three-page instance the logo shows on
                // page one and the text on all three.
                if (ShowLogoMode == "HeaderOnly" && ShowAddressMode == "EveryPage") {

                    // The names passed to FindControl must match the Name values set in
                    // InitializeComponent; the true argument searches nested controls too.
                    XRPictureBox txtPicLogo1 = header.FindControl("picLogo1", true) as XRPictureBox;
                    txtPicLogo1.Visible = CurrentInstancePageCount==0;
                    header.FindControl("txtSchoolTitle", true).Visible = true;
                    header.FindControl("txtSchoolAddress", true).Visible = true;
                    header.FindControl("txtSchoolPhone", true).Visible = true;
                    header.FindControl("txtSchoolWebsite", true).Visible = true;


                } else if(ShowLogoMode == "EveryPage" && ShowAddressMode == "HeaderOnly") {

                    XRPictureBox txtPicLogo1 = header.FindControl("picLogo1", true) as XRPictureBox;
                    txtPicLogo1.Visible = true;

                    bool checkVisible = CurrentInstancePageCount == 0;

                    header.FindControl("txtSchoolTitle", true).Visible = checkVisible;
                    header.FindControl("txtSchoolAddress", true).Visible = checkVisible;
                    header.FindControl("txtSchoolPhone", true).Visible = checkVisible;
                    header.FindControl("txtSchoolWebsite", true).Visible = checkVisible;



                }
            }

        }

        /// <summary>
        /// Handler for the group header, which groups rows ascending by GroupingNumber as set in
        /// InitializeComponent.
        /// </summary>
        private void groupGroupingNumber_BeforePrint(object sender, PrintEventArgs e) {

            // Both modes are set only in mixed mode. There the page header already shows the logo
            // and the address block, switched per page, so the group header is cancelled to keep
            // the first page from printing them twice.
            if (!string.IsNullOrEmpty(ShowAddressMode) && !string.IsNullOrEmpty(ShowLogoMode)) {

                // Cancelling skips printing this instance of the band and leaves the band's
                // Visible setting unchanged.
                e.Cancel = true;
            }
        }

        /// <summary>
        /// Runs once per page item row of the nested band; the panel is a single control whose
        /// contents are swapped for each row.
        /// </summary>
        private void xrPanelTarget_BeforePrint(object sender, PrintEventArgs e) {

            XRPanel targetPanel = sender as XRPanel;

            // Inside the panel, the current row is a page item rather than the top-level query
            // row.
            MultiPartFormPageItem.Full pageItem = targetPanel.Report.GetCurrentRow() as MultiPartFormPageItem.Full;

            // MPFHelper.GetType picks the view from the item's MPFBaseID, so each page item can
            // use a different view.
            MPFViewBase view = MPFHelper.GetType(pageItem.MPFBaseID);
            // The view needs the panel width before EmitOutput so it can lay out to it. Each
            // emitted control is then stretched to that same width.
            view.PanelWidthF = targetPanel.WidthF; 

            // EmitOutput receives the item id, the instance id and the item's two data
            // collections. The instance id must have a value, because .Value is read.
            MPFOutput output = view.EmitOutput(pageItem.MultiPartFormPageItemID, pageItem.MultiPartFormInstanceID.Value, pageItem.Datas, pageItem.PageItemDatas);
            if (output != null) {
                foreach (XRControl xrc in output.Controls) {
                    xrc.WidthF = targetPanel.WidthF;
                }
            }

            // The same panel is reused for every page item row, so the previous row's controls
            // must be removed first or they would pile up.
            targetPanel.Controls.Clear();
            // A null output leaves the panel empty for this row, so the row prints only its title
            // label.
            if (output != null) {
                targetPanel.Controls.AddRange(output.Controls.ToArray());
            }


        }

        private void Detail2_BeforePrint(object sender, PrintEventArgs e) {
        }

        /// <summary>
        /// Runs after the document is built, so it sees every generated page and brick.
        /// </summary>
        private void MultiPartFormsReport_AfterPrint(object sender, EventArgs e) {

            // Tolerance for the float comparison of brick tops with page tops.
            float fDelta = 0.001f;

            foreach (Page page in Pages) {

                // The printable area of this page; its Y is the top edge that bricks are compared
                // against.
                RectangleF usefulPageRect = ((DevExpress.DocumentView.IPage)page).UsefulPageRectF;

                //Use a nested iterator in order to avoid further processing of an already marked brick
                var iterator = new NestedBrickIterator((IList)page.InnerBricks);
                while (iterator.MoveNext()) {
                    // A table cell brick whose top lies within 0.001 of the top of the printable
                    // area gets a top border. A table split across pages then starts each
                    // continuation page with a closed edge.
                    if (iterator.CurrentBrick is VisualBrick && ((VisualBrick)iterator.CurrentBrick).BrickOwner is XRTableCell) {
                        RectangleF brickRectangle = page.GetBrickBounds((DevExpress.XtraPrinting.Brick)(VisualBrick)iterator.CurrentBrick);
                        // Worked example: with a printable top at Y 20, a cell brick at 20.0005
                        // falls inside [19.999, 20.001) and gets a top border, while one at 20.01
                        // does not. The |= keeps any sides already set.
                        if (brickRectangle.Y >= usefulPageRect.Y - fDelta && brickRectangle.Y < usefulPageRect.Y + fDelta)
                            ((VisualBrick)iterator.CurrentBrick).Sides |= BorderSide.Top;
                    }
                }

            }

        }



        #region reportsetup

        /// <summary>
        /// Runs once before printing and switches on the optional parts. Every band and control it
        /// touches starts out hidden in InitializeComponent.
        /// </summary>
        private void MultiPartFormsReport_BeforePrint(object sender, PrintEventArgs e) {
            
                
            // report.DataSource is read directly. The designer's objectDataSource1 is not a
            // List<MultiPartFormsQuery>, so ds stays null unless DataSource has been replaced by
            // such a list.
            var report = sender as XtraReport;
            
            // retreive datasource
            var ds = report.DataSource as List<MultiPartFormsQuery>;

            // Every header and footer option is read from the first row only. A missing, non-list
            // or empty data source leaves all optional parts hidden as designed.
            if (ds != null && ds.Count > 0) {

                // Fetched once here and reused for the logo loads below.
                var session = System.Web.HttpContext.Current;

                // Without a current HTTP request, MapPath is unavailable, so no watermark or logo
                // is loaded.
                if (session != null) {

                    if (ds.First().IncludeWatermark) {

                        // MapPath turns the application-relative watermark path into a file system
                        // path.
                        string fileUrl = HttpContext.Current.Server.MapPath(_watermark_location);

                        // A missing watermark file is skipped without error, leaving the report
                        // with no watermark.
                        if (System.IO.File.Exists(fileUrl)) {
                            this.Watermark.Image = new Bitmap(fileUrl);
                            // ImageTransparency runs from 0 (opaque) to 255, so 80 leaves the
                            // watermark mostly visible.
                            this.Watermark.ImageTransparency = 80;
                        }
                    }



                }

                // With neither address nor logo requested, both header bands stay off.
                if ((string.IsNullOrEmpty(ds.First().ShowAddress) || ds.First().ShowAddress == "None") && (string.IsNullOrEmpty(ds.First().ShowLogo) || ds.First().ShowLogo == "None")) {


                    PageHeader.Visible = false;

                    groupGroupingNumber.Visible = false;
                } else {

                    // This branch handles the logo alone, or logo and address in the same mode.
                    // Mixed modes are handled further down.
                    if (string.IsNullOrEmpty(ds.First().ShowAddress) || ds.First().ShowAddress == "None" || ds.First().ShowAddress == ds.First().ShowLogo) {
                        // Same-mode "EveryPage": the logo goes into the page header's picLogo1.
                        if (ds.First().ShowLogo == "EveryPage") {
                            // all mpf now appear to have logos...even they starndard documents...total width 329, after that text is inited at 329.58

                            PageHeader.Visible = true;

                            // so let's try to load the picture each time we run into this instance..


                            Bitmap bmp = null;

                            // Without a request, the page header is still made visible, but
                            // picLogo1 stays hidden and has no image.
                            if (session != null) {

                                string fileUrl = session.Server.MapPath("~/client-assets/images/logos/logo-admin-wide-sm.png");



                                // If the logo file is missing, the picture box keeps its designed
                                // hidden state.
                                if (System.IO.File.Exists(fileUrl)) {
                                    bmp = new Bitmap(fileUrl);
                                    picLogo1.Image = bmp;

                                    // The 329 × 101 frame matches the designed picture box (329.58
                                    // × 101.21). The text column starts at x = 329.58 and is
                                    // 458.42 wide, ending at 788, the full width between the 32
                                    // and 30 margins.
                                    picLogo1.SizeF = DevExpressReportWrapper.GetPictureSize(picLogo1, XRPictureBox_width: 329.0f, XRPictureBox_height: 101.0f);
                                    // Made visible only after its image has been set.
                                    picLogo1.Visible = true;

                                }

                            }
                        } else if (ds.First().ShowLogo == "HeaderOnly") {
                            // "HeaderOnly" uses the group header, which prints once per
                            // GroupingNumber group instead of on every page.
                            groupGroupingNumber.Visible = true;

                            // so let's try to load the picture each time we run into this instance..


                            Bitmap bmp = null;

                            if (session != null) {

                                string fileUrl = session.Server.MapPath("~/client-assets/images/logos/logo-admin-wide-sm.png");

                                if (System.IO.File.Exists(fileUrl)) {
                                    bmp = new Bitmap(fileUrl);
                                    // Each print run creates a new Bitmap from the file.
                                    groupPicLogo.Image = bmp;

                                    // Uses the same 329 × 101 frame as the page header logo,
                                    // matching groupPicLogo's designed 329.58 × 101.21.
                                    groupPicLogo.SizeF = DevExpressReportWrapper.GetPictureSize(groupPicLogo, XRPictureBox_width: 329.0f, XRPictureBox_height: 101.0f);




                                    groupPicLogo.Visible = true;
                                }
                            }





                        }
                    }

                    // This branch handles the address alone, or address and logo in the same mode.
                    if (string.IsNullOrEmpty(ds.First().ShowLogo) || ds.First().ShowLogo == "None" || ds.First().ShowAddress == ds.First().ShowLogo) {
                        // In this branch ShowAddressMode is stored but ShowLogoMode stays null. As
                        // a result PageHeader_BeforePrint toggles nothing, and the group header is
                        // never cancelled.
                        if (ds.First().ShowAddress == "EveryPage") {
                            ShowAddressMode = ds.First().ShowAddress;

                            this.PageHeader.Visible = true;
                            txtSchoolTitle.Visible = true;
                            txtSchoolAddress.Visible = true;
                            txtSchoolPhone.Visible = true;
                            txtSchoolWebsite.Visible = true;
                        } else if (ds.First().ShowAddress == "HeaderOnly") {
                            // HeaderOnly address: the group header prints the school block once
                            // per GroupingNumber group.
                            groupGroupingNumber.Visible = true;

                            txtGroupSchoolTitle.Visible = true;
                            txtGroupSchoolAddress.Visible = true;
                            txtGroupSchoolPhone.Visible = true;
                            txtGroupSchoolWebsite.Visible = true;
                        }
                    }



                    // In mixed mode both bands are enabled, and both pictures and both address
                    // blocks are filled in. PageHeader_BeforePrint and
                    // groupGroupingNumber_BeforePrint then choose what actually prints on each
                    // page.
                    if (ds.First().ShowAddress != ds.First().ShowLogo) {
                        // A None or empty value on either side means one part alone, which is
                        // already handled above, so nothing more happens here.
                        if (!string.IsNullOrEmpty(ds.First().ShowAddress) && ds.First().ShowAddress != "None") {
                            if (!string.IsNullOrEmpty(ds.First().ShowLogo) && ds.First().ShowLogo != "None") {

                                this.PageHeader.Visible = true;
                                this.groupGroupingNumber.Visible = true;

                                // PageHeader_BeforePrint and groupGroupingNumber_BeforePrint read
                                // these two fields while the pages print.
                                this.ShowAddressMode = ds.First().ShowAddress;
                                this.ShowLogoMode = ds.First().ShowLogo;

                                // so let's try to load the picture each time we run into this instance..


                                Bitmap bmp = null;

                                if (session != null) {

                                    string fileUrl = session.Server.MapPath("~/client-assets/images/logos/logo-admin-wide-sm.png");



                                    if (System.IO.File.Exists(fileUrl)) {
                                        // picLogo1 is the copy that can print in this mode,
                                        // because the group header is cancelled whenever both
                                        // modes are set.
                                        bmp = new Bitmap(fileUrl);
                                        picLogo1.Image = bmp;

                                        picLogo1.SizeF = DevExpressReportWrapper.GetPictureSize(picLogo1, XRPictureBox_width: 329.0f, XRPictureBox_height: 101.0f);
                                        picLogo1.Visible = true;

                                        // The group picture gets its own Bitmap loaded from the
                                        // same file instead of sharing the page header's instance.
                                        bmp = new Bitmap(fileUrl);
                                        groupPicLogo.Image = bmp;

                                        groupPicLogo.SizeF = DevExpressReportWrapper.GetPictureSize(groupPicLogo, XRPictureBox_width: 329.0f, XRPictureBox_height: 101.0f);
                                        groupPicLogo.Visible = true;
                                    }
                                }

                                this.ShowAddressMode = ds.First().ShowAddress;
                                this.PageHeader.Visible = true;
                                // The page header's address labels start visible.
                                // PageHeader_BeforePrint hides them after an instance's first page
                                // when the address mode is HeaderOnly.
                                txtSchoolTitle.Visible = true;
                                txtSchoolAddress.Visible = true;
                                txtSchoolPhone.Visible = true;
                                txtSchoolWebsite.Visible = true;

                                this.groupGroupingNumber.Visible = true;
                                txtGroupSchoolTitle.Visible = true;
                                txtGroupSchoolAddress.Visible = true;
                                txtGroupSchoolPhone.Visible = true;
                                txtGroupSchoolWebsite.Visible = true;
                            }

                        }
                    }
                }



                // Only a true value shows the "Page {0} of {1}" footer label; anything else leaves
                // it hidden.
                if (ds.First().ShowPageNumbers == true) {
                    xrPageInfo2.Visible = true;
                }

                // The footer shows only when the caller passes IsUnofficial as a boolean true. A
                // missing key or a value of any other type leaves it hidden.
                if (this.ParametersFromCaller.ContainsKey("IsUnofficial") && (this.ParametersFromCaller["IsUnofficial"] as bool?) == true) {
                    txtUnofficial.Visible = true;
                }
            }
            

        }

        #endregion

        #region Designer

        /// <summary> 
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing) {
            // The components container, and the object data source registered with it, is disposed
            // only when disposing is true; the base class is released in both cases.
            if (disposing && (components != null)) {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent() {
            this.components = new System.ComponentModel.Container();
            this.Detail = new DevExpress.XtraReports.UI.DetailBand();
            this.xrLabel5 = new DevExpress.XtraReports.UI.XRLabel();
            this.xrLabel2 = new DevExpress.XtraReports.UI.XRLabel();
            this.xrLabel1 = new DevExpress.XtraReports.UI.XRLabel();
            this.TopMargin = new DevExpress.XtraReports.UI.TopMarginBand();
            this.txtSchoolPhone = new DevExpress.XtraReports.UI.XRLabel();
            this.txtSchoolWebsite = new DevExpress.XtraReports.UI.XRLabel();
            this.picLogo1 = new DevExpress.XtraReports.UI.XRPictureBox();
            this.txtSchoolAddress = new DevExpress.XtraReports.UI.XRLabel();
            this.BottomMargin = new DevExpress.XtraReports.UI.BottomMarginBand();
            this.xrPageInfo2 = new DevExpress.XtraReports.UI.XRPageInfo();
            this.DetailReport = new DevExpress.XtraReports.UI.DetailReportBand();
            this.Detail1 = new DevExpress.XtraReports.UI.DetailBand();
            this.lblVerified = new DevExpress.XtraReports.UI.XRLabel();
            this.xrLabel3 = new DevExpress.XtraReports.UI.XRLabel();
            this.DetailReport1 = new DevExpress.XtraReports.UI.DetailReportBand();
            this.Detail2 = new DevExpress.XtraReports.UI.DetailBand();
            this.xrLabel4 = new DevExpress.XtraReports.UI.XRLabel();
            this.xrPanelTarget = new DevExpress.XtraReports.UI.XRPanel();
            this.objectDataSource1 = new DevExpress.DataAccess.ObjectBinding.ObjectDataSource(this.components);
            this.VerifiedDisplay = new DevExpress.XtraReports.UI.CalculatedField();
            this.PageHeader = new DevExpress.XtraReports.UI.PageHeaderBand();
            this.txtSchoolTitle = new DevExpress.XtraReports.UI.XRLabel();
            this.PageFooter = new DevExpress.XtraReports.UI.PageFooterBand();
            this.txtUnofficial = new DevExpress.XtraReports.UI.XRLabel();
            this.groupGroupingNumber = new DevExpress.XtraReports.UI.GroupHeaderBand();
            this.txtGroupSchoolPhone = new DevExpress.XtraReports.UI.XRLabel();
            this.txtGroupSchoolWebsite = new DevExpress.XtraReports.UI.XRLabel();
            this.txtGroupSchoolTitle = new DevExpress.XtraReports.UI.XRLabel();
            this.txtGroupSchoolAddress = new DevExpress.XtraReports.UI.XRLabel();
            this.groupPicLogo = new DevExpress.XtraReports.UI.XRPictureBox();
            ((System.ComponentModel.ISupportInitialize)(this.objectDataSource1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this)).BeginInit();
            // 
            // Detail
            // 
            this.Detail.Controls.AddRange(new DevExpress.XtraReports.UI.XRControl[] {
            this.xrLabel5,
            this.xrLabel2,
            this.xrLabel1});
            this.Detail.HeightF = 88.5417F;
            this.Detail.Name = "Detail";
            this.Detail.Padding = new DevExpress.XtraPrinting.PaddingInfo(0, 0, 0, 0, 100F);
            this.Detail.TextAlignment = DevExpress.XtraPrinting.TextAlignment.TopLeft;
            // 
            // xrLabel5
            // 
            this.xrLabel5.ExpressionBindings.AddRange(new DevExpress.XtraReports.UI.ExpressionBinding[] {
            new DevExpress.XtraReports.UI.ExpressionBinding("BeforePrint", "Text", "[Description]")});
            this.xrLabel5.Font = new System.Drawing.Font("Arial", 14F, System.Drawing.FontStyle.Italic);
            this.xrLabel5.LocationFloat = new DevExpress.Utils.PointFloat(0F, 32.37498F);
            this.xrLabel5.Name = "xrLabel5";
            this.xrLabel5.Padding = new DevExpress.XtraPrinting.PaddingInfo(2, 2, 0, 0, 100F);
            this.xrLabel5.SizeF = new System.Drawing.SizeF(788F, 32.38F);
            this.xrLabel5.StylePriority.UseFont = false;
            this.xrLabel5.StylePriority.UseTextAlignment = false;
            this.xrLabel5.TextAlignment = DevExpress.XtraPrinting.TextAlignment.TopRight;
            // 
            // xrLabel2
            // 
            this.xrLabel2.ExpressionBindings.AddRange(new DevExpress.XtraReports.UI.ExpressionBinding[] {
            new DevExpress.XtraReports.UI.ExpressionBinding("BeforePrint", "Text", "[ParentTitle]")});
            this.xrLabel2.Font = new System.Drawing.Font("Arial", 12F);
            this.xrLabel2.LocationFloat = new DevExpress.Utils.PointFloat(0F, 64.75499F);
            this.xrLabel2.Name = "xrLabel2";
            this.xrLabel2.Padding = new DevExpress.XtraPrinting.PaddingInfo(2, 2, 0, 0, 100F);
            this.xrLabel2.SizeF = new System.Drawing.SizeF(788.0001F, 21.95834F);
            this.xrLabel2.StylePriority.UseFont = false;
            this.xrLabel2.StylePriority.UseTextAlignment = false;
            this.xrLabel2.TextAlignment = DevExpress.XtraPrinting.TextAlignment.TopRight;
            // 
            // xrLabel1
            // 
            this.xrLabel1.CanShrink = true;
            this.xrLabel1.ExpressionBindings.AddRange(new DevExpress.XtraReports.UI.ExpressionBinding[] {
            new DevExpress.XtraReports.UI.ExpressionBinding("BeforePrint", "Text", "[Title]")});
            this.xrLabel1.Font = new System.Drawing.Font("Arial", 14F, System.Drawing.FontStyle.Bold);
            this.xrLabel1.LocationFloat = new DevExpress.Utils.PointFloat(0F, 0F);
            this.xrLabel1.Name = "xrLabel1";
            this.xrLabel1.Padding = new DevExpress.XtraPrinting.PaddingInfo(2, 2, 0, 0, 100F);
            this.xrLabel1.SizeF = new System.Drawing.SizeF(788F, 32.375F);
            this.xrLabel1.StylePriority.UseFont = false;
            this.xrLabel1.StylePriority.UseTextAlignment = false;
            this.xrLabel1.TextAlignment = DevExpress.XtraPrinting.TextAlignment.TopRight;
            // 
            // TopMargin
            // 
            this.TopMargin.HeightF = 20F;
            this.TopMargin.Name = "TopMargin";
            this.TopMargin.Padding = new DevExpress.XtraPrinting.PaddingInfo(0, 0, 0, 0, 100F);
            this.TopMargin.TextAlignment = DevExpress.XtraPrinting.TextAlignment.TopLeft;
            this.TopMargin.Visible = false;
            // 
            // txtSchoolPhone
            // 
            this.txtSchoolPhone.ExpressionBindings.AddRange(new DevExpress.XtraReports.UI.ExpressionBinding[] {
            new DevExpress.XtraReports.UI.ExpressionBinding("BeforePrint", "Text", "[SchoolPhoneNumber]")});
            this.txtSchoolPhone.LocationFloat = new DevExpress.Utils.PointFloat(329.5832F, 55.21F);
            this.txtSchoolPhone.Name = "txtSchoolPhone";
            this.txtSchoolPhone.Padding = new DevExpress.XtraPrinting.PaddingInfo(2, 2, 0, 0, 100F);
            this.txtSchoolPhone.SizeF = new System.Drawing.SizeF(458.4166F, 23F);
            this.txtSchoolPhone.StylePriority.UseTextAlignment = false;
            this.txtSchoolPhone.TextAlignment = DevExpress.XtraPrinting.TextAlignment.TopRight;
            this.txtSchoolPhone.Visible = false;
            // 
            // txtSchoolWebsite
            // 
            this.txtSchoolWebsite.ExpressionBindings.AddRange(new DevExpress.XtraReports.UI.ExpressionBinding[] {
            new DevExpress.XtraReports.UI.ExpressionBinding("BeforePrint", "Text", "[SchoolWebsiteUrl]")});
            this.txtSchoolWebsite.LocationFloat = new DevExpress.Utils.PointFloat(329.5832F, 78.21001F);
            this.txtSchoolWebsite.Name = "txtSchoolWebsite";
            this.txtSchoolWebsite.Padding = new DevExpress.XtraPrinting.PaddingInfo(2, 2, 0, 0, 100F);
            this.txtSchoolWebsite.SizeF = new System.Drawing.SizeF(458.4166F, 23F);
            this.txtSchoolWebsite.StylePriority.UseTextAlignment = false;
            this.txtSchoolWebsite.TextAlignment = DevExpress.XtraPrinting.TextAlignment.TopRight;
            this.txtSchoolWebsite.Visible = false;
            // 
            // picLogo1
            // 
            this.picLogo1.LocationFloat = new DevExpress.Utils.PointFloat(0F, 0F);
            this.picLogo1.Name = "picLogo1";
            this.picLogo1.SizeF = new System.Drawing.SizeF(329.5832F, 101.21F);
            this.picLogo1.Visible = false;
            // 
            // txtSchoolAddress
            // 
            this.txtSchoolAddress.ExpressionBindings.AddRange(new DevExpress.XtraReports.UI.ExpressionBinding[] {
            new DevExpress.XtraReports.UI.ExpressionBinding("BeforePrint", "Text", "[SchoolAddressDisplay]")});
            this.txtSchoolAddress.LocationFloat = new DevExpress.Utils.PointFloat(329.5834F, 32.21F);
            this.txtSchoolAddress.Name = "txtSchoolAddress";
            this.txtSchoolAddress.Padding = new DevExpress.XtraPrinting.PaddingInfo(2, 2, 0, 0, 100F);
            this.txtSchoolAddress.SizeF = new System.Drawing.SizeF(458.4166F, 23F);
            this.txtSchoolAddress.StylePriority.UseTextAlignment = false;
            this.txtSchoolAddress.TextAlignment = DevExpress.XtraPrinting.TextAlignment.TopRight;
            this.txtSchoolAddress.Visible = false;
            // 
            // BottomMargin
            // 
            this.BottomMargin.HeightF = 20F;
            this.BottomMargin.Name = "BottomMargin";
            this.BottomMargin.Padding = new DevExpress.XtraPrinting.PaddingInfo(0, 0, 0, 0, 100F);
            this.BottomMargin.TextAlignment = DevExpress.XtraPrinting.TextAlignment.TopLeft;
            this.BottomMargin.Visible = false;
            // 
            // xrPageInfo2
            // 
            this.xrPageInfo2.ExpressionBindings.AddRange(new DevExpress.XtraReports.UI.ExpressionBinding[] {
            new DevExpress.XtraReports.UI.ExpressionBinding("BeforePrint", "Tag", "[StudentNameDisplay]")});
            this.xrPageInfo2.LocationFloat = new DevExpress.Utils.PointFloat(650.1668F, 0F);
            this.xrPageInfo2.Name = "xrPageInfo2";
            this.xrPageInfo2.Padding = new DevExpress.XtraPrinting.PaddingInfo(2, 2, 0, 0, 100F);
            this.xrPageInfo2.RunningBand = this.DetailReport;
            this.xrPageInfo2.SizeF = new System.Drawing.SizeF(137.8334F, 19.69236F);
            this.xrPageInfo2.StylePriority.UseTextAlignment = false;
            this.xrPageInfo2.TextAlignment = DevExpress.XtraPrinting.TextAlignment.BottomRight;
            this.xrPageInfo2.TextFormatString = "Page {0} of {1}";
            this.xrPageInfo2.Visible = false;
            // 
            // DetailReport
            // 
            this.DetailReport.Bands.AddRange(new DevExpress.XtraReports.UI.Band[] {
            this.Detail1,
            this.DetailReport1});
            this.DetailReport.DataMember = "Pages";
            this.DetailReport.DataSource = this.objectDataSource1;
            this.DetailReport.Level = 0;
            this.DetailReport.Name = "DetailReport";
            this.DetailReport.PageBreak = DevExpress.XtraReports.UI.PageBreak.AfterBandExceptLastEntry;
            // 
            // Detail1
            // 
            this.Detail1.Controls.AddRange(new DevExpress.XtraReports.UI.XRControl[] {
            this.lblVerified,
            this.xrLabel3});
            this.Detail1.HeightF = 49.58335F;
            this.Detail1.Name = "Detail1";
            // 
            // lblVerified
            // 
            this.lblVerified.ExpressionBindings.AddRange(new DevExpress.XtraReports.UI.ExpressionBinding[] {
            new DevExpress.XtraReports.UI.ExpressionBinding("BeforePrint", "Text", "[VerifiedDisplay]"),
            new DevExpress.XtraReports.UI.ExpressionBinding("BeforePrint", "ForeColor", "Iif([Pages.PageItems.Verified] == True, \'0, 128, 0\', [Pages.PageItems.Verified]==Fa" +
                    "lse, \'192, 0, 0\', ?)"),
            new DevExpress.XtraReports.UI.ExpressionBinding("BeforePrint", "Visible", "Iif([Pages.PageItems.ShowVerified] == True, \'True\', ?)")});
            this.lblVerified.Font = new System.Drawing.Font("Arial", 9.75F);
            this.lblVerified.LocationFloat = new DevExpress.Utils.PointFloat(710.9169F, 21.25002F);
            this.lblVerified.Name = "lblVerified";
            this.lblVerified.Padding = new DevExpress.XtraPrinting.PaddingInfo(2, 2, 0, 0, 100F);
            this.lblVerified.SizeF = new System.Drawing.SizeF(77.08319F, 28.33333F);
            this.lblVerified.StylePriority.UseFont = false;
            this.lblVerified.StylePriority.UseTextAlignment = false;
            this.lblVerified.TextAlignment = DevExpress.XtraPrinting.TextAlignment.TopRight;
            this.lblVerified.Visible = false;
            // 
            // xrLabel3
            // 
            this.xrLabel3.ExpressionBindings.AddRange(new DevExpress.XtraReports.UI.ExpressionBinding[] {
            new DevExpress.XtraReports.UI.ExpressionBinding("BeforePrint", "Text", "[Title]")});
            this.xrLabel3.Font = new System.Drawing.Font("Arial", 14F, System.Drawing.FontStyle.Bold);
            this.xrLabel3.LocationFloat = new DevExpress.Utils.PointFloat(0F, 21.25002F);
            this.xrLabel3.Name = "xrLabel3";
            this.xrLabel3.Padding = new DevExpress.XtraPrinting.PaddingInfo(2, 2, 0, 0, 100F);
            this.xrLabel3.SizeF = new System.Drawing.SizeF(710.9168F, 28.33332F);
            this.xrLabel3.StylePriority.UseFont = false;
            // 
            // DetailReport1
            // 
            this.DetailReport1.Bands.AddRange(new DevExpress.XtraReports.UI.Band[] {
            this.Detail2});
            this.DetailReport1.DataMember = "Pages.PageItems";
            this.DetailReport1.DataSource = this.objectDataSource1;
            this.DetailReport1.Level = 0;
            this.DetailReport1.Name = "DetailReport1";
            // 
            // Detail2
            // 
            this.Detail2.Controls.AddRange(new DevExpress.XtraReports.UI.XRControl[] {
            this.xrLabel4,
            this.xrPanelTarget});
            this.Detail2.HeightF = 56.44215F;
            this.Detail2.Name = "Detail2";
            this.Detail2.BeforePrint += new System.Drawing.Printing.PrintEventHandler(this.Detail2_BeforePrint);
            // 
            // xrLabel4
            // 
            this.xrLabel4.ExpressionBindings.AddRange(new DevExpress.XtraReports.UI.ExpressionBinding[] {
            new DevExpress.XtraReports.UI.ExpressionBinding("BeforePrint", "Text", "[Title]")});
            this.xrLabel4.Font = new System.Drawing.Font("Arial", 12F);
            this.xrLabel4.LocationFloat = new DevExpress.Utils.PointFloat(9.536743E-05F, 6.162262F);
            this.xrLabel4.Name = "xrLabel4";
            this.xrLabel4.Padding = new DevExpress.XtraPrinting.PaddingInfo(2, 2, 0, 0, 100F);
            this.xrLabel4.ProcessNullValues = DevExpress.XtraReports.UI.ValueSuppressType.SuppressAndShrink;
            this.xrLabel4.SizeF = new System.Drawing.SizeF(788F, 19.21631F);
            this.xrLabel4.StylePriority.UseFont = false;
            // 
            // xrPanelTarget
            // 
            this.xrPanelTarget.KeepTogether = false;
            this.xrPanelTarget.LocationFloat = new DevExpress.Utils.PointFloat(8.365563E-05F, 25.37854F);
            this.xrPanelTarget.Name = "xrPanelTarget";
            this.xrPanelTarget.SizeF = new System.Drawing.SizeF(788F, 27.08333F);
            this.xrPanelTarget.BeforePrint += new System.Drawing.Printing.PrintEventHandler(this.xrPanelTarget_BeforePrint);
            // 
            // objectDataSource1
            // 
            this.objectDataSource1.DataSource = typeof(Galsanex.Platform.Application.Reporting.ReportDatasources.MultiPartForms.MultiPartFormsQuery);
            this.objectDataSource1.Name = "objectDataSource1";
            // 
            // VerifiedDisplay
            // 
            this.VerifiedDisplay.Expression = "Iif([Pages.PageItems.Verified], \'Verified\', \'Unverified\')";
            this.VerifiedDisplay.Name = "VerifiedDisplay";
            // 
            // PageHeader
            // 
            this.PageHeader.Controls.AddRange(new DevExpress.XtraReports.UI.XRControl[] {
            this.picLogo1,
            this.txtSchoolAddress,
            this.txtSchoolTitle,
            this.txtSchoolWebsite,
            this.txtSchoolPhone});
            this.PageHeader.HeightF = 115.7933F;
            this.PageHeader.Name = "PageHeader";
            this.PageHeader.Visible = false;
            this.PageHeader.BeforePrint += new System.Drawing.Printing.PrintEventHandler(this.PageHeader_BeforePrint);
            // 
            // txtSchoolTitle
            // 
            this.txtSchoolTitle.ExpressionBindings.AddRange(new DevExpress.XtraReports.UI.ExpressionBinding[] {
            new DevExpress.XtraReports.UI.ExpressionBinding("BeforePrint", "Text", "[SchoolTitle]")});
            this.txtSchoolTitle.Font = new System.Drawing.Font("Arial", 14F, System.Drawing.FontStyle.Bold);
            this.txtSchoolTitle.LocationFloat = new DevExpress.Utils.PointFloat(329.5834F, 0F);
            this.txtSchoolTitle.Name = "txtSchoolTitle";
            this.txtSchoolTitle.Padding = new DevExpress.XtraPrinting.PaddingInfo(2, 2, 0, 0, 100F);
            this.txtSchoolTitle.SizeF = new System.Drawing.SizeF(458.4166F, 32.21F);
            this.txtSchoolTitle.StylePriority.UseFont = false;
            this.txtSchoolTitle.StylePriority.UseTextAlignment = false;
            this.txtSchoolTitle.TextAlignment = DevExpress.XtraPrinting.TextAlignment.TopRight;
            this.txtSchoolTitle.Visible = false;
            // 
            // PageFooter
            // 
            this.PageFooter.Controls.AddRange(new DevExpress.XtraReports.UI.XRControl[] {
            this.txtUnofficial,
            this.xrPageInfo2});
            this.PageFooter.HeightF = 19.69236F;
            this.PageFooter.Name = "PageFooter";
            // 
            // txtUnofficial
            // 
            this.txtUnofficial.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Bold);
            this.txtUnofficial.LocationFloat = new DevExpress.Utils.PointFloat(0.0001271566F, 0F);
            this.txtUnofficial.Name = "txtUnofficial";
            this.txtUnofficial.Padding = new DevExpress.XtraPrinting.PaddingInfo(2, 2, 0, 0, 100F);
            this.txtUnofficial.SizeF = new System.Drawing.SizeF(613.5418F, 19.69236F);
            this.txtUnofficial.StylePriority.UseFont = false;
            this.txtUnofficial.StylePriority.UseTextAlignment = false;
            this.txtUnofficial.Text = "*** UNOFFICIAL COPY (For Reference Only - Accuracy Guaranteed On Official Copy Onl" +
                "y) ***";
            this.txtUnofficial.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleLeft;
            this.txtUnofficial.Visible = false;
            // 
            // groupGroupingNumber
            // 
            this.groupGroupingNumber.Controls.AddRange(new DevExpress.XtraReports.UI.XRControl[] {
            this.txtGroupSchoolPhone,
            this.txtGroupSchoolWebsite,
            this.txtGroupSchoolTitle,
            this.txtGroupSchoolAddress,
            this.groupPicLogo});
            this.groupGroupingNumber.GroupFields.AddRange(new DevExpress.XtraReports.UI.GroupField[] {
            new DevExpress.XtraReports.UI.GroupField("GroupingNumber", DevExpress.XtraReports.UI.XRColumnSortOrder.Ascending)});
            this.groupGroupingNumber.HeightF = 112.6683F;
            this.groupGroupingNumber.Name = "groupGroupingNumber";
            this.groupGroupingNumber.Visible = false;
            this.groupGroupingNumber.BeforePrint += new System.Drawing.Printing.PrintEventHandler(this.groupGroupingNumber_BeforePrint);
            // 
            // txtGroupSchoolPhone
            // 
            this.txtGroupSchoolPhone.ExpressionBindings.AddRange(new DevExpress.XtraReports.UI.ExpressionBinding[] {
            new DevExpress.XtraReports.UI.ExpressionBinding("BeforePrint", "Text", "[SchoolPhoneNumber]")});
            this.txtGroupSchoolPhone.LocationFloat = new DevExpress.Utils.PointFloat(329.5832F, 55.20999F);
            this.txtGroupSchoolPhone.Name = "txtGroupSchoolPhone";
            this.txtGroupSchoolPhone.Padding = new DevExpress.XtraPrinting.PaddingInfo(2, 2, 0, 0, 100F);
            this.txtGroupSchoolPhone.SizeF = new System.Drawing.SizeF(458.4166F, 23F);
            this.txtGroupSchoolPhone.StylePriority.UseTextAlignment = false;
            this.txtGroupSchoolPhone.TextAlignment = DevExpress.XtraPrinting.TextAlignment.TopRight;
            this.txtGroupSchoolPhone.Visible = false;
            // 
            // txtGroupSchoolWebsite
            // 
            this.txtGroupSchoolWebsite.ExpressionBindings.AddRange(new DevExpress.XtraReports.UI.ExpressionBinding[] {
            new DevExpress.XtraReports.UI.ExpressionBinding("BeforePrint", "Text", "[SchoolWebsiteUrl]")});
            this.txtGroupSchoolWebsite.LocationFloat = new DevExpress.Utils.PointFloat(329.5832F, 78.21001F);
            this.txtGroupSchoolWebsite.Name = "txtGroupSchoolWebsite";
            this.txtGroupSchoolWebsite.Padding = new DevExpress.XtraPrinting.PaddingInfo(2, 2, 0, 0, 100F);
            this.txtGroupSchoolWebsite.SizeF = new System.Drawing.SizeF(458.4166F, 23F);
            this.txtGroupSchoolWebsite.StylePriority.UseTextAlignment = false;
            this.txtGroupSchoolWebsite.TextAlignment = DevExpress.XtraPrinting.TextAlignment.TopRight;
            this.txtGroupSchoolWebsite.Visible = false;
            // 
            // txtGroupSchoolTitle
            // 
            this.txtGroupSchoolTitle.ExpressionBindings.AddRange(new DevExpress.XtraReports.UI.ExpressionBinding[] {
            new DevExpress.XtraReports.UI.ExpressionBinding("BeforePrint", "Text", "[SchoolTitle]")});
            this.txtGroupSchoolTitle.Font = new System.Drawing.Font("Arial", 14F, System.Drawing.FontStyle.Bold);
            this.txtGroupSchoolTitle.LocationFloat = new DevExpress.Utils.PointFloat(329.5834F, 0F);
            this.txtGroupSchoolTitle.Name = "txtGroupSchoolTitle";
            this.txtGroupSchoolTitle.Padding = new DevExpress.XtraPrinting.PaddingInfo(2, 2, 0, 0, 100F);
            this.txtGroupSchoolTitle.SizeF = new System.Drawing.SizeF(458.4166F, 32.21F);
            this.txtGroupSchoolTitle.StylePriority.UseFont = false;
            this.txtGroupSchoolTitle.StylePriority.UseTextAlignment = false;
            this.txtGroupSchoolTitle.TextAlignment = DevExpress.XtraPrinting.TextAlignment.TopRight;
            this.txtGroupSchoolTitle.Visible = false;
            // 
            // txtGroupSchoolAddress
            // 
            this.txtGroupSchoolAddress.ExpressionBindings.AddRange(new DevExpress.XtraReports.UI.ExpressionBinding[] {
            new DevExpress.XtraReports.UI.ExpressionBinding("BeforePrint", "Text", "[SchoolAddressDisplay]")});
            this.txtGroupSchoolAddress.LocationFloat = new DevExpress.Utils.PointFloat(329.5834F, 32.21F);
            this.txtGroupSchoolAddress.Name = "txtGroupSchoolAddress";
            this.txtGroupSchoolAddress.Padding = new DevExpress.XtraPrinting.PaddingInfo(2, 2, 0, 0, 100F);
            this.txtGroupSchoolAddress.SizeF = new System.Drawing.SizeF(458.4166F, 23F);
            this.txtGroupSchoolAddress.StylePriority.UseTextAlignment = false;
            this.txtGroupSchoolAddress.TextAlignment = DevExpress.XtraPrinting.TextAlignment.TopRight;
            this.txtGroupSchoolAddress.Visible = false;
            // 
            // groupPicLogo
            // 
            this.groupPicLogo.LocationFloat = new DevExpress.Utils.PointFloat(0F, 0F);
            this.groupPicLogo.Name = "groupPicLogo";
            this.groupPicLogo.SizeF = new System.Drawing.SizeF(329.5832F, 101.21F);
            this.groupPicLogo.Visible = false;
            // 
            // MultiPartFormsReport
            // 
            this.Bands.AddRange(new DevExpress.XtraReports.UI.Band[] {
            this.Detail,
            this.TopMargin,
            this.BottomMargin,
            this.DetailReport,
            this.PageHeader,
            this.PageFooter,
            this.groupGroupingNumber});
            this.CalculatedFields.AddRange(new DevExpress.XtraReports.UI.CalculatedField[] {
            this.VerifiedDisplay});
            this.ComponentStorage.AddRange(new System.ComponentModel.IComponent[] {
            this.objectDataSource1});
            this.DataSource = this.objectDataSource1;
            this.Font = new System.Drawing.Font("Arial", 9.75F);
            this.Margins = new System.Drawing.Printing.Margins(32, 30, 20, 20);
            this.Version = "17.2";
            this.BeforePrint += new System.Drawing.Printing.PrintEventHandler(this.MultiPartFormsReport_BeforePrint);
            this.AfterPrint += new System.EventHandler(this.MultiPartFormsReport_AfterPrint);
            ((System.ComponentModel.ISupportInitialize)(this.objectDataSource1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this)).EndInit();

        }
        #endregion

        #endregion Designer
    }
}
