/*
 * Validation for health care providers: when the client setting that makes the address required is
 * on, it reports each empty required address part under its own property name, and otherwise
 * returns success.
 */
using System.Transactions;
using System.Data.Linq;
using Galsanex.Common.Lib;
using Galsanex.Common.Lib.Linq;
using Galsanex.Common.Lib.Application;
using Galsanex.Common.Lib.Validation;
using Galsanex.Platform.Application.ClientSettings;

namespace Galsanex.Platform.Application
{
    partial class HealthCareProvider
    {
        #region Validates Class

        public class Validates : Galsanex.Common.Lib.Application.Validates
        {
            public override ValidationResultCollection Validate()
            {
                ValidationResultCollection vrc = ValidationResultCollection.Success;

                HealthCareProvider hcp = This as HealthCareProvider;

                //If the address is required check that all pieces are filled out
                if (HealthCareProviderAddressIsRequired.GetValue())
                {
                    //Required fields
                    if (string.IsNullOrEmpty(hcp.AddressLine1))
                        vrc.AddResult("AddressLine1", "Cannot be empty");
                    // Each check is independent and treats null and empty alike, so a record
                    // missing all four parts gets four results; AddressLine2 and CountryCode are
                    // not checked.
                    if (string.IsNullOrEmpty(hcp.City))
                        vrc.AddResult("City", "Cannot be empty");
                    if (string.IsNullOrEmpty(hcp.Region))
                        vrc.AddResult("Region", "Cannot be empty");
                    if (string.IsNullOrEmpty(hcp.PostalCode))
                        vrc.AddResult("PostalCode", "Cannot be empty");
                }

                return vrc;
            }
        }
        #endregion
    }
}
