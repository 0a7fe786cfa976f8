// A plain stand-in for the DevExpress renderer: the report controls of DevExpress.XtraReports.UI.
// Controls keep what the code sets; nothing is laid out or drawn.
using System;
using System.Collections.Generic;
using System.Linq;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Printing;
using DevExpress.Utils;
using DevExpress.XtraPrinting;

namespace DevExpress.XtraReports.UI
{
    public class StylePriority
    {
        public bool UseTextAlignment { get; set; }
        public bool UseFont { get; set; }
        public bool UsePadding { get; set; }
        public bool UseBorders { get; set; }
        public bool UseBackColor { get; set; }
        public bool UseForeColor { get; set; }
        public bool UseBorderColor { get; set; }
    }

    /// <summary>
    /// These enums hold fewer values than DevExpress's: the anchor styles there also have Top or
    /// Left and Both, and ValueSuppressType also has Suppress.
    /// </summary>
    public enum VerticalAnchorStyles { None, Bottom }
    public enum HorizontalAnchorStyles { None, Right }
    public enum ValueSuppressType { Leave, SuppressAndShrink }

    public class XRControl : Component
    {
        public XRControl()
        {
            Controls = new XRControlCollection(this);
        }

        public string Name { get; set; }
        public virtual string Text { get; set; }
        public bool Visible { get; set; } = true;
        public object Tag { get; set; }
        public XRControl Parent { get; internal set; }

        public PointFloat LocationFloat { get; set; }
        public SizeF SizeF { get; set; }
        public float WidthF { get { return SizeF.Width; } set { SizeF = new SizeF(value, SizeF.Height); } }
        public float HeightF { get { return SizeF.Height; } set { SizeF = new SizeF(SizeF.Width, value); } }
        public int Height { get { return (int)HeightF; } set { HeightF = value; } }
        public float LeftF { get { return LocationFloat.X; } set { LocationFloat = new PointFloat(value, LocationFloat.Y); } }
        public float TopF { get { return LocationFloat.Y; } set { LocationFloat = new PointFloat(LocationFloat.X, value); } }
        public float BottomF { get { return TopF + HeightF; } }
        public PointF LocationF { get { return new PointF(LeftF, TopF); } set { LocationFloat = new PointFloat(value.X, value.Y); } }

        public PaddingInfo Padding { get; set; }
        public TextAlignment TextAlignment { get; set; }
        Font font;
        /// <summary>The control's own font, else its parent's; a report's own is Times New Roman 9.75.</summary>
        public Font Font { get { return font ?? (Parent != null ? Parent.Font : new Font("Times New Roman", 9.75f)); } set { font = value; } }
        public Color ForeColor { get; set; }
        public Color BackColor { get; set; }
        public Color BorderColor { get; set; }
        public BorderSide Borders { get; set; }
        public float BorderWidth { get; set; }
        public string StyleName { get; set; }
        public string EvenStyleName { get; set; }
        public string OddStyleName { get; set; }
        public StylePriority StylePriority { get; } = new StylePriority();
        public bool CanGrow { get; set; }
        public bool CanShrink { get; set; }
        public bool KeepTogether { get; set; }
        public bool Multiline { get; set; }
        public bool WordWrap { get; set; }
        public string TextFormatString { get; set; }
        public string XlsxFormatString { get; set; }
        public string NullValueText { get; set; }
        public ValueSuppressType ProcessNullValues { get; set; }
        public StringTrimming TextTrimming { get; set; }
        public VerticalAnchorStyles AnchorVertical { get; set; }
        public HorizontalAnchorStyles AnchorHorizontal { get; set; }
        public PaddingInfo SnapLinePadding { get; set; }

        public XRControlCollection Controls { get; }
        public XRBindingCollection DataBindings { get; } = new XRBindingCollection();
        public List<ExpressionBinding> ExpressionBindings { get; } = new List<ExpressionBinding>();
        public List<FormattingRule> FormattingRules { get; } = new List<FormattingRule>();

