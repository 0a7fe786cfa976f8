/*
 * An upload step for a multi-part form that stores one posted file as a document and links it to
 * the form instance. At design time a page item gets an HTML message and a picklist value; at run
 * time the user sees that message, a notice if a file is already stored, and an upload control.
 * DoOutsideSaveAndOrValidate saves the file as a Document and links it through a DocumentJoin
 * whose parent is a MultiPartFormInstanceData row named by the upload marker.
 * RuntimeAdditionalData and EmitOutput later find that row by the marker and follow its join back
 * to the document, so all three methods depend on that same chain.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web;
using System.Web.UI;
using Galsanex.Common.Lib;
using Galsanex.Common.Admin;
using Galsanex.Common.Admin.Views;
using Galsanex.Common.Lib.Application;
using Galsanex.Common.Lib.Validation;
using Galsanex.Common.Lib.Helpers;
using DevExpress.XtraReports.UI;
using Galsanex.Platform.Application.Datasources;
using System.Transactions;
using DevExpress.Web;

namespace Galsanex.Platform.Application.Views
{
    public class UploadDocumentMPFView : MPFViewBase
    {
        /// <summary>
        /// Used in three roles that must match: the PropertyName of the instance-data row that owns
        /// the join, the name of the file upload field, and the key for validation messages about
        /// the upload.
        /// </summary>
        public const string _MARKER_UPLOADED_FILE = "UploadedFile";

        [DataField]
        [NiceName("Message to User")]
        [DoNotEncode]
        public string Message { get; set; }
        /// <summary>
        /// Filled only by RuntimeAdditionalData; the runtime template wraps it in bold and shows it
        /// only when it is not empty.
        /// </summary>
        [DataField]
        public string AlreadyMessage { get; set; }

        [DataField]
        [NiceName("Tie the Document to")]
        [PicklistField(PicklistName = typeof(UploadDocumentMPFViewTieToPickList), Mode = PicklistMode.Inline)]
        public Int32 TieToSystemClassID { get; set; }

        public override bool IsFileUpload => true;

        public override string Title => "Upload Document tied to the Request";
        public override Guid MPFBaseID => new Guid("DD15A786-A40C-4712-8A79-546013B38652");
        /// <summary>
        /// Each read builds a new list, creating throwaway instances of the four classes to read
        /// their system class IDs.
        /// </summary>
        public override List<int> CanOperateOnSystemClasses => new List<int> { new Person().GetSystemClassId(), new LeadApplication().GetSystemClassId(), new Enrollment().GetSystemClassId(), new LeadContract().GetSystemClassId() };

        public override MPFOutput EmitOutput(Guid MultiPartFormPageItemID, Guid MultiPartFormInstanceID, List<MultiPartFormInstanceData> Data, List<MultiPartFormPageItemData> PageDatas)
        {
            MPFOutput output = new MPFOutput();
            var fileName = "*Not Uploaded*";
            Guid? documentID = null;
            // Only the first row carrying the marker is used, and only the first join under it;
            // with no row or no join, the cell keeps the "*Not Uploaded*" text.
            var d = Data.Where(x => x.PropertyName == _MARKER_UPLOADED_FILE).FirstOrDefault();
            if (d != null)
            {
                var dj = DocumentJoin.App.GetByParentID(d.MultiPartFormInstanceDataID);
                if (dj != null && dj.Count > 0)
                {
                    var sdj = dj.FirstOrDefault();
                    var doc = Document.App.Get(sdj.DocumentID);
                    fileName = doc.Filename;
                    documentID = doc.DocumentID;
                }
            }
            var emitCell = new EmitCell("Document", fileName, 1, 12);
            // Document hooks and the ID are set only when a stored document was found, so the
            // placeholder text gets neither.
            if (documentID != null)
            {
                emitCell.AttachDocumentHooks = true;
                emitCell.DocumentID = documentID;
            }
            var eRow = new EmitRow(new[] { emitCell });
            // The same row feeds both the HTML string and the DevExpress control, so the two
            // outputs show the same content.
            output.Html = EmitTable(eRow);
            output.Controls.Add(EmitTableDevEx(eRow));
            return output;
        }
        public override List<string> DesignDataFields => new List<string>
        {
            nameof(Message), nameof(TieToSystemClassID)
        };


        public override List<LayoutFieldConfiguration> DesignFields =>
            new List<LayoutFieldConfiguration>
            {
                FieldConfiguration.HtmlEditor(nameof(Message)),     
            };

        public override List<string> RuntimeDataFields => new List<string>() { _MARKER_UPLOADED_FILE, nameof(AlreadyMessage) };

        public override List<LayoutFieldConfiguration> RuntimeFields =>

            new List<LayoutFieldConfiguration>
            {
                FieldConfiguration.TemplateField("{{Message}}"),
                FieldConfiguration.TemplateField("{{#notEmpty AlreadyMessage}}<b>{{AlreadyMessage}}</b>{{/notEmpty}}"), 
                FieldConfiguration.FileUpload(_MARKER_UPLOADED_FILE),
            };

        /// <summary>
        /// Throws when the page item ID is missing, but returns null rather than an empty
        /// dictionary when there is no instance ID yet. Otherwise the result holds AlreadyMessage
        /// only if the marker row has at least one join; with no join it is empty.
        /// </summary>
        public override ParameterDictionary RuntimeAdditionalData(ParameterDictionary Parameters)
        {
            var mpfpiid = Parameters.GetValueOr<Guid?>("MultiPartFormPageItemID", null);
            if (mpfpiid == null) throw new Exception("A MultiPartFormPageItemID was not provided, so I cannot proceed with this save!");
            
            var mpfiid = Parameters.GetValueOr<Guid?>("MultiPartFormInstanceID", null);
            if (mpfiid == null)return null;

            var data = MultiPartFormInstanceData.App.GetFor(mpfiid.Value, mpfpiid.Value);
            var ourData = data.Where(x => x.PropertyName == _MARKER_UPLOADED_FILE).FirstOrDefault();

            var result = new ParameterDictionary();

            if (ourData != null)
            {
                var dj = DocumentJoin.App.GetByParentID(ourData.MultiPartFormInstanceDataID);
                bool already = dj != null && dj.Count > 0;
                // The file name shown comes from the first join's Filename, not from the
                // DisplayText stored on the instance-data row.
                string fileName = dj.Select(x => x.Filename).FirstOrDefault();

                if(already)result[nameof(AlreadyMessage)] = $"A file has already been uploaded ({fileName}).  You do not need to upload again.";
            }

            return result;


        }
        /// <summary>
        /// Both runtime-only fields are listed here; the upload is instead recorded through the
        /// Document, DocumentJoin and instance-data rows written below.
        /// </summary>
        public override List<string> DontStoreOrConvertDataFields => new List<string> { _MARKER_UPLOADED_FILE, nameof(AlreadyMessage) };

        /// <summary>
        /// Returns Success unless a rule fails. Note that Validate does not stop writing: if a file
        /// is posted, it is stored even on a validation pass.
        /// </summary>
        public override ValidationResultCollection DoOutsideSaveAndOrValidate(ParameterDictionary Parameters, ParameterDictionary OriginalParametersForFileUploads, bool IsRequired, bool Validate)
        {
            ValidationResultCollection retVals = ValidationResultCollection.Success;

            var mpfpiid = Parameters.GetValueOr<Guid?>("MultiPartFormPageItemID", null);
            if (mpfpiid == null) throw new Exception("A MultiPartFormPageItemID was not provided, so I cannot proceed with this save!");

            // OK find out what they uploaded, and if already uploaded, what it is...

            var mpfiid = Parameters.GetValueOr<Guid?>("MultiPartFormInstanceID", null);
            // With no instance ID, Validate plus IsRequired gives the "must upload" error and a
            // non-validating call returns Success. Validate with IsRequired false drops through
            // and hits the exception on the next check.
            if (mpfiid == null)
            {
                if (Validate)
                {
                    if (IsRequired)
                    {
                        retVals.AddResult(_MARKER_UPLOADED_FILE, $"You must upload a document.");
                        return retVals;
                    }
                }
                else
                {
                    return retVals;
                }
            }

            if (mpfiid == null) throw new Exception("A MultiPartFormInstanceID was not provided, so I cannot proceed with this save!");

            // The posted file is read from the original parameters, not from Parameters.
            var file = OriginalParametersForFileUploads.GetPostedFile();

            // First, see if there is already data, etc. for this?
            var data = MultiPartFormInstanceData.App.GetFor(mpfiid.Value, mpfpiid.Value);
            var ourData = data.Where(x => x.PropertyName == _MARKER_UPLOADED_FILE).FirstOrDefault();

            // Same three-way split as above, now for the case of no stored row and no new file.
            // Here Validate with IsRequired false falls through and returns Success, since nothing
            // below runs without a file.
            if (ourData == null && file == null)
            {
                if (Validate)
                {
                    if (IsRequired)
                    {
                        retVals.AddResult(_MARKER_UPLOADED_FILE, $"You must upload a document.");
                        return retVals;
                    }
                }
                else
                {
                    return retVals;
                }
            }

            try
            {
                if(IsRequired && file == null && ourData == null)
                {
                    retVals.AddResult(_MARKER_UPLOADED_FILE, $"You must upload a document.");
                    return retVals;
                }

                // Nothing is written unless a file was posted; a stored upload with no new file is
                // left as it is.
                if (file != null)
                {
                    // Document, join and instance-data row are written in one read-committed
                    // scope, so a failure at any step leaves none of them committed.
                    using (TransactionScope ts = TransactionHelper.NewReadCommitted())
                    {
                        // Get a new Guid for the document
                        Guid documentID = Guid.NewGuid();

                        // Create the defaults
                        var documentType = DocumentType.App.GetOrCreateByCode("MULTIPARTFORM");
                        // The MULTIPARTFORM document type is created on first use if it does not
                        // exist.
                        Guid others = documentType.DocumentTypeID;

                        // See if this already has an ID for it?
                        var docjoinsAssoc = ourData == null ? null : DocumentJoin.App.GetByParentID(ourData.MultiPartFormInstanceDataID).FirstOrDefault();
                        // If the marker row already has a join, the existing document's content is
                        // replaced under its own ID, and no new join or row is made.
                        if (docjoinsAssoc != null)
                        {
                            // Edit?
                            documentID = docjoinsAssoc.DocumentID;
                            retVals += Document.App.UploadInternalDocumentForEdit(documentID, others, "MPF Upload Document", file);                            
                        }
                        else
                        {
                            // Create a new one
                            retVals += Document.App.UploadInternalDocument(documentID, others, "MPF Upload Document", file);
                            // Each later write runs only if the earlier ones succeeded, because
                            // each result is added into retVals.
                            if (retVals.WasSuccessful)
                            {
                                // Create the JoinR and the IDON
                                ourData = MultiPartFormInstanceData.App.NewWithMultiPartFormInstanceID(mpfiid.Value);
                                var join = DocumentJoin.App.NewWithDocumentID(documentID);
                                join.ParentID = ourData.MultiPartFormInstanceDataID;
                                join.ParentSystemClassID = new MultiPartFormInstanceData().GetSystemClassId();
                                retVals += DocumentJoin.App.Update(join);

                                if (retVals.WasSuccessful)
                                {
                                    // TextValue holds the join's ID and DisplayText the uploaded
                                    // file name; PropertyName is set to the marker so that later
                                    // lookups find this row.
                                    ourData.TextValue = join.DocumentJoinID.ToString();
                                    ourData.DisplayText = file.FileName;
                                    ourData.MultiPartFormPageItemID = mpfpiid.Value;
                                    ourData.PropertyName = _MARKER_UPLOADED_FILE;

                                    retVals += MultiPartFormInstanceData.App.Update(ourData);
                                }
                            }

                        }

                        // Without Complete, disposing the scope rolls back everything written
                        // inside it.
                        if (retVals.WasSuccessful) ts.Complete();
                    }
                }
            }
            catch (Exception ex)
            {
                // Any exception, including one that rolls back the transaction, becomes a
                // validation message on the upload field instead of propagating.
                retVals.AddResult(_MARKER_UPLOADED_FILE, $"The document could not be saved: {ex.Message}");
            }

            return retVals;
        }

        public override MultiPartFormInstanceData SetDisplayTitle(MultiPartFormInstanceData Data) => Data;

        public override Dictionary<string, string> ViewDisplayLabels => new Dictionary<string, string>();
    }
}
