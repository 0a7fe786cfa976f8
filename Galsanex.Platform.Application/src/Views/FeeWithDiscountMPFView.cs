/*
 * Defines a form item that charges a designer-set fee and offers an optional designer-set
 * discount. The user ticks one box to accept the fee and a second to take the discount. The
 * designer fills the message, titles and amounts; at runtime the user answers Agree and
 * DiscountAgree, whose checkbox labels come from FeeTitle and DiscountTitle through their NiceName
 * templates. RuntimeAdditionalData supplies defaults for unanswered boxes and empty titles.
 * DoOutsideSaveAndOrValidate enforces the fee box on required items, and EmitOutput summarises the
 * fee, discount and resulting total in one table row.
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
    public class FeeWithDiscountMPFView : MPFViewBase {

        [DataField][DoNotEncode]
        public string Message { get; set; }

        [DataField]
        [NiceName("Label to show user for Fee Checkbox")]
        public string FeeTitle { get; set; }
        [DataField]
        [NiceName("Fee Amount")]
        public decimal? FeeAmount { get; set; }

        [DataField]
        [NiceName("Label to show user for Discount Checkbox")]
        public string DiscountTitle { get; set; }
        
        [DataField]
        [NiceName("Discount Amount")]
        public decimal? DiscountAmount { get; set; }

        /// <summary>
        /// The display name is a template filled from FeeTitle, so this checkbox's label follows
        /// the designer's title or the default that RuntimeAdditionalData writes when the title is
        /// empty.
        /// </summary>
        [DataField]
        [NiceName("{{FeeTitle}}")]
        public bool Agree { get; set; }

        /// <summary>
        /// Labelled from DiscountTitle in the same way as Agree; this box is never enforced by
        /// validation.
        /// </summary>
        [DataField]
        [NiceName("{{DiscountTitle}}")]
        public bool DiscountAgree { get; set; }

        public override string Title {
            get {
                return "Fee with Discount";
            }
        }

        public override Guid MPFBaseID {
            get {
                return new Guid("4A50AD15-3CE7-46DD-8FF2-DEF8D4BC6379");
            }
        }

        public override List<int> CanOperateOnSystemClasses {
            get {
                return new List<int>() { new Person().GetSystemClassId(), new LeadApplication().GetSystemClassId(), new LeadContract().GetSystemClassId(), new Enrollment().GetSystemClassId() };
            }
        }

        /// <summary>
        /// Answers (Agree, DiscountAgree) come from the instance Data, and amounts (FeeAmount,
        /// DiscountAmount) come from the page item's design-time PageDatas.
        /// </summary>
        public override MPFOutput EmitOutput(Guid MultiPartFormPageItemID, Guid MultiPartFormInstanceID, List<MultiPartFormInstanceData> Data, List<MultiPartFormPageItemData> PageDatas) {
            var Output = new MPFOutput();

            var AgreeData = Data.Where(x => x.PropertyName == "Agree").FirstOrDefault();
            var Agreed = (AgreeData != null && Convert.ToBoolean(AgreeData.TextValue));
            // Gives the table text Yes, No, or the escaped Not Answered placeholder when the row
            // or its text is missing; Agreed above is the plain boolean used for the total.
            var AgreeAnswer = (AgreeData != null && !string.IsNullOrEmpty(AgreeData.TextValue)) ? ((Convert.ToBoolean(AgreeData.TextValue)) ? "Yes" : "No") : "&lt;Not Answered&gt;";

            var DiscountAgreeData = Data.Where(x => x.PropertyName == "DiscountAgree").FirstOrDefault();
            bool? DiscountTaken = (DiscountAgreeData != null && Convert.ToBoolean(DiscountAgreeData.TextValue));
            var DiscountTakenAnswer = (DiscountAgreeData != null && !string.IsNullOrEmpty(DiscountAgreeData.TextValue)) ? ((Convert.ToBoolean(DiscountAgreeData.TextValue)) ? "Yes" : "No") : "&lt;Not Answered&gt;";

            // A missing fee row counts as zero, so the total can still be computed; DiscountAmount
            // below follows the same rule.
            var FeeData = PageDatas.Where(X => X.PropertyName == "FeeAmount").FirstOrDefault();
            decimal FeeAmount = (FeeData == null)
                ? 0m
                : Convert.ToDecimal(FeeData.TextValue);
            string FeeAmountString = string.Format("{0:C2}", FeeAmount);

            var DiscountAmountData = PageDatas.Where(X => X.PropertyName == "DiscountAmount").FirstOrDefault();
            decimal DiscountAmount = (DiscountAmountData == null)
                ? 0m
                : Convert.ToDecimal(DiscountAmountData.TextValue);
            // Printed with a leading minus because it is subtracted from the fee, so 15 shows as
            // -$15.00 under en-US.
            string DiscountAmountString = string.Format("-{0:C2}", DiscountAmount);

            string DiscountTakenString = "";
            InvoiceLatestStatus invoiceStatus = MultiPartFormInstance.App.GetLatestInvoiceStatus(MultiPartFormInstanceID);
            if (invoiceStatus == null) {
                DiscountTakenString = "&lt;Payment step not complete&gt;";
            } else {
                if (invoiceStatus.Status == InvoiceLatestStatusEnum.PaidInFull) DiscountTakenString = "Yes";
                else if (invoiceStatus.Status == InvoiceLatestStatusEnum.Pending) DiscountTakenString = "Payment is pending";
                else if (invoiceStatus.Status == InvoiceLatestStatusEnum.Declined) DiscountTakenString = "Payment was declined";
            }

            // The total stays zero unless the fee was accepted, and the discount is subtracted
            // only on top of an accepted fee. With fee 100 and discount 15: both ticked gives
            // 85.00, fee only gives 100.00, and the discount alone gives 0.00.
            decimal AmountToPay = 0m;
            if (Agreed) {
                AmountToPay = FeeAmount;
                if (DiscountTaken.HasValue && DiscountTaken.Value) AmountToPay -= DiscountAmount;
            }

            // One row of five cells, the last being the computed total; the same row feeds both
            // the HTML and the DevExpress report control output.
            EmitRow new_row = new EmitRow(new EmitCell("Fee Amount", FeeAmountString, 1, 2),
                         new EmitCell("Agreed", AgreeAnswer, 1, 2),
                         new EmitCell("Discount Amount", DiscountAmountString, 1, 2),
                         new EmitCell("Discount Taken", DiscountTakenAnswer, 1, 2),
                         new EmitCell("Total", string.Format("{0:C2}", AmountToPay), 1, 4));

            Output.Html = EmitTable(new EmitRow[] { new_row });
            Output.Controls.Add(EmitTableDevEx(new EmitRow[] { new_row }));

            return Output;
        }

        public override List<string> DesignDataFields {
            get {
                return new List<string>() { "Message", "FeeTitle", "FeeAmount", "DiscountTitle", "DiscountAmount" };
            }
        }

        public override List<LayoutFieldConfiguration> DesignFields {
            get {
                return new List<LayoutFieldConfiguration>() {
                    FieldConfiguration.Auto("FeeTitle"),
                    FieldConfiguration.MoneyField("FeeAmount", "Fee Amount", new MoneyFieldConfiguration(){ AllowNegative = false }),
                    FieldConfiguration.Auto("DiscountTitle"),
                    FieldConfiguration.MoneyField("DiscountAmount", "Discount Amount", new MoneyFieldConfiguration(){ AllowNegative = false }),
                    FieldConfiguration.HtmlEditor("Message", "Message to User", HtmlEditorModeEnum.FullPowerUser)
                };
            }
        }

        public override List<string> RuntimeDataFields {
            get {
                return new List<string>() { "Agree", "FeeTitle", "FeeAmount", "DiscountTitle", "DiscountAgree", "DiscountAmount" };
            }
        }

        public override List<LayoutFieldConfiguration> RuntimeFields {
            get {
                return new List<LayoutFieldConfiguration>() {
                    FieldConfiguration.TemplateField(@"{{Message}}<br/>Fee Amount: ${{FeeAmount}}"),
                    FieldConfiguration.CheckBox("Agree"),
                    FieldConfiguration.TemplateField(@"Discount: {{money DiscountAmount}}"),
                    FieldConfiguration.CheckBox("DiscountAgree")
                };
            }
        }

        /// <summary>
        /// Only unanswered checkboxes go into the returned dictionary, each set to false so an
        /// unsaved item starts unticked. Empty or missing FeeTitle and DiscountTitle are written
        /// with default label text straight into the incoming Parameters, not into the returned
        /// dictionary.
        /// </summary>
        public override ParameterDictionary RuntimeAdditionalData(ParameterDictionary Parameters) {
            var ToReturn = new ParameterDictionary();
            var Agree = Parameters.GetValueOr<bool?>("Agree", null);
            if (!Agree.HasValue) {
                ToReturn["Agree"] = false;
            }
            var DiscountAgree = Parameters.GetValueOr<bool?>("DiscountAgree", null);
            if (!DiscountAgree.HasValue) {
                ToReturn["DiscountAgree"] = false;
            }

            var FeeTitle = Parameters.GetValueOr<string>("FeeTitle", null);
            if (String.IsNullOrEmpty(FeeTitle)) Parameters["FeeTitle"] = "Check here to agree to this fee";

            var DiscountTitle = Parameters.GetValueOr<string>("DiscountTitle", null);
            if (String.IsNullOrEmpty(DiscountTitle)) Parameters["DiscountTitle"] = "Check here to agree to deduct this amount from your fee";
            
            return ToReturn;
        }

        /// <summary>
        /// Only the fee checkbox is required, and only when both Validate and IsRequired hold; the
        /// discount box is always optional. The check reads the Agree property rather than
        /// Parameters.
        /// </summary>
        public override ValidationResultCollection DoOutsideSaveAndOrValidate(ParameterDictionary Parameters, ParameterDictionary OriginalParametersForFileUploads, bool IsRequired, bool Validate) {
            var Result = ValidationResultCollection.Success;
            if (Validate && IsRequired) {
                // Validate that the user agreed
                if (this.Agree == false) {
                    Result.AddResult("Agree", "You must agree to this fee.");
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
