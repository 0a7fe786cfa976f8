using System;
using System.Collections.Generic;
using System.Linq;
using Galsanex.Platform.Application.Datasources;
using Galsanex.Common.Lib;
using Galsanex.Common.Lib.Validation;
namespace Galsanex.Platform.Application.Views {
	/// <summary>
	/// The key is a string literal: renaming the class leaves it unchanged, and the compiler does
	/// not check it.
	/// </summary>
	[JalmeVo.APIs.App.BigSIScriptable( "lead_contract_responsible_send_email_view")]

	public class LeadContractResponsibleSendEmailView : SendEmailViewBase<LeadContractResponsiblePersonQuery> {
		public override string FormTitle {
			get {
				return "Send Email to Person Responsible";
			}
		}

		/// <summary>
		/// this is the name of the property on this form which should be used to get the selection ids
		/// we presume that these ids map directly to the datasource.
		/// </summary>
		/// <value></value>
		public override string PropertyNameToGetSelectionIDsOn {
			// LeadContractID is used for selection, return target and parent, so each address maps
			// back to the contract, not to the person.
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
			// PersonEmail is named as a string and must exist on
			// LeadContractResponsiblePersonQuery; a rename there is not caught when building.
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
		public override Func<LeadContractResponsiblePersonQuery, string> BuildEmailAddressTitleFunction {
			get {
				return (ij) => {
					// string.Format writes null as empty, so a null Lastname gives "Ann ", with a
					// trailing space.
					return string.Format("{0} {1}", ij.PersonFirstname, ij.PersonLastname);
				};
			}
		}

		public override string ParentIDPropertyName {
			get { return "LeadContractID"; }
		}

		public override int ParentSystemClassID {
			// A new instance is built on every read only to ask its system class id, which must
			// match what LeadContractID points at.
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
