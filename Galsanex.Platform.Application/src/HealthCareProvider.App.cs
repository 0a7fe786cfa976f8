/*
 * Query and creation helpers for health care providers: searches filtered by owning health info,
 * new records pre-linked to a health info and pre-filled from company settings, and named computed
 * expressions over the data row for the owner person, the person's name and a formatted address.
 */
using System;
using System.Collections.Generic;
using System.Linq.Expressions;
using System.Data.Linq;
using Galsanex.Common.Lib;
using Galsanex.Platform.Application.Data;
using Galsanex.Common.Lib.Linq;
using Galsanex.Common.Lib.Application;
using Galsanex.Common.Lib.Validation;
using Galsanex.Platform.Application.ClientSettings;

namespace Galsanex.Platform.Application
{
    partial class HealthCareProvider
    {
        #region App Class

        public class App : GalsanexCrudApplicationLogic<HealthCareProvider, tw_HealthCareProvider, Full, Guid, App>
        {
		    #region Client Methods

            public class Finder
            {
                public string PersonsExternalDbID { get; set; }
                public string ExternalDbID { get; set; }
                public string ExternalDbName { get; set; }
                public string Type { get; set; }
                public string Name { get; set; }
                public string Company { get; set; }
                public string WorkPhoneNumber { get; set; }
                public string CellPhoneNumber { get; set; }
                public string HomePhoneNumber { get; set; }
                public string AddressLine1 { get; set; }
                public string AddressLine2 { get; set; }
                public string City { get; set; }
                public string Region { get; set; }
                public string PostalCode { get; set; }
                public string CountryCode { get; set; }
                public string EmailAddress { get; set; }
                public bool ContactInEmergency { get; set; }
                public string Notes { get; set; }
                public string Order { get; set; }
            }

            /// <summary>
            /// A null modifier is replaced by a new one; a modifier passed in is changed in place
            /// and still holds the HealthInfoID filter after the call.
            /// </summary>
            public static PagedResult<Full> GetByHealthInfoID(Guid HealthInfoID, QueryModifier modifier = null)
            {
                modifier = modifier ?? new QueryModifier();
                modifier.AddColumnFilter(new ColumnFilter("HealthInfoID", typeof(Guid).ToString(), HealthInfoID.ToString()));
                return Search(modifier);
            }

            public static HealthCareProvider NewWithHealthInfoID(Guid HealthInfoID)
            {
                // HealthInfoID goes in as a named parameter, so the new record starts tied to that
                // health info.
                var obj = New(new ParameterDictionary().AddTo("HealthInfoID", HealthInfoID));
                return obj;
            }

            

            /// <summary>
            /// Keys match the PersonID, PersonTitle and FullAddress properties of Full; the company
            /// country is read once per call, and an empty or missing value falls back to US.
            /// </summary>
            public override Dictionary<string, Expression<Func<tw_HealthCareProvider, object>>> AdditionalSelections(DataContext Context)
            {
                string locCountry = CompanyCountry.GetValue();
                if (string.IsNullOrEmpty(locCountry))
                    locCountry = "US";

                Dictionary<string, Expression<Func<tw_HealthCareProvider, object>>> lookups = new Dictionary<string, Expression<Func<tw_HealthCareProvider, object>>>();
                lookups.Add("PersonID", x => x.tw_HealthInfo.PersonID);
                lookups.Add("PersonTitle", x =>  x.tw_HealthInfo.tw_Person.Firstname + " " + x.tw_HealthInfo.tw_Person.Lastname);
                // Example: 10 Oak St, empty line2, Austin, TX, 78701, country US under a US
                // company gives "10 Oak St, Austin, TX 78701"; country CA appends " CA" after the
                // postal code.
                lookups.Add("FullAddress", x => x.AddressLine1 + ((x.AddressLine2 != null && x.AddressLine2 != "") ? " " + x.AddressLine2 : "") + ", " + x.City + ", " + x.Region + " " + x.PostalCode + (x.CountryCode != locCountry ? " " + x.CountryCode : ""));
                return lookups;
            }

            public static HealthCareProvider ApplyAdditionalNewValues(HealthCareProvider provider)
            {
                // Only a null country setting falls back to US here; the same instance is changed
                // and returned.
                provider.CountryCode = CompanyCountry.GetValue() ?? "US";
                provider.Region = CompanyState.GetValue();
                return provider;
            }
            public static Full NewWithPersonIntact(Guid HealthInfoID)
            {
                // The Full copy is made first; PersonTitle then comes from the owning health info,
                // since a new record has none.
                Full hcp = new Full(NewWithHealthInfoID(HealthInfoID));

                //Attach the person that this health info is for
                HealthInfo.Full hi = HealthInfo.App.GetFull(HealthInfoID);
                hcp.PersonTitle = hi.PersonTitle;
                return hcp;
            }

            #endregion
        }
        #endregion
    }
}
