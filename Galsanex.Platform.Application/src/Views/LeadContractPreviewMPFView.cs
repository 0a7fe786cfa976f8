/*
 * Builds a read-only preview of a lead contract for a multi-part form, laid out as a table of line
 * items and totals. EmitOutput finds the contract ID, first in the instance data and then from the
 * first contract linked to the form instance. It loads that contract's summary and drops optional
 * items the lead did not opt into. It then appends one row block per non-empty section, followed
 * by the closing totals, and renders the same rows both as HTML and as DevExpress report controls.
 * RuntimeAdditionalData fills in LeadContractID at runtime, and the remaining overrides are fixed
 * or no-op.
 */
using Galsanex.Common.Admin.Views;
using Galsanex.Common.Lib;
using Galsanex.Common.Lib.Validation;
using System;
using System.Collections.Generic;
using System.Linq;
using Galsanex.Common.Admin;
using DevExpress.XtraReports.UI;

namespace Galsanex.Platform.Application.Views
{
    /// <summary>
    /// Form view whose output and runtime fields are both driven by the LeadContractID data field.
    /// </summary>
    public class LeadContractPreviewMPFView : MPFViewBase
    {
        /// <summary>
        /// Listed in RuntimeDataFields, so it is set at runtime rather than in design.
        /// </summary>
        [DataField]
        public Guid LeadContractID { get; set; }
        /// <summary>
        /// The only design-time data field, matching DesignDataFields.
        /// </summary>
        [DataField]
        public string Message { get; set; }

        public override string Title => "Lead Contract: Preview";

        /// <summary>
        /// Fixed identifier, parsed again on every read of the property.
        /// </summary>
        public override Guid MPFBaseID => Guid.Parse("62B812F7-C9E8-4C99-A7D3-5B2C5FF43908");

        /// <summary>
        /// Builds a new one-element list on each access, holding the system class id taken from a
        /// fresh LeadContract instance.
        /// </summary>
        public override List<int> CanOperateOnSystemClasses => new List<int>
        {
            new Galsanex.Platform.Application.LeadContract().GetSystemClassId()
        };

        /// <summary>
        /// This view poses no question, so the question text is always empty.
        /// </summary>
        public override string ConstructQuestion(MultiPartFormPageItem Item, List<MultiPartFormPageItemData> PageData)
        {
            return "";
        }

