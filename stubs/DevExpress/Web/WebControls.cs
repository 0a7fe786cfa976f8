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
        public RibbonItemCollection Items { get; } = new RibbonItemCollection();
    }

    public class RibbonTab
    {
        public List<RibbonGroup> Groups { get; } = new List<RibbonGroup>();
    }

    /// <summary>The rich-text editor: holds the opened document and shows its plain text.</summary>
    public class ASPxRichEdit : DevExpress.Web.ASPxWebControl
    {
        private readonly RichEditDocumentServer server = new RichEditDocumentServer();

        public List<RibbonTab> RibbonTabs { get; } = new List<RibbonTab>();

        public object DataSource { get; set; }

        /// <summary>The stand-in has no ribbon of its own; its tabs start empty.</summary>
        public void CreateDefaultRibbonTabs(bool clearExistingTabs)
        {
            if (clearExistingTabs) RibbonTabs.Clear();
        }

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

        protected override void RenderContents(HtmlTextWriter writer)
        {
            writer.WriteEncodedText(server.Document.Text);
        }
    }
}
