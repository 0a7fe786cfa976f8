/*
 * Shows and saves a person's general health information as one page of a multi-part form.
 * RuntimeAdditionalData finds the HealthInfo record and the person's name from the form instance.
 * RuntimeFields lays out a heading, the designed Message, an embedded health-info edit subview
 * whose values are collected under "HealthInfoData", and a verification checkbox.
 * DoOutsideSaveAndOrValidate writes the subview values back to the existing record. EmitOutput
 * renders the saved record as a table, both as HTML and as controls, and appends a meta data table
 * when a meta group is configured.
 */
using Microsoft.VisualBasic;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using Galsanex.Common.Admin.Views;
using Galsanex.Common.Lib;
using Galsanex.Common.Lib.Application;
using Galsanex.Common.Lib.Validation;
using Galsanex.Platform.Application.ClientSettings;
using Galsanex.Platform.Application.Data;

namespace Galsanex.Platform.Application.Views
{
    public class HealthInfoMPFView : MPFViewBase
    {
        /// <summary>
        /// Designed as HTML source through DesignFields and shown at runtime by the {{Message}}
        /// template field; ConstructQuestion returns its stored text.
        /// </summary>
        [DataField]
        [DoNotEncode]
        public string Message { get; set; }

        /// <summary>
        /// Defaults to false and is checked only when DoOutsideSaveAndOrValidate is asked to
        /// validate a required page.
        /// </summary>
        [DataField]
        [NiceName("I verify that the information I have provided in this form is accurate, up to date, and that I am authorized to make this request.")]
        public bool Verified { get; set; } = false;

        /// <summary>
        /// Filled by RuntimeAdditionalData; EmitOutput later reads it back from the instance data
        /// as text and parses it into a Guid.
        /// </summary>
        [DataField]
        public Guid HealthInfoID { get; set; }

        [DataField]
        public string Firstname { get; set; }

        [DataField]
        public string Lastname { get; set; }

        /// <inheritdoc />
        public override string Title => "Health: General Health Information";

        /// <inheritdoc />
        public override Guid MPFBaseID => new Guid("BFFA3D4E-CB70-42D8-A141-F9A89947A10B");

        /// <inheritdoc />
        public override bool UsesVerified => true;

        /// <inheritdoc />
        public override List<int> CanOperateOnSystemClasses => new List<int>() {
            (new Person()).GetSystemClassId(),
            (new Enrollment()).GetSystemClassId(),
            (new LeadContract()).GetSystemClassId()
        };

        /// <inheritdoc />
        public override string ConstructQuestion(MultiPartFormPageItem Item, List<MultiPartFormPageItemData> PageData)
        {
            // PageData is expected to hold a "Message" item, because the next line reads TextValue
            // without a null check.
            MultiPartFormPageItemData messageItemData = PageData.Where(x => x.PropertyName == "Message").FirstOrDefault();
            return messageItemData.TextValue;
        }

        /// <inheritdoc />
        public override MPFOutput EmitOutput(Guid MultiPartFormPageItemID, Guid MultiPartFormInstanceID, List<MultiPartFormInstanceData> Data, List<MultiPartFormPageItemData> PageDatas)
        {
            MPFOutput output = new MPFOutput();

            // The stored HealthInfoID must be present and be GUID text, or building the Guid fails
            // before any output is produced.
            MultiPartFormInstanceData medrecIDData = Data.Where(x => x.PropertyName == "HealthInfoID").FirstOrDefault();
            Guid healthinfoID = new Guid(medrecIDData.TextValue);

            HealthInfo info = HealthInfo.App.Get(healthinfoID);

            // Meta values are looked up by the health record's own ID as their parent.
            ParameterDictionary healthMetas = MetaDataValue.App.GetByParentIDAsDictionary(healthinfoID);

            // A nullable setting: the meta table below is emitted only when both it and the meta
            // dictionary are non-null.
            Guid? metaGroupID = HealthInfoSystemMetaDataGroupID.GetValue();

            MultiPartFormPageItem mpfPageItem = MultiPartFormPageItem.App.Get(MultiPartFormPageItemID);

            MultiPartFormInstanceData verifiedData = Data.Where(x => x.PropertyName == "Verified").FirstOrDefault();
            bool verified = (verifiedData != null && Convert.ToBoolean(verifiedData.TextValue));

            // The insurance company and policy number row is always present, whatever the blood
            // type setting.
            var rows = new List<EmitRow>
            {
                new EmitRow(
                    new EmitCell("Insurance Company", info.HealthInsuranceCompany),
                    new EmitCell("Policy Number", info.HealthInsurancePolicyNumber)
                )
            };

            // When blood type is tracked, it shares the second row with the policy expiration;
            // otherwise the expiration fills that row alone.
            if (HealthInfoTrackBloodType.GetValue())
            {
                rows.Add(new EmitRow(
                    new EmitCell("Policy Expiration", info.HealthInsurancePolicyExpiration),
                    new EmitCell("Blood Type", info.BloodType)
                ));
            }
            else
            {
                rows.Add(new EmitRow(
                    new EmitCell("Policy Expiration", info.HealthInsurancePolicyExpiration, 2, 12)// insurance Expiration, weight 2, width to cover line
                ));
            }

            // The same row array is rendered twice, once as HTML for output.Html and once as a
            // control added to output.Controls, so the two stay in step.
            string bodyText = EmitTable(rows.ToArray());

            output.Controls.Add(EmitTableDevEx(rows.ToArray()));

            // The meta HTML is appended to the same body string, so it follows the main table in
            // output.Html.
            if (metaGroupID != null && healthMetas != null)
            {
                bodyText += EmitMetaTableHtml(healthMetas, metaGroupID.Value, true);
                output.Controls.Add(EmitMetaTableDevEx(healthMetas, metaGroupID.Value, true));
            }

            output.Html = bodyText;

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
                // Matches DesignDataFields: the single designed field, Message, is edited as raw
                // HTML source.
                return new List<LayoutFieldConfiguration>
                {
                    FieldConfiguration.HtmlEditor(nameof(Message), null, HtmlEditorModeEnum.HtmlSource),
                };
            }
        }


