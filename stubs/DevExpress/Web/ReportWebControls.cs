// A plain stand-in for the DevExpress report viewer and designer (DevExpress.XtraReports.Web): the
// viewer shows its report's document as plain text; the designer shows the layout of the report it
// was given in a text box, and a post of its Save button raises SaveReportLayout with the posted
// layout. The viewer's cache events are there for the page's markup to wire; nothing raises them.
using System;
using System.IO;
using System.Text;
using System.Web.UI;
using DevExpress.Web;
using DevExpress.XtraReports.UI;

namespace DevExpress.XtraReports.Web
{
    public class ASPxDocumentViewer : ASPxWebControl
    {
        public XtraReport Report { get; set; }
        public SettingsLoadingPanel SettingsLoadingPanel { get; } = new SettingsLoadingPanel();
        public ImageProperties LoadingPanelImage { get; } = new ImageProperties();

        public event EventHandler<CacheReportDocumentEventArgs> CacheReportDocument;
        public event EventHandler<RestoreReportDocumentFromCacheEventArgs> RestoreReportDocumentFromCache;
        public event EventHandler<CustomizeParameterEditorsEventArgs> CustomizeParameterEditors;

        /// <summary>Writes the report's document as plain text, one line a row.</summary>
        protected override void RenderContents(HtmlTextWriter writer)
        {
            if (Report == null) return;
            var ms = new MemoryStream();
            Report.ExportToPdf(ms);
            writer.RenderBeginTag(HtmlTextWriterTag.Pre);
            writer.WriteEncodedText(Encoding.UTF8.GetString(ms.ToArray()));
            writer.RenderEndTag();
        }
    }

    public class CacheReportDocumentEventArgs : EventArgs
    {
        private readonly XtraReport report;
        public CacheReportDocumentEventArgs(XtraReport report) { this.report = report; }

        /// <summary>The report's document written to a new stream, at its start.</summary>
        public MemoryStream SaveDocumentToMemoryStream()
        {
            var ms = new MemoryStream();
            report.ExportToPdf(ms);
            ms.Position = 0;
            return ms;
        }
    }

    public class RestoreReportDocumentFromCacheEventArgs : EventArgs
    {
        /// <summary>The document text read back from a cached stream.</summary>
        public string DocumentText { get; private set; }

        public void RestoreDocumentFromStream(Stream stream)
        {
            DocumentText = new StreamReader(stream, Encoding.UTF8).ReadToEnd();
        }
    }

    public class CustomizeParameterEditorsEventArgs : EventArgs { }

    public class ASPxReportDesigner : ASPxWebControl, IPostBackEventHandler
    {
        public XtraReport Report { get; private set; }

        public event EventHandler<SaveReportLayoutEventArgs> SaveReportLayout;

        public void OpenReport(XtraReport report) { Report = report; }

        /// <summary>The layout (as SaveLayout writes it) in a text box named UniqueID$layout, and a Save button.</summary>
        protected override void RenderContents(HtmlTextWriter writer)
        {
            string layout = "";
            if (Report != null)
            {
                var ms = new MemoryStream();
                Report.SaveLayout(ms);
                layout = Encoding.UTF8.GetString(ms.ToArray());
            }
            writer.AddAttribute(HtmlTextWriterAttribute.Name, UniqueID + "$layout");
            writer.AddAttribute(HtmlTextWriterAttribute.Cols, "100");
            writer.RenderBeginTag(HtmlTextWriterTag.Textarea);
            writer.WriteEncodedText(layout);
            writer.RenderEndTag();
            writer.AddAttribute(HtmlTextWriterAttribute.Type, "submit");
            writer.AddAttribute(HtmlTextWriterAttribute.Name, UniqueID);
            writer.AddAttribute(HtmlTextWriterAttribute.Value, "Save");
            writer.RenderBeginTag(HtmlTextWriterTag.Input);
            writer.RenderEndTag();
        }

        /// <summary>The Save button was posted: the posted layout is saved.</summary>
        public void RaisePostBackEvent(string eventArgument)
        {
            string layout = Page.Request.Form[UniqueID + "$layout"] ?? "";
            SaveReportLayout?.Invoke(this, new SaveReportLayoutEventArgs(Encoding.UTF8.GetBytes(layout)));
        }
    }

    public class SaveReportLayoutEventArgs : EventArgs
    {
        public SaveReportLayoutEventArgs(byte[] reportLayout) { ReportLayout = reportLayout; }
        public byte[] ReportLayout { get; }
    }
}