        public event PrintEventHandler BeforePrint;
        public event PrintOnPageEventHandler PrintOnPage;

        protected virtual void OnBeforePrint(PrintEventArgs e)
        {
            BeforePrint?.Invoke(this, e);
        }

        /// <summary>The report this control stands in, found through its parents.</summary>
        public XtraReport RootReport
        {
            get
            {
                XRControl c = this;
                while (c.Parent != null) c = c.Parent;
                return c as XtraReport;
            }
        }

        public XtraReportBase Report
        {
            get
            {
                XRControl c = Parent;
                while (c != null && !(c is XtraReportBase)) c = c.Parent;
                return c as XtraReportBase ?? this as XtraReportBase;
            }
        }

        /// <summary>The control of that name inside this one (a report's bands and a band's sub-bands too; when deep, inside those), or null.</summary>
        public XRControl FindControl(string name, bool deep)
        {
            var inside = (this as XtraReportBase)?.Bands ?? (this as Band)?.SubBands;
            foreach (XRControl c in inside == null ? (IEnumerable<XRControl>)Controls : Controls.Concat(inside))
            {
                // Names are compared case-sensitively here, and the bool only switches the search
                // into nested controls, whereas in DevExpress the second argument of FindControl
                // is ignoreCase.
                if (c.Name == name) return c;
                if (deep)
                {
                    var found = c.FindControl(name, true);
                    if (found != null) return found;
                }
            }
            return null;
        }

        /// <summary>
        /// Before printing: a Text binding to a field ("[Field]", "[Parameters.Name]" or a data
        /// member) takes its value from the report's current row or parameters, then BeforePrint
        /// runs; false when a handler cancels the control.
        /// </summary>
        internal bool Prepare()
        {
            var binding = ExpressionBindings.Find(b => b.PropertyName == "Text" || (b.PropertyName == "Html" && this is XRRichText));
            // Only an expression that is one bracketed field, such as "[Amount]", is evaluated;
            // any other expression leaves Text as set, unlike DevExpress, which evaluates the
            // whole expression language.
            var plain = binding == null ? null : System.Text.RegularExpressions.Regex.Match(binding.Expression, @"^\s*\[([^\[\]]+)\]\s*$");
            string field = binding == null ? DataBindings["Text"]?.DataMember : plain.Success ? plain.Groups[1].Value : null;
            if (!string.IsNullOrEmpty(field))
            {
                var value = ValueOf(field, out _);
                var format = DataBindings["Text"]?.FormatString ?? TextFormatString;
                var text = value == null ? NullValueText : string.IsNullOrEmpty(format) ? value.ToString() : string.Format(format, value);
                if (binding != null && binding.PropertyName == "Html") ((XRRichText)this).Html = text; else Text = text;
            }
            var e = new PrintEventArgs();
            OnBeforePrint(e);
            return !e.Cancel;
        }

        /// <summary>A field of the current row (this report's, else an outer one's), or "Parameters.Name"; found is false when there is no such member.</summary>
        private object ValueOf(string field, out bool found)
        {
            if (field.StartsWith("Parameters."))
            {
                var parameter = RootReport?.Parameters[field.Substring("Parameters.".Length)];
                found = parameter != null;
                return parameter?.Value;
            }
            // The row of the report whose data member the path names (Items.Categories.Percent: the
            // one of Items.Categories), else the nearest of this control's report and those around
            // it whose row has that member.
            var dot = field.LastIndexOf('.');
            var name = field.Substring(dot + 1);
            var reports = new List<XtraReportBase>();
            for (var report = Report; report != null; report = report.Parent as XtraReportBase ?? report.Parent?.Report)
                reports.Add(report);
            var named = dot < 0 ? null : reports.Find(r => r.DataMember == field.Substring(0, dot));
            foreach (var report in named == null ? reports : new List<XtraReportBase> { named })
            {
                var row = report.GetCurrentRow();
                var prop = row?.GetType().GetProperty(name);
                if (prop != null) { found = true; return prop.GetValue(row); }
                // A path of the row's own members (Payment.Amount: the row's Payment's Amount).
                object value = row;
                foreach (var part in named == null && dot > 0 ? field.Split('.') : new string[0])
                {
                    var member = value?.GetType().GetProperty(part);
                    if (member == null) { value = row = null; break; }
                    value = member.GetValue(value);
                }
                if (row != null && named == null && dot > 0) { found = true; return value; }
            }
            found = false;
            return null;
        }

