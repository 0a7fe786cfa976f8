using System;
using System.Collections.Generic;
using System.Linq;
using Galsanex.Platform.Application.Datasources;
using Galsanex.Common.Lib;
using Galsanex.Common.Lib.Validation;
namespace Galsanex.Platform.Application.Views {
	/// <summary>
	/// The key is a string literal, unchecked by the compiler and not renamed with the class.
	/// </summary>
	[JalmeVo.APIs.App.BigSIScriptable( "donation_summary_by_person_email_view_version2")]

	public class DonationSummaryByPersonEmailViewVersion2 : SendEmailViewBase<Datasources.ReportWrappers.DonationReports.DonationSummaryByPersonExpensiveQueryWrapperVersion2> {
		public override string FormTitle {
			get {
				return "Send Email to Donation Summary People";
			}
		}

		/// <summary>
		/// this is the name of the property on this form which should be used to get the selection ids
		/// we presume that these ids map directly to the datasource.
		/// </summary>
		/// <value></value>
		public override string PropertyNameToGetSelectionIDsOn {
			// PersonID is used for selection, return target and parent, so each address maps back
			// to the person in the summary.
			get {
				//this is generally set to the PK name of the object
				//that the ids are coming from. e.g., AddressPermissionID
				return "PersonID";
			}
		}

		/// <summary>
		/// this is the name of the property which contains an email address field
		/// </summary>
		/// <value></value>
		public override string PropertyNameToGetEmailAddressFrom {
			// DonorEmailAddress is named as a string and must exist on the report wrapper query; a
			// rename there is not caught when building.
			get {
				//this may be the same as PropertyNameToGetSelectionIDsOn but
				//but it could also be from a join
				return "DonorEmailAddress";
			}
		}

		public override string PropertyNameToGetReturnTargetIDsFromInGetEmailAddresses {
			get {							//this is the property containing the Email Address Datasource.
				return "PersonID"; 	//this may be the same as PropertyNameToGetSelectionIDsOn but
				//but it could also be from a join
			}
		}

		/// <summary>
		/// this is a function which is used to get the title of the object the email address refers
		/// from the search result list
		/// </summary>
		/// <value></value>
		public override Func<Datasources.ReportWrappers.DonationReports.DonationSummaryByPersonExpensiveQueryWrapperVersion2, string> BuildEmailAddressTitleFunction {
			get {
				return (c) => {
					// string.Format writes null as empty: DonorFirstname "Ann" with a null
					// DonorLastname gives "Ann ", with a trailing space.
					return string.Format("{0} {1}", c.DonorFirstname, c.DonorLastname); ;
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
				return "PersonID";
			}
		}

		public override int ParentSystemClassID {
			get {
				// A fresh instance is made on every read only to read its system class id, which
				// pairs with PersonID.
				return new Person().GetSystemClassId();
			}
		}

		public override Type ViewTypeForTemplateHints {
			get {
				return typeof(PersonView);
			}
		}
	}//eoc
}//eon
