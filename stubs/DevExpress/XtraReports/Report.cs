// A plain stand-in for the DevExpress renderer: XtraReport and its detail reports. A report keeps
// what the code sets; creating its document asks for its data, raises its own BeforePrint, and
// writes the text of its visible bands' controls as plain lines (its one detail band once a data row,
// sorted and grouped by its group headers' fields, a group header and footer once a group, a detail
// report once an item of the list its DataMember names on that row, text bindings filled from the
// row), one page. There is no layout engine.
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing.Printing;
using System.IO;
using System.Linq;
using System.Text;
using DevExpress.XtraPrinting;
using DevExpress.XtraReports.Parameters;

namespace DevExpress.XtraReports.UI
{
    public class XtraReportBase : Band
    {
        public XtraReportBase() { Bands = new BandCollection(this); }

        public BandCollection Bands { get; }
        public object DataSource { get; set; }
        public string DataMember { get; set; }

        private object currentRow;
        private int currentRowIndex;

        /// <summary>The data row being printed, or null outside the detail band.</summary>
        public object GetCurrentRow() { return currentRow; }

        /// <summary>The index of the data row being printed.</summary>
        public int CurrentRowIndex { get { return currentRowIndex; } }

        /// <summary>The rows the detail band is written for: the data source, when it is a list.</summary>
        internal virtual System.Collections.IEnumerable Rows { get { return DataSource is string ? null : DataSource as System.Collections.IEnumerable; } }

        /// <summary>
        /// The detail band (the first) is written once for each row of the data source (a list), each detail
        /// report after it for that row (by Level), the other bands once: a footer's fields from
        /// the last row, the other bands' from the first (as DevExpress prints them). With group
        /// headers, the rows are sorted by their fields (the outermost group, the highest Level,
        /// first) and each group's header is written before its first row, its footer (of the same
        /// Level) after its last.
        /// </summary>
        internal override void WriteText(List<string> lines)
        {
            if (!Visible) return;
            if (!(this is XtraReport) && !Prepare()) return;
            var rows = Rows?.Cast<object>().ToList();
            var groups = rows == null || !Bands.OfType<DetailBand>().Any() ? new List<GroupHeaderBand>() : Bands.OfType<GroupHeaderBand>().OrderByDescending(g => g.Level).ToList();
            var footers = Bands.OfType<GroupFooterBand>().Where(f => groups.Any(g => g.Level == f.Level)).ToList();
            if (groups.Count > 0) rows = Sorted(rows, groups);
            foreach (Band b in Bands)
            {
                // A report has one detail band (Bands[BandKind.Detail]): a second one added to its bands is not printed.
                if (b is DetailBand && b != Bands[BandKind.Detail]) continue;
                if (b is DetailReportBand && rows != null) continue;
                if (b is GroupHeaderBand && groups.Count > 0 || footers.Contains(b)) continue;
                if (!(b is DetailBand) || rows == null)
                {
                    bool footer = b is ReportFooterBand || b is GroupFooterBand || b is PageFooterBand;
                    currentRow = rows == null || rows.Count == 0 ? null : footer ? rows[rows.Count - 1] : rows[0];
                    b.WriteText(lines);
                    currentRow = null;
                    continue;
                }
                currentRowIndex = 0;
                for (int i = 0; i < rows.Count; i++)
                {
                    currentRow = rows[i];
                    // From the outermost group whose fields differ from the row before's, inwards.
                    int first = i == 0 ? 0 : groups.FindIndex(g => GroupKey(rows[i - 1], groups, g) != GroupKey(rows[i], groups, g));
                    foreach (var g in first < 0 ? groups.Take(0) : groups.Skip(first)) g.WriteText(lines);
                    b.WriteText(lines);
                    foreach (var d in Bands.OfType<DetailReportBand>().OrderBy(x => x.Level)) d.WriteText(lines);
                    int last = i == rows.Count - 1 ? 0 : groups.FindIndex(g => GroupKey(rows[i], groups, g) != GroupKey(rows[i + 1], groups, g));
                    foreach (var g in last < 0 ? groups.Take(0) : groups.Skip(last).Reverse())
                        foreach (var f in footers.Where(f => f.Level == g.Level)) f.WriteText(lines);
                    currentRowIndex++;
                }
                currentRow = null;
            }
        }

        private static object FieldValue(object row, string field) { return row?.GetType().GetProperty(field)?.GetValue(row); }

        /// <summary>The values of the fields of the group g and of the groups outside it on the row.</summary>
        private static string GroupKey(object row, List<GroupHeaderBand> groups, GroupHeaderBand g)
        {
            return string.Join("\u0001", groups.Take(groups.IndexOf(g) + 1).SelectMany(x => x.GroupFields).Select(f => Convert.ToString(FieldValue(row, f.FieldName))));
        }