        /// <summary>The text as printed: each [Field] or [Parameters.Name] (with !format, so formatted) written in it is replaced by its value; other brackets stay.</summary>
        internal string PrintedText => Text == null ? null : System.Text.RegularExpressions.Regex.Replace(Text, @"\[([^\[\]!]+)(?:!([^\[\]]*))?\]", m =>
        {
            // [Field!format] prints the value in that format.
            var value = ValueOf(m.Groups[1].Value, out var found);
            return !found ? m.Value : m.Groups[2].Success && value is IFormattable ? ((IFormattable)value).ToString(m.Groups[2].Value, null) : Convert.ToString(value);
        });

        /// <summary>Writes this control's own text and that of the controls inside it, one line each, skipping hidden ones.</summary>
        internal virtual void WriteText(List<string> lines)
        {
            if (!Visible || !Prepare()) return;
            if (!string.IsNullOrEmpty(Text))
                lines.Add(PrintedText);
            foreach (XRControl c in Controls)
                c.WriteText(lines);
        }
    }

    public class XRControlCollection : List<XRControl>
    {
        private readonly XRControl owner;

        public XRControlCollection(XRControl owner) { this.owner = owner; }

        public new void Add(XRControl item) { item.Parent = owner; base.Add(item); }

        public void AddRange(XRControl[] items) { foreach (var i in items) Add(i); }
    }

    public class XRLabel : XRControl
    {
        public XRSummary Summary { get; set; } = new XRSummary();
    }

    public class XRPanel : XRControl { }

    public class XRLine : XRControl
    {
        public LineDirection LineDirection { get; set; }
    }

    /// <summary>
    /// DevExpress also has Slant and BackSlant directions, which are not defined here.
    /// </summary>
    public enum LineDirection { Horizontal, Vertical }

    public class XRPageInfo : XRLabel
    {
        public PageInfo PageInfo { get; set; }
        public string Format { get; set; }
        public Band RunningBand { get; set; }
    }

    public class XRPictureBox : XRControl
    {
        public Image Image { get; set; }
        public string ImageUrl { get; set; }
        public ImageSizeMode Sizing { get; set; }
        public ImageAlignment ImageAlignment { get; set; }
    }

    public class XRRichText : XRControl, ISupportInitialize
    {
        public void BeginInit() { }
        public void EndInit() { }
        public string SerializableRtfString { get; set; }
        public string Rtf { get { return SerializableRtfString; } set { SerializableRtfString = value; } }
        public string Html { get; set; }

        /// <summary>Html (bound or set) is written as its text, without the tags.</summary>
        public override string Text
        {
            get { return string.IsNullOrEmpty(Html) ? base.Text : System.Net.WebUtility.HtmlDecode(System.Text.RegularExpressions.Regex.Replace(Html, "<[^>]*>", "")); }
            set { base.Text = value; }
        }
    }

    public class XRTable : XRControl, ISupportInitialize
    {
        /// <summary>
        /// These are empty here, while DevExpress uses BeginInit and EndInit on a table to suspend
        /// and resume its layout updates between them.
        /// </summary>
        public void BeginInit() { }
        public void EndInit() { }
        public XRTable() { Rows = new XRTableRowCollection(this); }
        public XRTableRowCollection Rows { get; }
        internal override void WriteText(List<string> lines)
        {
            if (!Visible || !Prepare()) return;
            foreach (XRTableRow r in Rows) r.WriteText(lines);
        }
    }

