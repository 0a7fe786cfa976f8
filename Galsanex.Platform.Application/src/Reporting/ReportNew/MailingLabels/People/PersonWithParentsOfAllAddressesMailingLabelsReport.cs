/*
 * Prints labels for every mailing address of each selected person, not just a default one.
 * GetListWithAddressesThatReceiveMailFullAllAddresses returns people along with their Addresses.
 * The people are sorted by last and first name and then expanded into one label per address. Every
 * label is addressed to the person's family.
 */
using System;
using System.Collections.Generic;
using Galsanex.Common.Lib;
using Galsanex.Platform.Application.ClientSettings;
using Galsanex.Common.Lib.Helpers;
using System.Linq;

namespace Galsanex.Platform.Application.Reporting.ReportNew.MailingLabels.People
{
    public class PersonWithParentsOfAllAddressesMailingLabelsReport : MailingLabelsBaseReport
    {
        protected override void OnDataSourceDemanded( EventArgs e )
        {
            List<Guid> candidates = GetGuidsFromBulkCandidates( "PersonID" );
            QueryModifier modifier = CreateModifier();
            ParameterDictionary parameters = ParametersFromCaller;
            Dictionary<string, string> countryKeyValue = WorldCountry.GetCountriesAsDictionary();

            // The role and user filters come from the caller's parameters, with null for absent
            // keys. The modifier is passed through even when people are selected.
            List<Person.Full> list = Person.App.GetListWithAddressesThatReceiveMailFullAllAddresses( candidates,
                parameters.GetValueOr<string>( "ApplicationRoleCode", null ),
                parameters.GetValueOr<Guid?>( "ApplicationRoleTypeID", null ),
                parameters.GetValueOr<bool?>( "HasUser", null ),
                modifier ).PagedData;

            // Only people are sorted; the addresses of one person keep their order within
            // person.Addresses.
            list = list.OrderBy( x => x.Lastname ).ThenBy( x => x.Firstname ).ToList();

            string companyCountry = CompanyCountry.GetValue();

            List<MailingLabel> labels = new List<MailingLabel>();

            foreach ( Person.Full person in list )
            {
                // A person with null Addresses adds no label; a person with three addresses adds
                // three consecutive labels.
                if( person.Addresses != null )
                {
                    foreach( AddressJoin.Composite address in person.Addresses )
                    {
                        // Name example: Firstname "Ann" and Lastname "Reed" give "Family of Ann
                        // Reed" on each of her labels. Each label also makes one
                        // GetAddressSalutation call.
                        labels.Add( new MailingLabel()
                        {
                            Greeting = address.Greeting,
                            AddressSalutation = Address.App.GetAddressSalutation( address.AddressID ),
                            Name = string.Format( "Family of {0} {1}", person.Firstname, person.Lastname ),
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
