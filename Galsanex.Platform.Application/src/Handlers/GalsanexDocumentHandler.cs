/*
 * Sends a stored document as a file download, found either by its ID in the "documentid" route
 * value or, when that is absent, by a public "code". The ID path looks up the record for its
 * filename and reads its bytes separately. The code path gets the filename, bytes and identifiers
 * in one call and answers 404 when nothing is found. After sending, it records an access log entry
 * with the caller's IP and the current user.
 */
using System.Web;

using Galsanex.Common.Lib;
using Galsanex.Common.Lib.Linq;
using Galsanex.Common.Lib.Serialization;

using Galsanex.Platform.Application.ClientSettings;
using System.Web.Routing;
using System;
using Galsanex.Platform.Application.Data;
using Galsanex.Common.Lib.Helpers;

namespace Galsanex.Platform.Application.Handlers
{
    public class GalsanexDocumentHandler : IHttpHandler
    {
        public bool IsReusable
        {
            get { return false; }
        }

        public RequestContext RequestContext { get; set; }

        public void ProcessRequest(System.Web.HttpContext context)
        {
            var rc = this.RequestContext;

            var _documentid = rc.RouteData.Values["documentid"] as string;

            if (!string.IsNullOrEmpty(_documentid))
            {
                // A malformed documentid makes the Guid constructor throw.
                var documentID = new Guid(_documentid);
                var d = Document.App.Get(documentID);

                var fileData = Document.App.GetFileDataFor(documentID);

                // The MIME type is derived from the stored filename, not from the file bytes.
                var mimeType = Galsanex.Common.Lib.Net.MimeTypes.DeriveFromFilename(d.Filename);
                WebHelper.SendAsFile(System.Web.HttpContext.Current, mimeType, d.Filename, fileData);
            }
            else
            {
                var code = rc.RouteData.Values["code"] as string;

                byte[] fileData;
                string filename;
                string mimeType;
                Guid documentID;
                int documentRecordID;

                Document.App.GetPublicFileForServing(code, out filename, out fileData, out documentID, out documentRecordID);

                // Both a non-empty filename and non-null data are required. If either is missing,
                // the request takes the 404 path and nothing is logged.
                if (!string.IsNullOrEmpty(filename) && fileData != null)
                {
                    mimeType = Galsanex.Common.Lib.Net.MimeTypes.DeriveFromFilename(filename);
                    WebHelper.SendAsFile(System.Web.HttpContext.Current, mimeType, filename, fileData);

                    //logging access
                    var accessIP = context.Request.UserHostAddress;
                    // Only this public-code path writes a DocumentAccessLog entry; the documentid
                    // path sends the file without logging.
                    var userID = PermissionHelper.CurrentUserID;
                    DocumentAccessLog.App.Create(documentID, documentRecordID, accessIP, userID);
                }
                else
                    context.Response.StatusCode = 404;
            }
        }
    }
}
