/*
 * Produces one label per guardian household for the selected registrations.
 * GetHouseholdsThatReceiveMailForGuardians returns addresses, which are sorted by salutation last
 * name and then first name. Each address becomes a label named from its salutation fields. No
 * modifier is used, and a null selection throws.
 */
using System;
using System.Collections.Generic;
using Galsanex.Common.Lib;
using Galsanex.Platform.Application.ClientSettings;
using Galsanex.Common.Lib.Helpers;
using System.Linq;

namespace Galsanex.Platform.Application.Reporting.ReportNew.MailingLabels.Registrations
{
    public class GuardianPerHouseholdMailingLabelsReport : MailingLabelsBaseReport
    {
        protected override void OnDataSourceDemanded( EventArgs e )
        {
            List<Guid> candidates = GetGuidsFromBulkCandidates( "RegistrationID" );

            // Only a null selection is rejected; an empty list proceeds to the query.
            if ( candidates != null )
            {
                Dictionary<string, string> countryKeyValue = WorldCountry.GetCountriesAsDictionary();
                List<Address.Full> list = Registration.App.GetHouseholdsThatReceiveMailForGuardians( candidates ).PagedData;

                // Non-null overrides take precedence in both sort keys; for example, an override
                // "Baker" sorts ahead of a plain SalutationLastname "Cole".
                list = list.OrderBy( x => x.SalutationLastnameOverride ?? x.SalutationLastname ).ThenBy( x => x.SalutationFirstnameOverride ?? x.SalutationFirstname ).ToList();

                string companyCountry = CompanyCountry.GetValue();

                List<MailingLabel> labels = new List<MailingLabel>();

                foreach ( Address.Full address in list )
                {
                    // Every returned address yields exactly one label. AddressSalutation is not
                    // filled here, unlike in the People household reports.
                    labels.Add( new MailingLabel()
                    {
                        Greeting = address.Greeting,
                        Name = string.Format( "{0} {1}", address.ActualSalutationFirstname, address.ActualSalutationLastname ),
                        Address = AddressHelper.MakeAddressForReport( address.Address1, address.Address2, address.City, address.Region, address.PostalCode, address.CountryCode, companyCountry, countryKeyValue ),
                        Address1 = address.Address1,
                        Address2 = address.Address2,
                        City = address.City,
                        Region = address.Region,
                        PostalCode = address.PostalCode,
                        CountryCode = address.CountryCode,

                        Firstname = address.ActualSalutationFirstname,
                        Lastname = address.ActualSalutationLastname
                    } );
                }

                CheckEmptyReport( labels );

                this.DataSource = labels;
            }
            else
            {
                // Raised before any query runs, and DataSource stays unassigned.
                throw new Exception( "This report can only be used with Bulk Actions." );
            }
        }
    }
}
