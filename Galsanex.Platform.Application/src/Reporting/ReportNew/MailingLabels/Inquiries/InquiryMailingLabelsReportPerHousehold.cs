/*
 * Follows the same flow as the per-person inquiry labels, but the list comes from
 * GetListWithAddressesThatReceiveMailPerHousehold. The printed name is taken from the address
 * salutation fields rather than from the person's name. The person's own names are still copied
 * into Firstname and Lastname, so a label can print a household salutation while carrying the
 * individual's name fields.
 */
using System;
using System.Collections.Generic;
using Galsanex.Common.Lib;
using Galsanex.Platform.Application.ClientSettings;
using Galsanex.Common.Lib.Helpers;

namespace Galsanex.Platform.Application.Reporting.ReportNew.MailingLabels.Inquiries
{
    public class InquiryMailingLabelsReportPerHousehold : MailingLabelsBaseReport
    {
        protected override void OnDataSourceDemanded( EventArgs e )
        {
            List<Guid> candidates = GetGuidsFromBulkCandidates( "InquiryID" );
            Dictionary<string, string> countryKeyValue = WorldCountry.GetCountriesAsDictionary();
            QueryModifier modifier = CreateModifier();
            string companyCountry = CompanyCountry.GetValue();

            // The result keeps the query's order; no sort is applied.
            PagedResult<Person.Full> list = Inquiry.App.GetListWithAddressesThatReceiveMailPerHousehold( candidates, modifier );

            List<MailingLabel> labels = new List<MailingLabel>();

            foreach ( Person.Full person in list )
            {
                // Only entries that have a DefaultAddress become labels.
                if( person.DefaultAddress != null )
                {
                    Address address = person.DefaultAddress;

                    // Example: address salutation names "Pat" and "Lee" on a person named "Sam
                    // Lee" give Name "Pat Lee", while Firstname stays "Sam".
                    labels.Add( new MailingLabel()
                    {
                        Greeting = address.Greeting,
                        Name = String.Format( "{0} {1}", address.ActualSalutationFirstname, address.ActualSalutationLastname ),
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
