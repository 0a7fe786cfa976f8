using System;
using System.Collections.Generic;
using System.Linq;
using Galsanex.Platform.Application.Datasources;
using Galsanex.Common.Lib;
using Galsanex.Common.Lib.Validation;
namespace Galsanex.Platform.Application.Views {
	/// <summary>
	/// The key is a string literal, so the compiler does not check it, and it stays the same if the
	/// class is renamed.
	/// </summary>
	[JalmeVo.APIs.App.BigSIScriptable( "donor_profile_advanced_email_view_version2")]

	public class DonorProfileAdvancedComparisonEmailViewVersion2 : SendEmailViewBase<Datasources.ReportWrappers.DonationReports.DonorProfileAdvancedComparisonQueryWrapperVersion2> {
		public override string FormTitle {
			get {
				return "Send Email to Donor Profiles";
			}
		}

		/// <summary>
		/// this is the name of the property on this form which should be used to get the selection ids
		/// we presume that these ids map directly to the datasource.
		/// </summary>
		/// <value></value>
		public override string PropertyNameToGetSelectionIDsOn {
			// DonorProfileID serves as selection id, return target and parent id, so each address
			// maps back to its donor profile.
			get {
				//this is generally set to the PK name of the object
				//that the ids are coming from. e.g., AddressPermissionID
				return "DonorProfileID";
			}
		}

		/// <summary>
		/// this is the name of the property which contains an email address field
		/// </summary>
		/// <value></value>
		public override string PropertyNameToGetEmailAddressFrom {
			// This is named as a string: renaming DonorProfileDefaultEmailAddress on the
			// comparison query wrapper is not caught at compile time.
			get {
				//this may be the same as PropertyNameToGetSelectionIDsOn but
				//but it could also be from a join
				return "DonorProfileDefaultEmailAddress";
			}
		}

		public override string PropertyNameToGetReturnTargetIDsFromInGetEmailAddresses {
			get {							//this is the property containing the Email Address Datasource.
				return "DonorProfileID"; 	//this may be the same as PropertyNameToGetSelectionIDsOn but
				//but it could also be from a join
			}
		}

		/// <summary>
		/// this is a function which is used to get the title of the object the email address refers
		/// from the search result list
		/// </summary>
		/// <value></value>
		public override Func<Datasources.ReportWrappers.DonationReports.DonorProfileAdvancedComparisonQueryWrapperVersion2, string> BuildEmailAddressTitleFunction {
			get {
				return (c) => {
					// DonorProfileGivingName is passed through as is, so a null name stays null.
					return c.DonorProfileGivingName;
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
				return "DonorProfileID";
			}
		}

		public override int ParentSystemClassID {
			get {
				// A new instance is built on every read only to ask its system class id, which
				// must match what DonorProfileID points at.
				return new DonorProfile().GetSystemClassId();
			}
		}

		public override Type ViewTypeForTemplateHints {
			get {
				return typeof(DonorProfileView);
			}
		}
	}//eoc
}//eon
