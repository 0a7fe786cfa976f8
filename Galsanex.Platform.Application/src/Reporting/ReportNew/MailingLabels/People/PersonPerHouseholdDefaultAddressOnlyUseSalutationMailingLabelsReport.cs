/*
 * Uses the same household query and modifier handling as the default-address-only labels. Here,
 * though, labels are ordered by family salutation and the printed name prefers the address's
 * ActualFamilySalutation. Only when that is null or empty does the name fall back to the
 * salutation first and last names. Those salutation names are also stored in Firstname and
 * Lastname.
 */
using System;
using System.Collections.Generic;
using Galsanex.Common.Lib;
using Galsanex.Platform.Application.ClientSettings;
using Galsanex.Common.Lib.Helpers;
using System.Linq;

namespace Galsanex.Platform.Application.Reporting.ReportNew.MailingLabels.People
{
    public class PersonPerHouseholdDefaultAddressOnlyUseSalutationMailingLabelsReport : MailingLabelsBaseReport
    {
        protected override void OnDataSourceDemanded( EventArgs e )
        {
            List<Guid> candidates = GetGuidsFromBulkCandidates( "PersonID" );
            QueryModifier modifier = CreateModifier();
            // ApplicationRoleCode, ApplicationRoleTypeID and HasUser come from the caller's
            // parameters; an absent key becomes null.
            ParameterDictionary parameters = ParametersFromCaller;
            Dictionary<string, string> countryKeyValue = WorldCountry.GetCountriesAsDictionary();

            // A non-empty selection replaces the modifier with null; a null or empty selection
            // keeps it.
            if ( candidates != null && candidates.Count > 0 )
                modifier = null;

            Extensions.MatchParametersAgainst( typeof( Person.App ).GetMethod( "GetHouseholdsThatReceiveMailForParentsInDefaultAddressOnly" ), typeof( Person.App ).GetMethod( "SearchFull" ) );

            List<Address.Full> list = Person.App.GetHouseholdsThatReceiveMailForParentsInDefaultAddressOnly( candidates,
                parameters.GetValueOr<string>( "ApplicationRoleCode", null ),
                parameters.GetValueOr<Guid?>( "ApplicationRoleTypeID", null ),
                parameters.GetValueOr<bool?>( "HasUser", null ),
                modifier ).PagedData;

            // FamilySalutationOverride wins whenever it is non-null, even if empty, since ??
            // replaces only null.
            list = list.OrderBy( x => x.FamilySalutationOverride ?? x.FamilySalutation ).ToList();

            string companyCountry = CompanyCountry.GetValue();

            List<MailingLabel> labels = new List<MailingLabel>();

            // Each returned address becomes one label, with one GetAddressSalutation call for
            // each.
            foreach ( Address.Full address in list )
            {
                // Name example: ActualFamilySalutation "The Reed Family" prints unchanged; if it
                // is "", the label reads "Ann Reed" from the salutation fields.
                labels.Add( new MailingLabel()
                {
                    Greeting = address.Greeting,
                    AddressSalutation = Address.App.GetAddressSalutation( address.AddressID ),
                    Name = !string.IsNullOrEmpty(address.ActualFamilySalutation) ? address.ActualFamilySalutation : string.Format( "{0} {1}", address.ActualSalutationFirstname, address.ActualSalutationLastname ),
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
