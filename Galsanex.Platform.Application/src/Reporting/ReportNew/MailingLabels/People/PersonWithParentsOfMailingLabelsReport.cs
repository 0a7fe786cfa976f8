/*
 * Builds "Parents of" labels for the people chosen in a bulk action. The candidates and caller
 * filters go to the same people query the per-address labels use, and the people are ordered by
 * name. Each person contributes at most one label, taken from the default address rather than from
 * the address list.
 */
using System;
using System.Collections.Generic;
using Galsanex.Common.Lib;
using Galsanex.Platform.Application.ClientSettings;
using Galsanex.Common.Lib.Helpers;
using System.Linq;

namespace Galsanex.Platform.Application.Reporting.ReportNew.MailingLabels.People
{
    /// <summary>
    /// One label per selected person at their default address that receives mail, named "Parents of" the person.
    /// </summary>
    public class PersonWithParentsOfMailingLabelsReport : MailingLabelsBaseReport
    {
        protected override void OnDataSourceDemanded( EventArgs e )
        {
            List<Guid> candidates = GetGuidsFromBulkCandidates( "PersonID" );
            QueryModifier modifier = CreateModifier();
            ParameterDictionary parameters = ParametersFromCaller;
            Dictionary<string, string> countryKeyValue = WorldCountry.GetCountriesAsDictionary();

            List<Person.Full> list = Person.App.GetListWithAddressesThatReceiveMailFull( candidates,
                parameters.GetValueOr<string>( "ApplicationRoleCode", null ),
                parameters.GetValueOr<Guid?>( "ApplicationRoleTypeID", null ),
                parameters.GetValueOr<bool?>( "HasUser", null ),
                modifier ).PagedData;

            // Last name, then first name, decides the label order.
            list = list.OrderBy( x => x.Lastname ).ThenBy( x => x.Firstname ).ToList();

            string companyCountry = CompanyCountry.GetValue();

            List<MailingLabel> labels = new List<MailingLabel>();

            foreach ( Person.Full person in list )
            {
                // People without a default address are left out, even when their Addresses list is
                // not empty.
                if( person.DefaultAddress != null )
                {
                    // The one-element array makes the loop body run exactly once, for the default
                    // address.
                    foreach( Address address in new[] { person.DefaultAddress } )
                    {
                        // Name reads, for example, "Parents of Ann Lee", while Firstname and
                        // Lastname stay the person's own names, not the parents'.
                        labels.Add( new MailingLabel()
                        {
                            Greeting = address.Greeting,
                            AddressSalutation = Address.App.GetAddressSalutation( address.AddressID ),
                            Name = string.Format( "Parents of {0} {1}", person.Firstname, person.Lastname ),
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
            }

            CheckEmptyReport( labels );

            this.DataSource = labels;
        }
    }
}
