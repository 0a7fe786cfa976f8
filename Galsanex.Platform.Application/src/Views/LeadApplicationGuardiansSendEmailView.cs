using System;
using System.Collections.Generic;
using System.Linq;
using Galsanex.Platform.Application.Datasources;
using Galsanex.Common.Lib;
using Galsanex.Common.Lib.Validation;
namespace Galsanex.Platform.Application.Views {
	/// <summary>
	/// This class has no access modifier, so it is internal to its assembly. The key is a string
	/// literal that the compiler does not check.
	/// </summary>
	[JalmeVo.APIs.App.BigSIScriptable( "lead_application_guardians_send_email_view")]

	class LeadApplicationGuardiansSendEmailView : SendEmailViewBase<LeadApplicationGuardianPersonQuery> {
		public override string FormTitle {
			get {
				return "Send Email to Guardian(s)";
			}
		}

		/// <summary>
		/// this is the name of the property on this form which should be used to get the selection ids
		/// we presume that these ids map directly to the datasource.
		/// </summary>
		/// <value></value>
		public override string PropertyNameToGetSelectionIDsOn {
			// Selection, return target and parent all use LeadApplicationID, so two guardians on
			// one application map back to the same id.
			get {
				//this is generally set to the PK name of the object
				//that the ids are coming from. e.g., AddressPermissionID
				return "LeadApplicationID";
			}
		}

		/// <summary>
		/// this is the name of the property which contains an email address field
		/// </summary>
		/// <value></value>
		public override string PropertyNameToGetEmailAddressFrom {
			get {
				//this may be the same as PropertyNameToGetSelectionIDsOn but
				//but it could also be from a join
				return "PersonEmail";
			}
		}

		public override string PropertyNameToGetReturnTargetIDsFromInGetEmailAddresses {
			get {							//this is the property containing the Email Address Datasource.
				return "LeadApplicationID"; 	//this may be the same as PropertyNameToGetSelectionIDsOn but
				//but it could also be from a join
			}
		}

		/// <summary>
		/// this is a function which is used to get the title of the object the email address refers
		/// from the search result list
		/// </summary>
		/// <value></value>
		public override Func<LeadApplicationGuardianPersonQuery, string> BuildEmailAddressTitleFunction {
			get {
				return (ij) => {
					// string.Format writes null as empty. A missing last name gives "Ann " with a
					// trailing space, and both missing give a single space.
					return string.Format("{0} {1}", ij.PersonFirstname, ij.PersonLastname);
				};
			}
		}


		public override string ParentIDPropertyName {
			get { return "LeadApplicationID"; }
		}

		public override int ParentSystemClassID {
			// A new instance is built on every read only to ask its system class id. It has to
			// stay the class whose id LeadApplicationID holds.
			get { return new Galsanex.Platform.Application.LeadApplication().GetSystemClassId(); }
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

		public override Type ViewTypeForTemplateHints {
			get {
				return typeof(LeadApplicationView);
			}
		}
	}//eoc
}//eon
