/*
 * Turns selected inquiries into mailing labels. InquiryID values from the bulk selection, together
 * with the query modifier, feed Inquiry.App.GetListWithAddressesThatReceiveMail. Each returned
 * person with a default address yields one label named after that person. The country lookup data
 * is loaded once before the loop and reused for every address.
 */
using System;
using System.Collections.Generic;
using Galsanex.Common.Lib;
using Galsanex.Platform.Application.ClientSettings;
using Galsanex.Common.Lib.Helpers;

namespace Galsanex.Platform.Application.Reporting.ReportNew.MailingLabels.Inquiries
{
    public class InquiryMailingLabelsReport : MailingLabelsBaseReport
    {
        protected override void OnDataSourceDemanded( EventArgs e )
        {
            List<Guid> candidates = GetGuidsFromBulkCandidates( "InquiryID" );
            Dictionary<string, string> countryKeyValue = WorldCountry.GetCountriesAsDictionary();
            QueryModifier modifier = CreateModifier();
            string companyCountry = CompanyCountry.GetValue();

            // Rows keep the order the query returns; nothing reorders them here.
            PagedResult<Person.Full> list = Inquiry.App.GetListWithAddressesThatReceiveMail( candidates, modifier );

            List<MailingLabel> labels = new List<MailingLabel>();

            foreach ( Person.Full person in list )
            {
                // A person lacking a DefaultAddress is dropped, so a non-empty selection can still
                // end with no labels.
                if( person.DefaultAddress != null )
                {
                    Address address = person.DefaultAddress;

                    // Name is "First Last"; with a null Firstname and Lastname "Lee", the label
                    // reads " Lee" because String.Format renders null as empty.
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
    }
}
