using System;
using System.Collections.Generic;
using System.Linq;
using Galsanex.Platform.Application.Datasources;
using Galsanex.Common.Lib;
using Galsanex.Common.Lib.Validation;
namespace Galsanex.Platform.Application.Views {
	/// <summary>
	/// The key is a string literal, not checked by the compiler. The title text is shared with
	/// other views, so the key and the query type are what tell this one apart.
	/// </summary>
	[JalmeVo.APIs.App.BigSIScriptable( "enrollment_mpf_request_responsible_send_email_view")]

	public class EnrollmentMPFRequestResponsibleSendEmailView : SendEmailViewBase<EnrollmentMPFRequestResponsiblePersonQuery> {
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
			// MultiPartFormRequestID serves as selection id, return target and parent id, so all
			// three have to stay the same field.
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
			// This is a property name in a string. It must exist on
			// EnrollmentMPFRequestResponsiblePersonQuery, and a rename there is not caught when
			// building.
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
		public override Func<EnrollmentMPFRequestResponsiblePersonQuery, string> BuildEmailAddressTitleFunction {
			get {
				return (ij) => {
					// string.Format turns null into empty: a missing first name gives " Lee", with
					// a leading space.
					return string.Format("{0} {1}", ij.ResponsiblePersonFirstname, ij.ResponsiblePersonLastname);
				};
			}
		}

		public override string ParentIDPropertyName {
			get { return "MultiPartFormRequestID"; }
		}

		public override int ParentSystemClassID {
			// A new instance is built on every read only to read its system class id, which has to
			// match the type MultiPartFormRequestID names.
			get { return new MultiPartFormRequest().GetSystemClassId(); }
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
