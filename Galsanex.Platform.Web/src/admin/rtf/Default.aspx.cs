/*
 * Provides an editor for mail merge templates, built on a DevExpress rich text control, and runs
 * the merge. Each load checks the login, trims the ribbon and binds the editor to empty fields.
 * The fields are named after the datasource's columns and metadata keys, so they can be used as
 * merge fields. On the first load an existing template's RTF is opened. Save and save-as store the
 * editor's RTF and redirect back in edit mode. The download buttons call Run, which merges the
 * current editor text with every row the ticket's datasource returns. It writes each result as
 * DOC, RTF or PDF, can push PDF copies to document storage, and streams back one zip or one
 * combined PDF.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Reflection;
using System.Text;
using System.Web.UI.WebControls;
using Galsanex.Common.Lib;
using Galsanex.Common.Lib.Application;
using Galsanex.Common.Lib.Helpers;
using Galsanex.Common.Lib.Tickets;
using Galsanex.Platform.Application;
using Galsanex.Platform.Application.Datasources;
using Galsanex.Platform.Application.Reporting;
using System.Data;
using System.Linq.Expressions;

namespace Galsanex.Platform.Web.admin.rtf {
    public class Default : System.Web.UI.Page {
        protected System.Web.UI.HtmlControls.HtmlForm form1;
        protected Literal txtHeader;
        protected CheckBox chkPush;
        protected PlaceHolder fldUpdate;
        protected LinkButton btnSave;
        protected TextBox txtSaveAsTitle;
        protected LinkButton btnSaveAs;
        protected LinkButton btnDownloadPdfAsOneFile;
        protected LinkButton btnDownloadPdfAsZip;
        protected LinkButton btnDownloadDocsAsZip;
        protected LinkButton btnDownloadRtfAsZip;
        protected PlaceHolder phError;
        protected Literal txtErrorMessage;
        protected DevExpress.Web.ASPxRichEdit.ASPxRichEdit DemoRichEdit;

        protected void Page_Load(object sender, EventArgs e) {
            // The page throws at once for anonymous users, before any query string value is read.
            if (!PermissionHelper.LoggedIn) {
                throw new Exception("Sorry, no security.");
            }

            string existing = Request.QueryString["existing"];

            if (string.IsNullOrEmpty(existing)) {
                fldUpdate.Visible = false;
                txtHeader.Text = "New Mail Merge Template";
            }

            this.phError.Visible = false;
            this.txtErrorMessage.Text = "";

            this.DemoRichEdit.CreateDefaultRibbonTabs(true);
            // The tab at index 4 is taken before tab 0 is removed, and its groups are removed from
            // index 3 down to 1 so the lower indices stay valid; for example groups A, B, C, D
            // lose D, then C, then B, which leaves A and anything that came after D.
            var homeTab = this.DemoRichEdit.RibbonTabs[4];
            homeTab.Groups.RemoveAt(3);
            homeTab.Groups.RemoveAt(2);
            homeTab.Groups.RemoveAt(1);
            var clipBoard = homeTab.Groups[0];
            clipBoard.Items.RemoveAt(0);
            this.DemoRichEdit.RibbonTabs.RemoveAt(0);

            string mailMergeBaseIDStr = Request.QueryString["id"];
            // The id query value names the mail merge base; if it is malformed, the Guid
            // constructor throws.
            if (string.IsNullOrEmpty(mailMergeBaseIDStr)) { throw new Exception("MailMergeBaseID was not provided!!"); }
            MailMergeBase mailMergeBase = MailMergeBase.GetByMailMergeBaseID(new Guid(mailMergeBaseIDStr));
            // The push checkbox is shown only for bases that can write to the document center, and
            // Run checks this visibility before it reads the checkbox.
            if (mailMergeBase.CanWriteToDocumentCenter) { chkPush.Visible = true; }

            int sysClassID = mailMergeBase.Datasource.SystemClassID();
            List<string> uniqueKeys = MetaDataValue.App.GetUniqueKeysForSystemClassID(sysClassID);
            List<PropertyInfo> props = DatasourceHelper.GetColumnsFor(mailMergeBase.Datasource);

            ParameterDictionary pd = new ParameterDictionary();
            // Every datasource column becomes an empty field, and every metadata key is added with
            // a "metadata_" prefix; for example columns Name and Email and a key GPA give Name,
            // Email and metadata_GPA.
            foreach (var prop in props) { pd[prop.Name] = ""; }
            if (uniqueKeys != null) {
                foreach (string uniqueKey in uniqueKeys) {
                    pd["metadata_" + uniqueKey] = "";
                }
            }

            DataTable dt = pd.GetDataTable();
            this.DemoRichEdit.DataSource = dt;
            // The data is bound before the postback check, so the merge field list is there on
            // every request, including the button postbacks.
            this.DemoRichEdit.DataBind();

            if (this.Page.IsPostBack) { return; }

            if (!string.IsNullOrEmpty(existing)) {
                Guid mailMergeID = new Guid(existing);
                var mm = MailMerge.App.Get(mailMergeID);
                // Prepopulate the DevEx text field...
                byte[] these_bytes = mm != null ? System.Text.Encoding.UTF8.GetBytes(mm.Text) : new byte[0];

                MemoryStream stream = new MemoryStream();
                stream.Write(these_bytes, 0, these_bytes.Length);
                stream.Seek(0, SeekOrigin.Begin);

                if (mm != null) {
                    this.txtSaveAsTitle.Text = mm.Title + " - Copy";
                    this.txtHeader.Text = "Editing Mail Merge Template: " + mm.Title;
                    // Each open uses a new random document ID, and the stored text is loaded as
                    // RTF.
                    this.DemoRichEdit.Open(Guid.NewGuid().ToString(), DevExpress.XtraRichEdit.DocumentFormat.Rtf, () => (these_bytes));
                }
            }
        }

        /// <summary>
        /// The document server loads the RTF and then disposes of the stream it was given; images
        /// are embedded in any HTML export.
        /// </summary>
        private DevExpress.XtraRichEdit.RichEditDocumentServer CreateDocumentServer(MemoryStream stream) {
            var server = new DevExpress.XtraRichEdit.RichEditDocumentServer();
            using (stream) {
                server.LoadDocument(stream, DevExpress.XtraRichEdit.DocumentFormat.Rtf);
            }
            server.Options.Export.Html.EmbedImages = true;
            return server;
        }

        private string GetRichText() {
            MemoryStream stream = new MemoryStream();
            // SaveCopy writes the editor's current contents, including unsaved edits, without
            // changing the open document.
            this.DemoRichEdit.SaveCopy(stream, DevExpress.XtraRichEdit.DocumentFormat.Rtf);
            byte[] content = stream.ToArray();
            string rtf = System.Text.Encoding.UTF8.GetString(content, 0, content.Length);
            return rtf;
        }

        protected void DemoRichEdit_PreRender(object sender, EventArgs e) {
            this.DemoRichEdit.Focus();
        }

        protected void btnSave_OnClick(object sender, EventArgs e) {
            string existing = Request.QueryString["existing"];
            if (string.IsNullOrEmpty(existing)) {
                // A template can only be saved over when the page was opened with an existing ID;
                // otherwise the user sees this message and nothing is written.
                txtErrorMessage.Text = "For some reason, the &existing property is empty, so I cannot save this Mail Merge Template text!  Please contact technical support.";
                this.phError.Visible = true;
                return;
            }

            Guid mailMergeID = new Guid(existing);
            var mm = MailMerge.App.Get(mailMergeID);
            mm.Text = GetRichText();

            var results = MailMerge.App.Update(mm);
            if (!results.WasSuccessful) {
                // On failure only the first reported problem is shown, as its property code and
                // message.
                txtErrorMessage.Text = string.Format("{0}:{1}", results.ExceptionsWarningsAndFatals[0].PropertyCode, results.ExceptionsWarningsAndFatals[0].Message);
                this.phError.Visible = true;
                return;
            }

            // The redirect keeps the base id and the ticket, so the reloaded page opens the saved
            // template in edit mode.
            Response.Redirect(string.Format("~/admin/rtf/Default.aspx?id={0}&existing={1}&ticket={2}", Request.QueryString["id"], mailMergeID.ToString(), Request["ticket"]));
        }

        protected void btnSaveAs_OnClick(object sender, EventArgs e) {
            string title = this.txtSaveAsTitle.Text;
            var mm = MailMerge.App.New();
            mm.Title = title;
            // The copy is owned by the current user, is not public, and takes its base ID from the
            // id query value rather than from the ticket.
            mm.OwnerUserID = PermissionHelper.CurrentUserID.Value;
            mm.Text = GetRichText();
            mm.MailMergeBaseID = Request.QueryString["id"];
            mm.DocType = "rtf";
            mm.FilenameTemplate = this.Title;
            mm.IsPublic = false;
            var results = MailMerge.App.Update(mm);
            if (!results.WasSuccessful) {
                txtErrorMessage.Text = string.Format("{0}:{1}", results.ExceptionsWarningsAndFatals[0].PropertyCode, results.ExceptionsWarningsAndFatals[0].Message);
                this.phError.Visible = true;
                return;
            }

            // The redirect points at the new MailMergeID, so later saves go to the copy and not to
            // the template it came from.
            Response.Redirect(string.Format("~/admin/rtf/Default.aspx?id={0}&existing={1}&ticket={2}", Request.QueryString["id"], mm.MailMergeID.ToString(), Request["ticket"]));
        }

        protected void btnDownloadPdfAsOneFile_Click(object sender, EventArgs e) {
            Run(OutputType.SinglePdf);
        }

        protected void btnDownloadPdfAsZip_Click(object sender, EventArgs e) {
            Run(OutputType.ZipOfPdf);
        }

        protected void btnDownloadRtfAsZip_Click(object sender, EventArgs e) {
            Run(OutputType.ZipOfRtf);
        }

        protected void btnDownloadDocxAsZip_Click(object sender, EventArgs e) {
            Run(OutputType.ZipOfDoc);
        }

        public enum OutputType {
            ZipOfRtf,
            ZipOfDoc,
            ZipOfPdf,
            SinglePdf
        }

        private void Run(OutputType output) {
            // Storage pushes happen only when the base allows them, which makes the checkbox
            // visible, and the user has ticked it.
            bool shouldPushToStorage = this.chkPush.Visible && this.chkPush.Checked;

            Guid ticket = new Guid(Request["ticket"]);
            ParameterDictionary pd = TicketOffice.Redeem(ticket, IgnoreUser: false, DontRemoveTicket: true);

            if (pd == null) { throw new Exception("Sorry, your ticket has expired or was invalid."); }

            // The base used for output comes from the ticket, not from the id query value that the
            // editor page uses.
            Guid? mailMergeBaseID = pd.GetValueOr<Guid?>("MailMergeBaseID", null);
            if (mailMergeBaseID == null) { throw new Exception("No MailMergeBaseID was provided!"); }

            MailMergeBase mailMergeBase = MailMergeBase.GetByMailMergeBaseID(mailMergeBaseID.Value);
            if (mailMergeBase == null) { throw new Exception("The MailMergeBase indicated does not exist! (" + mailMergeBaseID.ToString() + ")"); }

            string titleForIndividualFiles = mailMergeBase.TitleForIndividualFiles;
            string titleTemplateForLargeSingleFile = mailMergeBase.TitleTemplateForLargeSingleFile;

            var datasource = mailMergeBase.Datasource;

            var fullParms = pd.GetValueOr<ParameterDictionary>("FullParameters", new ParameterDictionary());
            // Full parameters fill in only keys that are missing, so ticket values win; for
            // example pd {A:1} with full {A:2, B:3} becomes {A:1, B:3}.
            foreach (string key in fullParms.Keys) {
                if (!pd.ContainsKey(key)) { pd[key] = fullParms[key]; }
            }
            pd["PropertyNameOfViewLinkForBulkActionSelections"] = "MailMerge";
            // The query modifiers are removed before the datasource is run.
            pd.RemoveQueryModifiers();

            List<ZipFileEntry> entries = new List<ZipFileEntry>();
            DevExpress.Pdf.PdfDocumentProcessor unifiedDocument = null;

            List<ParameterDictionary> results = datasource.RunToDictionaries(pd);
            // When the datasource returns null, no response is written and the page renders as
            // usual.
            if (results != null) {
                MemoryStream templateTextStream = new MemoryStream();
                // The template is taken from the editor as it is now, so unsaved edits are merged.
                this.DemoRichEdit.SaveCopy(templateTextStream, DevExpress.XtraRichEdit.DocumentFormat.Rtf);
                byte[] content = templateTextStream.ToArray();
                string templateText = System.Text.Encoding.UTF8.GetString(content, 0, content.Length);

                string errorMessage = "";
                int idx = 0;
                foreach (ParameterDictionary row in results) {
                    // Metadata values are attached to each row before merging, which lets the
                    // metadata_ fields bound in Page_Load be filled.
                    ParameterDictionary row2 = MetaDataValue.App.AttachMetaDatas(row, null, null, null);
                    string actualText = MailMerge.App.PerformMailMergeWithDevEx(templateText, row2);
                    if (!string.IsNullOrEmpty(errorMessage)) {
                        phError.Visible = true;
                        txtErrorMessage.Text = errorMessage;
                        return;
                    }

                    byte[] these_bytes = System.Text.Encoding.UTF8.GetBytes(actualText);

                    MemoryStream stream = new MemoryStream();
                    stream.Write(these_bytes, 0, these_bytes.Length);
                    stream.Seek(0, SeekOrigin.Begin);

                    string filename = TextHelper.PerformSimpleTemplating(titleForIndividualFiles, row2);
                    string niceFilename = NiceFormatFilename(filename);
                    // A running index is appended to keep names in the zip distinct; for example
                    // two rows both titled "Smith Letter" become Smith_Letter_0 and
                    // Smith_Letter_1.
                    niceFilename = string.Format("{0}_{1}", niceFilename, idx);
                    idx++;
                    byte[] archiveMaterial = null;

                    var server = CreateDocumentServer(stream);
                    if (output == OutputType.ZipOfDoc) {
                        MemoryStream mem = new MemoryStream();

                        server.SaveDocument(mem, DevExpress.XtraRichEdit.DocumentFormat.Doc);
                        archiveMaterial = mem.ToArray();
                        entries.Add(new ZipFileEntry {
                            Filename = niceFilename + ".doc",
                            FileBytes = archiveMaterial
                        });
                    }
                    else if (output == OutputType.ZipOfRtf) {
                        MemoryStream mem = new MemoryStream();
                        server.SaveDocument(mem, DevExpress.XtraRichEdit.DocumentFormat.Rtf);
                        archiveMaterial = mem.ToArray();

                        entries.Add(new ZipFileEntry {
                            Filename = niceFilename + ".rtf",
                            FileBytes = archiveMaterial
                        });
                    }
                    else if (output == OutputType.ZipOfPdf) {
                        MemoryStream mem = new MemoryStream();
                        server.ExportToPdf(mem);
                        archiveMaterial = mem.ToArray();
                        entries.Add(new ZipFileEntry {
                            Filename = niceFilename + ".pdf",
                            FileBytes = archiveMaterial
                        });
                    }
                    else if (output == OutputType.SinglePdf) {
                        MemoryStream mem = new MemoryStream();
                        server.ExportToPdf(mem);
                        archiveMaterial = mem.ToArray();
                        // The PDF stream is rewound so the processor reads it from the start; the
                        // first PDF starts the combined document and each later one is appended to
                        // it.
                        mem.Seek(0, SeekOrigin.Begin);
                        if (unifiedDocument == null) {
                            unifiedDocument = new DevExpress.Pdf.PdfDocumentProcessor();
                            unifiedDocument.LoadDocument(mem);
                        }
                        else { unifiedDocument.AppendDocument(mem); }
                    }

                    if (shouldPushToStorage) {
                        // Zip outputs of DOC or RTF export a separate PDF, so storage only ever
                        // gets PDF bytes, while the PDF outputs reuse the bytes already made.
                        if (output == OutputType.ZipOfDoc || output == OutputType.ZipOfRtf) {
                            MemoryStream pdf = new MemoryStream();
                            server.ExportToPdf(pdf);
                            archiveMaterial = pdf.ToArray();
                        }
                        string currentFilename = TextHelper.PerformSimpleTemplating(titleForIndividualFiles, row2);
                        // The stored file name has no index suffix, unlike the names inside the
                        // zip.
                        string fileToActuallyCreate = string.Format("{0}.pdf", NiceFormatFilename(currentFilename));
                        mailMergeBase.WriteReportToDocuments(currentFilename, fileToActuallyCreate, row2, archiveMaterial);
                    }
                }

                var largeFileTokens = mailMergeBase.GetLargeFilenameTemplatingData(pd);

                byte[] content2 = null;
                string mimeType = "";
                string largeFilename = "";
                if (output == OutputType.SinglePdf) {
                    MemoryStream mem = new MemoryStream();
                    // The combined document exists only if at least one row was turned into a PDF,
                    // so an empty result set ends here with an exception.
                    if(unifiedDocument == null) { throw new Exception("Sorry, we cannot complete this request. One possible cause is becasue all of the people selected for this mail merge are set to 'Do Not Solicit'"); }
                    unifiedDocument.SaveDocument(mem);
                    content2 = mem.ToArray();
                    mimeType = "application/pdf";
                    largeFilename = NiceFormatFilename(TextHelper.PerformSimpleTemplating(titleTemplateForLargeSingleFile, largeFileTokens)) + ".pdf";
                }
                else {
                    if (output == OutputType.ZipOfDoc || output == OutputType.ZipOfPdf || output == OutputType.ZipOfRtf) {
                        // All zip outputs share one archive built from the entries collected
                        // above.
                        MemoryStream zipMemoryStream = ZipHelper.CreateFromStreams(entries);
                        content2 = zipMemoryStream.ToArray();
                        mimeType = "application/x-compressed";
                        largeFilename = NiceFormatFilename(TextHelper.PerformSimpleTemplating(titleTemplateForLargeSingleFile, largeFileTokens)) + ".zip";
                    }
                }

                // The response is cleared so that only the file is sent, and Response.End stops
                // the rest of the page lifecycle after the bytes are written.
                Response.Clear();
                Response.ContentType = mimeType;
                Response.AddHeader("Content-Disposition", "attachment; filename=" + largeFilename);
                Response.AddHeader("content-length", content2.Length.ToString());
                Response.OutputStream.Write(content2, 0, content2.Length);
                Response.End();
            }
        }

        private string NiceFormatFilename(string filename) {
            // Slashes become dashes, spaces and equals signs become underscores and dollar signs
            // are dropped, and then the name is URL encoded; for example "A/B C=1$" becomes
            // "A-B_C_1".
            return System.Web.HttpUtility.UrlEncode(filename.Replace("/", "-").Replace("\\", "-").Replace(" ", "_").Replace("$", "").Replace("=", "_"));
        }
    }
}