        /// <summary>The rows in the order of the groups' fields (stable, outermost first), each as its SortOrder says.</summary>
        private static List<object> Sorted(List<object> rows, List<GroupHeaderBand> groups)
        {
            IOrderedEnumerable<object> sorted = rows.OrderBy(r => 0);
            foreach (var f in groups.SelectMany(g => g.GroupFields).Where(x => x.SortOrder != XRColumnSortOrder.None))
                sorted = f.SortOrder == XRColumnSortOrder.Descending ? sorted.ThenByDescending(r => FieldValue(r, f.FieldName), Comparer<object>.Default) : sorted.ThenBy(r => FieldValue(r, f.FieldName), Comparer<object>.Default);
            return sorted.ToList();
        }
    }

    /// <summary>A detail report: its rows are the list its DataMember's last part names on the parent's current row (none when that list is null), else its own data source.</summary>
    public class DetailReportBand : XtraReportBase
    {
        internal override System.Collections.IEnumerable Rows
        {
            get
            {
                var parentRow = string.IsNullOrEmpty(DataMember) ? null : (Parent as XtraReportBase)?.GetCurrentRow();
                if (parentRow == null) return base.Rows;
                var member = parentRow.GetType().GetProperty(DataMember.Substring(DataMember.LastIndexOf('.') + 1));
                return member?.GetValue(parentRow) as System.Collections.IEnumerable ?? new object[0];
            }
        }
    }

    public class ReportPrintOptions
    {
        public int DetailCountOnEmptyDataSource { get; set; }
    }

    public class XtraReport : XtraReportBase, ISupportInitialize
    {
        public ParameterCollection Parameters { get; } = new ParameterCollection();
        public XRControlStyleSheet StyleSheet { get; } = new XRControlStyleSheet();
        public string StyleSheetPath { get; set; }
        public FormattingRuleSheet FormattingRuleSheet { get; } = new FormattingRuleSheet();
        public CalculatedFieldCollection CalculatedFields { get; } = new CalculatedFieldCollection();
        public List<IComponent> ComponentStorage { get; } = new List<IComponent>();
        public Margins Margins { get; set; }
        public string Version { get; set; }
        public bool Landscape { get; set; }
        public PaperKind PaperKind { get; set; }
        public int PageWidth { get; set; }
        public int PageHeight { get; set; }
        public string DisplayName { get; set; }
        public bool RequestParameters { get; set; }
        public PageList Pages { get; } = new PageList();
        public List<XRCrossBandControl> CrossBandControls { get; } = new List<XRCrossBandControl>();
        public string ScriptsSource { get; set; }
        public bool DrawWatermark { get; set; }
        public ReportPrintOptions ReportPrintOptions { get; } = new ReportPrintOptions();
        public PrintingSystem PrintingSystem { get; }
        public DevExpress.XtraPrinting.Drawing.Watermark Watermark { get; } = new DevExpress.XtraPrinting.Drawing.Watermark();
        public ExportOptions ExportOptions { get; } = new ExportOptions();

        public XtraReport() { PrintingSystem = new PrintingSystem(Pages); }

        public event EventHandler AfterPrint;

        void ISupportInitialize.BeginInit() { }
        void ISupportInitialize.EndInit() { }

        protected virtual void OnDataSourceDemanded(EventArgs e) { }

        protected virtual void OnAfterPrint(EventArgs e)
        {
            AfterPrint?.Invoke(this, e);
        }

        /// <summary>
        /// Builds the document: asks for the data, raises BeforePrint (a handler may cancel),
        /// writes the text of the visible bands' controls on one page, then raises AfterPrint.
        /// </summary>
        public void CreateDocument()
        {
            Pages.Clear();
            OnDataSourceDemanded(EventArgs.Empty);
            var e = new PrintEventArgs();
            OnBeforePrint(e);
            if (e.Cancel) return;
            var page = new Page();
            WriteText(page.Lines);
            Pages.Add(page);
            OnAfterPrint(EventArgs.Empty);
        }

        /// <summary>The document's text, pages parted by a form feed; the document is created first if it is not yet.</summary>
        private string DocumentText()
        {
            if (Pages.Count == 0) CreateDocument();
            return string.Join("\f", Pages.Select(p => string.Join(Environment.NewLine, p.Lines)));
        }

        /// <summary>Writes the document's text plainly (UTF-8) to the stream; no PDF layout.</summary>
        public void ExportToPdf(Stream stream)
        {
            var bytes = Encoding.UTF8.GetBytes(DocumentText());
            stream.Write(bytes, 0, bytes.Length);
        }

        /// <summary>Writes the layout: the report's type, by which FromStream makes it again.</summary>
        public void SaveLayout(Stream stream)
        {
            var bytes = Encoding.UTF8.GetBytes(GetType().AssemblyQualifiedName);
            stream.Write(bytes, 0, bytes.Length);
        }

        /// <summary>Makes the report a layout written by SaveLayout names.</summary>
        public static XtraReport FromStream(Stream stream, bool loadState)
        {
            string typeName = new StreamReader(stream, Encoding.UTF8).ReadToEnd().Trim();
            var type = Type.GetType(typeName, true);
            return (XtraReport)Activator.CreateInstance(type);
        }
    }
}
