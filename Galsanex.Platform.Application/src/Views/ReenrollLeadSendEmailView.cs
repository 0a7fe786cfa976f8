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
	[JalmeVo.APIs.App.BigSIScriptable( "reenroll_lead_send_email_view")]

	public class ReenrollLeadSendEmailView : SendEmailViewBase<ReenrollLeadStandardQuery> {
		public override string FormTitle {
			get {
				return "Send Email to Lead Relatives";
			}
		}

		/// <summary>
		/// this is the name of the property on this form which should be used to get the selection ids
		/// we presume that these ids map directly to the datasource.
		/// </summary>
		/// <value></value>
		public override string PropertyNameToGetSelectionIDsOn {
			get {
				//this is generally set to the PK name of the object
				//that the ids are coming from. e.g., AddressPermissionID
				return "LeadID";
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
				// Return ids come from LeadJoinPersonID, not LeadID, so each address maps back to
				// its lead-person row. One lead with two relatives gives two distinct ids.
				return "LeadJoinPersonID"; 	//this may be the same as PropertyNameToGetSelectionIDsOn but
				//but it could also be from a join
			}
		}

		/// <summary>
		/// this is a function which is used to get the title of the object the email address refers
		/// from the search result list
		/// </summary>
		/// <value></value>
		public override Func<ReenrollLeadStandardQuery, string> BuildEmailAddressTitleFunction {
			get {
				return (ij) => {
					// string.Format writes null as empty: a null last name gives "Ann ".
					return string.Format("{0} {1}", ij.PersonFirstname, ij.PersonLastname);
				};
			}
		}

		public override string ParentIDPropertyName {
			get { return "LeadID"; }
		}

		public override int ParentSystemClassID {
			// A new instance is built on every read just to get the class id that pairs with
			// LeadID.
			get { return new Galsanex.Platform.Application.Lead().GetSystemClassId(); }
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
				return typeof(LeadView);
			}
		}
	}//eoc
}//eon
