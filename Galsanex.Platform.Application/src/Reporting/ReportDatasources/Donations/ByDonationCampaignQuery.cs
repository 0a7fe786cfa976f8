/*
 * Builds a per-campaign donation report. Run loads donation campaigns, either one chosen by ID or
 * all of them, and then loads each campaign's donations inside the date window, joined to donor
 * profiles. Each donation becomes a row that carries the donor's name, address, email and phone,
 * plus paid and balance figures taken from payments applied to the donation's invoice. Rows are
 * split into gifts and pledges, and their running totals feed a single CampaignSummary. The class
 * is both the datasource and the item type it returns, and one data context serves the whole run
 * and is disposed in the finally block.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Galsanex.Common.Lib;
using Galsanex.Platform.Application.Data;

namespace Galsanex.Platform.Application.Reporting.ReportDatasources.Donations
{
    public class ByDonationCampaignQuery : GalsanexReportDatasourceBase<ByDonationCampaignQuery.Parameters, ByDonationCampaignQuery>
    {
        /// <summary>
        /// A null DonationCampaignID selects every campaign, and a null BeginDate or EndDate leaves
        /// that side of the date range open.
        /// </summary>
        public class Parameters
        {
            public Guid? DonationCampaignID { get; set; }
            public DateTime? BeginDate { get; set; }
            public DateTime? EndDate { get; set; }

            public Guid? FilterID { get; set; }
        }
        public string CampaignTitle { get; set; }
        public string CampaignCode { get; set; }
        public DateTime? CampaignBeginDate { get; set; }
        public DateTime? CampaignEndDate { get; set; }
        public bool Active { get; set; }
        /// <summary>
        /// Every parameter combination is accepted, because Run treats each null value as "no
        /// filter".
        /// </summary>
        public override Galsanex.Common.Lib.Validation.ValidationResultCollection ValidateParameters(ByDonationCampaignQuery.Parameters Parameters)
        {
            return Galsanex.Common.Lib.Validation.ValidationResultCollection.Success;
        }
        public override List<ByDonationCampaignQuery> Run(ByDonationCampaignQuery.Parameters parameters)
        {
            // The date bounds are turned into strings here because the donation query compares
            // DonatedOn against them with CompareTo; a null bound is skipped by the where clause.
            var filter = new
            {
                campaignid = parameters.DonationCampaignID,
                begin_date = parameters.BeginDate.ToProperString(),
                end_date = parameters.EndDate.ToProperString()
            };

            List<ByDonationCampaignQuery> returnList = new List<ByDonationCampaignQuery>();

            // The scope object keeps the filter and the context together so that the finally block
            // can dispose the same context the queries used.
            var scope = new
            {
                filter,
                ctx = new PlatformDataContext(new Donation().GetConnectionString())
                
            };

            try
            {
                // Campaigns are ordered by title, so the report lists them alphabetically.
                List<tw_DonationCampaign> campaigns = scope.ctx.tw_DonationCampaigns.Where(dc => (scope.filter.campaignid == null || dc.DonationCampaignID == scope.filter.campaignid)).OrderBy(dc => dc.Title).ToList();

                foreach (var campaign in campaigns)
                {
                    ByDonationCampaignQuery newItem = new ByDonationCampaignQuery()
                    {
                        Active = campaign.Active,
                        CampaignBeginDate = campaign.BeginDate.ToDateTimeNullable(),
                        CampaignEndDate = campaign.EndDate.ToDateTimeNullable(),
                        CampaignCode = campaign.Code,
                        CampaignTitle = campaign.Title
                    };

                    #region gifts & Pledges
                    List<ByCampaignMainItem> gifts = new List<ByCampaignMainItem>();

                    List<ByCampaignMainItem> pledges = new List<ByCampaignMainItem>();

                    decimal totalGifts = 0;
                    decimal totalPledges = 0;
                    decimal totalPayments = 0;

                    // This query runs once per campaign and returns rows ordered by DonatedOn.
                    // Both date bounds are inclusive (>= 0 and <= 0). FirstName falls back to the
                    // title of the company matched on ParentID when the person lookup gives no
                    // first name. LastName comes only from the person record.
                    var donorsAndDonations = from d in scope.ctx.tw_Donations
                                             join dp in DonorProfile.App.search_query(scope.ctx, null)
                                             on d.DonorProfileID equals dp.DonorProfileID
                                             where (campaign.DonationCampaignID == d.DonationCampaignID) &&
                                             ((scope.filter.begin_date == null || d.DonatedOn.CompareTo(scope.filter.begin_date) >= 0) && (scope.filter.end_date == null || d.DonatedOn.CompareTo(scope.filter.end_date) <= 0))
                                             orderby d.DonatedOn
                                             select new
                                             {
                                                 // Payments are the records applied to this
                                                 // donation's invoice; their sum later gives Paid.
                                                 Payments = scope.ctx.tw_PaymentAppliedToInvoices.Where(ps => ps.InvoiceID == d.InvoiceID).ToList(),

                                                 Donation = d,
                                                 FirstName = (scope.ctx.tw_Persons.Where(pr => pr.PersonID == d.ParentID).FirstOrDefault()
                                                  .Firstname ??
                                                  (scope.ctx.tw_Companies.Where(co => co.CompanyID == d.ParentID).FirstOrDefault().Title)),


                                                 LastName = scope.ctx.tw_Persons.Where(pr => pr.PersonID == d.ParentID).FirstOrDefault()
                                                  .Lastname,

                                                 DonorProfile = dp,

                                                 Address = scope.ctx.tw_Addresses.Where(x => x.AddressID == dp.ActualAddressID).FirstOrDefault(),

                                                 Email = scope.ctx.tw_EmailAddresses.Where(x => x.EmailAddressID == dp.ActualEmailAddressID).FirstOrDefault(),

                                                 Phone = scope.ctx.tw_PhoneNumbers.Where(x => x.PhoneNumberID == dp.ActualPhoneNumberID).FirstOrDefault()

                                             };

                    // ToList executes the query here, so every row is materialised before the
                    // totals are computed.
                    foreach (var row in donorsAndDonations.ToList())
                    {
                        var theDonation = row.Donation;
                        var profile = row.DonorProfile;
                        // A blank address stands in when none is found, so the field reads and the
                        // address formatting below never dereference null. Email and phone are
                        // instead null-checked where they are used.
                        var address = row.Address ?? new tw_Address();
                        var email =  row.Email;
                        var phone = row.Phone;

                        ByCampaignMainItem donorDetails = new ByCampaignMainItem()
                        {
                            Amount = theDonation.Amount,
                            DonorProfileTitle = profile.ActualGivingName,
                            AddressTitle = Galsanex.Common.Lib.Helpers.AddressHelper.MakeAddressForReportNoCrLf(address.Address1,address.Address2,address.City,address.Region,address.PostalCode,address.CountryCode),
                            PersonAddress1 = address.Address1,
                            PersonAddress2 = address.Address2,
                            PersonCity = address.City,
                            PersonRegion = address.Region,
                            PersonPostalCode = address.PostalCode,
                            PersonCountryCode = address.CountryCode,
                            PersonFirstName = row.FirstName,
                            PersonLastName = row.LastName,
                            DonatedOnDate = theDonation.DonatedOn.ToDateTimeNullable(),
                            PersonPrimaryEmail = email == null ? null : email.Email,
                            PersonPrimaryPhone = phone == null ? null : phone.Number,
                            GivingName = theDonation.GivingName
                        };

                        // Paid is the sum of the payments, and Balance is Amount minus Paid, so
                        // 500 pledged with 300 paid leaves a balance of 200. Payments on gifts
                        // stay out of totalPayments, because TotalCollected already adds the full
                        // gift total and would otherwise count those payments twice.
                        if (row.Payments != null && row.Payments.Count > 0)
                        {
                            decimal paid = row.Payments.Sum(x => x.Amount);

                            donorDetails.Paid = paid;
                            donorDetails.Balance = donorDetails.Amount - donorDetails.Paid;

                            if (theDonation.DonationType != "Gift")
                            {
                                totalPayments += paid;
                            }
                        }
                        else
                        {
                            // With no payments, the whole amount is still owed.
                            donorDetails.Balance = donorDetails.Amount;
                            donorDetails.Paid = 0;
                        }

                        // Only a DonationType of exactly "Gift" counts as a gift; every other
                        // value, including null, is treated as a pledge.
                        if (theDonation.DonationType == "Gift")
                        {
                            gifts.Add(donorDetails);

                            totalGifts += donorDetails.Amount;
                        }
                        else
                        {
                            pledges.Add(donorDetails);

                            totalPledges += donorDetails.Amount;
                        }
                    }
                    #endregion

                    decimal totalCollected = totalGifts + totalPledges; //what they said they'd give.

                    newItem.Gifts = gifts;
                    newItem.Pledges = pledges;

                    // Worked example: goal 1000, gifts 200, pledges 500 with 300 paid gives
                    // TotalCollected 300+200=500, Balance 500-300=200, and AwayFromGoal
                    // 1000-(200+500)=300. AwayFromGoal is measured against pledged amounts, not
                    // against money collected.
                    newItem.Summary = new List<CampaignSummary>() { new CampaignSummary() { Goal = campaign.GoalAmount, TotalGifts = totalGifts, TotalPledges = totalPledges, TotalCollected = (totalPayments + totalGifts), Payments = totalPayments, Balance = (totalPledges - totalPayments), AwayFromGoal = campaign.GoalAmount - totalCollected } };

                    returnList.Add(newItem);
                }



                return returnList;
            }
            finally
            {
                // The context is disposed even when a query throws, and the same block runs after
                // the normal return.
                if (scope.ctx != null) scope.ctx.Dispose();
            }
        }

        /// <summary>
        /// Run always fills this list with exactly one CampaignSummary per campaign.
        /// </summary>
        public System.Collections.Generic.List<CampaignSummary> Summary { get; set; }

        /// <summary>
        /// Gift rows appear in DonatedOn order, matching the query's ordering; Pledges below are
        /// ordered the same way.
        /// </summary>
        public System.Collections.Generic.List<ByCampaignMainItem> Gifts { get; set; }

        public System.Collections.Generic.List<ByCampaignMainItem> Pledges { get; set; }
    }
}
