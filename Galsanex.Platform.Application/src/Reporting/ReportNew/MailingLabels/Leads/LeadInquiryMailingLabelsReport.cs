/*
 * Builds one label per selected lead that has a default address. Leads are fetched through
 * Lead.App.GetListWithAddressesThatReceiveMail with the LeadID selection and the query modifier.
 * They are then sorted by last and first name before labels are made. The country data and company
 * country are loaded once and applied to every formatted address.
 */
using Galsanex.Common.Lib;
using Galsanex.Platform.Application.ClientSettings;
using System.Collections.Generic;
using System;
using Galsanex.Common.Lib.Helpers;
using System.Linq;

namespace Galsanex.Platform.Application.Reporting.ReportNew.MailingLabels.Leads
{
    public class LeadInquiryMailingLabelsReport : MailingLabelsBaseReport
    {
        protected override void OnDataSourceDemanded( EventArgs e )
        {
            List<Guid> candidates = GetGuidsFromBulkCandidates( "LeadID" );
            Dictionary<string, string> countryKeyValue = WorldCountry.GetCountriesAsDictionary();
            QueryModifier modifier = CreateModifier();
            string companyCountry = CompanyCountry.GetValue();

            // Only the PagedData rows of the result are kept, so the sort below reorders just what
            // this call returned.
            List<Person.Full> list = Lead.App.GetListWithAddressesThatReceiveMail( candidates, modifier ).PagedData;
            // The sort runs in memory after the query. LINQ OrderBy is stable and the default
            // string comparer puts null before any text, so leads with equal names keep their
            // fetched order and nameless leads come first.
            list = list.OrderBy( x => x.Lastname ).ThenBy( x => x.Firstname ).ToList();

            List<MailingLabel> labels = new List<MailingLabel>();
            foreach ( Person.Full person in list )
            {
                // Leads with no DefaultAddress are skipped after sorting; removing them does not
                // disturb the order of the rest.
                if( person.DefaultAddress != null )
                {
                    Address address = person.DefaultAddress;

                    labels.Add( new MailingLabel()
                    {
                        Greeting = address.Greeting,
                        Name = string.Format( "{0} {1}", person.Firstname, person.Lastname ),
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
    }
}
