/*
 * Lets a user upload an image for the lead behind a lead application or lead contract instance,
 * and reports whether the lead has one. The lead is found from the form instance id, through the
 * earliest-created application or, failing that, the earliest-created contract. Display, prefill
 * and save all work on that lead's picture. Neither the upload field nor the picture data is
 * stored as form data. On save, a posted file is reconciled into the lead's picture, and
 * validation requires an image on a required page unless one already exists.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using Galsanex.Common.Lib;
using Galsanex.Common.Admin;
using Galsanex.Common.Admin.Views;

using System.Drawing;

namespace Galsanex.Platform.Application.Views
{
    public class UploadLeadImageMPFView : MPFViewBase
    {


        /// <summary>
        /// Field name of the upload control, and also the key of every upload validation message.
        /// </summary>
        public const string _MARKER_UPLOADED_FILE = "UploadedFile"; // gets around the "dirty model that we don't save"

        [DataField]
        [NiceName("Message to User")]
        [DoNotEncode]
        public string Message { get; set; }

        /// <summary>
        /// Filled by RuntimeAdditionalData with the lead's current picture as an img src value, so
        /// the template can display it.
        /// </summary>
        [DataField]
        public string PictureData { get; set; }

        /// <summary>
        /// Marks the page as a file upload; the save path reads the posted file from
        /// OriginalParametersForFileUploads.
        /// </summary>
        public override bool IsFileUpload => true;
#pragma warning disable 1591
        public override string Title => "Upload Lead Image";
        public override Guid MPFBaseID => new Guid("EC46A857-61FA-4CF2-AFDC-124B1A9866CE");
        public override List<int> CanOperateOnSystemClasses => new List<int>() { new LeadApplication().GetSystemClassId(), new LeadContract().GetSystemClassId() };

        /// <summary>
        /// Uses only the first data entry, and only for its instance id. The picture is loaded live
        /// from the lead, so the output shows the lead's current picture, and if the instance has
        /// no application or contract, GetLeadID throws. With no data at all, the cell reads
        /// Picture is not uploaded.
        /// </summary>
        public override MPFOutput EmitOutput(Guid MultiPartFormPageItemID, Guid MultiPartFormInstanceID, List<MultiPartFormInstanceData> Data, List<MultiPartFormPageItemData> PageDatas)
        {
            var result = new MPFOutput();

            var defaultResult = "*Not Uploaded*";

            Guid? documentID = null;

            var datum = Data.FirstOrDefault();

            Bitmap picture = null;
            string pictureData = "";
            if (datum != null)
            {
                var instanceID = datum.MultiPartFormInstanceID;
                pictureData = GetPictureData(instanceID);
                picture = GetPicture(instanceID);
            }

            var cell = new EmitCell("Image", defaultResult, 1, 12);
            if (String.IsNullOrEmpty(pictureData))
            {
                cell.Value = $"Picture is not uploaded";
            }
            else
            {
                // The cell carries both an inline img for the HTML and the bitmap fetched with
                // size 256 for the control output.
                cell.Value = $@"Picture has been uploaded<br/><img style=""max-width:256px;max-height:256px"" src=""{pictureData}"" />";
                cell.IsPicture = true;
                cell.Picture = picture;
            }

            var row = new EmitRow(new[] { cell });
            result.Html = EmitTable(row);
            result.Controls.Add(EmitTableDevEx(row));
            return result;
        }

        public override List<string> DesignDataFields => new List<string>() { "Message" };

        public override List<LayoutFieldConfiguration> DesignFields => new List<LayoutFieldConfiguration>() {
            FieldConfiguration.HtmlEditor("Message", (string)null, HtmlEditorModeEnum.AllDefaults)
        };

        public override List<string> RuntimeDataFields => new List<string>() { _MARKER_UPLOADED_FILE, "PictureData" };

        /// <summary>
        /// The template shows the current image only when PictureData is non-empty, which
        /// RuntimeAdditionalData arranges.
        /// </summary>
        public override List<LayoutFieldConfiguration> RuntimeFields => new List<LayoutFieldConfiguration>() {
            FieldConfiguration.TemplateField("{{Message}}"),
            FieldConfiguration.FileUpload(_MARKER_UPLOADED_FILE),
            FieldConfiguration.TemplateField("{{#notEmpty PictureData}}An image has already been uploaded:<br/><img style=\"max-width:256px;max-height:256px;\" src=\"{{PictureData}}\" />{{/notEmpty}}{{#empty PictureData}}No current picture to display{{/empty}}")
        };

        /// <summary>
        /// Throws when there is no MultiPartFormPageItemID. Returns null, not an empty dictionary,
        /// when there is no instance id, and otherwise sets PictureData only if the lead has a
        /// picture.
        /// </summary>
        public override ParameterDictionary RuntimeAdditionalData(ParameterDictionary Parameters)
        {

            // Ensure that we didn't just get here and load the page by itself OR that someone is messing with the URLs etc (which are HTML encoded, so shouldn't happen anyway)
            var mpfPageItemID = Parameters.GetValueOr("MultiPartFormPageItemID", (Guid?)null);
            if (!mpfPageItemID.HasValue) throw new Exception("A MultiPartFormPageItemID was not provided, so I cannot proceed with this save!");

            var instanceID = Parameters.GetValueOr("MultiPartFormInstanceID", (Guid?)null);
            if (!instanceID.HasValue) return null;

            var result = new ParameterDictionary();
            var pictureData = GetPictureData(instanceID.Value);
            if (!String.IsNullOrEmpty(pictureData)) result["PictureData"] = pictureData;

            return result;

        }


        /// <summary>
        /// Each helper resolves the lead afresh, so EmitOutput runs the lead lookup twice.
        /// </summary>
        private string GetPictureData(Guid InstanceID)
        {
            var leadID = GetLeadID(InstanceID);
            var data = Picture.App.GetFullURIDataSrc(leadID);
            return data;
        }

        private System.Drawing.Bitmap GetPicture(Guid InstanceID)
        {
            var leadID = GetLeadID(InstanceID);
            var data = Picture.App.GetPictureForAsBitmap(leadID, 256);
            return data;
        }

        /// <summary>
        /// Applications take priority: contracts are consulted only when no application is linked
        /// to the instance. Among several, the earliest Created wins. Throws when neither kind
        /// exists.
        /// </summary>
        private Guid GetLeadID(Guid InstanceID)
        {
            var apps = LeadApplication.App.GetByMultiPartFormInstanceID(InstanceID).PagedData;
            // there shouldn't be more than one, but I suppose it's possible - just grab the first
            if (apps != null && apps.Count > 0)
            {
                var app = apps.OrderBy(x => x.Created).FirstOrDefault();
                var leadID = app.LeadID;
                return leadID;
            }
            else
            {
                var contracts = LeadContract.App.GetByMultiPartFormInstanceID(InstanceID).PagedData;
                if (contracts == null || contracts.Count == 0) throw new Exception("Unable to find a lead for this application or contract");
                var contract = contracts.OrderBy(x => x.Created).FirstOrDefault();
                var leadID = contract.LeadID;
                return leadID;
            }
        }

        /// <summary>
        /// Both the upload marker and PictureData are excluded from storage and conversion, so the
        /// form instance keeps no copy of the image.
        /// </summary>
        public override List<string> DontStoreOrConvertDataFields => new List<string>() { _MARKER_UPLOADED_FILE, "PictureData" };


        /// <summary>
        /// The order of checks matters. A missing page item id throws. With a missing instance id,
        /// validating a required page returns the upload error, not validating returns success, and
        /// validating an optional page falls through to the throw below.
        /// </summary>
        public override Galsanex.Common.Lib.Validation.ValidationResultCollection DoOutsideSaveAndOrValidate(ParameterDictionary Parameters, ParameterDictionary OriginalParametersForFileUploads, bool IsRequired, bool Validate)
        {

            var validationResults = Galsanex.Common.Lib.Validation.ValidationResultCollection.Success;

            var mpfPageItemID = Parameters.GetValueOr("MultiPartFormPageItemID", (Guid?)null);
            if (mpfPageItemID == null) throw new Exception("A MultiPartFormPageItemID was not provided, so I cannot proceed with this save!");

            var instanceID = Parameters.GetValueOr("MultiPartFormInstanceID", (Guid?)null);
            if (instanceID == null)
            {
                if (Validate)
                {
                    if (IsRequired)
                    {
                        validationResults.AddResult(_MARKER_UPLOADED_FILE, "You must upload an image.");
                        return validationResults;
                    }
                }
                else return validationResults;
            }

            if (instanceID == null) throw new Exception("A MultiPartFormInstanceID was not provided, so I cannot proceed with this save!");

            var postedFile = OriginalParametersForFileUploads.GetPostedFile();

            var currentImage = GetPictureData(instanceID.Value);

            // With no existing image, a non-validating call returns success without saving, and
            // validating a required page with no posted file returns the upload error.
            if (String.IsNullOrEmpty(currentImage))
            {
                if (Validate)
                {
                    if (IsRequired && postedFile == null)
                    {
                        validationResults.AddResult(_MARKER_UPLOADED_FILE, "You must upload an image.");
                        return validationResults;
                    }
                }
                else return validationResults;
            }

            try
            {
                if (IsRequired && postedFile == null && string.IsNullOrEmpty(currentImage))
                {
                    validationResults.AddResult(_MARKER_UPLOADED_FILE, "You must upload an image.");
                    return validationResults;
                }

                // A posted file is reconciled into the lead's picture under the Lead system class,
                // and its validation results are merged into the collection.
                if (postedFile != null)
                {
                    var leadID = GetLeadID(instanceID.Value);
                    validationResults += Picture.App.Reconcile(leadID, new Lead().GetSystemClassId(), postedFile);
                }
            }
            catch (Exception ex)
            {
                // Any exception from the lead lookup or the reconciliation becomes a validation
                // message on the upload field instead of propagating.
                validationResults.AddResult(_MARKER_UPLOADED_FILE, ex.Message);
            }

            return validationResults;

        }
#pragma warning restore 1591
        /// <summary>
        /// Leaves the display title as it is by returning the data unchanged.
        /// </summary>
        public override MultiPartFormInstanceData SetDisplayTitle(MultiPartFormInstanceData Data)
        {
            return Data;
        }
        /// <summary>
        /// No display labels are overridden.
        /// </summary>
        public override Dictionary<string, string> ViewDisplayLabels => new Dictionary<string, string>() { };
    }

}
