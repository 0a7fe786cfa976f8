/*
 * Configures the report pages. The DevExpress state checks that the requested ReportType loads as
 * a DevExpressReportWrapper, stamps a fresh ReportID and hands the parameters to the viewer
 * layout, which shows a print notice above an iframe to the viewer page. The Design state and the
 * designer layout open the designer page by type and id instead. ExportAsXML is linked to the
 * viewer through the ASP.NET session: its method finds the report stored under the "__ticketid"
 * value plus "__Report" and serializes that report's DataSource to XML, and GetDownloadData turns
 * the returned string into the downloaded bytes.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using Galsanex.Common.Admin.Views;
using Galsanex.Common.Lib;
using Galsanex.Platform.Application.Reporting;

namespace Galsanex.Platform.Application.Views
{
    [DoNotCacheView]
    public class DevExpressReportViewerView : ViewConfiguration
    {

        [DataField]
        public string ReportType { get; set; }
        [DataField]
        public Guid ReportID { get; set; }
        /// <summary>
        /// Entry state for viewing: its method validates the input and returns the parameter
        /// dictionary itself as the single data row, which the layout named by LayoutCommand then
        /// binds.
        /// </summary>
        public StateConfiguration DevExpress => new StateConfiguration
        {
            Command = ViewCommand.COMMAND_DEVEXPRESS,
            LayoutCommand = ViewCommand.COMMAND_DEVEXPRESS_VIEWER,
            Launch = LaunchConfiguration.Inline,
            Method = MethodConfiguration.LambdaMethod(p =>
            {
                // A new id is written on every launch, replacing any ReportID the caller passed.
                p["ReportID"] = Guid.NewGuid();
                var reportType = p.GetValueOr("ReportType", (string)null);
                // When no ReportType is given, the check is skipped and the parameters pass
                // through unchanged.
                if (reportType != null)
                {
                    var freeReport = false;
                    // The as cast yields null both when LoadReport returns nothing and when it
                    // returns a report of another type, so either case stops the launch with the
                    // type name in the message; the freeReport flag is not read here.
                    if ((DevExpressReportHelper.LoadReport(reportType, out freeReport) as DevExpressReportWrapper) == null)
                        throw new Exception("The report type could not be loaded or it does not extend DevExpressReportWrapper! (" + reportType + ")");
                }

                return new List<object> { p };
            })
        };

        /// <summary>
        /// A saved report (its ReportID, from the row) opened in the designer, which loads it by id.
        /// </summary>
        public StateConfiguration Design => new StateConfiguration
        {
            Command = "DESIGN",
            LayoutCommand = "DEVEXPRESSDESIGNER",
            Launch = LaunchConfiguration.Inline,
            Method = MethodConfiguration.LambdaMethod(p => new List<object> { p })
        };

        /// <summary>
        /// Close is true, so running this action closes the view; both toolbars refer to it by the
        /// name "Close".
        /// </summary>
        public ActionConfiguration Close => new ActionConfiguration
        {
            Label = LabelConfiguration.TextAndIcon("Close", "tw-icon-close"),
            Command = ViewCommand.COMMAND_CLOSE,
            Close = true
        };

        /// <summary>
        /// Method produces the XML string, and GetDownloadData turns that result into the bytes of
        /// the file Export.xml; a row must be selected, and the first one is selected
        /// automatically.
        /// </summary>
        public ActionConfiguration ExportAsXML => new ActionConfiguration
        {
            Command = "EXPORTASXML",
            Label = LabelConfiguration.TextAndIcon("Export to XML", "tw-icon-download"),
            Selection = SelectionConfiguration.IsRequiredAndAutoSelectFirst(),
            DownloadFilename = "Export.xml",
            GetDownloadData = result =>
            {
                // Only the first item of the result list is used: it is encoded as UTF-8 and
                // returned at once, while an empty list returns null.
                foreach (var item in result.List)
                {
                    var strResult = item as string;
                    return Encoding.UTF8.GetBytes(strResult);
                }
                return null;
            },
            IsFileDownload = true,
            Method = MethodConfiguration.LambdaMethod(p =>
            {
                // Without the ticket the session key cannot be built, so the export stops with an
                // exception.
                var ticket = p.GetValueOr("__ticketid", (string)null);
                if (string.IsNullOrEmpty(ticket))
                    throw new Exception("ticketid was not found, so I cannot export!");
                var session = System.Web.HttpContext.Current.Session;
                // The key is the ticket followed by "__Report", so for example ticket "abc" reads
                // session["abc__Report"]; that entry must already hold an XtraReport.
                var report = session[(ticket + "__Report")] as DevExpress.XtraReports.UI.XtraReport;
                var data = report.DataSource;
                var stringwriter = new Common.Lib.Serialization.StringWriterUtf8();
                // The serializer is built for the runtime type of the data source, so whatever
                // object the report is bound to is written as that type.
                var serializer = new System.Xml.Serialization.XmlSerializer(data.GetType());
                serializer.Serialize(stringwriter, data);
                return stringwriter.ToString();
            })
        };
        /// <summary>
        /// The designer of /admin/reports/designer: it opens the report of the id (a saved one) or
        /// else of the type, and its Save keeps the layout under that id.
        /// </summary>
        public LayoutConfiguration DevExpressDesigner => new FormConfiguration
        {
            LayoutCommand = "DEVEXPRESSDESIGNER",
            DataFields = new List<string>() { "ReportType", "ReportID" },
            Size = SizeConfiguration.Box(1000, 1200),
            Label = LabelConfiguration.TextAndIcon("Design Report", "tw-icon-advanced"),
            TopToolbar = new List<ToolbarItemConfiguration> { ToolbarItemConfiguration.Action("Close") },
            Items = new List<LayoutFieldConfiguration>
            {
                IFrameConfiguration.Simple("/admin/reports/designer/Default.aspx?reportName={{ReportType}}&id={{ReportID}}")
            }
        };

        /// <summary>
        /// The layout is rebuilt on every read because it inspects the browser of the current HTTP
        /// request, so HttpContext.Current must be set.
        /// </summary>
        public LayoutConfiguration DevExpressViewer
        {
            get
            {
                var oldBrowserWarning = "";
                var httpContext = System.Web.HttpContext.Current;

                // Upper-casing makes the match case-insensitive, so a browser type of "Chrome"
                // matches.
                if (httpContext.Request.Browser.Type.ToUpper().Contains("CHROME"))
                {
                    // The extra warning is added only for this exact major version; for any other
                    // version oldBrowserWarning stays empty and adds nothing to the list.
                    if (httpContext.Request.Browser.MajorVersion == 9999999)
                        oldBrowserWarning = "<li><em>New <strong>Chrome</strong> Bug that <strong><span style='color: red;'>affects you</span></strong>! Please read</em>" +
                            "<ul>" +
                                "<li><em>Your version of Chrome cannot print any longer via the button below</em></li>" +
                                "<li><em>Click the Open in New Window button below (<a href='https://help.example/print-help' target='_blank'>see how</a>) and then click print</em></li>" +
                            "</ul>" +
                        "</li>";
                }

                // The notice is HTML rendered through a template field above the viewer frame;
                // when the Chrome item is present, it becomes the first list entry.
                var printNotice = $@"<div style=''><icon class='icon-question-circle' style='color: #d6487e!important; font-size: 16px;'></icon>"+
                            " <strong style='font-size: 16px'>Please Be Aware</strong>"+
                            "<ul>"+
                                $"{oldBrowserWarning}"+
                                "<li><em>Mailing Labels:</em> If you're printing mailing labels, please make sure the 'Fit to Page' option on your printer settings is disabled.</li>"+
                                "<li><em>Fonts:</em> Fonts may not display correctly in the preview below. However, fonts should display properly when you print or save to PDF.</li>"+
                            "</ul>"+
                        "</div>";

                // Only ReportType is bound here. Unlike the designer's URL, the viewer's URL has
                // no query string; it is extended with WithTickets and with loading HTML shown
                // while the frame loads.
                return new FormConfiguration
                {
                    LayoutCommand = ViewCommand.COMMAND_DEVEXPRESS_VIEWER,
                    DataFields = new List<string>() { "ReportType" },
                    Size = SizeConfiguration.Box(1000, 1200),
                    Label = LabelConfiguration.TextAndIcon("View Report", "tw-icon-print"),
                    TopToolbar = AddHelpIf(ViewCommand.COMMAND_DEVEXPRESS_VIEWER, new List<ToolbarItemConfiguration>
                    {
                        ToolbarItemConfiguration.Action("Close"),
                        ToolbarItemConfiguration.Action("ExportAsXML")
                    }),
                    Items = new List<LayoutFieldConfiguration>
                    {
                        FieldConfiguration.TemplateField(printNotice),
                        IFrameConfiguration.Simple("/admin/reports/viewer/Default.aspx")
                            .WithTickets()
                            .WithLoadingHtml("<div>Loading Report, Please Wait.</div>" +
                                "<img src=\"https://assets.example/themes/images/loading.gif\"/>")
                    }
                };
            }
        }
    }
}
