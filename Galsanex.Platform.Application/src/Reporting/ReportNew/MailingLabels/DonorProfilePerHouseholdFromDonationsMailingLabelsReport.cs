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
    /// Prints one label per household address reached through the selected donations' donor
    /// profiles. Candidates are read by their DonorProfileID column.
    /// </summary>
    public class DonorProfilePerHouseholdFromDonationsMailingLabelsReport
        : MailingLabelsBaseReport
    {
        protected override void OnDataSourceDemanded(EventArgs e)
        {
            // make a list of the guids for donors being acted on
            // through the bulk action.
            var guids = GetGuidsFromBulkCandidates("DonorProfileID");

            // We'll build a modifier from the parameters
            // we were given at runtime.
            var modifier = CreateModifier();

            // Get the report options to determine
            // how we need to give back the addresses
            // to print.
            var useDefault = false;
            // This stays false and is passed to the query unchanged. Nothing here reads it from
            // the report parameters.
            var useOnlyIfMarketable = false;

            // We need a dictionary of Country Names
            // for looking up the country name based
            // on the Code.
            var Countries = WorldCountry.GetCountriesAsDictionary();

            // Get the country to use for situations
            // where the households country code is
            // blank.
            var country = CompanyCountry.GetValue();

            // Get Households thru a join on donations
            var allProfiles = DonorProfile.App.GetHouseholdAddressesThatReceiveMailForFromDonationsGrid(guids, modifier, useOnlyIfMarketable);
            var records = new List<MailingLabel>();

            // The query just returned DonorProfiles full,
            // now we need to get the Addresses that match
            // and give them back in a proper format needed
            // by the report.
            foreach (var profile in allProfiles)
            {
                var thisAddress = profile.ActualAddress;
              // The name comes from the address's salutation fields, not the profile, and is not
              // trimmed. An empty first name gives " Lee".
              records.Add(new MailingLabel()
                {
                  Greeting = thisAddress.Greeting,
                  Name = String.Format("{0} {1}", thisAddress.ActualSalutationFirstname, thisAddress.ActualSalutationLastname),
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
                  CountryCode = thisAddress.CountryCode
                });
            }

            // This runs on the finished list before it is bound, so it sees exactly the labels
            // that were built.
            CheckEmptyReport(records);

            this.DataSource = records;
        }
    }
}
