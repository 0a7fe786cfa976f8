/*
 * Holds the computed figures and line items of a lead contract: sectioned line item lists with
 * subtotal, discounts and total, the contract deposit, amounts due now and later, and the
 * available and chosen payment schedules with their fees and discounts. It has no logic beyond the
 * constructor, so every value is set by whatever code fills it.
 */
using System;
using System.Linq.Expressions;
using System.Transactions;
using System.Collections.Generic;
using System.Xml.Serialization;

using Galsanex.Platform.Application.Data;
using Galsanex.Common.Admin.Views;
using Galsanex.Common.Lib;
using Galsanex.Common.Lib.Validation;
using Galsanex.Common.Lib.Linq;
using Galsanex.Common.Lib.Application;

namespace Galsanex.Platform.Application
{
    public class LeadContractSummary
    {
        /// <summary>
        /// Only the two invoice line item lists and the two payment schedule lists start empty. The
        /// section lists, LeadContratLineItemsRaw, PaymentSchedulesDisplay and ContractDeposit stay
        /// null until assigned, so readers must check them.
        /// </summary>
        public LeadContractSummary()
        {
            DueWithContractLineItems = new List<InvoiceLineItem.Full>();
            JalmeVoDueWithContractLineItems = new List<InvoiceLineItem.Full>();
            SelectedPaymentSchedule = new List<LeadContractPaymentSchedule.Full>();
            PaymentSchedules = new List<LeadContractPaymentSchedule.Full>();
        }

        public Guid LeadID { get; set; }
        public Guid LeadContractID { get; set; }
        public String LeadFirstname { get; set; }
        public String LeadLastname { get; set; }
        /// <summary>
        /// Each section list is followed by its Subtotal, Discounts and Total fields. This class
        /// never recomputes them, so changing a list leaves its totals as they were.
        /// </summary>
        public List<LeadContractLineItem.Full> TuitionIntermediateSection { get; set; }
        public decimal TuitionIntermediateSubtotal { get; set; }
        public decimal TuitionIntermediateDiscounts { get; set; }
        public decimal TuitionIntermediateTotal { get; set; }
        public List<LeadContractLineItem.Full> TuitionSection { get; set; }
        public decimal TuitionSubtotal { get; set; }
        public decimal TuitionDiscounts { get; set; }
        public decimal TuitionTotal { get; set; }

        public List<LeadContractLineItem.Full> TuitionInsuranceSection { get; set; }
        public decimal TuitionInsuranceSubtotal { get; set; }
        public decimal TuitionInsuranceDiscounts { get; set; }
        public decimal TuitionInsuranceTotal { get; set; }
        public List<LeadContractLineItem.Full> FeesSection { get; set; }
        public decimal FeesSubtotal { get; set; }
        public decimal FeesDiscounts { get; set; }
        public decimal FeesTotal { get; set; }
        /// <summary>
        /// FeesDueWithContract and FeesNotDueWithContract are separate stored values, and neither
        /// is derived from FeesSection here.
        /// </summary>
        public decimal FeesDueWithContract { get; set; }
        public List<LeadContractLineItem.Full> SplitContractSection { get; set; }
        public decimal SplitContractSubtotal { get; set; }
        public decimal SplitAmount { get; set; }
        public decimal Total { get; set; }
        /// <summary>
        /// ContractDeposit holds the deposit line item itself, while ContractDepositTotal and
        /// ContractDepositDescription carry its amount and text separately.
        /// </summary>
        public LeadContractLineItem.Full ContractDeposit { get; set; }
        public decimal ContractDepositTotal { get; set; }
        public string ContractDepositDescription { get; set; }
        public decimal AmountDueLater { get; set; }
        /// <summary>
        /// This list and JalmeVoDueWithContractLineItems both hold invoice line items.
        /// AmountDueWithContract and AmountDueWithContractToJalmeVo are kept as separate totals
        /// for them.
        /// </summary>
        public List<InvoiceLineItem.Full> DueWithContractLineItems { get; set; }
        public decimal AmountDueWithContract { get; set; }
        public bool PayingAllToday { get; set; }

        // This lineitems are below. Only items that are meant to be billed in Invoices in JalmeVo
        public List<InvoiceLineItem.Full> JalmeVoDueWithContractLineItems { get; set; }

        // This sum for due with contract below. Only items that are meant to be billed in Invoices in JalmeVo
        public decimal AmountDueWithContractToJalmeVo { get; set; }

        public string TuitionInsuranceDueDate { get; set; }
        /// <summary>
        /// LeadContractPaymentScheduleID is nullable, so a summary can exist with no schedule
        /// chosen, and SelectedPaymentSchedule is a list rather than a single item.
        /// </summary>
        public Guid? LeadContractPaymentScheduleID { get; set; }
        public string LeadContractPaymentScheduleTitle { get; set; }
        public List<LeadContractPaymentSchedule.Full> PaymentSchedules { get; set; }
        public List<LeadContractPaymentSchedule.Full> SelectedPaymentSchedule { get; set; }
        public decimal PaymentScheduleAmount { get; set; }
        public string PaymentScheduleAmountDescription { get; set; }



        /// <summary>
        /// This is a stored amount that the schedule calculations work from; nothing here derives
        /// it from Total or AmountDueLater.
        /// </summary>
        public decimal AmountToUseInPaymentScheduleCalcs { get; set; }
        public decimal FeesNotDueWithContract { get; set; }
        public List<LeadContractLineItem.Full> LeadContratLineItemsRaw { get; set; }
        public decimal PaymentScheduleFee { get; set; }
        public decimal PaymentScheduleDiscount { get; set; }
        /// <summary>
        /// The policy and its public fee note are kept next to PaymentScheduleFee and
        /// PaymentScheduleDiscount, but the class does not link their values.
        /// </summary>
        public PaymentPlanPolicy PaymentPlanPolicy { get; set; }
        public string PaymentPlanPolicyFeeNotePublic { get; set; }
        public string ExternalPaymentProfileType { get; set; }
        public List<LeadContractPaymentSchedule.Full> PaymentSchedulesDisplay { get; set; }
        public Guid? ResponsiblePersonID { get; set; }
        public string SummaryNotes { get; set; }
        public Guid? FamilyID { get; set; }
    }


}
