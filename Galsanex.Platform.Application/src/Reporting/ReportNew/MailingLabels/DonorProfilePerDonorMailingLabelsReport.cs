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
    /// Prints one label per returned person for the selected donor profiles, read by their
    /// DonorProfileID column.
    /// </summary>
    public class DonorProfilePerDonorMailingLabelsReport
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


            // Each item carries its own Firstname and Lastname, so names come from the item rather
            // than from a profile giving name.
            var allProfiles = DonorProfile.App.GetListOfPersonsInProfilesWithAddressesThatReceiveMail(guids, modifier);
            var records = new List<MailingLabel>();

            // The query just returned DonorProfiles full,
            // now we need to get the Addresses that match
            // and give them back in a proper format needed
            // by the report.
            foreach (var profile in allProfiles)
            {
                // Items without a resolved address are skipped, so there can be fewer labels than
                // items.
                if (profile.ActualAddress != null)
                {
                    var thisAddress = profile.ActualAddress;
                    // Firstname "Ann" with a null Lastname formats to "Ann " and trims to "Ann".
                    // The raw parts are kept unchanged in Firstname and Lastname.
                    records.Add(new MailingLabel()
                    {
                        Greeting = thisAddress.Greeting,
                        Name = String.Format("{0} {1}", profile.Firstname, profile.Lastname).Trim(),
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
                        Firstname = profile.Firstname,
                        Lastname = profile.Lastname
                    }); ;
                }
            }
            
            // This runs after skipping, so it sees an empty list when no item had an address.
            CheckEmptyReport(records);

            this.DataSource = records;
        }
    }
}