    public class XRTableRowCollection : List<XRTableRow>
    {
        private readonly XRControl owner;
        public XRTableRowCollection(XRControl owner) { this.owner = owner; }
        public new void Add(XRTableRow item) { item.Parent = owner; base.Add(item); }
        public void AddRange(XRTableRow[] items) { foreach (var i in items) Add(i); }
    }

    public class XRTableRow : XRControl
    {
        public XRTableRow() { Cells = new XRTableCellCollection(this); }
        public double Weight { get; set; }
        public XRTableCellCollection Cells { get; }
        internal override void WriteText(List<string> lines)
        {
            if (!Visible || !Prepare()) return;
            var texts = new List<string>();
            foreach (XRTableCell c in Cells)
                if (c.Visible && c.Prepare()) texts.Add(c.PrintedText ?? "");
            // A row becomes one line: its visible cells' printed texts joined by tabs, with a null
            // text written as empty. DevExpress instead places cells by their weights.
            lines.Add(string.Join("\t", texts));
        }
    }

    public class XRTableCellCollection : List<XRTableCell>
    {
        private readonly XRControl owner;
        public XRTableCellCollection(XRControl owner) { this.owner = owner; }
        public new void Add(XRTableCell item) { item.Parent = owner; base.Add(item); }
        public void AddRange(XRTableCell[] items) { foreach (var i in items) Add(i); }
    }

    public class XRTableCell : XRLabel
    {
        public double Weight { get; set; }
        public int RowSpan { get; set; }
    }

    public class XRSubreport : XRControl
    {
        public XtraReport ReportSource { get; set; }
    }

    public class XRCrossBandControl : XRControl
    {
        public Band StartBand { get; set; }
        public Band EndBand { get; set; }
        public PointFloat StartPointFloat { get; set; }
        public PointFloat EndPointFloat { get; set; }
    }

    public class XRCrossBandBox : XRCrossBandControl { }

    public class XRControlStyle : Component
    {
        public string Name { get; set; }
        public Font Font { get; set; }
        public PaddingInfo Padding { get; set; }
        public TextAlignment TextAlignment { get; set; }
        public Color ForeColor { get; set; }
        public Color BackColor { get; set; }
        public Color BorderColor { get; set; }
        public BorderSide Borders { get; set; }
    }

    public class XRControlStyleSheet : List<XRControlStyle>
    {
        public void AddRange(XRControlStyle[] items) { base.AddRange(items); }
        public XRControlStyle this[string name] { get { return Find(s => s.Name == name); } }
    }

    public class FormattingRule : Component
    {
        public string Name { get; set; }
        public string Condition { get; set; }
        public string DataMember { get; set; }
        public object DataSource { get; set; }
        public Formatting Formatting { get; } = new Formatting();
    }

    public class Formatting
    {
        public DefaultBoolean Visible { get; set; } = DefaultBoolean.Default;
        public Font Font { get; set; }
    }

    public class FormattingRuleSheet : List<FormattingRule>
    {
        public void AddRange(FormattingRule[] items) { base.AddRange(items); }
    }

    public enum SummaryRunning { None, Group, Report }
    /// <summary>
    /// Only three functions are defined here; the DevExpress SummaryFunc enum also has Count, Min,
    /// Max and others.
    /// </summary>
    public enum SummaryFunc { Sum, Avg, RecordNumber }

    public class XRSummary
    {
        public SummaryRunning Running { get; set; }
        public SummaryFunc Func { get; set; }
        public string FormatString { get; set; }
    }

    public class PrintOnPageEventArgs : EventArgs
    {
        public PrintOnPageEventArgs(int pageIndex) { PageIndex = pageIndex; }
        public int PageIndex { get; }
    }

    public delegate void PrintOnPageEventHandler(object sender, PrintOnPageEventArgs e);
}
