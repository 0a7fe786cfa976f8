/*
 * Produces one mailing label per selected company that has a default address. The labels come from
 * Company.App.GetListWithAddressesThatReceiveMail, called with the chosen CompanyID values and the
 * report's modifier. The label name is the company title, and Firstname and Lastname are left
 * unset, unlike the person-based label reports.
 */
using System;
using System.Collections.Generic;
using System.Data;
using Galsanex.Common.Lib;
using Galsanex.Platform.Application.ClientSettings;
using Galsanex.Common.Lib.Helpers;

namespace Galsanex.Platform.Application.Reporting.ReportNew.MailingLabels.Companies
{
    public class CompanyMailingLabelsReport : MailingLabelsBaseReport
    {
        protected override void OnDataSourceDemanded( EventArgs e )
        {
            List<Guid> candidates = GetGuidsFromBulkCandidates( "CompanyID" );

            QueryModifier modifier = CreateModifier();
            Dictionary<string, string> countryKeyValue = WorldCountry.GetCountriesAsDictionary();
            // Companies are enumerated in the order the call returns them; no in-memory sort
            // follows.
            Galsanex.Common.Lib.PagedResult<Company.Full> companies = Company.App.GetListWithAddressesThatReceiveMail( candidates, modifier );
            string companyCountry = CompanyCountry.GetValue();

            List<MailingLabel> labels = new List<MailingLabel>();

            foreach ( Company.Full company in companies )
            {
                // A company with no DefaultAddress is skipped rather than given a label with blank
                // address lines.
                if( company.DefaultAddress != null )
                {
                    Address address = company.DefaultAddress;

                    // Greeting and every address part come from the default address record, not
                    // from the company.
                    labels.Add( new MailingLabel()
                    {
                        Greeting = address.Greeting,
                        Name = company.Title,
                        Address = AddressHelper.MakeAddressForReport( address.Address1, address.Address2, address.City, address.Region, address.PostalCode, address.CountryCode, companyCountry, countryKeyValue ),
                        Address1 = address.Address1,
                        Address2 = address.Address2,
                        City = address.City,
                        Region = address.Region,
                        PostalCode = address.PostalCode,
                        CountryCode = address.CountryCode,
                    } );
                }
            }

            CheckEmptyReport( labels );

            this.DataSource = labels;
        }
    }
}
