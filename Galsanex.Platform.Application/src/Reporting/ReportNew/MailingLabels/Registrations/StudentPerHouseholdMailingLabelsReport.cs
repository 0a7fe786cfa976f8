/*
 * Produces one label per student household for the selected registrations.
 * GetHouseholdsThatReceiveMailForStudents returns addresses, which are sorted by salutation last
 * name and then first name. Each address is turned into a label named from its salutation fields.
 * No query modifier is passed, and a null selection throws.
 */
using System;
using System.Collections.Generic;
using Galsanex.Common.Lib;
using Galsanex.Platform.Application.ClientSettings;
using Galsanex.Common.Lib.Helpers;
using System.Linq;

namespace Galsanex.Platform.Application.Reporting.ReportNew.MailingLabels.Registrations
{
    public class StudentPerHouseholdMailingLabelsReport : MailingLabelsBaseReport
    {
        protected override void OnDataSourceDemanded( EventArgs e )
        {
            List<Guid> candidates = GetGuidsFromBulkCandidates( "RegistrationID" );

            // Only null is rejected; an empty selection continues to the query.
            if ( candidates != null )
            {
                Dictionary<string, string> countryKeyValue = WorldCountry.GetCountriesAsDictionary();
                List<Address.Full> list = Registration.App.GetHouseholdsThatReceiveMailForStudents( candidates ).PagedData;

                string companyCountry = CompanyCountry.GetValue();

                List<MailingLabel> labels = new List<MailingLabel>();
                // The sort must run before the loop below, because labels are appended in list
                // order; a non-null override wins over the base salutation name even when it is
                // empty.
                list = list.OrderBy( x => x.SalutationLastnameOverride ?? x.SalutationLastname ).ThenBy( x => x.SalutationFirstnameOverride ?? x.SalutationFirstname ).ToList();

                // Each address yields one label, with no null check and no AddressSalutation
                // lookup.
                foreach ( Address.Full address in list )
                {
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
                // Raised before any data is loaded, so no DataSource is assigned.
                throw new Exception( "This report can only be used with Bulk Actions." );
            }
        }
    }
}
