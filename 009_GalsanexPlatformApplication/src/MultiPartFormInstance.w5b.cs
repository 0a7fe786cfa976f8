using System;
using System.Collections.Generic;
using System.Linq;
using Galsanex.Common.Admin.Views;
using Galsanex.Common.Lib.Application;
using Galsanex.Platform.Application.Data;

namespace Galsanex.Platform.Application
{
    public partial class MultiPartFormInstance
    {
        public new partial class App : GalsanexCrudApplicationLogic<MultiPartFormInstance, tw_MultiPartFormInstance, Full, Guid, App>
        {
            /// <summary>
            /// What completing the form instance costs: each Fee / Fee with Discount item of its
            /// form (its FeeAmount, less its DiscountAmount when the discount was taken; with
            /// AgreedOnly, only the fees agreed to) as MPF details; and, when the instance is a
            /// lead contract's, the amount due with the contract (and to JalmeVo) with their line
            /// items and the contract's payment plan policy.
            /// </summary>
            public static MultiPartFormFeeStructure GetFeeStructure(Guid MultiPartFormInstanceID, bool AgreedOnly)
            {
                var retval = new MultiPartFormFeeStructure
                {
                    MPFDetails = new List<PickListItem>(),
                    ContractDetails = new List<PickListItem>(),
                    JalmeVoDetails = new List<PickListItem>(),
                    CreditDetails = new List<PickListItem>()
                };
                var fee_base = new Views.FeeMPFView().MPFBaseID;
                var fee_discount_base = new Views.FeeWithDiscountMPFView().MPFBaseID;
                using (PlatformDataContext ctx = NewDataContext)
                {
                    var instance = ctx.tw_MultiPartFormInstances.FirstOrDefault(x => x.MultiPartFormInstanceID == MultiPartFormInstanceID);
                    if (instance == null)
                        return null;
                    var items = (from i in ctx.tw_MultiPartFormPageItems
                                 join p in ctx.tw_MultiPartFormPages on i.MultiPartFormPageID equals p.MultiPartFormPageID
                                 where p.MultiPartFormID == instance.MultiPartFormID && (i.MPFBaseID == fee_base || i.MPFBaseID == fee_discount_base)
                                 orderby p.Order, i.Order
                                 select new { i.MultiPartFormPageItemID, i.MPFBaseID, i.Title }).ToList();
                    var item_ids = items.Select(x => x.MultiPartFormPageItemID).ToList();
                    var design = ctx.tw_MultiPartFormPageItemDatas.Where(x => item_ids.Contains(x.MultiPartFormPageItemID)).ToList();
                    var answers = ctx.tw_MultiPartFormInstanceDatas.Where(x => x.MultiPartFormInstanceID == MultiPartFormInstanceID && item_ids.Contains(x.MultiPartFormPageItemID)).ToList();
                    foreach (var item in items)
                    {
                        Func<string, string> designValue = name => design.Where(x => x.MultiPartFormPageItemID == item.MultiPartFormPageItemID && x.PropertyName == name).Select(x => x.TextValue).FirstOrDefault();
                        Func<string, bool> answered = name => answers.Any(x => x.MultiPartFormPageItemID == item.MultiPartFormPageItemID && x.PropertyName == name && string.Equals(x.TextValue, "True", StringComparison.OrdinalIgnoreCase));
                        if (AgreedOnly && !answered("Agree"))
                            continue;
                        decimal amount = string.IsNullOrEmpty(designValue("FeeAmount")) ? 0M : Convert.ToDecimal(designValue("FeeAmount"));
                        if (item.MPFBaseID == fee_discount_base && answered("DiscountAgree") && !string.IsNullOrEmpty(designValue("DiscountAmount")))
                            amount -= Convert.ToDecimal(designValue("DiscountAmount"));
                        if (amount == 0)
                            continue;
                        retval.MPFAmount += amount;
                        retval.MPFDetails.Add(new PickListItem(designValue("FeeTitle") ?? item.Title ?? "Fee", string.Format("{0:C2}", amount)));
                    }
                }
                retval.MPFAmountDisplay = string.Format("{0:C2}", retval.MPFAmount);

                var contract = LeadContract.App.GetByMultiPartFormInstanceID(MultiPartFormInstanceID).FirstOrDefault();
                if (contract != null)
                {
                    var summary = LeadContract.App.GetLeadContractSummary(contract.LeadContractID);
                    retval.ContractAmount = summary.AmountDueWithContract;
                    foreach (var li in summary.DueWithContractLineItems ?? new List<InvoiceLineItem.Full>())
                        retval.ContractDetails.Add(new PickListItem(li.Description, string.Format("{0:C2}", li.TotalAmount)));
                    retval.JalmeVoTotalAmount = summary.AmountDueWithContractToJalmeVo;
                    foreach (var li in summary.JalmeVoDueWithContractLineItems ?? new List<InvoiceLineItem.Full>())
                        retval.JalmeVoDetails.Add(new PickListItem(li.Description, string.Format("{0:C2}", li.TotalAmount)));
                    retval.PaymentPlanPolicy = summary.PaymentPlanPolicy;
                    retval.ProcessingFeeNotePublic = summary.PaymentPlanPolicyFeeNotePublic;
                }
                retval.ContractAmountDisplay = string.Format("{0:C2}", retval.ContractAmount);
                retval.JalmeVoTotalAmountDisplay = string.Format("{0:C2}", retval.JalmeVoTotalAmount);
                return retval;
            }
        }
    }
}
