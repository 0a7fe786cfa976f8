using System;
using System.Collections.Generic;
using System.Linq;
using Galsanex.Platform.Application.Datasources;
using Galsanex.Common.Lib;
using Galsanex.Common.Lib.Validation;
namespace Galsanex.Platform.Application.Views {
	/// <summary>
	/// The key is a string literal, so renaming this class leaves it unchanged, and the compiler
	/// never checks it.
	/// </summary>
	[JalmeVo.APIs.App.BigSIScriptable( "email_address_send_email_view")]

	public class EmailAddressSendEmailView : SendEmailViewBase<EmailAddressStandardQuery> {
		public override string FormTitle {
			get {
				return "Send Email to Email Addresses";
			}
		}



		/// <summary>
		/// this is the name of the property on this form which should be used to get the selection ids
		/// we presume that these ids map directly to the datasource.
		/// </summary>
		/// <value></value>
		public override string PropertyNameToGetSelectionIDsOn {
			// This is a name in a string, not a member reference, so renaming EmailAddressID on
			// EmailAddressStandardQuery is not caught at compile time.
			get {
				//this is generally set to the PK name of the object
				//that the ids are coming from. e.g., AddressPermissionID
				return "EmailAddressID";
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
				return "Email";
			}
		}

		public override string PropertyNameToGetReturnTargetIDsFromInGetEmailAddresses {
			get {							//this is the property containing the Email Address Datasource.
				// This is the same field as the selection ids, so each address maps back to the
				// selected email address record itself.
				return "EmailAddressID"; 	//this may be the same as PropertyNameToGetSelectionIDsOn but
				//but it could also be from a join
			}
		}

		/// <summary>
		/// this is a function which is used to get the title of the object the email address refers
		/// from the search result list
		/// </summary>
		/// <value></value>
		public override Func<EmailAddressStandardQuery, string> BuildEmailAddressTitleFunction {
			get {
				return (e) => {
					// ParentTitle is passed through as is, so a null there stays null.
					return e.ParentTitle;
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
			// Null here goes with 0 from ParentSystemClassID: this screen names no parent record.
			get { return null; }
		}	
		
		public override int ParentSystemClassID {
			get { return 0; }
		}

		public override Type ViewTypeForTemplateHints {
			get {
				return typeof(EmailAddressView);
			}
		}
	}//eod
}//eon
