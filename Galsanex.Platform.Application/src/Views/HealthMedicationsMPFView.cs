/*
 * Renders a medications step of a multi-part form and checks its sign-off. When the form's output
 * is emitted, the saved HealthInfoID selects the medication records of one health record. Each
 * record becomes a table, written both as HTML followed by a divider and as a DevExpress report
 * control. When the portal upload setting is on, each table gains a row naming the first document
 * attached to that medication. While the page runs it shows the designed message, a medications
 * subview and an agreement checkbox, and validation requires the box to be ticked when the step is
 * required.
 */
using DevExpress.XtraReports.UI;
using Microsoft.VisualBasic;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using Galsanex.Common.Admin.Views;
using Galsanex.Common.Lib;
using Galsanex.Common.Lib.Application;
using Galsanex.Common.Lib.Validation;
using Galsanex.Platform.Application.ClientSettings;
using Galsanex.Platform.Application.Data;
using Galsanex.Platform.Application.Views;

namespace Galsanex.Platform.Application.Views
{
    public class HealthMedicationsMPFView : MPFViewBase
    {
        [DataField]
        [DoNotEncode]
        public string Message { get; set; }

        /// <summary>
        /// Starts false, so unless the checkbox sets it the step counts as not agreed, and
        /// DoOutsideSaveAndOrValidate reports an error when the step is required.
        /// </summary>
        [DataField]
        [NiceName("I verify that the information I have provided in this form is accurate, up to date, and that I am authorized to make this request.")]
        public bool Agree { get; set; } = false;

        [DataField]
        public Guid HealthInfoID { get; set; }

        /// <inheritdoc />
        public override string Title => "Health: Medications";

        /// <inheritdoc />
        public override Guid MPFBaseID => new Guid("C1426684-238F-49BD-B860-2AC38CC9828B");

        /// <inheritdoc />
        public override bool UsesVerified => true;

        /// <inheritdoc />
        public override List<int> CanOperateOnSystemClasses => new List<int>() {
            (new Person()).GetSystemClassId(),
            (new Enrollment()).GetSystemClassId(),
            (new LeadContract()).GetSystemClassId()
        };

        /// <inheritdoc />
        public override MPFOutput EmitOutput(Guid MultiPartFormPageItemID, Guid MultiPartFormInstanceID, List<MultiPartFormInstanceData> Data, List<MultiPartFormPageItemData> PageDatas)
        {
            // Returned without Html being assigned when no HealthInfoID is saved or no medications
            // are found.
            MPFOutput output = new MPFOutput();

            // Matched by the literal property name, so renaming HealthInfoID breaks this lookup
            // without a compile error. Only the first matching entry is used, and an empty text
            // value skips all output.
            MultiPartFormInstanceData medrecIDData = Data.Where(x => x.PropertyName == "HealthInfoID").FirstOrDefault();
            if (medrecIDData != null && !string.IsNullOrEmpty(medrecIDData.TextValue))
            {
                MultiPartFormInstanceData verifiedData = Data.Where(x => x.PropertyName == "Verified").FirstOrDefault();
                // Convert.ToBoolean on a string returns false for null, accepts "True" or "False"
                // in any case, and throws FormatException on any other text.
                bool verified = (verifiedData != null && Convert.ToBoolean(verifiedData.TextValue));

                // Read once before the loop, so every medication in this output follows the same
                // setting.
                bool uploadInPortal = HealthMedicationAllowUploadInPortal.GetValue();

                // new Guid throws FormatException if the saved text is not a GUID.
                PagedResult<HealthMedicationCategoryJoinHealthInfo.Full> medications = HealthMedicationCategoryJoinHealthInfo.App.GetByHealthInfoID(new Guid(medrecIDData.TextValue));

                // A null result or a zero count leaves output.Html unassigned.
                if (medications != null && medications.Count > 0)
                {
                    StringBuilder sb = new StringBuilder();
                    // Each medication yields its own table. The HTML of all tables accumulates in
                    // sb, while a separate control is added to Controls for each medication.
                    foreach (HealthMedicationCategoryJoinHealthInfo.Full med in medications)
                    {
                        // Seven fixed rows. Dates and free-text fields go through NotEntered,
                        // while Category, Medication, Type, Form and Frequency are shown as
                        // stored, and the boolean Refridgerate becomes "Yes" or "No".
                        var rows = new List<EmitRow>
                        {

                            new EmitRow(
                                new EmitCell("Category", med.HealthMedicationCategoryTitle, Styling: Styling.BoldAndBigger),
                                new EmitCell("Taken", med.HealthConditionJoinHealthInfoTitle, 2, 6)
                            ),
                            new EmitRow(
                                new EmitCell("Medication", med.MedicationName),
                                new EmitCell("Type", med.Type, 2, 6)
                            ),
                            new EmitRow(
                                new EmitCell("Prescribed Date", NotEntered(med.PrescribedDate)),
                                new EmitCell("Expiration Date", NotEntered(med.ExpirationDate), 2, 6)
                            ),
                            new EmitRow(
                                new EmitCell("Form", med.Form, 1, 4),
                                new EmitCell("Refridgerate", med.Refridgerate ? "Yes" : "No", 1, 4),
                                new EmitCell("Frequency", med.Frequency, 1, 4)
                            ),
                            new EmitRow(
                                new EmitCell("Instructions", NotEntered(med.Instructions), 3, 12)
                            ),
                            new EmitRow(
                                new EmitCell("Warnings", NotEntered(med.Warnings), 3, 12)
                            ),
                            new EmitRow(
                                new EmitCell("Side Effects", NotEntered(med.SideEffects), 3, 12)
                            )
                        };

                        if (uploadInPortal)
                        {
                            // Entity-encoded, so in HTML output the angle brackets show as text
                            // instead of being read as a tag.
                            string documentFilename = "&lt;Not uploaded&gt;";
                            Guid? documentID = null;
                            // Documents are found by the medication's join ID. When several match,
                            // only the first is shown.
                            PagedResult<DocumentJoin.Full> docs = DocumentJoin.App.GetByParentID(med.HealthMedicationCategoryJoinHealthInfoID);
                            if (docs != null && docs.Count > 0)
                            {
                                DocumentJoin doc = docs.FirstOrDefault();
                                Document d = Document.App.Get(doc.DocumentID);

                                documentFilename = d.Filename;
                                documentID = d.DocumentID;
                            }

                            EmitCell verificationCell = new EmitCell("Verification Document", documentFilename, 3, 12);
                            // Document hooks are attached only when a document was found, so the
                            // placeholder cell carries no DocumentID.
                            if (documentID != null)
                            {
                                verificationCell.AttachDocumentHooks = true;
                                verificationCell.DocumentID = documentID;
                            }

                            EmitRow verificationRow = new EmitRow(
                                verificationCell
                            );

                            rows.Add(verificationRow);
                        }

                        // The same rows feed both the HTML and the control, each through its own
                        // array from ToArray.
                        string html = EmitTable(rows.ToArray());

                        sb.Append(html);
                        sb.Append(HtmlDivider);

                        output.Controls.Add(EmitTableDevEx(rows.ToArray()));


                    }

                    // Set once after the loop, so it holds every medication's table with a divider
                    // after each, including the last.
                    output.Html = sb.ToString();
                }
            }


            return output;
        }

