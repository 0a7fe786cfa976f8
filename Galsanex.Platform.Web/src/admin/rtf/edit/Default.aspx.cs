/*
 * Edits a mail merge template in a DevExpress rich-text editor. Page_Load rejects callers who are
 * not logged in, trims the ribbon, and on the first request opens the template named by the "id"
 * query value as RTF. Save reads the edited document back as RTF text and writes it into the same
 * template through MailMerge.App.Update.
 */
using System;
using System.IO;
using System.IO.Compression;
using System.Text;
using System.Linq;
using Galsanex.Common.Lib;
using Galsanex.Common.Lib.Application;
using Galsanex.Common.Lib.Tickets;
using Galsanex.Platform.Application;
using Galsanex.Platform.Application.Datasources;
using Galsanex.Platform.Application.Reporting;

namespace Galsanex.Platform.Web.admin.rtf.edit {
    public class Default : System.Web.UI.Page {
        protected System.Web.UI.HtmlControls.HtmlForm form1;
        protected System.Web.UI.WebControls.Button btnSave;
        protected System.Web.UI.WebControls.PlaceHolder phError;
        protected System.Web.UI.WebControls.Literal txtErrorMessage;
        protected DevExpress.Web.ASPxRichEdit.ASPxRichEdit DemoRichEdit;

        protected void Page_Load(object sender, EventArgs e) {
            if (!PermissionHelper.LoggedIn) {
                throw new Exception("Sorry, no security.");
            }

            this.phError.Visible = false;
            this.txtErrorMessage.Text = "";

            this.DemoRichEdit.CreateDefaultRibbonTabs(true);
            // Index 4 is removed before index 0; removing 0 first would shift the intended tab
            // down to index 3.
            this.DemoRichEdit.RibbonTabs.RemoveAt(4);
            this.DemoRichEdit.RibbonTabs.RemoveAt(0);

            // The ribbon setup above runs on every request, but the template is loaded only on the
            // first one.
            if (this.Page.IsPostBack) { return; }

            string idStr = Request.QueryString["id"];
            if (string.IsNullOrEmpty(idStr)) {
                txtErrorMessage.Text = "The 'id' value was empty so I cannot load!";
                return;
            }

            // Throws FormatException when the id is not a valid Guid.
            Guid id = new Guid(idStr);
            var mm = MailMerge.App.Get(id);
            // Prepopulate the DevEx text field...
            byte[] these_bytes = System.Text.Encoding.UTF8.GetBytes(mm.Text);

            MemoryStream stream = new MemoryStream();
            stream.Write(these_bytes, 0, these_bytes.Length);
            stream.Seek(0, SeekOrigin.Begin);

            if (mm != null) {
                // A new Guid serves as the document id each time the template is opened.
                this.DemoRichEdit.Open(Guid.NewGuid().ToString(), DevExpress.XtraRichEdit.DocumentFormat.Rtf, () => (these_bytes));
            }
        }

        private string GetRichText() {
            MemoryStream stream = new MemoryStream();
            // The content is saved as RTF into memory and decoded as UTF-8, matching the encoding
            // used when loading.
            this.DemoRichEdit.SaveCopy(stream, DevExpress.XtraRichEdit.DocumentFormat.Rtf);
            byte[] content = stream.ToArray();
            string rtf = System.Text.Encoding.UTF8.GetString(content, 0, content.Length);
            return rtf;
        }

        protected void DemoRichEdit_PreRender(object sender, EventArgs e) {
            this.DemoRichEdit.Focus();
        }

        protected void btnSave_OnClick(object sender, EventArgs e) {
            string mailMergeTemplateId = Request.QueryString["id"];
            // A missing or empty id yields null, and the click then saves nothing.
            Guid? id = (!string.IsNullOrEmpty(mailMergeTemplateId) ? new Guid(mailMergeTemplateId) : (Guid?)null);

            if (id.HasValue) {
                var mm = MailMerge.App.Get(id.Value);

                mm.Text = GetRichText();
                MailMerge.App.Update(mm);
            }
        }
    }
}
