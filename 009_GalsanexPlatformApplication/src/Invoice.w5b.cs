using System;
using System.Collections.Generic;
using System.Linq;
using Galsanex.Common.Lib;
using Galsanex.Common.Lib.Application;
using Galsanex.Platform.Application.Data;
using Galsanex.Platform.Application.ClientSettings;

namespace Galsanex.Platform.Application
{
    public partial class Invoice
    {
        public partial class App : GalsanexCrudApplicationLogic<Invoice, tw_Invoice, Full, Guid, App>
        {
            /// <summary>
            /// Fills the invoice's billing name, address, phone and email from the person's name
            /// and default address, phone number and email address (APE).
            /// </summary>
            public static T ApplyAPEInformationToInvoice<T>(Guid PersonID, T invoice) where T : Invoice
            {
                var person = Person.App.Get(PersonID);
                if (person != null)
                {
                    invoice.BillingFirstName = person.Firstname;
                    invoice.BillingLastName = person.Lastname;
                }
                var address = Address.App.GetDefaultForParent(PersonID);
                if (address != null)
                {
                    invoice.BillingAddress1 = address.Address1;
                    invoice.BillingAddress2 = address.Address2;
                    invoice.BillingCity = address.City;
                    invoice.BillingRegion = address.Region;
                    invoice.BillingPostalCode = address.PostalCode;
                    invoice.BillingCountry = address.CountryCode;
                }
                var phone = PhoneNumberJoin.App.GetDefaultForParent(PersonID);
                if (phone != null)
                    invoice.BillingPhoneNumber = phone.Number;
                var email = EmailAddress.App.GetDefaultForParent(PersonID);
                if (email != null)
                    invoice.BillingEmail = email.Email;
                return invoice;
            }

            /// <summary>
            /// Builds (unsaved) the tuition invoice of a lead contract for its responsible person:
            /// line items from the contract summary, due on the contract's due date, with the
            /// selected payment schedule's instalments; and, when the contract carries tuition
            /// insurance, a separate insurance invoice due on the insurance due date.
            /// UserConfigValuesSetupRequired is true when a payment plan policy is given but the
            /// contract has no payment schedule chosen yet.
            /// </summary>
            public static Full CreateTuitionInvoice(out Full InsuranceInvoice, Guid LeadContractID, Guid ResponsiblePersonID, PaymentPlanPolicy ppp, out bool UserConfigValuesSetupRequired)
            {
                var summary = LeadContract.App.GetLeadContractSummary(LeadContractID);
                var contract = LeadContract.App.GetFull(LeadContractID);
                var person = Person.App.Get(ResponsiblePersonID);
                var today = DateTime.Now.ToProperString();
                UserConfigValuesSetupRequired = ppp != null && !contract.LeadContractPaymentScheduleID.HasValue;

                var invoice = new Full(New(ResponsiblePersonID, person.GetSystemClassId(), person.Firstname + " " + person.Lastname));
                invoice = ApplyAPEInformationToInvoice(ResponsiblePersonID, invoice);
                invoice.FamilyID = summary.FamilyID;
                invoice.InvoiceDate = today;
                invoice.DueDate = !string.IsNullOrEmpty(contract.DueDateOverride) ? contract.DueDateOverride : contract.DefaultDueDate;
                invoice.InvoiceDescription = $"Tuition for {summary.LeadFirstname} {summary.LeadLastname}";
                invoice.LineItems = LeadContract.App.GetInvoiceLineItemsFromSummary(summary, invoice.InvoiceID);
                invoice.SubTotal = invoice.Amount = invoice.LineItems.Sum(x => x.TotalAmount).RoundForMoney();
                invoice.PaymentSchedules = new List<PaymentSchedule.Full>();
                var schedule = summary.SelectedPaymentSchedule == null ? null : summary.SelectedPaymentSchedule.FirstOrDefault();
                if (schedule != null && schedule.Items != null)
                {
                    foreach (var item in schedule.Items.Where(x => !x.IsPaymentScheduleItemForContractDepositPayment))
                    {
                        var ps = new PaymentSchedule.Full(PaymentSchedule.App.New());
                        ps.InvoiceID = invoice.InvoiceID;
                        ps.PaymentDueDate = item.DueDate;
                        ps.AmountDue = item.Amount;
                        ps.NotifyDaysBefore = ClientSettingBase<int, ClientSettings.PaymentReminderDays>.GetValue();
                        invoice.PaymentSchedules.Add(ps);
                    }
                }

                InsuranceInvoice = null;
                if (summary.TuitionInsuranceTotal > 0 && summary.TuitionInsuranceSection != null)
                {
                    InsuranceInvoice = new Full(New(ResponsiblePersonID, person.GetSystemClassId(), person.Firstname + " " + person.Lastname));
                    InsuranceInvoice = ApplyAPEInformationToInvoice(ResponsiblePersonID, InsuranceInvoice);
                    InsuranceInvoice.FamilyID = summary.FamilyID;
                    InsuranceInvoice.InvoiceDate = today;
                    InsuranceInvoice.DueDate = !string.IsNullOrEmpty(summary.TuitionInsuranceDueDate) ? summary.TuitionInsuranceDueDate : contract.TuitionInsuranceDefaultDueDate;
                    InsuranceInvoice.InvoiceDescription = $"Tuition insurance for {summary.LeadFirstname} {summary.LeadLastname}";
                    InsuranceInvoice.LineItems = new List<InvoiceLineItem>();
                    foreach (var lcli in summary.TuitionInsuranceSection.Where(x => !x.Optional || x.OptedIn))
                    {
                        var ili = InvoiceLineItem.App.NewWithInvoiceID(InsuranceInvoice.InvoiceID);
                        ili.Quantity = 1;
                        ili.Rate = lcli.Total;
                        ili.TotalAmount = lcli.Total;
                        ili.AccountingItemID = lcli.AccountingItemID;
                        ili.AccountingClassID = lcli.AccountingClassID;
                        ili.Description = lcli.Title;
                        if (ili.TotalAmount != 0) InsuranceInvoice.LineItems.Add(ili);
                    }
                    InsuranceInvoice.SubTotal = InsuranceInvoice.Amount = InsuranceInvoice.LineItems.Sum(x => x.TotalAmount).RoundForMoney();
                    InsuranceInvoice.PaymentSchedules = new List<PaymentSchedule.Full>();
                }
                return invoice;
            }
        }
    }
}
