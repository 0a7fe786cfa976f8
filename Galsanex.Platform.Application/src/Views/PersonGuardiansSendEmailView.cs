using Galsanex.Common.Lib.Validation;
using Galsanex.Common.Lib;
namespace Galsanex.Platform.Application.Views {
	using Galsanex.Platform.Application.Datasources;
	using System;
	using System.Collections.Generic;
	using System.Linq;
	using Galsanex.Common.Lib;
	using Galsanex.Common.Lib.Validation;

	/// <summary>
	/// The key is a string literal, so the compiler does not check it, and it does not follow a
	/// class rename.
	/// </summary>
	[JalmeVo.APIs.App.BigSIScriptable( "person_guardians_send_email_view")]

	public class PersonGuardiansSendEmailView : SendEmailViewBase<PersonGuardiansStandardQueryFull> {
		public override string FormTitle {
			get {
				return "Send Email to Guardians of People";
			}
		}

		/// <summary>
		/// this is the name of the property on this form which should be used to get the selection ids
		/// we presume that these ids map directly to the datasource.
		/// </summary>
		/// <value></value>
		public override string PropertyNameToGetSelectionIDsOn {
			// PersonID serves as selection id, return target and parent id, so each address maps
			// back to the person whose guardians are shown.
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
			// The address is read from DefaultEmailAddressTitle, named as a string; renaming it on
			// PersonGuardiansStandardQueryFull is not caught at compile time.
			get {
				//this may be the same as PropertyNameToGetSelectionIDsOn but
				//but it could also be from a join
				return "DefaultEmailAddressTitle";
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
		public override Func<PersonGuardiansStandardQueryFull, string> BuildEmailAddressTitleFunction {
			get {
				return (p) => {
					// Null names format as empty: Firstname "Ann" with a null Lastname gives "Ann
					// ".
					return string.Format("{0} {1}", p.Firstname, p.Lastname);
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
				// A new instance is created on every read just to get the system class id that
				// pairs with PersonID.
				return new Galsanex.Platform.Application.Person().GetSystemClassId();
			}
		}
		public override Type ViewTypeForTemplateHints {
			get {
				return typeof(PersonView);
			}
		}
	}//eoc
}//eon
