/*
 * Produces household labels through GetHouseholdsThatReceiveMailForParentsConsiderDoNotSolicit.
 * The call takes the PersonID selection, the caller's role and user filters, and a modifier that
 * carries a DoNotSolicit = false column filter. Unlike the default-address-only reports, the
 * modifier is not replaced by null for a bulk selection, so the filter goes with every call.
 * Results are sorted by salutation last name and then first name, and each address becomes one
 * label.
 */
using System;
using System.Collections.Generic;
using Galsanex.Common.Lib;
using Galsanex.Platform.Application.ClientSettings;
using Galsanex.Common.Lib.Helpers;
using System.Linq;
using Galsanex.Common.Lib.Linq;

namespace Galsanex.Platform.Application.Reporting.ReportNew.MailingLabels.People
{
    public class PersonPerHouseholdOmitDoNotSolicitMailingLabelsReport : MailingLabelsBaseReport
    {
        protected override void OnDataSourceDemanded( EventArgs e )
        {
            List<Guid> candidates = GetGuidsFromBulkCandidates( "PersonID" );
            QueryModifier modifier = CreateModifier();
            // Absent ApplicationRoleCode, ApplicationRoleTypeID or HasUser parameters are passed
            // as null.
            ParameterDictionary parameters = ParametersFromCaller;
            Dictionary<string, string> countryKeyValue = WorldCountry.GetCountriesAsDictionary();

            // The filter is added before the query call; the column name, the type name
            // "System.Boolean" and the value "false" are all given as strings.
            modifier.AddColumnFilter( new ColumnFilter( "DoNotSolicit", "System.Boolean", "false" ) );

            List<Address.Full> list = Person.App.GetHouseholdsThatReceiveMailForParentsConsiderDoNotSolicit( candidates,
                parameters.GetValueOr<string>( "ApplicationRoleCode", null ),
                parameters.GetValueOr<Guid?>( "ApplicationRoleTypeID", null ),
                parameters.GetValueOr<bool?>( "HasUser", null ),
                modifier ).PagedData;

            // Overrides are used whenever they are non-null; entries with the same last name are
            // ordered by first name.
            list = list.OrderBy( x => x.SalutationLastnameOverride ?? x.SalutationLastname ).ThenBy( x => x.SalutationFirstnameOverride ?? x.SalutationFirstname ).ToList();

            string companyCountry = CompanyCountry.GetValue();

            List<MailingLabel> labels = new List<MailingLabel>();

            foreach ( Address.Full address in list )
            {
                // Each label triggers its own GetAddressSalutation call.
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
    }
}
