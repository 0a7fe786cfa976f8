using System;
using System.Collections.Generic;
using System.Linq;
using Galsanex.Platform.Application.Datasources;
using Galsanex.Common.Lib;
using Galsanex.Common.Lib.Validation;
namespace Galsanex.Platform.Application.Views
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using Galsanex.Common.Lib;
    using System.Linq.Expressions;

    using Galsanex.Common.Lib.Validation;

    using Galsanex.Common.Admin.Views;
    using Galsanex.Platform.Application.Datasources;

    using JalmeVo.APIs.App;


    /// <summary>
    /// The key is a string literal, unchecked by the compiler and not changed by renaming the
    /// class.
    /// </summary>
    [BigSIScriptable( "donor_send_email_view")]

	public class DonorSendEmailView : SendEmailViewBase<DonationFullQuery> {
        /// <summary>
        /// decimal keeps amounts such as 10.10 exact, with no binary rounding.
        /// </summary>
        [IsMoney]
        public decimal AmountPaid { get; set; }
		public override string FormTitle {
			get {
				return "Send Email to Donors";
			}
		}

		/// <summary>
		/// this is the name of the property on this form which should be used to get the selection ids
		/// we presume that these ids map directly to the datasource.
		/// </summary>
		/// <value></value>
		public override string PropertyNameToGetSelectionIDsOn {
			// Ids are per donation, not per donor, so selecting two gifts from one donor gives two
			// rows that may carry the same address.
			get {
				//this is generally set to the PK name of the object
				//that the ids are coming from. e.g., AddressPermissionID
				return "DonationID";
			}
		}

		/// <summary>
		/// this is the name of the property which contains an email address field
		/// </summary>
		/// <value></value>
		public override string PropertyNameToGetEmailAddressFrom {
			// EmailAddress is named as a string and must exist on DonationFullQuery; a rename
			// there is not caught when building.
			get {
				//this may be the same as PropertyNameToGetSelectionIDsOn but
				//but it could also be from a join
				return "EmailAddress";
			}
		}

		public override string PropertyNameToGetReturnTargetIDsFromInGetEmailAddresses {
			get {							//this is the property containing the Email Address Datasource.
				return "DonationID"; 	//this may be the same as PropertyNameToGetSelectionIDsOn but
				//but it could also be from a join
			}
		}

		/// <summary>
		/// this is a function which is used to get the title of the object the email address refers
		/// from the search result list
		/// </summary>
		/// <value></value>
		public override Func<DonationFullQuery, string> BuildEmailAddressTitleFunction {
			get {
				return (d) => {
					// DonorProfileGivingName is returned unchanged, so a null there stays null.
					return d.DonorProfileGivingName;
				};

			}
		}


		/// <summary>
		/// for those situations where after the email is successfully sent you need to update some information. 
		/// this could also be use if you need to CC or BCC someone on the email. You can use the publically 
		/// exposed properties such as EmailAddress or EmailSubject to help you
		/// </summary>
		/// <param name="results">the results the Email.Send function</param>
		/// <returns></returns>
		public override ValidationResultCollection OnSendNowSuccess(List<EmailResult> results) {
			return ValidationResultCollection.Success;
		}

		public override string ParentIDPropertyName {
			get {
				return "DonationID";
			}
		}

		public override int ParentSystemClassID {
			get {
				// A new instance is built on every read just to ask its system class id, which
				// pairs with DonationID.
				return new Donation().GetSystemClassId();
			}
		}
        public override Type ViewTypeForTemplateHints {
            get {
                return typeof( DonationView);
            }
        }
    }//eoc
 }//eon
