// A plain stand-in for the DevExpress web controls (DevExpress.Web): they render plain HTML with no
// client script.
using System;
using System.Collections.Generic;
using System.IO;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;

namespace DevExpress.Web
{
    public class ASPxWebControl : WebControl
    {
        public static bool GlobalEmbedRequiredClientLibraries { get; set; }

        /// <summary>Sends the browser to the url.</summary>
        public static void RedirectOnCallback(string url)
        {
            HttpContext.Current.Response.Redirect(url, false);
        }
    }

    public class ASPxButton : ASPxWebControl
    {
        public string Text { get; set; }

        protected override HtmlTextWriterTag TagKey { get { return HtmlTextWriterTag.Button; } }

        protected override void RenderContents(HtmlTextWriter writer) { writer.WriteEncodedText(Text ?? ""); }
    }

    public class ImageProperties
    {
        public string Url { get; set; }
    }

    public class SettingsLoadingPanel
    {
        public string Text { get; set; }
    }
}

namespace DevExpress.Web.ASPxRichEdit
{
    using DevExpress.XtraRichEdit;

    public class RibbonItemCollection : List<object> { }

    public class RibbonGroup
    {
        public RibbonGroup(string text, params string[] items) { Text = text; Items.AddRange(items); }
        public string Text { get; set; }
        public RibbonItemCollection Items { get; } = new RibbonItemCollection();
    }

    public class RibbonTab
    {
        public RibbonTab(string text, params RibbonGroup[] groups) { Text = text; Groups.AddRange(groups); }
        public string Text { get; set; }
        public List<RibbonGroup> Groups { get; } = new List<RibbonGroup>();
    }

    /// <summary>
    /// The rich-text editor: holds the opened document and shows it (RTF) in a text box named
    /// UniqueID; a post of that box is the document the page works on.
    /// </summary>
    public class ASPxRichEdit : DevExpress.Web.ASPxWebControl, System.Web.UI.IPostBackDataHandler
    {
        private readonly RichEditDocumentServer server = new RichEditDocumentServer();

        public List<RibbonTab> RibbonTabs { get; } = new List<RibbonTab>();

        public object DataSource { get; set; }

        /// <summary>The editor's default ribbon: File, Home, Insert, Page Layout, Mail Merge, Review, View.</summary>
        public void CreateDefaultRibbonTabs(bool clearExistingTabs)
        {
            if (clearExistingTabs) RibbonTabs.Clear();
            RibbonTabs.Add(new RibbonTab("File", new RibbonGroup("Common", "New", "Open", "Save", "Save As", "Print")));
            RibbonTabs.Add(new RibbonTab("Home", new RibbonGroup("Undo", "Undo", "Redo"), new RibbonGroup("Clipboard", "Paste", "Cut", "Copy"),
                new RibbonGroup("Font", "Font Name", "Font Size", "Bold", "Italic", "Underline"), new RibbonGroup("Paragraph", "Align Left", "Center", "Align Right", "Justify"),
                new RibbonGroup("Styles", "Styles"), new RibbonGroup("Editing", "Find", "Replace")));
            RibbonTabs.Add(new RibbonTab("Insert", new RibbonGroup("Pages", "Page Break"), new RibbonGroup("Tables", "Table"), new RibbonGroup("Illustrations", "Picture"),
                new RibbonGroup("Links", "Bookmark", "Hyperlink"), new RibbonGroup("Header & Footer", "Header", "Footer", "Page Number"), new RibbonGroup("Symbols", "Symbol")));
            RibbonTabs.Add(new RibbonTab("Page Layout", new RibbonGroup("Page Setup", "Margins", "Orientation", "Size", "Columns"), new RibbonGroup("Background", "Page Color")));
            RibbonTabs.Add(new RibbonTab("Mail Merge", new RibbonGroup("Insert Fields", "Create Field", "Insert Merge Field"), new RibbonGroup("View", "Show All Field Codes", "Show All Field Results", "View Merged Data"),
                new RibbonGroup("Current Record", "First", "Previous", "Next", "Last"), new RibbonGroup("Finish", "Finish And Merge")));
            RibbonTabs.Add(new RibbonTab("Review", new RibbonGroup("Proofing", "Spelling")));
            RibbonTabs.Add(new RibbonTab("View", new RibbonGroup("Document Views", "Simple View", "Draft View", "Print Layout"), new RibbonGroup("Show", "Horizontal Ruler"), new RibbonGroup("Zoom", "Zoom In", "Zoom Out")));
        }

        /// <summary>The posted text box holds the document, as RTF.</summary>
        public bool LoadPostData(string postDataKey, System.Collections.Specialized.NameValueCollection postCollection)
        {
            server.LoadDocument(new MemoryStream(System.Text.Encoding.UTF8.GetBytes(postCollection[postDataKey] ?? "")), DocumentFormat.Rtf);
            return false;
        }

        public void RaisePostDataChangedEvent() { }

        /// <summary>Opens the document the content function gives.</summary>
        public void Open(string documentId, DocumentFormat format, Func<byte[]> contentAccessorByBytes)
        {
            server.LoadDocument(new MemoryStream(contentAccessorByBytes()), format);
        }

        /// <summary>Writes the open document to the stream.</summary>
        public void SaveCopy(Stream stream, DocumentFormat format)
        {
            server.SaveDocument(stream, format);
        }

        /// <summary>The document's plain text, then the document (RTF) in a text box named UniqueID.</summary>
        protected override void RenderContents(HtmlTextWriter writer)
        {
            writer.RenderBeginTag(HtmlTextWriterTag.Pre);
            writer.WriteEncodedText(server.Document.Text);
            writer.RenderEndTag();
            writer.AddAttribute(HtmlTextWriterAttribute.Name, UniqueID);
            writer.AddAttribute(HtmlTextWriterAttribute.Cols, "100");
            writer.AddAttribute(HtmlTextWriterAttribute.Rows, "10");
            writer.RenderBeginTag(HtmlTextWriterTag.Textarea);
            writer.WriteEncodedText(server.Document.RtfText ?? "");
            writer.RenderEndTag();
        }
    }
}
