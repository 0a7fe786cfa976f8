/*
 * Renders and validates a form page where a user reviews the health permissions tied to a
 * health-info record and ticks a verification box. At runtime the page shows the designer's
 * Message, a checkmark subview and the Verified checkbox, and it takes its extra runtime data from
 * HealthInfoMPFView. On save, validation requires the box when the page is required, and it always
 * adds the results of validating the whole health-info record. For output, EmitOutput reads the
 * stored HealthInfoID and loads that record's permission joins with their answers. It groups the
 * joins into three fixed categories and emits one single-header table per non-empty category, both
 * as HTML and as controls.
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
    public class HealthPermissionsMPFView : MPFViewBase
    {

        /// <summary>
        /// Set at design time, since it is the only design data field, and injected into the
        /// runtime layout through the {{Message}} template field.
        /// </summary>
        [DataField]
        [DoNotEncode]
        public string Message { get; set; }

        /// <summary>
        /// Runtime checkbox; validation rejects false only when validation is requested and the
        /// page is required.
        /// </summary>
        [DataField]
        [NiceName("I verify that the information I have provided in this form is accurate, up to date, and that I am authorized to make this request.")]
        public bool Verified { get; set; }

        /// <summary>
        /// Identifies the health-info record whose permissions are shown and validated; EmitOutput
        /// reads it back from stored instance data by the property name HealthInfoID, as text.
        /// </summary>
        [DataField]
        public Guid HealthInfoID { get; set; }

#pragma warning disable 1591
        public override string Title => "Health: Releases and Permissions";
        public override Guid MPFBaseID => new Guid("F979E996-1965-4A4B-99DF-1568A80F5B40");
        public override bool UsesVerified { get { return true; } }
        /// <summary>
        /// The form can attach to persons, enrollments and lead contracts; each id is the system
        /// class id taken from a fresh instance of that type.
        /// </summary>
        public override List<int> CanOperateOnSystemClasses { get { return new List<int>() { new Person().GetSystemClassId(), new Enrollment().GetSystemClassId(), new LeadContract().GetSystemClassId() }; } }

        /// <summary>
        /// Builds output only from the saved instance data, not from this object's properties. If
        /// there is no HealthInfoID entry, or its text is empty, an empty MPFOutput is returned
        /// with no Html set.
        /// </summary>
        public override MPFOutput EmitOutput(Guid MultiPartFormPageItemID, Guid MultiPartFormInstanceID, List<MultiPartFormInstanceData> Data, List<MultiPartFormPageItemData> PageDatas)
        {

            var result = new MPFOutput();
            var healthInfo = Data.Where(x => x.PropertyName == "HealthInfoID").FirstOrDefault();
            if (healthInfo != null && !String.IsNullOrEmpty(healthInfo.TextValue))
            {
                // new Guid throws a FormatException if the stored text is not a valid Guid.
                var healthInfoID = new Guid(healthInfo.TextValue);
                var verifiedData = Data.Where(x => x.PropertyName == "Verified").FirstOrDefault();
                var verified = verifiedData != null ? Convert.ToBoolean(verifiedData.TextValue) : false;
                // One query fetches every join for the record; the three category lists below are
                // filtered from it in memory.
                var joins = HealthPermissionJoinHealthInfo.App.GetWithAnswers(healthInfoID);


                // Categories are matched on the exact Type text and each is sorted by Order, so a
                // join whose Type is none of the three strings is not emitted.
                var emergencyJoins = new HealthPermissionJoinHealthInfoView.PermissionCheckmark() {
                    Title = "Emergency Care",
                    Joins = joins.Where(x => x.Type == "Emergency Care").OrderBy(x => x.Order).ToList()
                };

                var medicationJoins = new HealthPermissionJoinHealthInfoView.PermissionCheckmark() {
                    Title = "Medications",
                    Joins = joins.Where(x => x.Type == "Medications").OrderBy(x => x.Order).ToList()
                };

                var otherJoins = new HealthPermissionJoinHealthInfoView.PermissionCheckmark() {
                    Title = "Other",
                    Joins = joins.Where(x => x.Type == "Other").OrderBy(x => x.Order).ToList()
                };


                // Only categories with at least one join get a table, in the fixed order Emergency
                // Care, Medications, Other; for example, if only Medications has joins, exactly
                // one table is emitted.
                var otherThings = new List<HealthPermissionJoinHealthInfoView.PermissionCheckmark>();
                if (emergencyJoins.Joins != null && emergencyJoins.Joins.Count > 0) otherThings.Add(emergencyJoins);
                if (medicationJoins.Joins != null && medicationJoins.Joins.Count > 0) otherThings.Add(medicationJoins);
                if (otherJoins.Joins != null && otherJoins.Joins.Count > 0) otherThings.Add(otherJoins);
                var sb = new StringBuilder();
                foreach (var otherThing in otherThings)
                {
                    var things = new List<EmitRow>();
                    foreach (var otherJoin in otherThing.Joins)
                    {
                        // An empty signature falls back to an HTML-escaped placeholder, required /
                        // not provided when RequireSignature is set and not provided otherwise;
                        // the angle brackets are pre-escaped because the value lands in HTML.
                        var signature = !String.IsNullOrEmpty(otherJoin.Signature) ? otherJoin.Signature : (otherJoin.RequireSignature ? "&lt;required / not provided&gt;" : "&lt;not provided&gt;");
                        // Each join becomes one row of three cells with widths 6, 2 and 4, summing
                        // to 12. The answer is Agree(otherJoin.Agree) when agreement is required,
                        // and otherwise the free-text Answer.
                        things.Add(new EmitRow(
                            new EmitCell($"{otherThing.Title} Permissions", otherJoin.Title, 1, 6),
                            new EmitCell("Answer", otherJoin.RequiredToAgree ? Agree(otherJoin.Agree) : otherJoin.Answer, 1, 2),
                            new EmitCell("Signature", signature, 1, 4)
                        ));

                    }
                    // The same rows feed both the HTML string, with a divider after each table,
                    // and a separate control per category.
                    sb.Append(EmitTableOnlyOneHeader(things.ToArray()));
                    sb.Append(HtmlDivider);
                    result.Controls.Add(EmitTableOnlyOneHeaderDevEx(things.ToArray()));
                }

                result.Html = sb.ToString();
            }

            return result;
        }

        public override List<string> DesignDataFields => new List<string>() { "Message" };

        public override List<LayoutFieldConfiguration> DesignFields => new List<LayoutFieldConfiguration>() {
            FieldConfiguration.HtmlEditor("Message", "Message to Users", HtmlEditorModeEnum.AllDefaults),
        };

        public override List<string> RuntimeDataFields => new List<string>() { "Verified", "HealthInfoID" };

        public override Dictionary<string, string> ViewDisplayLabels => new Dictionary<string, string>()
        {
            { "Verified", "User Accepted" },
        };

        public override List<LayoutFieldConfiguration> RuntimeFields
        {
            get
            {
                List<LayoutFieldConfiguration> toReturn = new List<LayoutFieldConfiguration>();
                toReturn.Add(FieldConfiguration.TemplateField("{{Message}}"));
                // The permission checkmarks are rendered by
                // HealthPermissionJoinHealthInfoView.NiceView, placed between the message and the
                // verification box.
                toReturn.Add(SubviewConfiguration.Simple("null", typeof(HealthPermissionJoinHealthInfoView.NiceView), "CHECKMARKS").WithCssClass("tw-view-no-min"));
                toReturn.Add(ContainerConfiguration.Horizontal(SizeConfiguration.AnchorValue(100), new List<LayoutFieldConfiguration>() {
                    FieldConfiguration.TemplateField("<h4>Check the box below to verify that the preceding information is accurate and up to date.</h4>").WithCssClass("col-xs-12"),
                    FieldConfiguration.CheckBox("Verified").WithWrapperCssClass("tw-hide-control-label")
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
        /// Nothing is saved here. When Validate is false the success collection is returned
        /// unchanged; when it is true, the whole health-info record is validated even if the page
        /// is not required.
        /// </summary>
        public override Galsanex.Common.Lib.Validation.ValidationResultCollection DoOutsideSaveAndOrValidate(ParameterDictionary Parameters, ParameterDictionary OriginalParametersForFileUploads, bool IsRequired, bool Validate)
        {
            var validationResults = Galsanex.Common.Lib.Validation.ValidationResultCollection.Success;


            if (Validate)
            {

                if (IsRequired && Verified == false)
                {
                    validationResults.AddResult("Verified", "You must verify that the information in this form is correct by checking the box at the bottom of the form.");
                }

                // Reads this object's HealthInfoID property rather than Parameters, and merges the
                // record-level results into the collection.
                validationResults += HealthPermission.App.ValidateEntireHealthInfo(HealthInfoID);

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
