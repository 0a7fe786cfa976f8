/*
 * Lets a user pick one payment schedule for the lead contract tied to a multi-part form instance,
 * then shows that pick in a summary row. RuntimeAdditionalData loads the contract, its summarized
 * schedules and a preselected Choice. The radio group in RuntimeFields binds Choice to those
 * schedules. DoOutsideSaveAndOrValidate writes the chosen schedule ID onto the contract and
 * updates it. EmitOutput reads the contract summary back to show the saved schedule title, amount
 * and due dates. Every lookup by form instance uses the first lead contract returned.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Galsanex.Common.Lib;
using Galsanex.Common.Admin.Views;
using Galsanex.Common.Lib.Validation;
using DevExpress.XtraReports.UI;
using ValidationResultCollection = Galsanex.Common.Lib.Validation.ValidationResultCollection;

namespace Galsanex.Platform.Application.Views
{
    public class LeadContractSelectPaymentScheduleMPFView : MPFViewBase
    {
        [DataField]
        public string Message { get; set; }
        [DataField]
        public Guid LeadContractID { get; set; }
        [DataField]
        public List<PaymentSchedule.Full> Schedules { get; set; }
        [DataField]
        public Guid? Choice { get; set; }

        public override string Title { get { return "Lead Contract: Select Payment Schedules"; } }
        /// <summary>
        /// A new Guid is built from the same literal on each access, so the value never changes
        /// between calls.
        /// </summary>
        public override Guid MPFBaseID => new Guid("BFA36736-8576-41B8-A817-E820738A5F75");
        public override List<int> CanOperateOnSystemClasses => new List<int>()
        {
            new LeadContract().GetSystemClassId()
        };

        /// <summary>
        /// Schedules and Choice are kept out of the normal store step, and
        /// DoOutsideSaveAndOrValidate saves Choice onto the contract instead.
        /// </summary>
        public override List<string> DontStoreOrConvertDataFields => new List<string>() { "Schedules", "Choice" };

        public override string ConstructQuestion(MultiPartFormPageItem Item, List<MultiPartFormPageItemData> PageData)
        {
            // Returns an empty question for every item and every set of page data.
            return "";
        }

        public override MPFOutput EmitOutput(Guid MultiPartFormPageItemID, Guid MultiPartFormInstanceID, List<MultiPartFormInstanceData> Data, List<MultiPartFormPageItemData> PageDatas)
        {
            var result = new MPFOutput();
            // Uses the first stored value named LeadContractID, and new Guid throws if its
            // TextValue is not in Guid form.
            var LeadContractIDData = Data.Where(x => x.PropertyName == "LeadContractID").FirstOrDefault();
            Guid? LeadContractID = LeadContractIDData != null ? (Guid?)new Guid(LeadContractIDData.TextValue) : null;
            // When no stored ID exists, falls back to the first lead contract found for the form
            // instance.
            if (!LeadContractID.HasValue) LeadContractID = LeadContract.App.GetByMultiPartFormInstanceID(MultiPartFormInstanceID).PagedData.FirstOrDefault().LeadContractID;
            if (!LeadContractID.HasValue) throw new Exception("Unable to derive a LeadContractID in LeadContractSelectPaymentSchedule.");

            var summary = LeadContract.App.GetLeadContractSummary(LeadContractID.Value);
            var dueDateHtml = "";
            // Due dates first come from the schedule whose ID matches the contract's chosen ID.
            // Each item is formatted as "{0:d}: {1:C2}", so an amount of 250 shows as a short date
            // followed by ": $250.00" under an en-US culture.
            if (summary.PaymentSchedules != null && summary.LeadContractPaymentScheduleID != null)
            {
                var scheds = summary.PaymentSchedules.Where(x => x.LeadContractPaymentScheduleID == summary.LeadContractPaymentScheduleID.Value).ToList();
                var sched = scheds.FirstOrDefault();
                dueDateHtml = String.Join(", ", sched.Items.Select(x => String.Format("{0:d}: {1:C2}", Convert.ToDateTime(x.DueDate), x.Amount)).ToList());
            }
            var leadContractSchdTtl = summary.LeadContractPaymentScheduleTitle;
            var leadContractAmt = String.Format("{0:C2}", summary.PaymentScheduleAmount);
            // Only an exact match of this collection code makes the amount drop out of the
            // schedule cell below.
            var paymentPlanPolicyIsClientToJalmeVo = summary.PaymentPlanPolicy != null && summary.PaymentPlanPolicy.CollectionCode == "Client to JalmeVo";
            if (summary.LeadContractPaymentScheduleID != null)
            {
                // When the summary also has a selected schedule, its items replace the due dates
                // built above.
                if (summary.SelectedPaymentSchedule.FirstOrDefault() != null)
                {
                    dueDateHtml = "";
                    var selectedSchd = summary.SelectedPaymentSchedule.FirstOrDefault();
                    var selectedSchdItems = selectedSchd.Items.ToList();
                    dueDateHtml = String.Join(", ", selectedSchdItems.Select(x => String.Format("{0:d}: {1:C2}", Convert.ToDateTime(x.DueDate), x.Amount)).ToList());
                    if (selectedSchd.ExistingPaymentPlan != null)
                    {
                        // A zero schedule amount with an existing payment plan shows the policy
                        // collection amount instead, using "{0:C}" with the culture's default
                        // decimals.
                        if (summary.PaymentScheduleAmount == 0.00M)
                        {
                            leadContractAmt = String.Format("{0:C}", selectedSchd.PaymentPlanPolicyCollectionAmount);
                        }
                    }
                    // A non-empty policy title overrides both the title and the amount, and the
                    // amount becomes the plan's display fee string unchanged.
                    if (!String.IsNullOrEmpty(selectedSchd.PaymentPlanPolicyTitle))
                    {
                        leadContractSchdTtl = selectedSchd.PaymentPlanPolicyTitle;
                        leadContractAmt = selectedSchd.DisplayPlanFee;
                    }
                    // The summary policy title is used only when no title has been found by this
                    // point.
                    if (summary.PaymentPlanPolicy != null && String.IsNullOrEmpty(leadContractSchdTtl)) leadContractSchdTtl = summary.PaymentPlanPolicy.Title;

                }
            }
            // With no chosen schedule, a single cell reads "*None Selected*". Otherwise there are
            // two cells: the title with the amount in brackets, for example "Monthly ($100.00)",
            // and the due dates.
            var row = summary.LeadContractPaymentScheduleID == null ? 
                new EmitRow(new EmitCell("Contract Payment Schedule", "*None Selected*", 1, 12))
                : new EmitRow(new EmitCell("Contract Payment Schedule", String.Format("{0}{1}", leadContractSchdTtl, paymentPlanPolicyIsClientToJalmeVo ? "" : " (" + leadContractAmt + ")"), 1, 4),
                            new EmitCell("Due Dates", dueDateHtml, 1, 8));
            // The same row feeds both the HTML output and the DevExpress output, so the two show
            // the same content.
            result.Html = EmitTable(new EmitRow[] { row });
            result.Controls = new List<XRControl>()
            {
                EmitTableDevEx(new EmitRow[]{row})
            };
            return result;
        }

        public override List<string> DesignDataFields => new List<string>() { "Message" };

        public override List<LayoutFieldConfiguration> DesignFields => new List<LayoutFieldConfiguration>();

        public override List<string> RuntimeDataFields => new List<string>() { "LeadContractID", "Schedules", "Choice" };

        public override Dictionary<string, string> ViewDisplayLabels => new Dictionary<string, string>();

        /// <summary>
        /// Each item in Schedules shows its Title, and picking one stores its
        /// LeadContractPaymentScheduleID in Choice.
        /// </summary>
        public override List<LayoutFieldConfiguration> RuntimeFields => new List<LayoutFieldConfiguration>()
        {
            new RadioGroupConfiguration() { PropertyName = "Choice", GetItemsFromPropertyName = "Schedules", GetItemsTextPropertyName = "Title", GetItemsValuePropertyName = "LeadContractPaymentScheduleID" }
        };

        public override ParameterDictionary RuntimeAdditionalData(ParameterDictionary Parameters)
        {
            var pd = new ParameterDictionary();
            
            // MultiPartFormInstanceID must be present, because .Value throws
            // InvalidOperationException on a null.
            var multiPartFormInstanceID = Parameters.GetValueOr<Guid?>("MultiPartFormInstanceID");
            var leadContracts = LeadContract.App.GetByMultiPartFormInstanceID(multiPartFormInstanceID.Value).PagedData;
            if (leadContracts != null)
            {
                var leadContract = leadContracts.FirstOrDefault();
                pd["LeadContractID"] = leadContract.LeadContractID;
                // Choice starts as the contract's saved schedule ID, which may be null.
                pd["Choice"] = leadContract.LeadContractPaymentScheduleID;
                var leadContractSummary = LeadContract.App.GetLeadContractSummary(leadContract.LeadContractID);
                var schedules = leadContractSummary.PaymentSchedules;
                if (schedules != null)
                {
                    // The raw schedules are replaced by the output of BuildScheduleSummary only
                    // when the list exists.
                    schedules = LeadContractPaymentSchedule.App.BuildScheduleSummary(schedules);
                }
                pd["Schedules"] = schedules;
                // When no schedule is saved yet, the default schedule with the lowest Order is
                // preselected. For example, defaults with Order 3 and 1 give the ID of Order 1.
                // With no defaults at all, the lowest-Order schedule overall is used.
                if (!leadContract.LeadContractPaymentScheduleID.HasValue && schedules != null && schedules.Where(x => x.Default).Count() > 0) pd["Choice"] = schedules.Where(x => x.Default).OrderBy(x => x.Order).Select(x => x.LeadContractPaymentScheduleID).FirstOrDefault();
                else if (!leadContract.LeadContractPaymentScheduleID.HasValue && schedules != null) pd["Choice"] = schedules.OrderBy(x => x.Order).Select(x => x.LeadContractPaymentScheduleID).FirstOrDefault();
            }
            else
            {
                // Reached only when PagedData is null, since an empty list passes the check above.
                throw new Exception("There is no Lead Contract tied to this MultiPartFormInstanceID!");
            }
            return pd;
        }

        public override ValidationResultCollection DoOutsideSaveAndOrValidate(ParameterDictionary Parameters, ParameterDictionary OriginalParametersForFileUploads, bool IsRequired, bool Validate)
        {
            var results = ValidationResultCollection.Success;
            var multiPartFormInstanceID = Parameters.GetValueOr<Guid?>("MultiPartFormInstanceID");
            // Uses the same first-contract lookup as RuntimeAdditionalData.
            var leadContract = LeadContract.App.GetByMultiPartFormInstanceID(multiPartFormInstanceID.Value).PagedData.FirstOrDefault();
            var choice = Parameters.GetValueOr<Guid?>("Choice");
            // A non-null choice is saved right away, even when Validate is false, and the Update
            // results are merged into the returned results with +=.
            if (choice != null)
            {
                leadContract.LeadContractPaymentScheduleID = choice.Value;
                results += LeadContract.App.Update(leadContract);
            }
            else
            {
                // A missing choice adds an error only when the step is both required and
                // validating; otherwise it returns success and changes nothing.
                if (IsRequired && Validate)
                {
                    results.AddResult("Choice", "Please choose a payment schedule.");
                }
            }
            return results;
        }

        public override MultiPartFormInstanceData SetDisplayTitle(MultiPartFormInstanceData Data)
        {
            // Returns the data unchanged, so this view sets no display title of its own.
            return Data;
        }
    }
}
