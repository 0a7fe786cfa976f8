/*
 * Lists households for mailing by calling
 * Person.App.GetHouseholdsThatReceiveMailForParentsInDefaultAddressOnly. The call takes the
 * PersonID selection, three optional filters read from ParametersFromCaller, and the query
 * modifier. Each returned Address.Full becomes one label, sorted by salutation last name and then
 * first name. Each label's address salutation is looked up separately.
 */
using System;
using System.Collections.Generic;
using Galsanex.Common.Lib;
using Galsanex.Platform.Application.ClientSettings;
using Galsanex.Common.Lib.Helpers;
using System.Linq;

namespace Galsanex.Platform.Application.Reporting.ReportNew.MailingLabels.People
{
    public class PersonPerHouseholdDefaultAddressOnlyMailingLabelsReport : MailingLabelsBaseReport
    {
        protected override void OnDataSourceDemanded( EventArgs e )
        {
            List<Guid> candidates = GetGuidsFromBulkCandidates( "PersonID" );
            QueryModifier modifier = CreateModifier();
            // The caller parameters supply ApplicationRoleCode, ApplicationRoleTypeID and HasUser;
            // any absent key is passed on as null.
            ParameterDictionary parameters = ParametersFromCaller;
            Dictionary<string, string> countryKeyValue = WorldCountry.GetCountriesAsDictionary();

            // When explicit people are selected, null is passed instead of the modifier, so the
            // modifier's settings apply only when the selection is null or empty.
            if ( candidates != null && candidates.Count > 0 )
                modifier = null;

            Extensions.MatchParametersAgainst( typeof( Person.App ).GetMethod( "GetHouseholdsThatReceiveMailForParentsInDefaultAddressOnly" ), typeof( Person.App ).GetMethod( "SearchFull" ) );

            List<Address.Full> list = Person.App.GetHouseholdsThatReceiveMailForParentsInDefaultAddressOnly( candidates,
                parameters.GetValueOr<string>( "ApplicationRoleCode", null ),
                parameters.GetValueOr<Guid?>( "ApplicationRoleTypeID", null ),
                parameters.GetValueOr<bool?>( "HasUser", null ),
                modifier ).PagedData;

            // An override is used whenever it is non-null, even when it is an empty string,
            // because ?? tests only for null. Example: with a null override and SalutationLastname
            // "Reed", the entry sorts under "Reed".
            list = list.OrderBy( x => x.SalutationLastnameOverride ?? x.SalutationLastname ).ThenBy( x => x.SalutationFirstnameOverride ?? x.SalutationFirstname ).ToList();

            string companyCountry = CompanyCountry.GetValue();

            List<MailingLabel> labels = new List<MailingLabel>();

            // Every item is already an address, so no null-address check is needed and each one
            // yields exactly one label.
            foreach ( Address.Full address in list )
            {
                // GetAddressSalutation is called once per label, so the number of lookups grows
                // with the number of households.
                labels.Add( new MailingLabel()
                {
                    Greeting = address.Greeting,
                    AddressSalutation = Address.App.GetAddressSalutation( address.AddressID ),
                    Name = string.Format( "{0} {1}", address.ActualSalutationFirstname, address.ActualSalutationLastname ),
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

        private void InitializeComponent()
        {
            ((System.ComponentModel.ISupportInitialize)(this)).BeginInit();
            this.ReportPrintOptions.DetailCountOnEmptyDataSource = 30;
            this.Version = "17.2";
            ((System.ComponentModel.ISupportInitialize)(this)).EndInit();
        }
    }
}
