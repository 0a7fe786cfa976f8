/*
 * Base class for DevExpress reports whose subclasses opt into features by overriding virtual
 * members that default to null, false or empty values. When the report asks for data,
 * OnDataSourceDemanded builds a parameters object from the report parameters, copies the filter
 * settings onto the data source, applies any overrides and binds the result as the report's
 * DataSource. If that result has no rows, every band is hidden and a notice is shown instead.
 * CompleteBuilder turns a typed list into an Excel builder through reflection. The duplex helpers
 * record which pages each keyed group spans during printing and then pad odd-length groups with
 * blank pages. GetPictureSize works out a display size that fits an image into a box.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using DevExpress.XtraReports.UI;
using System.IO;
using System.Collections;
using DevExpress.XtraReports.Parameters;
using Parameter = DevExpress.XtraReports.Parameters.Parameter;
using System.Drawing;
using System.Reflection;
using Galsanex.Common.Lib.Helpers;
using Galsanex.Common.Excel.Lib;
using Galsanex.Common.Lib;
using Galsanex.Common.Lib.Validation;
using Galsanex.Common.Admin.Views;
using DevExpress.XtraPrinting;
using System.Net;
using System.Globalization;

namespace Galsanex.Platform.Application.Reporting
{
    public partial class DevExpressReportWrapper : XtraReport
    {
        public const string SeparatorToken = "__SEPARATOR:";
        public const string InformationToken = "__INFORMATION:";
        /// <summary>
        /// Created by InitializeComponent, which adds it as the report's only band.
        /// </summary>
        private DevExpress.XtraReports.UI.DetailBand detailBand1;

        /// <summary>
        /// Reports that set CanExportToExcel are expected to override this; the base version always
        /// throws.
        /// </summary>
        public virtual LantaDexBuilder GetExportBuilder(object ObjectData)
        {
            throw new Exception("The report cannot be exported to Excel because it does not have its Export Builder defined.");
        }

        /// <summary>
        /// Used by OnDataSourceDemanded in place of the report's own Parameters collection whenever
        /// that collection is empty.
        /// </summary>
        public ParameterCollection AutoParameters { get; set; }
        /// <summary>
        /// When this stays null, OnDataSourceDemanded leaves DataSource untouched and Validate
        /// reports success.
        /// </summary>
        public virtual IReportDatasource ReportDatasource { get { return null; } }
        /// <summary>
        /// Keys name properties of the parameters object built in OnDataSourceDemanded. Their
        /// values are written after the report parameters are copied in, so they take precedence.
        /// Keys with no matching property are skipped.
        /// </summary>
        public virtual ParameterDictionary ParameterValueOverride { get { return null; } }
        public QueryModifier Modifiers { get; set; }
        public ParameterDictionary ParametersFromCaller { get; set; }
        public virtual bool CanDesign { get { return false; } }
        public virtual bool CanPublish { get { return false; } }
        public virtual bool CanExportToExcel { get { return false; } }
        public virtual bool CanLaunchGrid { get { return false; } }
        public virtual Type LaunchGridView { get { return null; } }
        public virtual string LaunchGridStateCommand { get { return null; } }
        public virtual bool HidePreviewButon { get { return false; } }
        public virtual string NiceReportTitle { get { return null; } }
        public virtual string NiceFileName { get { return null; } }
        public List<ParameterDictionary> BulkActionCandidates { get; set; }
        public virtual string DocumentMetaDataReportType { get; set; }

        /// <summary>
        /// A null value makes IsSecure return true.
        /// </summary>
        public virtual ViewSecurity SecureWith { get { return null; } }

        #region Report Wrapper design fields

        /// <summary>
        /// Keys are field names, valuse are type of list. The type will be used to call PickListHelper.GetItemsForType() method.
        /// </summary>
        public virtual Dictionary<String, Type> PropertyPickListMap { get { return null; } }

        public virtual List<String> RequiredParameters { get { return null; } }

        /// <summary>
        /// Binds nice property names to parameters, apply on design view
        /// </summary>
        public virtual Dictionary<String, String> PropertyNiceNameMap { get { return null; } }

        ///<summary>
        ///Takes parameters from other field values,apply on design view
        ///</summary>
        public virtual  Dictionary<String, String> TemplateParameters { get { return null; } }

        /// <summary>
        /// Binds help text to parameters, apply on design view
        /// </summary>
        public virtual Dictionary<String, String> PropertyHelpText { get { return null; } }

        /// <summary>
        /// Binds default values to parameters, apply on design view
        /// </summary>
        public virtual Dictionary<String, Object> InitialValues { get { return null; } }

        /// <summary>
        /// Binds group of radio buttons, apply on design view
        /// </summary>
        public virtual Dictionary<String, List<PickListItem>> RadioGroups { get { return null; } }        

        /// <summary>
        /// Binds group of checkboxes, apply on design view
        /// </summary>
        public virtual Dictionary<String, List<PickListItem>> CheckboxGroups { get { return null; } }

        /// <summary>
        /// Binds parameters to textarea, apply on design view
        /// </summary>
        public virtual List<string> TextAreas { get { return null; } }

        /// <summary>
        /// Binds data aware fields together
        /// </summary>
        public virtual Dictionary<string,DataAwareChangeConfiguration> DataAwareness { get { return null; } }

        /// <summary>
        /// Binds dynamic picklists, drives JIT
        /// </summary>
        public virtual Dictionary<string, string> DynamicPickList { get { return null; } }
        
        /// <summary>
        /// Used to force dynamic picklists that are not lookups, normally this will force soemthign to be JIT
        /// </summary>
        public virtual List<string> PickListForceDynamic { get { return null; } }

        /// <summary>
        /// Forces the interface to treat an otherwise dynamic picklist as just another text box
        /// </summary>
        public virtual List<string> PickListForceJIT { get { return null; } }

        /// <summary>
        /// Tells the interface to hide this control - most likely then its value is provided by INIT or JIT, although it's not possible to predict user intention on this one
        /// </summary>
        public virtual List<string> Hidden { get { return null; } }

        public virtual string Instructions { get { return null; } }

        /// <summary>
        /// When true, OnDataSourceDemanded returns at once, so a DataSource assigned from outside
        /// is not replaced.
        /// </summary>
        public bool SingleReportOverrideMode { get; set; }
        #endregion

        /// <summary>
        /// Must be assigned before either duplex step runs, because both throw when it is null.
        /// Each entry is keyed by the Guid in a label's Tag.
        /// </summary>
        public List<DuplexShape> DuplexList {get; set; }

        #region DevExpress events

        protected override void OnBeforePrint(System.Drawing.Printing.PrintEventArgs e)
        {
            string tmp_path = StyleSheetPath;
            base.OnBeforePrint(e);
        }

        protected override void OnDataSourceDemanded(EventArgs e)
        {
            // Stops here so that an externally supplied DataSource survives.
            if (SingleReportOverrideMode) return; //Stop this from going any further.

            var ds = ReportDatasource;
            if (ds == null)
                return;

            // Reports built without designer parameters fall back to AutoParameters for their
            // values.
            ParameterCollection prms = (Parameters.Count == 0 ? AutoParameters : Parameters);
            object pobject = ds.GetParametersObject();
            // The returned object is what GetData receives, and it is also the target of the
            // reflection overrides below.
            object parms = DevExpressReportHelper.FillFromReportParameters(prms, pobject);
            
            // Filters are copied onto the data source before GetData so that the fetch can use
            // them.
            ds.PrimaryCustomFilter = PrimaryCustomFilter;
            ds.PrimarySystemFilter = PrimarySystemFilter;

            ds.SecondaryCustomFilter = SecondaryCustomFilter;
            ds.SecondarySystemFilter = SecondarySystemFilter;

            ParameterDictionary overides = ParameterValueOverride;
            if (overides != null)
            {
                Type t = parms.GetType();
                foreach (String key in overides.Keys)
                {
                    var prop = t.GetProperty(key);
                    if (prop != null)
                        prop.SetValue(parms, overides[key]);
                }
            }

            // Whatever GetData returns is bound directly; the counting below treats it as an
            // enumerable.
            var data = ds.GetData(parms);
            
            this.DataSource = data;

            // The report counts as empty when the bound data is null or enumerates zero items.
            // Counting walks the whole sequence once.
            bool DataSourceNull = false;
            if (this.DataSource == null)
                DataSourceNull = true;
            else
            {
                int dscount = 0;
                foreach (var item in (this.DataSource as IEnumerable))
                    dscount++;

                if (dscount == 0)
                    DataSourceNull = true;
            }

            if (DataSourceNull)
            {
                // Every band is hidden first, so nothing but the notice added below can render.
                foreach (Band item in this.Bands)
                    item.Visible = false;

                try
                {
                    //Default behavior show top band, if no other band is defined - and quite possibly even if one is defined.
                    Band top_band = this.Bands.Where(x => x is TopMarginBand).FirstOrDefault();
                    // Without a top margin band, all bands stay hidden and the page is blank. With
                    // one, its controls are replaced by a single bold label and it is made visible
                    // again.
                    if (top_band != null)
                    {
                        top_band.Controls.Clear();
                        top_band.Controls.Add(new XRLabel() { Text = "The report was empty.", WidthF = 250, Font = new Font("Arial", 16, FontStyle.Bold) });
                        top_band.Visible = true;
                    }
                }
                catch
                {
                    //Something went wring show all bands.
                    foreach (Band item in this.Bands)
                        item.Visible = true;
                }
            }
        }
        #endregion

        #region Platform Wide Write To Disk
        /// <summary>
        /// Default no-op that reports success; reports that persist output override it.
        /// </summary>
        public virtual ValidationResultCollection WriteToDisk(object DataObject, ParameterDictionary Parameters)
        {
            return ValidationResultCollection.Success;
        }

        /// <summary>
        /// Files this (already created) report as a document; see DevExpressReportHelper.WriteReportToDocuments.
        /// </summary>
        public ValidationResultCollection WriteReportToDocuments(String DocumentTypeCode, String DocumentTitle, String DocumentFilename, Dictionary<String, String> MetaData)
        {
            // Call only after the report has been created, as the summary above notes.
            return DevExpressReportHelper.WriteReportToDocuments(this, DocumentTypeCode, DocumentTitle, DocumentFilename, MetaData);
        }

        /// <summary>
        /// Hook for rewriting the parameters before a disk write; the base version returns them
        /// unchanged.
        /// </summary>
        public virtual ParameterDictionary AdjustReportParametersBeforeWriteToDisk(ParameterDictionary Parameters)
        {
            return Parameters;
        }
        #endregion
        #region Filtering

        /// <summary>
        /// DoNotExport is the same attribute that CompleteBuilder uses to leave properties out of
        /// export columns.
        /// </summary>
        [DoNotExport]
        public ReportSystemFilterConfig PrimarySystemFilter { get; set; }

        [DoNotExport]
        public ReportCustomFilterConfig PrimaryCustomFilter { get; set; }

        [DoNotExport]
        public ReportSystemFilterConfig SecondarySystemFilter { get; set; }

        [DoNotExport]
        public ReportCustomFilterConfig SecondaryCustomFilter { get; set; }
        
        /// <summary>
        /// The filter flags, titles and class IDs default to off, empty and 0, so no filter is used
        /// unless a subclass overrides them.
        /// </summary>
        [DoNotExport]
        public virtual bool UsePrimaryFilter { get { return false; } }

        [DoNotExport]
        public virtual string PrimaryFilterTitle { get { return ""; } }

        [DoNotExport]
        public virtual int PrimaryFilterSystemClassID { get { return 0; } }

        [DoNotExport]
        public virtual bool UseSecondaryFilter { get { return false; } }

        [DoNotExport]
        public virtual string SecondaryFilterTitle { get { return ""; } }

        [DoNotExport]
        public virtual int SecondaryFilterSystemClassID { get { return 0; } }
        #endregion

        /// <summary>
        /// Validation is delegated to the data source; with no data source, any parameters pass.
        /// </summary>
        public virtual ValidationResultCollection Validate(ParameterDictionary Parameters)
        {
            var ds = ReportDatasource;

            if (ds != null)
            {
                return ds.ValidateParameters(Parameters);
            }
            else
                return ValidationResultCollection.Success;
        }

        protected virtual void CheckEmptyReport(IEnumerable data)
        {
        }


        /// <summary>
        /// Uses NiceReportTitle when it is set, otherwise the nice form of the runtime type name,
        /// and then fills template placeholders from Parameters.
        /// </summary>
        public virtual string CalculateTitle(ParameterDictionary Parameters)
        {
            var ntr = NiceReportTitle;
           return TextHelper.PerformSimpleTemplating(NiceReportTitle ?? TextHelper.GetNicePropertyName(this.GetType().Name), Parameters);
        }

        /// <summary>
        /// Follows the same fallback as CalculateTitle, but starts from NiceFileName.
        /// </summary>
        public virtual string CalculateFileName(ParameterDictionary Parameters)
        {
            return TextHelper.PerformSimpleTemplating(NiceFileName ?? TextHelper.GetNicePropertyName(this.GetType().Name), Parameters);
        }


        /// <summary>
        /// Turning off style priority for the font lets the label's own font win over any style.
        /// Size and style are kept and only the family changes. Any exception is swallowed, and the
        /// priority flag may already have been cleared when that happens.
        /// </summary>
        public void SetFont(DevExpress.XtraReports.UI.XRLabel Label, string FontName)
        {
            try
            {
                Label.StylePriority.UseFont = false;
                Label.Font = new System.Drawing.Font(FontName, Label.Font.Size, Label.Font.Style);
            }
            catch { }
        }

        /// <summary>
        /// Clears font style priority and keeps the cell's font size; any exception is swallowed.
        /// </summary>
        public void SetFontForMatrixCell(DevExpress.XtraReports.UI.XRTableCell Cell, System.Drawing.FontStyle fontstyle, string FontName)
        {
            try
            {
                Cell.StylePriority.UseFont = false;
                Cell.Font = new System.Drawing.Font(FontName, Cell.Font.Size, FontStyle.Bold);
            }
            catch { }
        }
        
        /// <summary>
        /// A report with no SecureWith is treated as secure; otherwise the ViewSecurity decides.
        /// </summary>
        public bool IsSecure
        {
            get
            {
                var vs = SecureWith;
                if (vs != null)
                {
                    return vs.IsSecure();
                }
                return true;
            }
        }


        /// <summary>
        /// Copies a value only into report parameters whose names appear in the dictionary, so the
        /// others keep their values. A null dictionary changes nothing.
        /// </summary>
        private void PopulateParameters(ParameterDictionary Parameters)
        {
            if (Parameters ==  null) return;

            foreach (Parameter p in this.Parameters)
            {
                if (Parameters.ContainsKey(p.Name))
                {
                    p.Value = Parameters[p.Name];
                }
            }
        }

        /// <summary>
        /// Builds a header row and then one row per item. The columns are the public properties of
        /// T without DoNotExport, followed by the sorted, distinct keys found in each item's
        /// metadata dictionary. The metadata comes from the property named by MetaDataPropertyName.
        /// </summary>
        protected LantaDexBuilder CompleteBuilder<T>(String Name, List<T> data, string MetaDataPropertyName)
        {
            // Null when no name is given or T has no property by that name; in both cases no
            // metadata columns are added.
            PropertyInfo md_prop_info = string.IsNullOrEmpty(MetaDataPropertyName) ? null : typeof(T).GetProperty(MetaDataPropertyName);
            // Properties carrying DoNotExport are left out. Column order follows the
            // order GetProperties returns.
            var options = typeof(T).GetProperties().Where(x => !x.HasCustomAttribute(typeof(DoNotExport)));
            // Taken from all properties, but it is only consulted for the exported ones, to mark
            // cells as money.
            var money_options = typeof(T).GetProperties().Where(x => x.HasCustomAttribute(typeof(IsMoney))).Select(x=>x.Name).ToList();
            LantaDexBuilder builder = new LantaDexBuilder(Name);
            List<string> headers = options.Select(x => x.Name).ToList();
            // Gathers keys across every item, drops duplicates and sorts them. For example,
            // metadata {B} and {A,B} yield extra headers A, B.
            var forced_headers = md_prop_info == null ? null : data.Select(x => md_prop_info.GetValue(x) as ParameterDictionary).Where(x => x != null).SelectMany(x => x.Keys).GroupBy(x=>x).Select(x=>x.First()).OrderBy(x => x);
            if(forced_headers != null)
                headers.AddRange(forced_headers);
            builder.AddHeaderRow(headers.ToArray());
            foreach (T item in data)
            {
                
                List<LantaDexCell> row = new List<LantaDexCell>();
                foreach (var info in options)
                {
                    var isMoney = money_options.Contains(info.Name);
                    var cell = new LantaDexCell(info.GetValue(item), false, isMoney);
                    row.Add(cell);
                }
                // For each extra header, a row gets its metadata value or a null cell when the key
                // is absent. In the example, the {B} item gets null, then its B value. Items whose
                // metadata is null get no extra cells at all.
                if (md_prop_info != null)
                {
                    var md = md_prop_info.GetValue(item) as ParameterDictionary;
                    if (md != null)
                    {
                        foreach (var forced_header in forced_headers)
                        {
                            if (md.ContainsKey(forced_header))
                                row.Add(new LantaDexCell(md[forced_header],false,false));
                            else
                                row.Add(new LantaDexCell(null,false,false));
                        }
                    }
                }

                builder.AddRow(row.ToArray());
            }

            return builder;
        }

        /// <summary>
        /// Meant to be called once per page a keyed label lands on. It widens that key's recorded
        /// page range. Labels whose Tag is not a Guid are ignored.
        /// </summary>
        public void DuplexPrintOnPageStep(DevExpress.XtraReports.UI.XRLabel Label, int PageIndex)
        {
            var uniqueID = Label.Tag as Guid?;
            if (!uniqueID.HasValue)
                return;

            if (DuplexList == null)
                throw new Exception("Duplex Printing not implemented correctly for this report");

            
           // Extends the range by one side per call. With a range of 3..3, page 5 gives 3..5 and
           // page 2 then gives 2..5.
           var ds = DuplexList.Where(x => x.PrimaryKey == uniqueID.Value).FirstOrDefault();
            if (ds != null)
            {
                if (ds.StartIndex > PageIndex)
                    ds.StartIndex = PageIndex;
                else if (ds.EndIndex < PageIndex)
                    ds.EndIndex = PageIndex;
            }
            else
            {
                //First Page;
                DuplexList.Add(new DuplexShape() { PrimaryKey = uniqueID.Value, StartIndex = PageIndex, EndIndex = PageIndex });
            }
        }


        /// <summary>
        /// Runs after printing, once DuplexPrintOnPageStep has filled DuplexList. Any group whose
        /// PageCount is odd gets a blank page inserted after its last page. When groups are listed
        /// in page order, walking the list backwards means an insertion never shifts the EndIndex
        /// of a group still to be handled. The last group is never padded.
        /// </summary>
        public void DuplexAfterPrintStep()
        {
            if (DuplexList == null)
                throw new Exception("Duplex Printing not implemented correctly for this report");

            //Last one always gets skipped, so start at 1 less than count
            for (int i = DuplexList.Count - 2; i >= 0; i--)
            {
                //At this point the first page is excluded!
                if (DuplexList[i].PageCount % 2 != 0)
                {

                    //Bit of a hack to create a single page, even though we do not need it ...
                    XtraReport Page = new XtraReport();
                    // A throwaway report with one empty label is rendered just to obtain a blank
                    // page object to insert.
                    Page.Bands.Add(new DetailBand());
                    Page.Bands[BandKind.Detail].Controls.Add(new XRLabel());
                    Page.CreateDocument();


                    // Placed right after the group's EndIndex, so the next group starts on a fresh
                    // sheet side.
                    this.Pages.Insert(DuplexList[i].EndIndex + 1, Page.Pages.FirstOrDefault());

                }
            }  
        }

        /// <summary>
        /// Sets the picture box to AutoSize and returns a size, in pixels, for fitting its image
        /// into the given box. When no Image and no ImageUrl are set, it returns 0 by 0.
        /// </summary>
        public static SizeF GetPictureSize(XRPictureBox report_pic, float XRPictureBox_width, float XRPictureBox_height)
        {
            report_pic.Sizing = ImageSizeMode.AutoSize;
            GraphicsUnit unit = GraphicsUnit.Pixel;
            if (report_pic.Image != null || report_pic.ImageUrl != null)
            {
                // A HEAD request checks that the URL's content type starts with "image/"; any
                // other type throws with the URL in the message.
                if (!string.IsNullOrEmpty(report_pic.ImageUrl))
                {
                    var request = (HttpWebRequest)WebRequest.Create( report_pic.ImageUrl);
                    request.Method = "HEAD";
                    using (var response = request.GetResponse())
                    {
                        if (!response.ContentType.ToLower(CultureInfo.InvariantCulture).StartsWith("image/"))
                        {
                            throw new Exception(string.Format("The URL ({0}) provided for an image used in this report is not a valid image URL. Please go back and check the URLs you are using to ensure they are pointing to a valid image.",report_pic.ImageUrl ));
                        }
                    }
                }

                var pic_image = report_pic.Image;
                // With no Image loaded, the bytes are downloaded from ImageUrl so that the image's
                // bounds can be measured.
                if (pic_image == null)
                    using (var client = new WebClient())
                        pic_image = System.Drawing.Image.FromStream(new MemoryStream(client.DownloadData(report_pic.ImageUrl)));
                var XRPictureBox_bounds = pic_image.GetBounds(ref unit);


                // True when the image side is a whole multiple of the box side; for example, 400 /
                // 200 gives 2 with a remainder of 0.
                var modulus_w = (XRPictureBox_bounds.Width / XRPictureBox_width % 1) == 0;
                var modulus_h = (XRPictureBox_bounds.Height / XRPictureBox_height % 1) == 0;
                var ratio = 1f;
                // If the image already fits, its own size is kept; for example, 150x80 in a
                // 200x100 box stays 150x80.
                if (XRPictureBox_bounds.Width <= XRPictureBox_width && XRPictureBox_bounds.Height <= XRPictureBox_height)
                    return new SizeF(XRPictureBox_bounds.Width, XRPictureBox_bounds.Height);
                else if (modulus_w && modulus_h && XRPictureBox_bounds.Width / XRPictureBox_width == XRPictureBox_bounds.Height / XRPictureBox_height)
                    return new SizeF(XRPictureBox_width, XRPictureBox_height);
                else if (XRPictureBox_bounds.Width > XRPictureBox_width && XRPictureBox_bounds.Height < XRPictureBox_height)
                {
                    // Only the width is too large, so it scales to the box width. For example,
                    // 400x50 in 200x100 gives a ratio of 0.5 and a size of 200x25.
                    ratio = XRPictureBox_width / XRPictureBox_bounds.Width;
                    return new SizeF(XRPictureBox_width, XRPictureBox_bounds.Height * ratio);
                }
                else if (XRPictureBox_bounds.Width < XRPictureBox_width && XRPictureBox_bounds.Height > XRPictureBox_height)
                {
                    // Only the height is too large, so it scales to the box height. For example,
                    // 50x400 in 200x100 gives a ratio of 0.25 and a size of 12.5x100.
                    ratio = XRPictureBox_height / XRPictureBox_bounds.Height;
                    return new SizeF(XRPictureBox_bounds.Width * ratio, XRPictureBox_height);
                }
                else if (XRPictureBox_bounds.Width > XRPictureBox_width && XRPictureBox_bounds.Height > XRPictureBox_height)
                {
                    // Both sides are too large. It first tries fitting by height: 300x400 in
                    // 200x100 gives a ratio of 4 and a width of 75, which is under 200, so the
                    // result is 75x100. If that width does not fit, it scales by width instead:
                    // 800x300 gives a ratio of 3 and a width of about 266.7, so the ratio becomes
                    // 4 and the result is 200x75.
                    ratio = XRPictureBox_bounds.Height / XRPictureBox_height;
                    var temp_width_ratio = XRPictureBox_bounds.Width / ratio;
                    var use_width_ratio = temp_width_ratio < XRPictureBox_width;
                    ratio = use_width_ratio ? ratio : (XRPictureBox_bounds.Width / XRPictureBox_width);
                    if (use_width_ratio)
                        return new SizeF(XRPictureBox_bounds.Width / ratio, XRPictureBox_height);
                    else
                        return new SizeF(XRPictureBox_width, XRPictureBox_bounds.Height / ratio);
                }
                    // Reached when one side equals the box and the other exceeds it, for example
                    // 200x300 in 200x100, which returns the box size.
                    return new SizeF(XRPictureBox_width, XRPictureBox_height );
            }
            return new SizeF(0, 0);
        }

        #region Component Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.detailBand1 = new DevExpress.XtraReports.UI.DetailBand();
            ((System.ComponentModel.ISupportInitialize)(this)).BeginInit();
            // 
            // detailBand1
            // 
            this.detailBand1.HeightF = 100F;
            this.detailBand1.Name = "detailBand1";
            // 
            // DevExpressReportWrapper
            // 
            this.Bands.AddRange(new DevExpress.XtraReports.UI.Band[] {
            this.detailBand1});
            this.Version = "15.2";
            ((System.ComponentModel.ISupportInitialize)(this)).EndInit();

        }

        #endregion
    }
}
