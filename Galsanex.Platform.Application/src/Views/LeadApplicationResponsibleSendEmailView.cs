using System;
using System.Collections.Generic;
using System.Linq;
using Galsanex.Platform.Application.Datasources;
using Galsanex.Common.Lib;
using Galsanex.Common.Lib.Validation;
namespace Galsanex.Platform.Application.Views {
	/// <summary>
	/// The key is a string literal. Renaming the class does not change it, and the compiler does
	/// not check it.
	/// </summary>
	[JalmeVo.APIs.App.BigSIScriptable( "lead_application_responsible_send_email_view")]

	public class LeadApplicationResponsibleSendEmailView : SendEmailViewBase<LeadApplicationResponsiblePersonQuery> {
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
			// Selection, return target and parent all use LeadApplicationID, so each address maps
			// back to its application rather than to the person.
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
			// PersonEmail is named as a string and must exist on
			// LeadApplicationResponsiblePersonQuery; a rename there is not caught at compile time.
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
		public override Func<LeadApplicationResponsiblePersonQuery, string> BuildEmailAddressTitleFunction {
			get {
				return (ij) => {
					// Null names format as empty: Firstname "Ann" with a null Lastname gives "Ann
					// ", with a trailing space.
					return string.Format("{0} {1}", ij.PersonFirstname, ij.PersonLastname);
				};
			}
		}

		public override string ParentIDPropertyName {
			get { return "LeadApplicationID"; }
		}

		public override int ParentSystemClassID {
			// A new instance is built on every read just to get its system class id, which has to
			// match the record LeadApplicationID points at.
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
