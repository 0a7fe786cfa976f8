using System;
using System.Collections.Generic;
using System.Linq;
using Galsanex.Platform.Application.Datasources;
using Galsanex.Common.Lib;
using Galsanex.Common.Lib.Validation;
namespace Galsanex.Platform.Application.Views {
	/// <summary>
	/// The key is a string literal. The form title is the same text as in other views, so only the
	/// key and the query type set this one apart.
	/// </summary>
	[JalmeVo.APIs.App.BigSIScriptable( "person_mpf_request_responsible_send_email_view")]

	public class PersonMPFRequestResponsibleSendEmailView : SendEmailViewBase<PersonMPFRequestResponsiblePersonQuery> {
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
			// Selection, return target and parent all use MultiPartFormRequestID, so each address
			// maps back to the request, not to the person.
			get {
				//this is generally set to the PK name of the object
				//that the ids are coming from. e.g., AddressPermissionID
				return "MultiPartFormRequestID";
			}
		}

		/// <summary>
		/// this is the name of the property which contains an email address field
		/// </summary>
		/// <value></value>
		public override string PropertyNameToGetEmailAddressFrom {
			// The address comes from the responsible person's field, named as a string; renaming
			// it on PersonMPFRequestResponsiblePersonQuery is not caught at compile time.
			get {
				//this may be the same as PropertyNameToGetSelectionIDsOn but
				//but it could also be from a join
				return "ResponsiblePersonEmail";
			}
		}

		public override string PropertyNameToGetReturnTargetIDsFromInGetEmailAddresses {
			get {							//this is the property containing the Email Address Datasource.
				return "MultiPartFormRequestID"; 	//this may be the same as PropertyNameToGetSelectionIDsOn but
				//but it could also be from a join
			}
		}

		/// <summary>
		/// this is a function which is used to get the title of the object the email address refers
		/// from the search result list
		/// </summary>
		/// <value></value>
		public override Func<PersonMPFRequestResponsiblePersonQuery, string> BuildEmailAddressTitleFunction {
			get {
				return (ij) => {
					// Null names format as empty: ResponsiblePersonFirstname "Ann" with a null
					// last name gives "Ann ".
					return string.Format("{0} {1}", ij.ResponsiblePersonFirstname, ij.ResponsiblePersonLastname);
				};
			}
		}

		public override string ParentIDPropertyName {
			get { return "MultiPartFormRequestID"; }
		}

		public override int ParentSystemClassID {
			// A new instance is created on every read just to ask its system class id, which pairs
			// with MultiPartFormRequestID.
			get { return new Galsanex.Platform.Application.MultiPartFormRequest().GetSystemClassId(); }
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
				return typeof(MultiPartFormRequestView);
			}
		}
	}//eoc
}//eon
