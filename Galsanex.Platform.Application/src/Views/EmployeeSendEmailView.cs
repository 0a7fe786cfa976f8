using System;
using System.Collections.Generic;
using System.Linq;
using Galsanex.Platform.Application.Datasources;
using Galsanex.Common.Lib;
using Galsanex.Common.Lib.Validation;
namespace Galsanex.Platform.Application.Views {
	/// <summary>
	/// The key is a string literal, not checked by the compiler, and it stays put if the class is
	/// renamed.
	/// </summary>
	[JalmeVo.APIs.App.BigSIScriptable( "employee_send_email_view")]

	public class EmployeeSendEmailView : SendEmailViewBase<EmployeesQuery> {
		public override string FormTitle {
			get {
				return "Send Email to Employees";
			}
		}

		/// <summary>
		/// this is the name of the property on this form which should be used to get the selection ids
		/// we presume that these ids map directly to the datasource.
		/// </summary>
		/// <value></value>
		public override string PropertyNameToGetSelectionIDsOn {
			// Selection and return target use EmployeeID, while the parent below is given by
			// PersonID.
			get {
				//this is generally set to the PK name of the object
				//that the ids are coming from. e.g., AddressPermissionID
				return "EmployeeID";
			}
		}

		/// <summary>
		/// this is the name of the property which contains an email address field
		/// </summary>
		/// <value></value>
		public override string PropertyNameToGetEmailAddressFrom {
			// DefaultEmailAddressTitle is named as a string; renaming it on EmployeesQuery is not
			// caught at compile time.
			get {
				//this may be the same as PropertyNameToGetSelectionIDsOn but
				//but it could also be from a join
				return "DefaultEmailAddressTitle";
			}
		}

		public override string PropertyNameToGetReturnTargetIDsFromInGetEmailAddresses {
			get {							//this is the property containing the Email Address Datasource.
				return "EmployeeID"; 	//this may be the same as PropertyNameToGetSelectionIDsOn but
				//but it could also be from a join
			}
		}

		/// <summary>
		/// this is a function which is used to get the title of the object the email address refers
		/// from the search result list
		/// </summary>
		/// <value></value>
		public override Func<EmployeesQuery, string> BuildEmailAddressTitleFunction {
			get {
				return (p) => {
					// string.Format writes null as empty, so a missing first name gives " Lee",
					// with a leading space.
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
				// The parent is named by PersonID, not EmployeeID. It goes with the Person class
				// id and PersonView below, so all three have to change together.
				return "PersonID";
			}
		}

		public override int ParentSystemClassID {
			get {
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
