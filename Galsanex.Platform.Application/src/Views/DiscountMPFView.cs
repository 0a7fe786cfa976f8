/*
 * Defines a form item that shows a designer-written message and a fixed discount amount, and asks
 * the user to tick a box accepting it. The designer sets Message and DiscountAmount through the
 * design fields, while the user supplies only Agree at runtime. RuntimeAdditionalData defaults an
 * absent Agree to false. DoOutsideSaveAndOrValidate rejects an unticked box on required items, and
 * EmitOutput turns the stored values into a one-row summary in both HTML and report-control form.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Galsanex.Common.Admin.Views;
using Galsanex.Common.Lib.Validation;
using Galsanex.Common.Lib;
using DevExpress.XtraReports.UI;
using Galsanex.Platform.Application.Data;

namespace Galsanex.Platform.Application.Views {
    public class DiscountMPFView : MPFViewBase {

        /// <summary>
        /// Edited with the full HTML editor in DesignFields and marked DoNotEncode, so its markup
        /// is kept as written when placed in the runtime template.
        /// </summary>
        [DataField][DoNotEncode]
        public string Message { get; set; }

        [DataField]
        public decimal? DiscountAmount { get; set; }

        [DataField]
        [NiceName("Check here to agree to this discount")]
        public bool Agree { get; set; }

        public override string Title {
            get {
                return "Discount";
            }
        }

        public override Guid MPFBaseID {
            get {
                return new Guid("2CE6CF66-8E40-4BF8-A174-35BC48EF8E35");
            }
        }

        public override List<int> CanOperateOnSystemClasses {
            get {
                return new List<int>() { new Person().GetSystemClassId(), new LeadApplication().GetSystemClassId(), new LeadContract().GetSystemClassId(), new Enrollment().GetSystemClassId() };
            }
        }

        /// <summary>
        /// Takes values from two sources: the user's answer comes from the instance Data, while the
        /// discount amount comes from the page item's design-time PageDatas.
        /// </summary>
        public override MPFOutput EmitOutput(Guid MultiPartFormPageItemID, Guid MultiPartFormInstanceID, List<MultiPartFormInstanceData> Data, List<MultiPartFormPageItemData> PageDatas) {
            var Output = new MPFOutput();

            var AgreeData = Data.Where(x => x.PropertyName == "Agree").FirstOrDefault();
            // Three outcomes: stored true gives Yes, stored false gives No, and a missing row or
            // empty text gives a placeholder whose angle brackets are HTML-escaped so they show
            // literally in the table.
            var AgreeAnswer = (AgreeData != null && !string.IsNullOrEmpty(AgreeData.TextValue)) ? ((Convert.ToBoolean(AgreeData.TextValue)) ? "Yes" : "No") : "&lt;Not Answered&gt;";

            var DiscountAmountData = PageDatas.Where(X => X.PropertyName == "DiscountAmount").FirstOrDefault();
            // Uses the current culture's currency with two decimals, so 25 becomes $25.00 under
            // en-US; a missing amount row shows a placeholder instead.
            string DiscountAmountString = (DiscountAmountData == null)
                ? "*Unknown Discount Amount*"
                : string.Format("{0:C2}", Convert.ToDecimal(DiscountAmountData.TextValue));
            string DiscountTakenString = (AgreeAnswer == "Yes") ? "Yes" : "&lt;Payment step not complete&gt;";

            EmitRow row = new EmitRow(new[] { new EmitCell("Discount Amount", DiscountAmountString, 1, 6),
                         new EmitCell("Agreed", AgreeAnswer, 1, 6) });

            // One row feeds both the HTML table and the DevExpress report control, so the two
            // renderings show the same cells.
            Output.Html = EmitTable(new EmitRow[] { row });
            Output.Controls.Add(EmitTableDevEx(new EmitRow[] { row }));

            return Output;
        }

        public override List<string> DesignDataFields {
            get {
                return new List<string>() { "Message", "DiscountAmount" };
            }
        }

        public override List<LayoutFieldConfiguration> DesignFields {
            get {
                return new List<LayoutFieldConfiguration> () {
                    FieldConfiguration.MoneyField("DiscountAmount", null, new MoneyFieldConfiguration(){ AllowNegative = false }),
                    FieldConfiguration.HtmlEditor("Message", "Message to User", HtmlEditorModeEnum.FullPowerUser)
                };
            }
        }

        public override List<string> RuntimeDataFields {
            get {
                return new List<string>() { "Agree" };
            }
        }

        public override List<LayoutFieldConfiguration> RuntimeFields {
            get {
                return new List<LayoutFieldConfiguration>() {
                    FieldConfiguration.TemplateField(@"{{Message}}<br/>Discount Amount: ${{DiscountAmount}}"),
                    FieldConfiguration.CheckBox("Agree")
                };
            }
        }

        /// <summary>
        /// Returns extra values only when Agree has no value yet, setting it to false so an unsaved
        /// item starts unticked; when Agree is present it returns null.
        /// </summary>
        public override ParameterDictionary RuntimeAdditionalData(ParameterDictionary Parameters) {
            var Agree = Parameters.GetValueOr<bool?>("Agree", null);
            if (!Agree.HasValue) {
                return new ParameterDictionary() { { "Agree", false } };
            } else {
                return null;
            }
        }

        /// <summary>
        /// The check runs only when both Validate and IsRequired are true, and it reads the Agree
        /// property rather than Parameters; an optional item, or a save without validation, passes
        /// even if unticked.
        /// </summary>
        public override ValidationResultCollection DoOutsideSaveAndOrValidate(ParameterDictionary Parameters, ParameterDictionary OriginalParametersForFileUploads, bool IsRequired, bool Validate) {
            var Result = ValidationResultCollection.Success;
            if (Validate && IsRequired) {
                // Validate that the user agreed
                if (this.Agree == false) {
                    Result.AddResult("Agree", "You must agree to this discount.");
                }
            }
            return Result;
        }

        /// <summary>
        /// Apply Any Logic here to alter the display title of the MPF Item
        /// </summary>
        public override MultiPartFormInstanceData SetDisplayTitle(MultiPartFormInstanceData Data) {
            return Data;
        }

        public override Dictionary<string, string> ViewDisplayLabels {
            get { return new Dictionary<string, string>() { }; }
        }
    }
}
