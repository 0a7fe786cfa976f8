/*
 * Makes labels for the students of the registrations picked in a bulk selection. The
 * RegistrationID values go to Registration.App.GetStudentListWithAddressesThatReceiveMail. Each
 * student with a default address becomes one label named "First Last", in the order returned. No
 * modifier is involved, and a null selection throws instead of building a report.
 */
using System;
using System.Collections.Generic;
using Galsanex.Common.Lib;
using Galsanex.Platform.Application.ClientSettings;
using Galsanex.Common.Lib.Helpers;

namespace Galsanex.Platform.Application.Reporting.ReportNew.MailingLabels.Registrations
{
    public class StudentMailingLabelsReport : MailingLabelsBaseReport
    {
        protected override void OnDataSourceDemanded( EventArgs e )
        {
            List<Guid> candidates = GetGuidsFromBulkCandidates( "RegistrationID" );

            // An empty but non-null selection still runs the query; only null leads to the
            // exception.
            if ( candidates != null )
            {
                Dictionary<string, string> countryKeyValue = WorldCountry.GetCountriesAsDictionary();
                // Nothing here removes a student who appears under more than one registration.
                Galsanex.Common.Lib.PagedResult<Person.Full> list = Registration.App.GetStudentListWithAddressesThatReceiveMail( candidates );

                string companyCountry = CompanyCountry.GetValue();

                List<MailingLabel> labels = new List<MailingLabel>();

                foreach ( Person.Full person in list )
                {
                    // Students without a DefaultAddress produce no label.
                    if( person.DefaultAddress != null )
                    {
                        Address address = person.DefaultAddress;

                        labels.Add( new MailingLabel()
                        {
                            Greeting = address.Greeting,
                            Name = String.Format( "{0} {1}", person.Firstname, person.Lastname ),
                            Address = AddressHelper.MakeAddressForReport( address.Address1, address.Address2, address.City, address.Region, address.PostalCode, address.CountryCode, companyCountry, countryKeyValue ),
                            Address1 = address.Address1,
                            Address2 = address.Address2,
                            City = address.City,
                            Region = address.Region,
                            PostalCode = address.PostalCode,
                            CountryCode = address.CountryCode,

                            Firstname = person.Firstname,
                            Lastname = person.Lastname
                        } );
                    }
                }

                CheckEmptyReport( labels );

                this.DataSource = labels;
            }
            else
            {
                // Thrown before any query runs, so DataSource is never set on this path.
                throw new Exception( "This report can only be used with Bulk Actions." );
            }
        }
    }
}
