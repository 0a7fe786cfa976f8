/*
 * Builds household-style labels for selected leads.
 * GetListWithAddressesThatReceiveMailPerHousehold supplies the people, and the list is ordered by
 * FamilySalutation. Each person with a default address yields a label whose printed name comes
 * from the address salutation fields. The lead's own names are still stored in Firstname and
 * Lastname.
 */
using Galsanex.Common.Lib;
using Galsanex.Platform.Application.ClientSettings;
using System.Collections.Generic;
using System;
using Galsanex.Common.Lib.Helpers;
using System.Linq;

namespace Galsanex.Platform.Application.Reporting.ReportNew.MailingLabels.Leads
{
    public class LeadInquiryMailingLabelsReportPerHousehold : MailingLabelsBaseReport
    {
        protected override void OnDataSourceDemanded( EventArgs e )
        {
            List<Guid> candidates = GetGuidsFromBulkCandidates( "LeadID" );
            Dictionary<string, string> countryKeyValue = WorldCountry.GetCountriesAsDictionary();
            QueryModifier modifier = CreateModifier();
            string companyCountry = CompanyCountry.GetValue();

            // Only the PagedData rows of the per-household result are used.
            List<Person.Full> list = Lead.App.GetListWithAddressesThatReceiveMailPerHousehold( candidates, modifier ).PagedData;
            // The sort key is the person's FamilySalutation, while the printed name comes from
            // address salutation fields, so label order need not follow the printed names.
            // Example: FamilySalutation "Adams Family" sorts ahead of "Baker Family" even if their
            // labels read "Zoe Adams" and "Al Baker".
            list = list.OrderBy( x => x.FamilySalutation ).ToList();

            List<MailingLabel> labels = new List<MailingLabel>();
            foreach ( Person.Full person in list )
            {
                // Entries with no DefaultAddress are dropped after the sort.
                if( person.DefaultAddress != null )
                {
                    Address address = person.DefaultAddress;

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
