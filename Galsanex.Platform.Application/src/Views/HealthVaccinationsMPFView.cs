/*
 * Renders and validates a form page that lists the vaccinations recorded against a health-info
 * record and ends with an Agree checkbox. The runtime layout shows the designer's Message, a
 * vaccination subview and the checkbox, and it takes its extra runtime data from
 * HealthInfoMPFView. Validation checks only that Agree is set when the page is required.
 * EmitOutput reads the stored HealthInfoID, loads that record's vaccination joins and emits one
 * table per vaccination. Each table includes the vaccination's uploaded proof document when a
 * client setting allows uploads in the portal.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;

using Galsanex.Common.Lib;
using Galsanex.Common.Admin;
using Galsanex.Common.Admin.Views;

namespace Galsanex.Platform.Application.Views
{
    public class HealthVaccinationsMPFView : MPFViewBase
    {

        /// <summary>
        /// Set at design time and injected into the runtime layout through the {{Message}} template
        /// field.
        /// </summary>
        [DataField]
        [DoNotEncode]
        public string Message { get; set; }

        /// <summary>
        /// Runtime checkbox and the only field validation checks, and only when validation is
        /// requested and the page is required.
        /// </summary>
        [DataField]
        [NiceName("I verify that the information I have provided in this form is accurate, up to date, and that I am authorized to make this request.")]
        public bool Agree { get; set; }

        /// <summary>
        /// Identifies the health-info record whose vaccinations are listed; EmitOutput reads it
        /// back from stored instance data as text.
        /// </summary>
        [DataField]
        public Guid HealthInfoID { get; set; }

#pragma warning disable 1591
        public override string Title => "Health: Vaccinations";
        public override Guid MPFBaseID => new Guid("90B060C2-C120-4889-BE75-4843A719A210");
        public override bool UsesVerified { get { return true; } }
        public override List<int> CanOperateOnSystemClasses { get { return new List<int>() { new Person().GetSystemClassId(), new Enrollment().GetSystemClassId(), new LeadContract().GetSystemClassId() }; } }
        /// <summary>
        /// Returns an empty MPFOutput when no HealthInfoID text is stored or the record has no
        /// vaccination joins; Html is set only when at least one join exists.
        /// </summary>
        public override MPFOutput EmitOutput(Guid MultiPartFormPageItemID, Guid MultiPartFormInstanceID, List<MultiPartFormInstanceData> Data, List<MultiPartFormPageItemData> PageDatas)
        {

            var result = new MPFOutput();
            var healthInfo = Data.Where(x => x.PropertyName == "HealthInfoID").FirstOrDefault();
            if(healthInfo != null && !String.IsNullOrEmpty(healthInfo.TextValue))
            {
                var verifiedData = Data.Where(x => x.PropertyName == "Verified").FirstOrDefault();
                var verified = verifiedData != null ? Convert.ToBoolean(verifiedData.TextValue) : false;
                // Read once per call, so either every vaccination table in this output has a proof
                // row or none does.
                var includeVaccinationProof = ClientSettingBase<bool, ClientSettings.HealthVaccinationAllowUploadInPortal>.GetValue();
                // Parsing the stored text with new Guid throws if it is not a valid Guid.
                var things = HealthVaccinationJoinHealthInfo.App.GetByHealthInfoID(new Guid(healthInfo.TextValue));
                if(things != null && things.Count > 0)
                {
                    var sb = new System.Text.StringBuilder();
                    foreach(var thing in things)
                    {
                        var title = thing.HealthVaccinationTitle;
                        // Dose is appended in parentheses when present; for example, a title
                        // Tetanus with dose 2 becomes Tetanus (2).
                        if (!String.IsNullOrEmpty(thing.Dose)) title = $"{title} ({thing.Dose})";
                        var rows = new List<EmitRow>();
                        // The first row pairs a bold, larger title with a status that reads Exempt
                        // whenever ExemptionType is non-empty and Vaccinated otherwise; each cell
                        // is width 6.
                        rows.Add(new EmitRow(new EmitCell("Vaccination", title, 1, 6, Styling.BoldAndBigger), new EmitCell("Vaccinated/Exempt", String.IsNullOrEmpty(thing.ExemptionType) ? "Vaccinated" : "Exempt", 1, 6)));
                        // subRows is the same list as rows, not a copy, so every row added below
                        // lands in the one table for this vaccination.
                        var subRows = rows;
                        // The detail pair depends only on ExemptionType: a blank type shows the
                        // vaccination and expiration dates.
                        if (String.IsNullOrEmpty(thing.ExemptionType))
                        {
                            subRows.Add(new EmitRow(new EmitCell("Vaccination Date", thing.VaccinatedDate, 1, 6), new EmitCell("Vaccination Expiration Date", thing.ExpirationDate, 1, 6)));
                        }
                        else
                        {
                            // A non-empty type shows the exemption type and the exemption date
                            // instead.
                            subRows.Add(new EmitRow(new EmitCell("Exemption Type", thing.ExemptionType, 1, 6), new EmitCell("Exemption Date", thing.ExemptionDate, 1, 6)));
                        }
                        if (includeVaccinationProof)
                        {
                            // The placeholder is pre-escaped because it is emitted into HTML.
                            var filename = "&lt;Not uploaded&gt;";
                            Guid? documentID = null;
                            // Only the first document returned for this vaccination join is used;
                            // any others are not shown.
                            var docs = DocumentJoin.App.GetByParentID(thing.HealthVaccinationJoinHealthInfoID);
                            if (docs != null && docs.Count > 0)
                            {
                                var doc = Document.App.Get(docs.FirstOrDefault().DocumentID);
                                filename = doc.Filename;
                                documentID = doc.DocumentID;
                            }
                            // The proof sits alone in a full-width cell on its own row.
                            var cell = new EmitCell("Verification Document", filename, 2, 12);
                            // Document hooks are attached only when a document was found, so the
                            // placeholder cell carries no document id.
                            if(documentID.HasValue)
                            {
                                cell.AttachDocumentHooks = true;
                                cell.DocumentID = documentID.Value;
                            }
                            var newRow = new EmitRow(cell);
                            subRows.Add(newRow);
                        }


                        // Each vaccination yields an HTML table followed by a divider, plus a
                        // matching control built from the same rows.
                        var html = EmitTable(subRows.ToArray());

                        sb.Append(html);
                        sb.Append(HtmlDivider);
                        result.Controls.Add(EmitTableDevEx(subRows.ToArray()));
                    }
                    result.Html = sb.ToString();
                }

            }

            return result;
        }

        public override List<string> DesignDataFields => new List<string>() { "Message" };

        public override List<LayoutFieldConfiguration> DesignFields => new List<LayoutFieldConfiguration>() {
            FieldConfiguration.HtmlEditor("Message", "Message to Users", HtmlEditorModeEnum.AllDefaults),
        };

        /// <summary>
        /// The runtime data fields are the Agree checkbox and HealthInfoID.
        /// </summary>
        public override List<string> RuntimeDataFields => new List<string>() { "Agree", "HealthInfoID" };

        public override Dictionary<string, string> ViewDisplayLabels => new Dictionary<string, string>()
        {
            { "Agree", "User Accepted" },
        };

        public override List<LayoutFieldConfiguration> RuntimeFields
        {
            get
            {
                List<LayoutFieldConfiguration> toReturn = new List<LayoutFieldConfiguration>();
                toReturn.Add(FieldConfiguration.TemplateField("{{Message}}"));
                // The vaccination list is rendered by
                // HealthVaccinationJoinHealthInfoView.NiceView, placed between the message and the
                // checkbox.
                toReturn.Add(SubviewConfiguration.Simple("null", typeof(HealthVaccinationJoinHealthInfoView.NiceView), "FORHEALTHINFOWRAPPER").WithCssClass("tw-view-no-min"));
                toReturn.Add(ContainerConfiguration.Horizontal(SizeConfiguration.AnchorValue(100), new List<LayoutFieldConfiguration>() {
                    FieldConfiguration.TemplateField("<h4>Check the box below to verify that the preceding information is accurate and up to date.</h4>").WithCssClass("col-xs-12"),
                    FieldConfiguration.CheckBox("Agree").WithWrapperCssClass("tw-hide-control-label")
                }));
                return toReturn;
            }
        }

        /// <summary>
        /// Extra runtime data is whatever a new HealthInfoMPFView produces for the same parameters.
        /// </summary>
        public override ParameterDictionary RuntimeAdditionalData(ParameterDictionary Parameters)
        {
            var extended = new HealthInfoMPFView();
            return extended.RuntimeAdditionalData(Parameters);
        }


        /// <summary>
        /// Nothing is saved here, and no record-level validation runs, so the only error this can
        /// add is the unchecked Agree box on a required page.
        /// </summary>
        public override Galsanex.Common.Lib.Validation.ValidationResultCollection DoOutsideSaveAndOrValidate(ParameterDictionary Parameters, ParameterDictionary OriginalParametersForFileUploads, bool IsRequired, bool Validate)
        {
            var validationResults = Galsanex.Common.Lib.Validation.ValidationResultCollection.Success;


            if (Validate)
            {
                if (IsRequired && Agree == false)
                {
                    validationResults.AddResult("Agree", "You must verify that the information in this form is correct by checking the box at the bottom of the form.");
                }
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


    }

}
