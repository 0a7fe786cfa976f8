using System;
using System.Collections.Generic;
using System.Linq;
using Galsanex.Platform.Application.Datasources;
using Galsanex.Common.Lib;
using Galsanex.Common.Lib.Validation;
namespace Galsanex.Platform.Application.Views {
	/// <summary>
	/// The key is a string literal, so it is neither renamed with the class nor checked by the
	/// compiler.
	/// </summary>
	[JalmeVo.APIs.App.BigSIScriptable( "lead_contract_guardians_send_email_view")]

	public class LeadContractGuardiansSendEmailView : SendEmailViewBase<LeadContractGuardiansStandardQuery> {
		public override string FormTitle {
			get {
				return "Send Email to Lead Contract Guardians";
			}
		}

		/// <summary>
		/// this is the name of the property on this form which should be used to get the selection ids
		/// we presume that these ids map directly to the datasource.
		/// </summary>
		/// <value></value>
		public override string PropertyNameToGetSelectionIDsOn {
			// LeadContractID is used for selection, return target and parent, so every guardian of
			// one contract maps back to that same contract id.
			get {
				//this is generally set to the PK name of the object
				//that the ids are coming from. e.g., AddressPermissionID
				return "LeadContractID";
			}
		}

		/// <summary>
		/// this is the name of the property which contains an email address field
		/// </summary>
		/// <value></value>
		public override string PropertyNameToGetEmailAddressFrom {
			// This is a name in a string, so it must match a property on
			// LeadContractGuardiansStandardQuery. Renaming it there is not caught when building.
			get {
				//this may be the same as PropertyNameToGetSelectionIDsOn but
				//but it could also be from a join
				return "PersonEmail";
			}
		}

		public override string PropertyNameToGetReturnTargetIDsFromInGetEmailAddresses {
			get {							//this is the property containing the Email Address Datasource.
				return "LeadContractID"; 	//this may be the same as PropertyNameToGetSelectionIDsOn but
				//but it could also be from a join
			}
		}

		/// <summary>
		/// this is a function which is used to get the title of the object the email address refers
		/// from the search result list
		/// </summary>
		/// <value></value>
		public override Func<LeadContractGuardiansStandardQuery, string> BuildEmailAddressTitleFunction {
			get {
				return (ij) => {
					// string.Format writes null as empty, so a guardian with no first name shows
					// as " Lee", with a leading space.
					return string.Format("{0} {1}", ij.PersonFirstname, ij.PersonLastname);
				};
			}
		}

		public override string ParentIDPropertyName {
			get { return "LeadContractID"; }
		}

		public override int ParentSystemClassID {
			// A fresh instance is created on every read to ask its system class id, which has to
			// match the record type LeadContractID names.
			get { return new Galsanex.Platform.Application.LeadContract().GetSystemClassId(); }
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
				return typeof(LeadContractView);
			}
		}
	}//eoc
}//eon
