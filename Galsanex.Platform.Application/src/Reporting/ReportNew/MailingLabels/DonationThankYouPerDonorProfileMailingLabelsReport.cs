using System;
using System.Collections.Generic;
using System.Linq;
using Galsanex.Common.Lib;
using Galsanex.Platform.Application.ClientSettings;
using Galsanex.Common.Lib.Helpers;
using System.Data;
using Galsanex.Common;

namespace Galsanex.Platform.Application.Reporting.ReportNew.MailingLabels
{
    /// <summary>
    /// Prints one label per donor profile behind the selected donations for one thank-you.
    /// Candidates are read by their DonationID column.
    /// </summary>
    public class DonationThankYouPerDonorProfileMailingLabelsReport
        : MailingLabelsBaseReport
    {
        protected override void OnDataSourceDemanded(EventArgs e)
        {
            // make a list of the guids for donors being acted on
            // through the bulk action.
            var guids = GetGuidsFromBulkCandidates("DonationID");

            // We need a dictionary of Country Names
            // for looking up the country name based
            // on the Code.
            var Countries = WorldCountry.GetCountriesAsDictionary();

            // We'll build a modifier from the parameters
            // we were given at runtime.
            var modifier = CreateModifier();

            // Get the country to use for situations
            // where the households country code is
            // blank.
            var country = CompanyCountry.GetValue();

            // We need the ThankYouID to draw Gift Requests from DonationGiftRequests
            // and we need them associated with the Donations that are selected for printing
            var parmaters = ParametersFromCaller;
            
            // A missing parameter comes back as null instead of failing. The check below is what
            // stops the report, and the Guid cast after it relies on that check.
            Guid? thankYouID = parmaters.GetValueOr<Guid?>("ThankYouID", null);

            if(thankYouID == null)
                throw new Exception("ThankYouID was not provided!!");

            var allProfiles = ThankYou.App.GetListOfProfilesWithAddressesThatReceiveMailFor((Guid)thankYouID, guids, modifier);
            var records = new List<MailingLabel>();

            // The query just returned DonorProfiles full,
            // now we need to get the Addresses that match
            // and give them back in a proper format needed
            // by the report.
            foreach (var profile in allProfiles)
            {
                // Profiles without a resolved address are skipped, so there can be fewer labels
                // than profiles.
                if (profile.ActualAddress != null)
                {
                    var thisAddress = profile.ActualAddress;
                    // The whole giving name goes into Firstname and Lastname stays empty, so a
                    // layout that joins the two prints the name once.
                    records.Add(new MailingLabel()
                    {
                        Greeting = thisAddress.Greeting,
                        Name = profile.ActualGivingName,
                        Address = AddressHelper.MakeAddressForReport(
                        thisAddress.Address1,
                        thisAddress.Address2,
                        thisAddress.City,
                        thisAddress.Region,
                        thisAddress.PostalCode,
                        thisAddress.CountryCode,
                        country,
                        Countries),
                        Address1 = thisAddress.Address1,
                        Address2 = thisAddress.Address2,
                        City = thisAddress.City,
                        Region = thisAddress.Region,
                        PostalCode = thisAddress.PostalCode,
                        CountryCode = thisAddress.CountryCode,
                        Firstname = profile.ActualGivingName,
                        Lastname = ""
                    });
                }
            }

            // Because skipping happens first, a selection where no profile has an address reaches
            // this check with an empty list.
            CheckEmptyReport(records);

            this.DataSource = records;
        }
    }
}
