/*
 * Builds a flat, display-ready list of recurring gift templates for a datasource. It reads the
 * Status and PaymentMode parameters and asks DonationRecurTemplate.App.SearchFull for matching
 * templates. Those are joined to donor profiles in one LINQ to SQL query, with contact, solicitor,
 * campaign, fund, appeal and total-given values pulled by correlated subqueries on a context the
 * method owns. Each result row becomes an instance of this class, with amounts and dates turned
 * into text and the schedule and payment wording built by helper calls on the full template. The
 * other overrides supply the view type, a fixed identifier, the title and the key property name.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Data.Linq;
using System.Data.Linq.Mapping;
using System.Transactions;
using Galsanex.Common.Admin.Views;
using Galsanex.Common.Lib.Application;
using Galsanex.Platform.Application.Data;

namespace Galsanex.Platform.Application.Datasources
{
    /// <summary>
    /// The class is both the row type returned by GetRawData and the datasource itself, so every
    /// public property below is a display column filled as text.
    /// </summary>
    public class RecurGiftTemplateStandardQuery : GalsanexDatasourceBase<DonationRecurTemplate, RecurGiftTemplateStandardQuery, RecurGiftTemplateStandardQuery>
    {
        #region implemented abstract members of GalsanexDatasourceBase

        /// <summary>
        /// Returns fully built rows, not a deferred query: the foreach runs the query and copies
        /// each row before the finally block disposes the context, so the result stays usable after
        /// the method returns. Selected, when non-empty, limits the rows to those template IDs.
        /// </summary>
        override public List<RecurGiftTemplateStandardQuery> GetRawData(Galsanex.Common.Lib.ParameterDictionary Parameters, Galsanex.Common.Lib.QueryModifier modifier, List<Guid> Selected)
        {
            // The context is created here and disposed in the finally block, so all subqueries
            // below must run inside the try.
            var ctx = new PlatformDataContext(Galsanex.Platform.Application.Data.Connection.GetConnectionString());
            try
            {
                var o = new List<RecurGiftTemplateStandardQuery>();

                // A missing Status or PaymentMode parameter becomes null and is passed on to
                // SearchFull as is.
                var status = Parameters.GetValueOr<string>("Status", null);
                var paymentMode = Parameters.GetValueOr<string>("PaymentMode", null);

                // A null modifier is replaced with a default one, so SearchFull always receives an
                // instance.
                modifier = (modifier ?? new Common.Lib.QueryModifier());

                // The join is an inner join, so a template whose DonorProfileID has no match in
                // DonorProfile.App.search_query is left out of the results.
                var fullQuery = from r in DonationRecurTemplate.App.SearchFull(modifier, status, paymentMode)
                                join dp in DonorProfile.App.search_query(ctx, null)
                                on r.DonorProfileID equals dp.DonorProfileID
                                 select new
                                  {
                                      // Each lookup below uses FirstOrDefault, so a missing email,
                                      // address, phone, person, campaign, fund or appeal gives
                                      // null rather than an error. In the address, a null City,
                                      // Region or PostalCode becomes empty: Address1 "12 Main St",
                                      // empty Address2, City "Springfield", null Region and
                                      // PostalCode "12345" give "12 Main St, Springfield,  12345".
                                      // TotalGiven casts to decimal? because SQL SUM over no
                                      // donations returns NULL, which the ?? turns into 0.
                                      // DonationRecurTemplate carries the full template object
                                      // that the schedule and payment helpers need later.
                                      r.DonationRecurTemplateID,
                                      r.StartDate,
                                      r.Amount,
                                      r.Note,
                                      r.DonorsNote,
                                      r.PersonalizedNote,
                                      r.GivingName,
                                      r.InHonorOf,
                                      r.InMemoryOf,
                                      r.CanceledDate,
                                      r.InsufficientFundsDate,
                                      r.ExpiredDate,
                                      r.OfflinePayments,
                                      r.OfflinePaymentInfo,
                                      r.CalculatedNextRecurDate,
                                      r.AutomaticExternalPayments,
                                      r.DonateAnonymously,
                                      r.GiftMatchingName,
                                      r.Created,
                                      DonorProfileEmailAddress = ctx.tw_EmailAddresses.Where(x=>x.EmailAddressID==dp.ActualEmailAddressID).Select(x=>x.Email).FirstOrDefault(),
                                      DonorProfileAddress = ctx.tw_Addresses.Where(x=>x.AddressID==dp.ActualAddressID)
                                      .Select(x=> x.Address1
                                             + (x.Address2 == null || x.Address2 == "" ? "" : " " + x.Address2)
                                             + ", "
                                             + (x.City ?? "")
                                             + ", " 
                                             + (x.Region ?? "")
                                             + " " 
                                             + (x.PostalCode ?? "")
                                      ).FirstOrDefault(),
                                      DonorProfilePhoneNumber = ctx.tw_PhoneNumbers.Where(x=>x.PhoneNumberID == dp.ActualPhoneNumberID).Select(x=>x.Number).FirstOrDefault(),
                                      r.SolicitorPersonID,
                                      r.TrackingData,
                                      SolicitorFirstName = ctx.tw_Persons.Where(x=>x.PersonID == r.SolicitorPersonID).Select(x=>x.Firstname).FirstOrDefault(),
                                      SolicitorLastName = ctx.tw_Persons.Where(x=>x.PersonID == r.SolicitorPersonID).Select(x=>x.Lastname).FirstOrDefault(),
                                      TotalGiven = ctx.tw_Donations.Where(d=>d.DonationRecurTemplateID==r.DonationRecurTemplateID).Sum(d=>(decimal?)d.Amount) ?? 0m,
                                      Campaign = ctx.tw_DonationCampaigns.Where(x=>x.DonationCampaignID == r.DonationCampaignID).Select(x => x.Title).FirstOrDefault(),
                                      Fund = ctx.tw_Funds.Where(x=>x.FundID == r.FundID).Select(x=>x.Title).FirstOrDefault(),
                                      Appeal = ctx.tw_DonationAppeals.Where(x=>x.DonationAppealID == r.DonationAppealID).Select(x=>x.Title).FirstOrDefault(),
                                      DonationRecurTemplate = ctx.tw_DonationRecurTemplates.Where(x=>x.DonationRecurTemplateID == r.DonationRecurTemplateID).Select(x=>new DonationRecurTemplate.Full(x)).FirstOrDefault()
                                  };

                // A null or empty Selected list applies no filter. Otherwise Contains is sent to
                // SQL as an IN list, so duplicate IDs do not duplicate rows.
                if (Selected != null && Selected.Count > 0)
                    fullQuery = fullQuery.Where(x => Selected.Contains(x.DonationRecurTemplateID));

                // Enumerating fullQuery is what sends the query to the database. Each row is then
                // mapped in memory.
                foreach (var q in fullQuery)
                {
                    // Money uses "${0:#,##0.00}", so 1234.5 becomes "$1,234.50" under a culture
                    // whose group separator is a comma. Boolean flags become "Yes" or "No", and
                    // Created is formatted as month/day/year.
                    var dg = new RecurGiftTemplateStandardQuery()
                    {
                        DonationRecurTemplateID = q.DonationRecurTemplateID,
                        StartDate = q.StartDate,
                        InstallmentAmount = string.Format("${0:#,##0.00}",q.Amount),
                        InternalNotes = q.Note,
                        NoteFromDonor = q.DonorsNote,
                        PersonalNote = q.PersonalizedNote,
                        GivingName = q.GivingName,
                        InHonorOf = q.InHonorOf,
                        InMemoryOf = q.InMemoryOf,
                        CanceledDate = q.CanceledDate,
                        InsufficientFundsDate = q.InsufficientFundsDate,
                        ExpiredDate = q.ExpiredDate,
                        HandsOnPayments = q.OfflinePayments ? "Yes" : "No",
                        HandsOnPaymentInfo = q.OfflinePaymentInfo,
                        CalculatedNextRecurDate = q.CalculatedNextRecurDate,
                        Anonymous = q.DonateAnonymously ? "Yes" : "No",
                        GiftMatchingName = q.GiftMatchingName,
                        DateCreated = string.Format("{0:MM/dd/yyyy}",q.Created),
                        DonorProfileAddress = q.DonorProfileAddress,
                        DonorProfileEmailAddress = q.DonorProfileEmailAddress,
                        DonorProfilePhoneNumber = q.DonorProfilePhoneNumber,
                        TotalGiven = string.Format("${0:#,##0.00}",q.TotalGiven),
                        Campaign = q.Campaign,
                        Fund = q.Fund,
                        Appeal = q.Appeal,
                        TrackingData = q.TrackingData
                    };

                    // The schedule text comes from the full template loaded in the projection, not
                    // from the flat fields.
                    var schedule = DonationRecurTemplate.App.GetRecurDescription(q.DonationRecurTemplate);

                    // The offline payment info is turned into a payment object. The type tests
                    // below pick the wording, and a null or unrecognised object falls through to
                    // the final else.
                    var offlineObject = DonationRecurTemplate.App.GetPaymentObjectForOffline(q.OfflinePaymentInfo);

                    var converted = "";

                    if (offlineObject is PaymentTypeCreditCard)
                    {
                        PaymentTypeCreditCard payCard = offlineObject as PaymentTypeCreditCard;

                        // Name and last four are each added only when non-empty. For example, only
                        // LastFour "4242" gives "Paid by Offline Credit Card, Last four of card:
                        // 4242".
                        converted += string.Format("Paid by Offline Credit Card{0}{1}",
                                            string.IsNullOrEmpty(payCard.NameOnCard) ? "" : string.Format(", Name on card: {0}", payCard.NameOnCard),
                                            string.IsNullOrEmpty(payCard.LastFour) ? "" : string.Format(", Last four of card: {0}", payCard.LastFour));
                    }
                    else if (offlineObject is PaymentTypeOther)
                    {
                        PaymentTypeOther payOther = offlineObject as PaymentTypeOther;

                        // OtherPaymentType is always included. Name, account number and note are
                        // appended only when non-empty.
                        converted += string.Format("Paid by Other Payment Type: {0}{1}{2}{3}",
                            payOther.OtherPaymentType,
                            string.IsNullOrEmpty(payOther.Name) ? "" : string.Format(", Name on payment: {0}", payOther.Name),
                            string.IsNullOrEmpty(payOther.AccountNumber) ? "" : string.Format(", Account number on payment: {0}", payOther.AccountNumber),
                            string.IsNullOrEmpty(payOther.Note) ? "" : string.Format(", Note on payment: {0}", payOther.Note));
                    }
                    else if (offlineObject is PaymentTypeCash)
                    {
                        PaymentTypeCash payCash = offlineObject as PaymentTypeCash;

                        // With automatic external payments, cash is described without giver or
                        // taker names.
                        if (q.AutomaticExternalPayments)
                            converted += string.Format("Paid by Cash.");
                        else
                            converted += string.Format("Paid by Cash{0}{1}",
                                            string.IsNullOrEmpty(payCash.GivenByName) ? "" : string.Format(", Cash given by: {0}", payCash.GivenByName),
                                            string.IsNullOrEmpty(payCash.TakenByName) ? "" : string.Format(", Cash taken by: {0}", payCash.TakenByName));
                    }
                    else if (offlineObject is PaymentTypeCheck)
                    {
                        PaymentTypeCheck payCheck = offlineObject as PaymentTypeCheck;

                        // With automatic external payments, checks are described without details.
                        // Otherwise the name and number are always printed, even when empty.
                        if (q.AutomaticExternalPayments)
                            converted += string.Format("Paid by Check.");
                        else
                            converted += string.Format("Paid by Check (Name: {0}, Check Number: {1})", payCheck.NameOnCheck, payCheck.CheckNumber);
                    }
                    else
                    {
                        converted += "No further payment information provided.";
                    }

                    // The text built above is used only for offline payments. Other templates get
                    // their wording from GetPaymentDescription on the full template.
                    var paymentInfo = q.OfflinePayments ? converted : DonationRecurTemplate.App.GetPaymentDescription(q.DonationRecurTemplate);

                    dg.Schedule = schedule;
                    dg.PaymentInfo = paymentInfo;

                    // HandsOnPaymentMethodVariation is set only for offline templates and stays
                    // null for the rest.
                    if (q.OfflinePayments)
                        dg.HandsOnPaymentMethodVariation = q.AutomaticExternalPayments ? "Doesn't Vary (Automatic Payments)" : "Varies (Manual Payments)";

                    // A solicitor name is built only when an ID is present. If no person row
                    // matches, both name parts are null and the result is a single space.
                    if (q.SolicitorPersonID != null)
                    {
                        dg.SolicitorPerson = q.SolicitorFirstName + " " + q.SolicitorLastName;
                    }

                    o.Add(dg);
                }

                return o;
            } finally {

                ctx.Dispose();

            };
        }

        /// <summary>
        /// Returns the view type this datasource is tied to.
        /// </summary>
        override public Type ViewName()
        {
            return typeof(Galsanex.Platform.Application.Views.DonationRecurTemplateView);
        }

        /// <summary>
        /// A fixed identifier for this datasource. It must stay the same to keep referring to the
        /// same datasource.
        /// </summary>
        override public Guid DatasourceID()
        {
            return new Guid("113200E9-DF63-4B2D-9C9A-A82C16388F6C");
        }

        /// <summary>
        /// Human-readable title of this datasource.
        /// </summary>
        override public string DatasourceTitle()
        {
            return "Recur Gift Template Standard";
        }
        #endregion

        /// <summary>
        /// Names the property that links each row to its template. It must match the
        /// DonationRecurTemplateID property name exactly, so renaming that property means changing
        /// this string.
        /// </summary>
        override public string MetaDataParentPropertyName()
        {
            return "DonationRecurTemplateID";
        }

        /// <summary>
        /// Key of the source template and the only non-text column. It is also what the Selected
        /// filter matches against.
        /// </summary>
        public Guid DonationRecurTemplateID { get; set; }
        public string DateCreated { get; set; }
        public string GivingName { get; set; }
        public string DonorProfileAddress { get; set; }
        public string DonorProfileEmailAddress { get; set; }
        public string DonorProfilePhoneNumber { get; set; }
        public string Campaign { get; set; }
        public string Fund { get; set; }
        public string Appeal { get; set; }
        public string StartDate { get; set; }
        public string InstallmentAmount { get; set; }
        public string Schedule { get; set; }
        public string PaymentInfo { get; set; }
        public string TotalGiven { get; set; }
        public string InternalNotes { get; set; }
        public string NoteFromDonor { get; set; }
        public string PersonalNote { get; set; }
        public string InHonorOf { get; set; }
        public string InMemoryOf { get; set; }
        public string CanceledDate { get; set; }
        public string InsufficientFundsDate { get; set; }
        public string ExpiredDate { get; set; }
        public string HandsOnPayments { get; set; }
        /// <summary>
        /// Holds the raw offline payment info as stored. The readable version built from it goes to
        /// PaymentInfo for offline templates.
        /// </summary>
        [DoNotExport]
        public string HandsOnPaymentInfo { get; set; }
        public string HandsOnPaymentMethodVariation { get; set; }
        public string CalculatedNextRecurDate { get; set; }
        public string Anonymous { get; set; }
        public string GiftMatchingName { get; set; }
        /// <summary>
        /// Marked like HandsOnPaymentInfo. The readable solicitor name is in SolicitorPerson.
        /// </summary>
        [DoNotExport]
        public string SolicitorPersonID { get; set; }
        public string SolicitorPerson { get; set; }
        public string TrackingData { get; set; }
    }
}