        /// <summary>
        /// Rows are appended in a fixed order: intermediate tuition, tuition, insurance, fees,
        /// split contract, payment schedule, then contract totals. The table reads top to bottom in
        /// that order.
        /// </summary>
        public override MPFOutput EmitOutput(Guid MultiPartFormPageItemID, Guid MultiPartFormInstanceID, List<MultiPartFormInstanceData> Data, List<MultiPartFormPageItemData> PageDatas)
        {
            MPFOutput output = new MPFOutput();

                // Find the contractid
                MultiPartFormInstanceData data = Data.Where(x => x.PropertyName == "LeadContractID").FirstOrDefault();
                // A stored ID must be a GUID string; new Guid throws on a null or badly formed
                // TextValue instead of falling back.
                Guid? contractid = data == null ? (Guid?)null : new Guid(data.TextValue);
                // With no stored ID, it uses the first contract linked to this form instance; if
                // that list is empty, the null-conditional leaves the ID null.
                if (!contractid.HasValue)
                {
                    contractid = LeadContract.App.GetByMultiPartFormInstanceID(MultiPartFormInstanceID).PagedData.FirstOrDefault()?.LeadContractID;
                }
                // Neither source gave an ID, so there is nothing to preview.
                if(!contractid.HasValue)
                {
                    throw new Exception("Unable to derive a LeadContractID in LeadContractPreviewMPF.");
                }
                var contract = LeadContract.App.GetLeadContractSummary(contractid.Value);

                // The filter keeps an item unless it is optional and not opted in. For example, an
                // optional item with OptedIn false is dropped, and a non-optional item is kept
                // whatever OptedIn says.
                if (contract.TuitionIntermediateSection != null)
                    contract.TuitionIntermediateSection = contract.TuitionIntermediateSection.Where(x => !x.Optional || x.Optional && x.OptedIn).ToList();

                if (contract.TuitionSection != null)
                    contract.TuitionSection = contract.TuitionSection.Where(x => !x.Optional || x.Optional && x.OptedIn).ToList();

                if (contract.TuitionInsuranceSection != null)
                    contract.TuitionInsuranceSection = contract.TuitionInsuranceSection.Where(x => !x.Optional || x.Optional && x.OptedIn).ToList();

                if (contract.FeesSection != null)
                    contract.FeesSection = contract.FeesSection.Where(x => !x.Optional || x.Optional && x.OptedIn).ToList();

                  // The same rows list feeds both the HTML and the report controls, so any change
                  // here shows up in both outputs.
                  List<MPFViewBase.EmitRow> rows = new List<MPFViewBase.EmitRow>();
                  // Each item becomes a four-cell row. Total is formatted as currency with the
                  // current culture, while Amount uses the summary's own display string.
                  if (contract.TuitionIntermediateSection != null && contract.TuitionIntermediateSection.Count > 0)
                  {
                      foreach (var i in contract.TuitionIntermediateSection)
                      {
                          rows.Add(new MPFViewBase.EmitRow(
                              new MPFViewBase.EmitCell("Line Item", i.Title, 1, 6),
                              new MPFViewBase.EmitCell("Type", i.BehaviorType, 1, 2),
                              new MPFViewBase.EmitCell("Amount", i.AmountDisplay, 1, 2, MPFViewBase.Styling.RightAlign),
                              new MPFViewBase.EmitCell("Total", string.Format("{0:C2}", i.Total), 1, 2, MPFViewBase.Styling.RightAlign)));
                      }
                      if (contract.TuitionIntermediateSection.Count > 0)
                      {
                          // The subtotal row uses the summary's TuitionIntermediateTotal rather
                          // than a sum of the filtered rows above, so the two can differ if the
                          // summary total includes dropped items.
                          rows.Add(new MPFViewBase.EmitRow(
                              new MPFViewBase.EmitCell("", " ", 2, 8),
                              new MPFViewBase.EmitCell("", "Tuition Sub Total", 1, 2, MPFViewBase.Styling.RightAlignAndBold),
                              new MPFViewBase.EmitCell("", string.Format("{0:C2}", contract.TuitionIntermediateTotal), 1, 2, MPFViewBase.Styling.RightAlignAndBold)));
                      }
                  }
                // Same layout as the block above: one row per item, then a bold total row taken
                // from the summary.
                if(contract.TuitionSection != null && contract.TuitionSection.Count > 0)
                {
                    foreach (var i in contract.TuitionSection)
                    {
                        rows.Add(new MPFViewBase.EmitRow(
                            new MPFViewBase.EmitCell("Line Item", i.Title, 1, 6),
                            new MPFViewBase.EmitCell("Type", i.BehaviorType, 1, 2),
                            new MPFViewBase.EmitCell("Amount", i.AmountDisplay, 1, 2, MPFViewBase.Styling.RightAlign),
                            new MPFViewBase.EmitCell("Total", string.Format("{0:C2}", i.Total), 1, 2, MPFViewBase.Styling.RightAlign)));
                    }
                    rows.Add(new MPFViewBase.EmitRow(
                                new MPFViewBase.EmitCell("", " ", 2, 8),
                                new MPFViewBase.EmitCell("", "Tuition Total", 1, 2, MPFViewBase.Styling.RightAlignAndBold),
                                new MPFViewBase.EmitCell("", string.Format("{0:C2}", contract.TuitionTotal), 1, 2, MPFViewBase.Styling.RightAlignAndBold)));
                }

                // Insurance items and their subtotal; TuitionInsuranceTotal is also used later to
                // decide on the due-date note.
                if (contract.TuitionInsuranceSection != null && contract.TuitionInsuranceSection.Count > 0)
                {
                    foreach (var i in contract.TuitionInsuranceSection)
                    {
                        rows.Add(new MPFViewBase.EmitRow(
                            new MPFViewBase.EmitCell("Line Item", i.Title, 1, 6),
                            new MPFViewBase.EmitCell("Type", i.BehaviorType, 1, 2),
                            new MPFViewBase.EmitCell("Amount", i.AmountDisplay, 1, 2, MPFViewBase.Styling.RightAlign),
                            new MPFViewBase.EmitCell("Total", string.Format("{0:C2}", i.Total), 1, 2, MPFViewBase.Styling.RightAlign)));
                    }
                    rows.Add(new MPFViewBase.EmitRow(
                                new MPFViewBase.EmitCell("", " ", 2, 8),
                                new MPFViewBase.EmitCell("", "Tuition Insurance Sub Total", 1, 2, MPFViewBase.Styling.RightAlignAndBold),
                                new MPFViewBase.EmitCell("", string.Format("{0:C2}", contract.TuitionInsuranceTotal), 1, 2, MPFViewBase.Styling.RightAlignAndBold)));
                }
                
                // Fees block, following the same item-then-subtotal pattern.
                if(contract.FeesSection != null && contract.FeesSection.Count > 0)
                {
                    foreach (var i in contract.FeesSection)
                    {
                        rows.Add(new MPFViewBase.EmitRow(
                            new MPFViewBase.EmitCell("Line Item", i.Title, 1, 6),
                            new MPFViewBase.EmitCell("Type", i.BehaviorType, 1, 2),
                            new MPFViewBase.EmitCell("Amount", i.AmountDisplay, 1, 2, MPFViewBase.Styling.RightAlign),
                            new MPFViewBase.EmitCell("Total", string.Format("{0:C2}", i.Total), 1, 2, MPFViewBase.Styling.RightAlign)));
                    }
                    rows.Add(new MPFViewBase.EmitRow(
                                new MPFViewBase.EmitCell("", " ", 2, 8),
                                new MPFViewBase.EmitCell("", "Fees Sub Total", 1, 2, MPFViewBase.Styling.RightAlignAndBold),
                                new MPFViewBase.EmitCell("", string.Format("{0:C2}", contract.FeesTotal), 1, 2, MPFViewBase.Styling.RightAlignAndBold)));
                }

                // Split contract items are listed without the optional/opted-in filter the other
                // four sections get.
                if (contract.SplitContractSection != null && contract.SplitContractSection.Count > 0)
                {
                    foreach (var i in contract.SplitContractSection)
                    {
                        rows.Add(new MPFViewBase.EmitRow(
                            new MPFViewBase.EmitCell("Line Item", i.Title, 1, 6),
                            new MPFViewBase.EmitCell("Type", i.BehaviorType, 1, 2),
                            new MPFViewBase.EmitCell("Amount", i.AmountDisplay, 1, 2, MPFViewBase.Styling.RightAlign),
                            new MPFViewBase.EmitCell("Total", string.Format("{0:C2}", i.Total), 1, 2, MPFViewBase.Styling.RightAlign)));
                    }
                    // The subtotal is wrapped in literal parentheses, so 250 shows as "($250.00)"
                    // under a US culture, showing it as a deduction.
                    rows.Add(new MPFViewBase.EmitRow(
                                new MPFViewBase.EmitCell("", " ", 2, 8),
                                new MPFViewBase.EmitCell("", "Split Contract Sub Total", 1, 2, MPFViewBase.Styling.RightAlignAndBold),
                                new MPFViewBase.EmitCell("", string.Format("({0:C2})", contract.SplitContractSubtotal), 1, 2, MPFViewBase.Styling.RightAlignAndBold)));
                }

                // The adjustment row appears only for a positive amount; a zero or negative
                // PaymentScheduleAmount adds no row.
                if(contract.PaymentScheduleAmount > 0)
                {
                    rows.Add(new MPFViewBase.EmitRow(
                            new MPFViewBase.EmitCell("", string.Format("Payment Schedule Adjustment ({0})", contract.LeadContractPaymentScheduleTitle), 3, 10, MPFViewBase.Styling.Bold),
                            new MPFViewBase.EmitCell("", string.Format("{0:C2}", contract.PaymentScheduleAmount), 1, 2, MPFViewBase.Styling.RightAlignAndBold)));
                    
                }

                // The contract total and deposit rows are always emitted, even when every section
                // above was empty.
                rows.AddRange(new MPFViewBase.EmitRow[] { new MPFViewBase.EmitRow(
                                new MPFViewBase.EmitCell("", " ", 2, 8),
                                new MPFViewBase.EmitCell("", "Contract Total", 1, 2, MPFViewBase.Styling.RightAlignAndBold),
                                new MPFViewBase.EmitCell("", string.Format("{0:C2}", contract.Total), 1, 2, MPFViewBase.Styling.RightAlignAndBold)),
                new MPFViewBase.EmitRow(
                                new MPFViewBase.EmitCell("", " ", 2, 8),
                                new MPFViewBase.EmitCell("", "Contract Deposit " + contract.ContractDepositDescription, 1, 2, MPFViewBase.Styling.RightAlignAndBold),
                                new MPFViewBase.EmitCell("", string.Format("{0:C2}", contract.ContractDepositTotal), 1, 2, MPFViewBase.Styling.RightAlignAndBold)) });
                // Shown only when it adds information. With a deposit of 500 and 500 due with the
                // contract, the row is skipped; with 750 due, it is shown.
                if(contract.AmountDueWithContract > 0 && contract.AmountDueWithContract != contract.ContractDepositTotal)
                {
                    rows.Add(new MPFViewBase.EmitRow(
                                new MPFViewBase.EmitCell("", " ", 2, 8),
                                new MPFViewBase.EmitCell("", "Total Due With Contract", 1, 2, MPFViewBase.Styling.RightAlignAndBold),
                                new MPFViewBase.EmitCell("", string.Format("{0:C2}", contract.AmountDueWithContract), 1, 2, MPFViewBase.Styling.RightAlignAndBold)));
                }
                // Always emitted, even when the amount is zero.
                rows.Add(new MPFViewBase.EmitRow(
                                new MPFViewBase.EmitCell("", " ", 2, 8),
                                new MPFViewBase.EmitCell("", "Amount Due Later", 1, 2, MPFViewBase.Styling.RightAlignAndBold),
                                new MPFViewBase.EmitCell("", string.Format("{0:C2}", contract.AmountDueLater), 1, 2, MPFViewBase.Styling.RightAlignAndBold)));
                // The note needs both a due date and a positive insurance total.
                // Convert.ToDateTime parses the stored string, and the date prints in the current
                // culture's short date format.
                if (!string.IsNullOrEmpty(contract.TuitionInsuranceDueDate) && contract.TuitionInsuranceTotal > 0)
                {
                    rows.Add(new MPFViewBase.EmitRow(
                                    new MPFViewBase.EmitCell("", "Total tuition and fees less deposit and tuition insurance.", 2, 6),
                                    new MPFViewBase.EmitCell("", string.Format("Tuition Insurance: {0:C2} due on {1:d}", contract.TuitionInsuranceTotal, Convert.ToDateTime(contract.TuitionInsuranceDueDate)), 2, 6)));
                }
                

                // The true flag is passed identically to both emitters so that the HTML and report
                // tables match.
                output.Html = EmitTable(true, rows.ToArray());

            // A second ToArray call makes a separate array holding the same row objects.
            output.Controls = new List<XRControl> { EmitTableDevEx(true, rows.ToArray()) };

            return output;
        }

