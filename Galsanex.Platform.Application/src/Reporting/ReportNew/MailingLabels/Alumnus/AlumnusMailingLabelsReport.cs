/*
 * Builds mailing labels for alumni picked in a bulk selection. The selected AlumnusID values and a
 * query modifier go to Alumnus.App.GetExportData. Each returned record is read as a keyed
 * ParameterDictionary, and every record with an address line becomes a MailingLabel, bound as the
 * report's DataSource. The country dictionary and company country are fetched once and shared by
 * every AddressHelper.MakeAddressForReport call.
 */
using Galsanex.Common.Lib;
using Galsanex.Platform.Application.ClientSettings;
using System;
using System.Collections.Generic;
using Galsanex.Common.Lib.Helpers;

namespace Galsanex.Platform.Application.Reporting.ReportNew.MailingLabels.Alumnus
{
    public class AlumnusMailingLabelsReport : MailingLabelsBaseReport
    {
        protected override void OnDataSourceDemanded( EventArgs e )
        {
            List<Guid> candidates = GetGuidsFromBulkCandidates( "AlumnusID" );

            QueryModifier modifier = CreateModifier();
            Dictionary<string, string> countryKeyValue = WorldCountry.GetCountriesAsDictionary();

            // The result is keyed by Guid, and the loop follows its Keys order; nothing sorts it
            // here.
            var list = Galsanex.Platform.Application.Alumnus.App.GetExportData( candidates, modifier );

            string companyCountry = CompanyCountry.GetValue();

            List<MailingLabel> labels = new List<MailingLabel>();

            foreach ( Guid id in list.Keys )
            {
                ParameterDictionary data = list[ id ];

                // A missing field comes back as null rather than throwing, so partial records
                // still reach the Address1 check.
                string firstname = data.GetValueOr<string>( "FirstName", null );
                string lastname = data.GetValueOr<string>( "LastName", null );
                string address1 = data.GetValueOr<string>( "Address1", null );
                string address2 = data.GetValueOr<string>( "Address2", null );
                string city = data.GetValueOr<string>( "City", null );
                string state = data.GetValueOr<string>( "State", null );
                string zip = data.GetValueOr<string>( "ZipCode", null );
                string countryCode = data.GetValueOr<string>( "CountryCode", null );
                string greeting = data.GetValueOr<string>( "Greeting", null );

                // A record without Address1 yields no label, so there can be fewer labels than
                // exported records.
                if( !string.IsNullOrEmpty( address1 ) )
                {
                    // Name joins first and last name with a space, and String.Format renders null
                    // as empty: FirstName null with LastName "Smith" gives " Smith".
                    labels.Add( new MailingLabel()
                    {
                        Greeting = greeting,
                        Name = string.Format("{0} {1}", firstname, lastname),
                        Address = AddressHelper.MakeAddressForReport( address1, address2, city, state, zip, countryCode, companyCountry, countryKeyValue ),
                        Address1 = address1,
                        Address2 = address2,
                        City = city,
                        Region = state,
                        PostalCode = zip,
                        CountryCode = countryCode,

                        Firstname = firstname,
                        Lastname = lastname
                    } );
                }
            }

            // Runs on the finished list, after the Address1 filter, so it sees exactly the labels
            // that will be bound.
            CheckEmptyReport( labels );

            this.DataSource = labels;
        }
    }
}
