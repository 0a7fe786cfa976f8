/*
 * Builds household mailing labels for the people chosen in a bulk action. The PersonID candidates
 * go to a household query together with the caller's role and user filters. The returned addresses
 * are ordered by salutation name, and each becomes one MailingLabel named by the looked-up address
 * salutation. The label list then becomes the report's data source.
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
    /// One label per household of the selected people that receives mail, named by the address's own salutation (first and last names when it has none).
    /// </summary>
    public class PersonDynamicMailingLabelsReport : MailingLabelsBaseReport
    {
        protected override void OnDataSourceDemanded( EventArgs e )
        {
            List<Guid> candidates = GetGuidsFromBulkCandidates( "PersonID" );
            QueryModifier modifier = CreateModifier();
            // ApplicationRoleCode, ApplicationRoleTypeID and HasUser come from the caller, and
            // each is read with null as its fallback value.
            ParameterDictionary parameters = ParametersFromCaller;
            Dictionary<string, string> countryKeyValue = WorldCountry.GetCountriesAsDictionary();

            List<Address.Full> list = Person.App.GetHouseholdsThatReceiveMailForParents( candidates,
                parameters.GetValueOr<string>( "ApplicationRoleCode", null ),
                parameters.GetValueOr<Guid?>( "ApplicationRoleTypeID", null ),
                parameters.GetValueOr<bool?>( "HasUser", null ),
                modifier ).PagedData;

            // An address whose SalutationLastnameOverride is "Adams" sorts under Adams even if its
            // SalutationLastname is "Zeller". A null override falls back to the stored name, and
            // first names break ties in the same way.
            list = list.OrderBy( x => x.SalutationLastnameOverride ?? x.SalutationLastname ).ThenBy( x => x.SalutationFirstnameOverride ?? x.SalutationFirstname ).ToList();

            string companyCountry = CompanyCountry.GetValue();

            List<MailingLabel> labels = new List<MailingLabel>();

            foreach ( Address.Full address in list )
            {
                // The salutation is looked up once per address, before the label is built. It
                // fills AddressSalutation and, when it is not null or empty, Name as well.
                string salutation = Address.App.GetAddressSalutation( address.AddressID );
                labels.Add( new MailingLabel()
                {
                    Greeting = address.Greeting,
                    AddressSalutation = salutation,
                    Name = !string.IsNullOrEmpty( salutation ) ? salutation : string.Format( "{0} {1}", address.ActualSalutationFirstname, address.ActualSalutationLastname ),
                    Address = AddressHelper.MakeAddressForReport( address.Address1, address.Address2, address.City, address.Region, address.PostalCode, address.CountryCode, companyCountry, countryKeyValue ),
                    Address1 = address.Address1,
                    Address2 = address.Address2,
                    City = address.City,
                    Region = address.Region,
                    PostalCode = address.PostalCode,
                    CountryCode = address.CountryCode,

                    Firstname = address.ActualSalutationFirstname,
                    Lastname = address.ActualSalutationLastname
                } );
            }

            CheckEmptyReport( labels );

            this.DataSource = labels;
        }
    }
}
