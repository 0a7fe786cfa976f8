/*
 * Turns multi-part form data into two kinds of output, HTML tables and DevExpress report tables,
 * and defines the abstract view contract that each form part implements. Both kinds of output
 * share one row model: a list of EmitRow objects holding EmitCell objects. BuildMetaRows fills
 * this model from a metadata group's ordered items, and EmitTable or EmitTableDevEx then renders
 * it. The DevEx emitters use two shared pieces of state, PanelWidthF and CurrentY. Set PanelWidthF
 * before the first call; each table is placed at CurrentY and then moves it down. The Design and
 * Run state configurations load a page item's stored values into a single ParameterDictionary for
 * the design and run forms.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Net;
using System.Text;
using DevExpress.XtraReports.UI;
using DevExpress.XtraPrinting;
using System.Drawing.Printing;
using System.Text.RegularExpressions;
using System.Drawing;
using Galsanex.Common.Lib;
using Galsanex.Common.Lib.Helpers;
using Galsanex.Common.Lib.Validation;
using Galsanex.Common.Admin.Views;
using MultiPartFormInstanceData = Galsanex.Platform.Application.MultiPartFormInstanceData;
using MultiPartFormPageItemData = Galsanex.Platform.Application.MultiPartFormPageItemData;
using MultiPartFormPageItem = Galsanex.Platform.Application.MultiPartFormPageItem;
using MultiPartFormRequest = Galsanex.Platform.Application.MultiPartFormRequest;
using MetaDataGroupItem = Galsanex.Platform.Application.MetaDataGroupItem;
using MetaDataValue = Galsanex.Platform.Application.MetaDataValue;

namespace Galsanex.Platform.Application
{
    public abstract class MPFViewBase : ViewConfiguration
    {
        /// <summary>
        /// Chooses the formatting of a cell's value. Both emitters apply it only to the value row,
        /// never to the title row.
        /// </summary>
        protected enum Styling
        {
            None,
            Bold,
            Italic,
            BoldAndBigger,
            RightAlign,
            RightAlignAndBold
        }

        public abstract String Title { get; }
        public abstract Guid MPFBaseID {get; }

        /// <summary>
        /// Each call returns a new empty list, so changes a caller makes to the result are not kept
        /// between calls.
        /// </summary>
        public virtual List<String> DontStoreOrConvertDataFields { get { return new List<string>(); } }

        public virtual List<String> StoreOnlyMarker { get { return new List<string>(); } }

        public abstract List<Int32> CanOperateOnSystemClasses { get; }

        public abstract List<string> DesignDataFields { get; }
        public abstract List<LayoutFieldConfiguration> DesignFields { get; }

        public abstract List<String> RuntimeDataFields { get; }

        public abstract List<LayoutFieldConfiguration> RuntimeFields { get; }

        public abstract ParameterDictionary RuntimeAdditionalData(ParameterDictionary Parameters);

        public abstract ValidationResultCollection DoOutsideSaveAndOrValidate(ParameterDictionary Parameters, ParameterDictionary OriginalParametersForFileUploads, Boolean IsRequired, Boolean Validate);

        public abstract MultiPartFormInstanceData SetDisplayTitle(MultiPartFormInstanceData Data);

        public abstract MPFOutput EmitOutput(Guid MultiPartFormPageItemID, Guid MultiPartFormInstanceID, List<MultiPartFormInstanceData> Data, List<MultiPartFormPageItemData> PageDatas);

        /// <summary>
        /// By default the question is just the item's title, and PageData is ignored; derived views
        /// can override this to build the text from the page data.
        /// </summary>
        public virtual String ConstructQuestion(MultiPartFormPageItem Item, List<MultiPartFormPageItemData> PageData)
        {
            return Item.Title;
        }

        public virtual Boolean UsesVerified
        {
            get
            {
                return false;
            }
        }

        public virtual Boolean IsFileUpload
        {
            get
            {
                return false;
            }
        }

        public abstract Dictionary<String, String> ViewDisplayLabels { get; }

        /// <summary>
        /// The class and style strings are shared by the HTML and DevEx emitters. In HTML output
        /// the title style becomes a raw grey bgcolor attribute on the cell.
        /// </summary>
        private const String _cell_title_class = "tw-mpf-emit-cell-title";
        private const String _cell_value_class = "tw-mpf-emit-cell-value";
        private const String _cell_title_style = "bgcolor=\"#CCCCCC\" ";
        private const String _cell_value_style = "";

        /// <summary>
        /// Builds an HTML bullet list with one entry per piece of instance data that has a label.
        /// DisplayText is used when present, otherwise TextValue, and the value text is
        /// HTML-encoded. A null ViewDisplayLabels counts as empty, so the result is then just
        /// "&lt;ul&gt;&lt;/ul&gt;".
        /// </summary>
        public virtual String ConstructAnswer(List<MultiPartFormInstanceData> Data, List<MultiPartFormPageItemData> PageData)
        {
            var labels = (ViewDisplayLabels ?? new Dictionary<String, String>());

            StringBuilder sb = new StringBuilder();

            sb.Append("<ul>");

            foreach (MultiPartFormInstanceData item in Data)
            {
                String text = String.IsNullOrEmpty(item.DisplayText) ? item.TextValue : item.DisplayText;
                String label = labels.ContainsKey(item.PropertyName) ? labels[item.PropertyName] : null;
                if (String.IsNullOrEmpty(label)) // Dont display a property if no label has been defined.
                    continue;

                sb.AppendFormat("<li>{0}: {1}</li>", label, WebUtility.HtmlEncode(text));
            }

            sb.Append("</ul>");
            
            return sb.ToString();
        }

        /// <summary>
        /// One logical row of the emitted table. The emitters turn it into a title line and a value
        /// line, each holding one cell per EmitCell.
        /// </summary>
        protected class EmitRow
        {
            public EmitRow(params EmitCell[] cells)
            {
                Cells = cells;
            }
            public EmitCell[] Cells { get; set; }
        }

        protected class EmitCell
        {
            /// <summary>
            /// Style is left at its default, Styling.None.
            /// </summary>
            public EmitCell(string Title, string Value, Int32 ColSpan, Int32 Flex12)
            {
                this.Title = Title;
                this.Value = Value; 
                this.Flex12 = Flex12;
                this.ColSpan = ColSpan;
            }

            public EmitCell(string Title, string Value, Int32 ColSpan, Int32 Flex12, Styling style)
            {
                this.Title = Title;
                this.Value = Value; 
                this.ColSpan = ColSpan;
                this.Flex12 = Flex12;
                this.Style = style;
            }

            /// <summary>
            /// Cells given without a span take one column and half the line (6 twelfths).
            /// </summary>
            public EmitCell(string Title, string Value, decimal ColSpan = 1, decimal Flex12 = 6, Styling Styling = Styling.None)
                : this(Title, Value, (Int32)ColSpan, (Int32)Flex12, Styling) { }

            public string Title { get; set; }

            public string Value { get; set; }

            public Int32 ColSpan { get; set; }

            public Int32 Flex12 { get; set; }

            public Styling Style { get; set; }

            /// <summary>
            /// When true, the HTML value cell gets a download span that carries DocumentID. The
            /// DevEx emitter ignores this flag.
            /// </summary>
            public bool AttachDocumentHooks { get; set; }

            public Guid? DocumentID { get; set; }

            /// <summary>
            /// Only the DevEx emitter reads IsPicture and Picture. It draws Picture in the value
            /// cell instead of text.
            /// </summary>
            public Boolean IsPicture { get; set; }

            public Bitmap Picture { get; set; }

            /// <summary>
            /// A sub-header cell shows only its title. The HTML emitter skips it on the value line.
            /// </summary>
            public Boolean SubHeader { get; set; }

        }

        /// <summary>
        /// Wraps ready-made HTML in a 95%-wide div. The input is not encoded.
        /// </summary>
        protected string EmitHtml(String Html)
        {
            return String.Format("<div style=\"width:95%\">{0}</div>", Html);
        }

        protected string EmitTable(params EmitRow[] Rows)
        {
            return EmitTable(false, Rows);
        }

        /// <summary>
        /// Renders rows as an HTML table. Each EmitRow becomes a title line (j = 0) and a value
        /// line (j = 1). With SingleHeader, only the very first row gets a title line, and later
        /// rows emit only their values. Width percentages are written only on the first emitted
        /// line, so column widths come from the first row's Flex12 values.
        /// </summary>
        protected string EmitTable(Boolean SingleHeader, params EmitRow[] Rows)
        {
            StringBuilder sb = new StringBuilder();
            sb.AppendFormat(@"<table width=""95%"" cellspacing=""0"" cellpadding=""5"" bordercolor=""#000000"" border=""2"">");
            var firstTime = true;
            foreach (EmitRow row in Rows)
            {
                // Example with SingleHeader true and three rows: row 1 starts at j = 0 (title and
                // value), while rows 2 and 3 start at j = 1 (value only).
                var iteration = firstTime == true ? 0 : SingleHeader == true ? 1 : 0;
                for (var j = iteration; j < 2; j++)
                {
                    sb.Append("<tr>");

                    string _class = j == 0 ? _cell_title_class : _cell_value_class;
                    string _style = j == 0 ? _cell_title_style : _cell_value_style;

                    foreach (EmitCell cell in row.Cells)
                    {
                        if (cell.SubHeader && j == 1)// we are dealing with the cell value row, no need to add the sub header.
                            continue;

                        String text = j == 0 ? cell.Title : cell.Value;
                        String preFont = j == 0 ? "<b>" : "";
                        String postFont = j == 0 ? "</b>" : "";
                        string _postStyle = "";
                        if (j == 1)
                        {
                            // Bold and right alignment add up into one style attribute. For
                            // example, RightAlignAndBold gives style="font-weight:bold;
                            // text-align:right;".
                            if (cell.Style == Styling.Bold || cell.Style == Styling.RightAlignAndBold)
                            {
                                _postStyle = "font-weight:bold; ";
                            }
                            if (cell.Style == Styling.RightAlign || cell.Style == Styling.RightAlignAndBold)
                            {
                                _postStyle += " text-align:right;";
                            }

                            if (String.IsNullOrEmpty(_postStyle) == false)
                                _postStyle = String.Format("style=\"{0}\" ", _postStyle);
                        }
                        // A colspan attribute is written only for spans above 1, so 0 and 1 both
                        // give a plain single column.
                        String _colspan = cell.ColSpan > 1 ? String.Format("colspan=\"{0}\" ", cell.ColSpan) : "";
                        if (firstTime)
                        {
                            // Flex12 counts twelfths of the width. For example, Flex12 = 6 gives
                            // 100/12 × 6 = 50.000%, and Flex12 = 12 gives 100.000%.
                            var flex = Convert.ToDecimal((decimal)100/(decimal)12) * Convert.ToDecimal(cell.Flex12);
                            _colspan += String.Format("width=\"{0:0.000}%\" ", flex);
                        }

                        // The span is added only on value cells that have AttachDocumentHooks set.
                        // Its data-parameters attribute holds a small JSON object with the
                        // document ID, with quotes written as &quot; entities.
                        String attachDocumentsHooks = (j == 1 && cell.AttachDocumentHooks) == false ? "" : string.Format("<span color=\"#FFFFFF\" style=\"float:right;\" class=\"tw-mpf-download-link\" data-action-property-name=\"DownloadDocument\" data-parameters=\"{{ &quot;DocumentID&quot;: &quot;{0}&quot;}}\"></span>", cell.DocumentID);
                        
                        // Cell text goes out as-is, not encoded here. Callers must pass values
                        // that are already HTML-safe, as BuildMetaRows does for answers.
                        sb.AppendFormat("<td {7}{0}class=\"{1}\" {2}>{4}{3}{5}{6}</td>", _colspan, _class, _style, text, preFont, postFont, attachDocumentsHooks,_postStyle);
                    }

                    sb.Append("</tr>");
                    // The flag is cleared after the first emitted line, not after the first
                    // EmitRow. So a first row's value line is treated as a later line and gets no
                    // width attribute.
                    firstTime = false;
                }
            }
            sb.Append("</table>");
            return sb.ToString();
        }

        protected string EmitTableOnlyOneHeader(params EmitRow[] Rows)
        {
            return EmitTable(true,Rows);
        }

        protected String HtmlDivider
        {
            get
            {
                return "<br />";
            }
        }

        /// <summary>
        /// Converts a metadata group into one HTML table. The divider is a leading &lt;br /&gt;
        /// placed before the table.
        /// </summary>
        protected string EmitMetaTableHtml(Dictionary<String, Object> MetaData, Guid MetaDataGroupID, Boolean IncludeDivider)
        {
            var rows = BuildMetaRows(MetaData, MetaDataGroupID);

            String html = IncludeDivider ? this.HtmlDivider : "";

            html += this.EmitTable(rows.ToArray());

            return html;
        }

        /// <summary>
        /// Builds the row model for a metadata group in two passes over the items in Order. The
        /// first pass adds up the Flex values of each horizontal block. The second pass builds the
        /// cells and groups each block's cells into one shared row. Every other item gets a row of
        /// its own.
        /// </summary>
        private List<EmitRow> BuildMetaRows(Dictionary<string, object> MetaData, Guid MetaDataGroupID)
        {
            // An empty MetaDataGroupID is rejected before any data is fetched.
            ValidateParameter.EnsureGuidIsNotEmpty<MPFViewBase>(MetaDataGroupID, "MetaDataGroupID", "EmitMetaTableHtml", true);
            List<MetaDataGroupItem.Full> items =
                MetaDataGroupItem.App.GetByMetaDataGroupID(MetaDataGroupID, null)
                .PagedData.OrderBy(x => x.Order).ToList();

            Int32? flexTotal = null;
            List<Int32> hFlexTotals = new List<int>();
            Int32 flexIndex = 0;
            foreach (var item in items)
            {
                // A block's total starts at zero on begin_horizontal. It includes the begin
                // marker's own Flex and that of every later item up to, but not including,
                // end_horizontal.
                if (item.Type == "begin_horizontal")
                {
                    flexTotal = 0;
                }
                else if (item.Type == "end_horizontal")
                {
                    // Totals are stored in block order. flexIndex in the second pass goes through
                    // this list in the same order.
                    hFlexTotals.Add(flexTotal.Value);
                    flexTotal = null;
                    flexIndex++;
                }

                // Update horizontal flex total if there is one (not null);
                if (flexTotal != null)
                {
                    flexTotal = flexTotal.Value + item.Flex;
                }
            }

            // If any horizontal block exists, cells outside blocks get flex 12 (full width in the
            // DevEx table). Otherwise they get 1.
            Boolean isHorizontalSetup = hFlexTotals.Count > 0;

            List<EmitRow> rows = new List<EmitRow>();
            List<EmitCell> hCells = null;
            flexIndex = 0;
            foreach (var item in items.OrderBy(x => x.Order))
            {
                Int32 colSpan = 0;
                Int32 flex = 0;
                if (hCells != null) // we are in a horizontal setup
                {
                    colSpan = 0;
                    // The item's share of its block is turned into twelfths. See
                    // NormalizeFlexValue.
                    flex = NormalizeFlexValue(item.Flex, hFlexTotals[flexIndex]);
                }
                else // we are not in a horizontal setup
                {
                    colSpan = 0;
                    flex = isHorizontalSetup ? 12 : 1; 
                }

                // Create the cell.
                EmitCell cell = null;
                // Non-input types (headers, information text and horizontal markers) carry no
                // answer. They are handled apart from inputs.
                Boolean isNonInput = MetaDataTypePickList.IsNonInputType(item.Type);
                if (isNonInput)
                {
                    if (item.Type == "header")
                    {
                        if (hCells != null)// headers in the middle of horizontal segments are skipped.
                            continue;

                        // The header text is the item's AdditionalText, or its Title when that is
                        // empty.
                        var additionalText = item.AdditionalText;
                        if (String.IsNullOrEmpty(additionalText))
                            additionalText = item.Title;

                        // The same flex number is passed as both ColSpan and Flex12. ColSpan only
                        // affects HTML output when it is above 1.
                        cell = new EmitCell(additionalText, "", flex, flex);
                        cell.SubHeader = true;
                    }
                    else if (item.Type == "information")
                    {
                        String text = item.AdditionalText;
                        cell = new EmitCell(item.Title, text, flex, flex);
                    }
                    else if (item.Type == "begin_horizontal")
                    {
                        // Opening a block starts collecting cells. Until end_horizontal, cells are
                        // added here instead of getting rows of their own.
                        hCells = new List<EmitCell>();
                    }
                    else if (item.Type == "end_horizontal")
                    {
                        // All the block's cells go into one row, which is then added to the output
                        // in order. Moving flexIndex on keeps later blocks matched to their
                        // totals.
                        EmitRow hRow = new EmitRow(hCells.ToArray());
                        rows.Add(hRow);
                        hCells = null;
                        flexIndex++;
                    }
                }
                else // is an input that might have value
                {
                    // A key missing from MetaData gets an already-encoded placeholder. A key that
                    // is present but holds null or an empty string gets an empty value.
                    Boolean answered = MetaData.ContainsKey(item.Key);
                    String value = answered ? Convert.ToString(MetaData[item.Key]) : "&lt;Not answered&gt;";

                    if (!String.IsNullOrEmpty(value))
                    {
                        if (item.Type == "datetime")
                        {
                            try
                            {
                                // Dates are shown in the short culture-specific "g" format (date
                                // and time). A value that can't be parsed stays as it was.
                                DateTime dt = Convert.ToDateTime(value);
                                value = String.Format("{0:g}", dt);
                            }
                            catch
                            {
                                // failed to convert to date time, do nothing
                            }
                        }
                        else if (item.Type == "date")
                        {
                            try
                            {
                                DateTime dt = Convert.ToDateTime(value);
                                value = String.Format("{0:d}", dt);
                            }
                            catch
                            {
                                // failed to conver to date, do nothing
                            }
                        }
                        else if (item.Type == "bool")
                        {
                            // The value is lowercased before the check, so a bool value that is
                            // neither "true" nor "false" is shown in lowercase.
                            value = value.ToLower();
                            if (value == "true")
                                value = "Yes";
                            else if (value == "false")
                                value = "No";
                        }

                    }

                    // Encoding only real answers keeps "&lt;Not answered&gt;" from being encoded a
                    // second time.
                    if (answered)
                        value = WebUtility.HtmlEncode(value);

                    // The label falls back to the item key when Title is null.
                    cell = new EmitCell(item.Title ?? item.Key, value, flex, flex);
                }

                if (cell != null)
                {
                    if (hCells != null)
                    {
                        hCells.Add(cell);
                    }
                    else
                    {
                        EmitRow row = new EmitRow(new EmitCell[] { cell });
                        rows.Add(row);
                    }
                }
            }
            return rows;
        }
        /// <summary>
        /// These three helpers return an encoded placeholder for a missing value, ready to drop
        /// into HTML cells. The DevEx emitter later turns the &amp;lt; and &amp;gt; into '*'.
        /// </summary>
        public string YesNo(Boolean? val)
        {
            return val.HasValue ? (val.Value ? "Yes" : "No") : "&lt;Not answered&gt;";
        }

        public string Agree(Boolean? val)
        {
            return val.HasValue ? (val.Value ? "Agree" : "Not Agreed") : "&lt;Not answered&gt;";
        }

        public string NotEntered(String val)
        {
            return String.IsNullOrEmpty(val) ? "&lt;Not entered&gt;" : val;
        }
        
        /// <summary>
        /// Converts a Flex value into whole twelfths of its block's total, always rounding down.
        /// For example, Flex 2 of a total of 7 gives 28.57%, and 28.57 / 8.333 = 3.43, so the
        /// result is 3. The rounding down means the cells of a block can add up to less than 12.
        /// </summary>
        protected int NormalizeFlexValue(int Flex, int FlexTotal)
        {
            var dFlex = Convert.ToDouble(Flex);
            var dFlexTotal = Convert.ToDouble(FlexTotal);
            var percent = (dFlex / dFlexTotal) * 100;
            var dColOf12 = 8.333333333333334;
            var flexValue = Convert.ToInt32(Math.Floor(percent / dColOf12));
            return flexValue;
        }

        /// <summary>
        /// PanelWidthF sets each DevEx table's width. CurrentY is the vertical position where the
        /// next DevEx table goes. EmitTableDevEx moves it down after each table.
        /// </summary>
        public float PanelWidthF { get; set; }
        public float CurrentY { get; set; }
        
        /// <summary>
        /// Wraps HTML in a borderless rich-text control that can grow. Unlike EmitTableDevEx, it
        /// does not use or move CurrentY.
        /// </summary>
        protected XRRichText EmitHtmlDevEx(String Html)
        {
            XRRichText rt = new XRRichText();
            rt.CanGrow = true;
            rt.Borders = DevExpress.XtraPrinting.BorderSide.None;
            
            rt.Html = Html;

            return rt;
        }

        protected XRTable EmitTableDevEx(params EmitRow[] Rows)
        {
            return EmitTableDevEx(false, Rows);
        }

        /// <summary>
        /// The report counterpart of EmitTable. It uses the same title/value line structure and the
        /// same SingleHeader rule, but builds XRTableRow and XRTableCell controls. Title cells are
        /// light grey and bold. Value text that contains '&lt;' goes into a nested rich-text
        /// control, and any other text is shown as decoded plain text.
        /// </summary>
        protected XRTable EmitTableDevEx(Boolean SingleHeader, params EmitRow[] Rows)
        {
            XRTable table = new XRTable();
            // BeginInit and EndInit bracket the building of rows so that the table lays itself out
            // once, at EndInit. Its HeightF is read only after that.
            table.BeginInit();

            table.WidthF = PanelWidthF;
            table.Borders = DevExpress.XtraPrinting.BorderSide.All;
            // Each table starts at the current vertical position. Calls made in sequence therefore
            // stack tables one below another.
            table.LocationF = new PointF(0, CurrentY);

            var firstTime = true;
            foreach (EmitRow row in Rows)
            {
                var iteration = firstTime == true ? 0 : SingleHeader == true ? 1 : 0;
                for (var j = iteration; j < 2; j++)
                {
                    XRTableRow tableRow = new XRTableRow();
                    string _class = j == 0 ? _cell_title_class : _cell_value_class;
                    string _style = j == 0 ? _cell_title_style : _cell_value_style;

                    foreach (EmitCell cell in row.Cells)
                    {

                        String text = j == 0 ? cell.Title : cell.Value;
                        text = text ?? "";
                        // Encoded angle brackets become '*', so the "&lt;Not answered&gt;"
                        // placeholder prints as "*Not answered*" in reports. This runs before the
                        // tag check below.
                        text = text.Replace("&gt;", "*").Replace("&lt;", "*");
                        // Widths use the same twelfths as the HTML table, but as float units. For
                        // example, Flex12 = 6 gives 50. This width is set on every line, not only
                        // the first.
                        var flex = Convert.ToDecimal((decimal)100 / (decimal)12) * Convert.ToDecimal(cell.Flex12);
                        
                        XRTableCell xtc = new XRTableCell();
                        xtc.Padding = new PaddingInfo(3, 3, 3, 3);
                        xtc.WidthF = (float)flex;
                        
                        if (j == 1)
                        {
                            if (cell.Style == Styling.RightAlign || cell.Style == Styling.RightAlignAndBold)
                            {
                                xtc.TextAlignment = DevExpress.XtraPrinting.TextAlignment.TopRight;
                            }
                            if (cell.Style == Styling.Bold || cell.Style == Styling.RightAlignAndBold)
                            {
                                // A new bold Font is built from the cell's current font, so family
                                // and size stay the same.
                                xtc.Font = new Font(xtc.Font, FontStyle.Bold);
                            }
                        }

                        if (cell.IsPicture)
                        {
                            if (j == 0)
                            {
                                xtc.BackColor = Color.LightGray;
                                xtc.Font = new Font(xtc.Font, FontStyle.Bold);
                                // A picture's title line falls back to "Upload Image" when Title
                                // is null.
                                xtc.Text = cell.Title ?? "Upload Image";
                            }
                            else
                            {
                                xtc.CanGrow = true;
                                XRPictureBox xpb = new XRPictureBox() { Image = cell.Picture, ImageAlignment = ImageAlignment.TopLeft };
                                xpb.CanGrow = true;
                                xpb.Borders = DevExpress.XtraPrinting.BorderSide.None;

                                // The picture box is 25 units larger than the image in each
                                // direction, so the image keeps a margin inside the cell.
                                xpb.SizeF = new SizeF(cell.Picture.Width + 25, cell.Picture.Height + 25);
                                xtc.Controls.Add(xpb);
                            }
                        }
                        else
                        {
                            if (j == 0)
                            {
                                xtc.BackColor = Color.LightGray;
                                xtc.Font = new Font(xtc.Font, FontStyle.Bold);
                            }

                            // This pattern matches any '<' at all, because both repeated parts may
                            // match nothing. Any text containing '<' therefore goes to rich text.
                            // Encoded "&lt;" never triggers it, since it was already replaced
                            // above.
                            Regex r = new Regex("<(\\s*[(\\/?)\\w+]*)");
                            MatchCollection matches = r.Matches(text);
                            if (matches.Count > 0)
                            {    
                                // The cell's own text is cleared, and the content is shown through
                                // the rich-text control alone, styled with the cell's font family
                                // and point size.
                                xtc.Text = null;
                                XRRichText rt = new XRRichText() { Html = String.Format("<div style=\"font-size:{2}pt;font-family:{0};\" \">{1}</div>", xtc.Font.FontFamily, text , xtc.Font.SizeInPoints) };
                                rt.CanGrow = true;
                                rt.AnchorVertical = VerticalAnchorStyles.None;
                                rt.Padding = new PaddingInfo(3, 3, 3, 3);
                                // The rich-text control is as wide as the whole panel, not as wide
                                // as the cell.
                                rt.WidthF =  PanelWidthF;
                                xtc.Controls.Add(rt);
                            }
                            else
                            {
                                // Plain text path: tags are stripped, &nbsp; becomes a space, and
                                // the remaining entities are decoded. For example, "&amp;" prints
                                // as "&".
                                text = TextHelper.StripHTML(text);
                                text = (text ?? "").Replace("&nbsp;", " ");
                                text = WebUtility.HtmlDecode(text);
                                xtc.Text = text;
                            }

                        }

                        tableRow.Cells.Add(xtc);
                    }

                    table.Rows.Add(tableRow);
                    firstTime = false;
                }
            }
            table.EndInit();
            // Because of this, the next table starts below this one.
            CurrentY += table.HeightF + 18; // The Last part is the spacing.
            return table;
        }

        protected XRTable EmitTableOnlyOneHeaderDevEx(params EmitRow[] Rows)
        {
            return this.EmitTableDevEx(true, Rows);
        }

        /// <summary>
        /// Builds the same rows as EmitMetaTableHtml and renders them as a report table that moves
        /// CurrentY. KeepTogether = false lets the table split across report pages.
        /// </summary>
        protected XRTable EmitMetaTableDevEx(Dictionary<String, Object> MetaData, Guid MetaDataGroupID, Boolean IncludeDivider)
        {
            var rows = BuildMetaRows(MetaData,MetaDataGroupID);

            XRTable t = EmitTableDevEx(rows.ToArray());
            t.KeepTogether = false;

            return t;
        }

        // MPF Data Fields
        [DataField]
        public Guid? MultiPartFormInstanceID { get; set; }

        /// <summary>
        /// Together with MultiPartFormInstanceID, this ID tells Run which instance and page item to
        /// load. RunForm always includes both as data fields.
        /// </summary>
        [DataField]
        public Guid? MultiPartFormPageItemID { get; set; }

        /// <summary>
        /// The design-time state. The view type comes from the MPFBaseID parameter, not from this
        /// object. That type's DesignDataFields are then filled from the page item's saved data.
        /// With no MPFBaseID, the method returns null instead of a data list.
        /// </summary>
        public StateConfiguration Design
        {
            get
            {
                return new StateConfiguration()
                {
                    Command = "DESIGN",
                    LayoutCommand = "DESIGNFORM",
                    Method = MethodConfiguration.LambdaMethod((p) =>
                    {
                        Guid? viewTypeID = p.GetValueOr<Guid?>("MPFBaseID");
                        if (viewTypeID == null)
                            return null;

                        MPFViewBase type = MPFHelper.GetType(viewTypeID.Value);
                        List<String> fields = type.DesignDataFields;

                        Guid? mpfPageItemID = p.GetValueOr<Guid?>("MultiPartFormPageItemID");
                        // Without a page item ID nothing is fetched, so every design field gets
                        // the empty-string default.
                        PagedResult<MultiPartFormPageItemData.Full> datas = mpfPageItemID == null ? null
                        : MultiPartFormPageItemData.App.GetByMultiPartFormPageItemID(mpfPageItemID.Value, null);

                        ParameterDictionary tmp = new ParameterDictionary();
                        tmp["MultiPartFormPageID"] = p.GetValueOr<Guid?>("MultiPartFormPageID");

                        foreach (var @field in fields)
                        {
                            MultiPartFormPageItemData.Full data = datas == null ? null :
                                datas.Where(x => x.PropertyName == @field).FirstOrDefault();

                            // A design @field with no saved row defaults to an empty string.
                            if (data == null)
                                tmp[@field] = "";
                            else
                            {
                                // Only the exact strings "true" and "false" become booleans. Every
                                // other saved value, including "True", stays a string.
                                tmp[@field] = data.TextValue;
                                if (data.TextValue == "true")
                                    tmp[@field] = true;
                                else if (data.TextValue == "false")
                                    tmp[@field] = false;
                            }
                        }
                        // The form data is returned as a list with a single element, the merged
                        // dictionary.
                        return new List<Object>() { tmp };
                    })
                };
            }
        }

        /// <summary>
        /// The run-time state. It fills one dictionary from four sources in this order: instance
        /// answers, page item design data, instance metadata values, and the view's
        /// RuntimeAdditionalData. A later source overwrites an earlier one when a key repeats.
        /// </summary>
        public StateConfiguration Run
        {
            get
            {
                return new StateConfiguration()
                {
                    Command = "RUN",
                    LayoutCommand = "RUNFORM",
                    Method = MethodConfiguration.LambdaMethod((p) =>
                    {
                        
                        // Setup Data and LayoutData for AbstractDesignRunController parent class
                        Guid? mpfInstanceID = p.GetValueOr<Guid?>("MultiPartFormInstanceID");
                        if (mpfInstanceID == null)
                            throw new Exception("A MultiPartFormInstanceID was not provided!");

                        Guid? mpfPageItemID = p.GetValueOr<Guid?>("MultiPartFormPageItemID");
                        if (mpfPageItemID == null)
                            throw new Exception("A MultiPartFormPageItemID was not provided!");

                        // Values are coerced against the public properties of this object's
                        // runtime type. A property name that matches and is not a string gets the
                        // stored text converted to its type. Unmatched names and string properties
                        // keep the raw text.
                        Type type = this.GetType();
                        var properties = type.GetProperties();
                        List<MultiPartFormInstanceData> datas = MultiPartFormInstanceData.App.GetFor(mpfInstanceID.Value, mpfPageItemID.Value);

                        ParameterDictionary tmp = new ParameterDictionary();

                        foreach (var data in datas)
                        {
                            var property = properties.Where(x => data.PropertyName == x.Name).FirstOrDefault();
                            if (property != null && property.PropertyType != typeof(String))
                            {
                                tmp[data.PropertyName] = CoerceData.Coerce(property.PropertyType, data.TextValue, data.PropertyName);
                            }else{
                                tmp[data.PropertyName] = data.TextValue;
                            }
                        }

                        // Set PageItem Meta Data Records
                        PagedResult<MultiPartFormPageItemData.Full> pageItemData = MultiPartFormPageItemData.App.GetByMultiPartFormPageItemID(mpfPageItemID.Value, null);
                        // Page item design values go in after the instance answers. A design
                        // setting with the same property name replaces the answer.
                        foreach(MultiPartFormPageItemData.Full pd in pageItemData)
                        {
                            var property = properties.Where(x => pd.PropertyName == x.Name).FirstOrDefault();
                            if (property != null && property.PropertyType != typeof(String))
                            {
                                tmp[pd.PropertyName] = CoerceData.Coerce(property.PropertyType, pd.TextValue, pd.PropertyName);
                            }else{
                                tmp[pd.PropertyName] = pd.TextValue;
                            }
                        }

                        // Set MetaDataRecords on MPF Instance
                        PagedResult<MetaDataValue.Full> mdData = MetaDataValue.App.GetByParentID(mpfInstanceID.Value, null);
                        // Metadata on the instance goes in last among the stored sources, keyed by
                        // metadata key.
                        if (mdData != null && mdData.Count > 0)
                        {
                            foreach (MetaDataValue.Full md in mdData)
                            {
                                var property = properties.Where(x => md.Key == x.Name).FirstOrDefault();
                                if (property != null && property.PropertyType != typeof(String))
                                {
                                    tmp[md.Key] = CoerceData.Coerce(property.PropertyType, md.Value, md.Key);
                                }
                                else
                                {
                                    tmp[md.Key] = md.Value;
                                }
                            }
                        }

                        
                        PagedResult<MultiPartFormRequest.Full> mpfRequests = MultiPartFormRequest.App.GetByMultiPartFormInstanceID(mpfInstanceID.Value, null);
                        // Only the first request for the instance supplies ParentID and
                        // ParentSystemClassID. With no request, those keys are not set at all.
                        MultiPartFormRequest.Full mpfRequest = mpfRequests.FirstOrDefault();

                        ParameterDictionary LayoutData = new ParameterDictionary();
                        LayoutData["MultiPartFormPageItemID"] = mpfPageItemID;
                        LayoutData["MultiPartFormInstanceID"] = mpfInstanceID;

                        // The IDs are written after all the stored data, so a stored field of the
                        // same name can't replace them.
                        tmp["MultiPartFormPageItemID"] = mpfPageItemID;
                        tmp["MultiPartFormInstanceID"] = mpfInstanceID;

                        if (mpfRequest != null)
                        {
                            tmp["ParentID"] = mpfRequest.ParentID;
                            tmp["ParentSystemClassID"] = mpfRequest.ParentSystemClassID;

                            LayoutData["ParentID"] = mpfRequest.ParentID;
                            LayoutData["ParentSystemClassID"] = mpfRequest.ParentSystemClassID;
                        }

                        // Get view directly, so that we can call functions on child view.
                        MultiPartFormPageItem pageItem = MultiPartFormPageItem.App.Get(mpfPageItemID.Value);
                        // Get Run Form Type and have it setup extra Data
                        MPFViewBase pageRunFormType = MPFHelper.GetType(pageItem.MPFBaseID);
                        // RuntimeAdditionalData is called on the view type registered for the page
                        // item, which may differ from this object's type. It sees the merged data
                        // so far.
                        ParameterDictionary pageRunForm = pageRunFormType.RuntimeAdditionalData(tmp);

                        // When the view returns the same dictionary, its changes are already in
                        // tmp, so copying is skipped. A different dictionary has its keys copied
                        // over, replacing existing ones.
                        if (pageRunForm != null && tmp != pageRunForm)
                        {
                            foreach (var pageRunKey in pageRunForm.Keys)
                            {
                                tmp[pageRunKey] = pageRunForm[pageRunKey];
                            }
                        }

                        return new List<Object>() { tmp };
                    })
                };
            }
        }

        /// <summary>
        /// Ties the DESIGNFORM layout to the subclass's design fields. The Design state fills the
        /// data for it.
        /// </summary>
        public LayoutConfiguration DesignForm
        {
            get
            {
                return new FormConfiguration()
                {
                    LayoutCommand = "DESIGNFORM",
                    DataFields = DesignDataFields,
                    Items = DesignFields
                };
            }
        }
        public LayoutConfiguration RunForm
        {
            get
            {
                // The run form binds the two ID fields, then the design fields, then the runtime
                // fields. This way the design values loaded by Run reach the runtime layout.
                List<string> dataFields = new List<string>() { "MultiPartFormInstanceID", "MultiPartFormPageItemID" };
                dataFields.AddRange(this.DesignDataFields);
                dataFields.AddRange(this.RuntimeDataFields);

                return new FormConfiguration()
                {
                    LayoutCommand = "RUNFORM",
                    DataFields = dataFields,
                    Items = RuntimeFields
                };
            }
        }
    }
}
