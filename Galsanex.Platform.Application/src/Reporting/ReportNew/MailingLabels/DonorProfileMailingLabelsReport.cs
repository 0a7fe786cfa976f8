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
    /// Prints one label per selected donor profile, read by the DonorProfileID column and named by
    /// the profile's giving name.
    /// </summary>
    public class DonorProfileMailingLabelsReport
        : MailingLabelsBaseReport
    {
        protected override void OnDataSourceDemanded(EventArgs e)
        {
            // make a list of the guids for donors being acted on
            // through the bulk action.
            
            var guids = GetGuidsFromBulkCandidates("DonorProfileID");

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

            // The country lookups above are loaded once and shared by every label in the loop
            // below.
            var allProfiles = DonorProfile.App.GetListWithAddress(guids, modifier);
            var records = new List<MailingLabel>();

            // The query just returned DonorProfiles full,
            // now we need to get the Addresses that match
            // and give them back in a proper format needed
            // by the report.
            foreach (var profile in allProfiles)
            {
              // Profiles without a resolved address are skipped, so there can be fewer labels than
              // selected profiles.
              if (profile.ActualAddress != null)
              {
                var thisAddress = profile.ActualAddress;
                // The whole giving name goes into Firstname with an empty Lastname, so a layout
                // joining the two prints it once.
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

            // This runs after skipping, so it sees an empty list when no profile had an address.
            CheckEmptyReport(records);

            this.DataSource = records;
        }
    }
}