        /// <summary>
        /// A list of the names of all fields that need to be designed
        /// </summary>
        /// <remarks>
        /// The runtime data fields are defined by the Pages associated with the view.
        /// </remarks>
        public override List<string> DesignDataFields => new List<string> { "Message", };

        /// <summary>
        /// A list of the design fields that define the design layout of the view.
        /// </summary>
        public override List<LayoutFieldConfiguration> DesignFields
        {
            get
            {
                return new List<LayoutFieldConfiguration>
                {
                    FieldConfiguration.HtmlEditor(nameof(Message), "Message to Users", HtmlEditorModeEnum.HtmlSource),
                };
            }
        }


        /// <summary>
        /// A list of the names of data fields that are required to be present by the runtime fields.
        /// </summary>
        public override List<string> RuntimeDataFields => new List<string> {
            nameof(Agree),
            nameof(HealthInfoID)
        };


        /// <summary>
        /// How <see cref="RuntimeDataFields"/> are displayed on the page.
        /// </summary>
        public override Dictionary<string, string> ViewDisplayLabels => new Dictionary<string, string>
        {
            { nameof(Agree), "User Accepted" }
        };
        /// <summary>
        /// A list of the runtime fields.  These are the actual fields that will be displayed when the page runs.
        /// </summary>
        /// <remarks>
        /// These fields are added onto the overal view structure and cannot conflict with Design Fields.
        /// The View for this type must have fields names that match the <see cref="RuntimeDataFields"/>.
        /// </remarks>
        public override List<LayoutFieldConfiguration> RuntimeFields
        {
            get
            {
                var l = new List<LayoutFieldConfiguration>();

                l.Add(FieldConfiguration.TemplateField("{{Message}}"));

                // The medications are shown through the join view's NiceView under the command
                // FORHEALTHINFOWRAPPER, with no label given, and the tw-view-no-min class is
                // added.
                l.Add((SubviewConfiguration.Simple(null, typeof(HealthMedicationCategoryJoinHealthInfoView.NiceView), "FORHEALTHINFOWRAPPER"))
                    .WithCssClass("tw-view-no-min"));

                // The heading and the Agree checkbox share one horizontal container. The
                // checkbox's own label is hidden by its wrapper class, so the heading serves as
                // its prompt.
                l.Add(ContainerConfiguration.Horizontal(SizeConfiguration.AnchorValue(100), new List<LayoutFieldConfiguration>
                {
                    FieldConfiguration.TemplateField("<h4>Check the box below to verify that the preceding information is accurate and up to date.</h4>").WithCssClass("col-xs-12"),
                    FieldConfiguration.CheckBox(nameof(Agree)).WithWrapperCssClass("tw-hide-control-label")
                }));

                return l;
            }
        }

        public override ParameterDictionary RuntimeAdditionalData(ParameterDictionary Parameters)
        {
            // Delegates to a new HealthInfoMPFView, so this page gets exactly the additional data
            // that view builds from the same parameters.
            return new HealthInfoMPFView().RuntimeAdditionalData(Parameters);
        }

        public override ValidationResultCollection DoOutsideSaveAndOrValidate(ParameterDictionary Parameters, ParameterDictionary OriginalParametersForFileUploads, bool IsRequired, bool Validate)
        {
            var ret = ValidationResultCollection.Success;
            // With Validate false the call returns success without checking anything. With
            // IsRequired false, an unchecked box is accepted.
            if (Validate)
            {
                // Agree is read from this view instance, so it must already hold the posted value
                // when this runs.
                if (IsRequired && !Agree)
                {
                    ret.AddResult(nameof(Agree), "You must verify that the information in this form is correct by checking the box at the bottom of the form.");
                }
            }

            return ret;
        }

        public override MultiPartFormInstanceData SetDisplayTitle(MultiPartFormInstanceData Data)
        {
            // Returns the data unchanged, so no display title is derived here.
            return Data;
        }
    }
}
