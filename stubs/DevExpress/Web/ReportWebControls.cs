// A plain stand-in for the DevExpress report viewer and designer (DevExpress.XtraReports.Web): the
// viewer shows its report's document as plain text; the designer keeps the report it was given.
// The events are there for the pages' markup to wire; with no client side, nothing raises them.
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

    public class ASPxReportDesigner : ASPxWebControl
    {
        public XtraReport Report { get; private set; }

        public event EventHandler<SaveReportLayoutEventArgs> SaveReportLayout;

        public void OpenReport(XtraReport report) { Report = report; }
    }

    public class SaveReportLayoutEventArgs : EventArgs
    {
        public SaveReportLayoutEventArgs(byte[] reportLayout) { ReportLayout = reportLayout; }
        public byte[] ReportLayout { get; }
    }
}
