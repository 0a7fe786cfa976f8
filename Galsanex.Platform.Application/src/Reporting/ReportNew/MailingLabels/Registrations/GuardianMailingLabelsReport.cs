/*
 * Makes labels for the guardians of the registrations chosen in a bulk selection. The
 * RegistrationID selection goes to Registration.App.GetGuardianListWithAddressesThatReceiveMail.
 * Each guardian with a default address yields one label, in the order returned. No query modifier
 * is built or passed, and a null selection ends the report with an exception instead of labels.
 */
using System;
using System.Collections.Generic;
using Galsanex.Common.Lib;
using Galsanex.Platform.Application.ClientSettings;
using Galsanex.Common.Lib.Helpers;

namespace Galsanex.Platform.Application.Reporting.ReportNew.MailingLabels.Registrations
{
    public class GuardianMailingLabelsReport : MailingLabelsBaseReport
    {
        protected override void OnDataSourceDemanded( EventArgs e )
        {
            List<Guid> candidates = GetGuidsFromBulkCandidates( "RegistrationID" );

            // Only null is rejected; an empty list passes this check and still runs the query.
            if ( candidates != null )
            {
                Dictionary<string, string> countryKeyValue = WorldCountry.GetCountriesAsDictionary();
                // Guardians come back as Person.Full; nothing here merges a guardian shared by
                // several registrations.
                Galsanex.Common.Lib.PagedResult<Person.Full> list = Registration.App.GetGuardianListWithAddressesThatReceiveMail( candidates );

                string companyCountry = CompanyCountry.GetValue();

                List<MailingLabel> labels = new List<MailingLabel>();

                foreach ( Person.Full person in list )
                {
                    // Guardians without a DefaultAddress are skipped.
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
                // Thrown before any label is built, so DataSource is never assigned on this path.
                throw new Exception( "This report can only be used with Bulk Actions." );
            }
        }
    }
}