        /// <summary>
        /// Matches the Message data field.
        /// </summary>
        public override List<string> DesignDataFields => new List<string>
        {
            "Message"
        };

        /// <summary>
        /// No design-time layout fields.
        /// </summary>
        public override List<LayoutFieldConfiguration> DesignFields => new List<LayoutFieldConfiguration>
        {
        };

        public override List<string> RuntimeDataFields => new List<string> { "LeadContractID" };

        /// <summary>
        /// No custom display labels.
        /// </summary>
        public override Dictionary<string, string> ViewDisplayLabels => new Dictionary<string, string>
        {
        };

        /// <summary>
        /// At runtime the page shows one embedded LeadContractSummaryView subview in mode
        /// "PREVIEWLINEITEMSNOBACK", tagged with a CSS class. The table from EmitOutput is not used
        /// here.
        /// </summary>
        public override List<LayoutFieldConfiguration> RuntimeFields
        {
            get
            {
                List<LayoutFieldConfiguration> configs = new List<LayoutFieldConfiguration>();
                configs.Add(SubviewConfiguration.SimpleAsFit("null", typeof(LeadContractSummaryView), "PREVIEWLINEITEMSNOBACK").WithCssClass("done-waiting-for-mask"));
                return configs;
            }
        }

        /// <summary>
        /// Requires a MultiPartFormInstanceID parameter; if it is absent, .Value throws
        /// InvalidOperationException.
        /// </summary>
        public override ParameterDictionary RuntimeAdditionalData(ParameterDictionary Parameters)
        {
            ParameterDictionary returnValue = new ParameterDictionary();
            Guid? mpfInstanceID = Parameters.GetValueOr<Guid?>("MultiPartFormInstanceID", null);
            var lcs = LeadContract.App.GetByMultiPartFormInstanceID(mpfInstanceID.Value).PagedData;
            // Only the first linked contract is used. With no linked contracts, an empty
            // dictionary is returned and LeadContractID is left unset.
            if (lcs != null && lcs.Count > 0)
            {
                returnValue["LeadContractID"] = lcs.FirstOrDefault().LeadContractID;
            }
            return returnValue;
        }

        /// <summary>
        /// The preview saves nothing and never reports a validation error, whatever the flags say.
        /// </summary>
        public override ValidationResultCollection DoOutsideSaveAndOrValidate(ParameterDictionary Parameters, ParameterDictionary OriginalParametersForFileUploads, bool IsRequired, bool Validate)
        {
            ValidationResultCollection returnValue = ValidationResultCollection.Success;

            return returnValue;
        }

        /// <summary>
        /// The instance's display title passes through unchanged.
        /// </summary>
        public override MultiPartFormInstanceData SetDisplayTitle(MultiPartFormInstanceData Data)
        {
            return Data;
        }
    }
}