        /// <summary>
        /// A list of the names of data fields that are required to be present by the runtime fields.
        /// </summary>
        public override List<string> RuntimeDataFields => new List<string> {
            nameof(HealthInfoID),
            nameof(Verified),
            "HealthInfoData",
            nameof(Firstname),
            nameof(Lastname)
        };


        /// <summary>
        /// How <see cref="RuntimeDataFields"/> are displayed on the page.
        /// </summary>
        public override Dictionary<string, string> ViewDisplayLabels => new Dictionary<string, string>
        {
            { nameof(Verified), "Verified" }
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

                // Firstname comes from RuntimeAdditionalData; if no person was found, that key is
                // never set.
                l.Add(FieldConfiguration.TemplateField("<h3>Health Information for {{Firstname}}</h3>"));

                l.Add(FieldConfiguration.TemplateField("{{Message}}"));

                // Runs the health-info edit view in "EDITFORMPF" mode, with its values gathered
                // under the "HealthInfoData" property that the save routine reads.
                l.Add(SubviewConfiguration.Simple(null, typeof(HealthInfoView.NiceView), "EDITFORMPF")
                    .WithPropertyName("HealthInfoData")
                    );

                // The instruction heading spans the full width (col-xs-12), and the checkbox's
                // control label is hidden by its wrapper class.
                l.Add(ContainerConfiguration.Horizontal(SizeConfiguration.AnchorValue(100), new List<LayoutFieldConfiguration>
                {
                    FieldConfiguration.TemplateField("<h4>Check the box below to verify that the preceding information is accurate and up to date.</h4>").WithCssClass("col-xs-12"),
                    FieldConfiguration.CheckBox(nameof(Verified)).WithWrapperCssClass("tw-hide-control-label")
                }));

                return l;
            }
        }

        /// <summary>
        /// Supplies the runtime values the page needs, worked out from the form instance: the
        /// record ID and the person's name.
        /// </summary>
        public override ParameterDictionary RuntimeAdditionalData(ParameterDictionary Parameters)
        {
            Guid? instanceID = Parameters.GetValueOr<Guid?>("MultiPartFormInstanceID");
            // Without an instance ID the health record cannot be derived, so this stops with an
            // exception rather than returning partial data.
            if (instanceID == null)
                throw new Exception("A MultiPartFormInstanceID was not provided!");

            ParameterDictionary d = new ParameterDictionary();

            HealthInfo.Full hinfo = HealthInfo.App.DeriveFromMultiPartFormInstance(instanceID.Value);

            d[nameof(HealthInfoID)] = hinfo.HealthInfoID;
            // The same record ID is stored under both its own field name and "PrimaryKeyID".
            d["PrimaryKeyID"] = hinfo.HealthInfoID;

            Person person = Person.App.Get(hinfo.PersonID);

            // If no person is found, Firstname and Lastname are left out of the dictionary instead
            // of being set to null.
            if (person != null)
            {
                d[nameof(Firstname)] = person.Firstname;
                d[nameof(Lastname)] = person.Lastname;
            }

            return d;
        }

        /// <summary>
        /// Order matters: resolve the ID from the subview values, confirm the record exists, update
        /// it, and only then add the verification check. An unverified but required page still has
        /// its record updated before the error is returned.
        /// </summary>
        public override ValidationResultCollection DoOutsideSaveAndOrValidate(ParameterDictionary Parameters, ParameterDictionary OriginalParametersForFileUploads, bool IsRequired, bool Validate)
        {
            var ret = ValidationResultCollection.Success;

            Dictionary<string, object> healthInfoData = Parameters.GetValueOr<Dictionary<string, object>>("HealthInfoData");
            // Wraps the subview's raw dictionary so the typed GetValueOr lookup can be used, and
            // so the same values can be passed straight to Update.
            ParameterDictionary healthInfoParameters = new ParameterDictionary(healthInfoData);
            Guid? healthInfoID = healthInfoParameters.GetValueOr<Guid?>(nameof(HealthInfoID));
            if (healthInfoID == null)
                throw new Exception("A HealthInfoID was not provided to the HealthInfoMPFView save routine!");

            HealthInfo hinfo = HealthInfo.App.Get(healthInfoID.Value);

            // This routine only updates. The record must already exist from when the instance was
            // set up.
            if (hinfo == null)
                throw new Exception("I can't save this Health Info, for some reason it never got created initially.");

            // Adds the update's validation results to ret, so any failures from it are returned
            // together with the verification check.
            ret += HealthInfo.App.Update(healthInfoID.Value, healthInfoParameters);

            if (Validate)
            {
                // The verification error is added under the Verified field name, so it shows
                // against the checkbox.
                if (IsRequired && !Verified)
                {
                    ret.AddResult(nameof(Verified), "You must verify that the information in this form is correct by checking the box at the bottom of the form.");
                }
            }

            return ret;
        }

        public override MultiPartFormInstanceData SetDisplayTitle(MultiPartFormInstanceData Data)
        {
            // Returns the data unchanged, so this page sets no display title of its own.
            return Data;
        }

        /// <summary>
        /// Lists the subview bundle, whose contents reach the record through HealthInfo.App.Update
        /// in DoOutsideSaveAndOrValidate.
        /// </summary>
        public override List<string> DontStoreOrConvertDataFields => new List<string> {
            "HealthInfoData"
        };
    }
}
