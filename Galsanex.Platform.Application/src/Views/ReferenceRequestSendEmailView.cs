using System;
using System.Collections.Generic;
using System.Linq;
using Galsanex.Platform.Application.Datasources;
using Galsanex.Common.Lib;
using Galsanex.Common.Lib.Validation;
namespace Galsanex.Platform.Application.Views {
	using Galsanex.Common.Admin.Views;
	using Galsanex.Common.Lib;
	using Galsanex.Common.Lib.Validation;
	using Galsanex.Platform.Application.Datasources;
	using System;
	using System.Linq;
	using System.Linq.Expressions;
	using JalmeVo.APIs.App;

	/// <summary>
	/// The key is a string literal, unchecked by the compiler and unaffected by a class rename.
	/// </summary>
	[BigSIScriptable( "reference_request_send_email_view")]


	public class ReferenceRequestSendEmailView : SendEmailViewBase<ReferenceRequestStandardQuery> {
		public override string FormTitle {
			get {
				return "Send Email to Lead References";
			}
		}



		/// <summary>
		/// this is the name of the property on this form which should be used to get the selection ids
		/// we presume that these ids map directly to the datasource.
		/// </summary>
		/// <value></value>
		public override string PropertyNameToGetSelectionIDsOn {
			// ReferenceRequestID is used for selection, return target and parent, so each address
			// maps back to its own request.
			get {
				//this is generally set to the PK name of the object
				//that the ids are coming from. e.g., AddressPermissionID
				return "ReferenceRequestID";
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
			get {                           //this is the property containing the Email Address Datasource.
				return "ReferenceRequestID";    //this may be the same as PropertyNameToGetSelectionIDsOn but
				//but it could also be from a join
			}
		}

		/// <summary>
		/// this is a function which is used to get the title of the object the email address refers
		/// from the search result list
		/// </summary>
		/// <value></value>
		public override Func<ReferenceRequestStandardQuery, string> BuildEmailAddressTitleFunction {
			get {
				return (ij) => {
					// The title is the address itself; a null address formats as an empty string.
					return string.Format("{0}", ij.PersonEmail);
				};
			}
		}

		public override string ParentIDPropertyName {
			get { return "ReferenceRequestID"; }
		}

		public override int ParentSystemClassID {
			get { return new Galsanex.Platform.Application.ReferenceRequest().GetSystemClassId(); }
		}


		/// <summary>
		/// some views want to override this behavior to add special features (e.g., Monthly reports.)
		/// </summary>
		/// <value></value>
		public override ActionConfiguration SendNow {
			// This override checks the body for the reference form marker before handing over to
			// DoSend.
			get {
				// Selection is required and the first row is picked automatically, so there is
				// always at least one target when the method runs.
				ActionConfiguration ret = new ActionConfiguration {
					Command = "SENDNOW",
					Label = LabelConfiguration.TextAndIcon("Send Now", "tw-icon-sendnewemail"),
					Selection = SelectionConfiguration.IsRequiredAndAutoSelectFirst(), 
					ResetDirty = true,
					Close = true,
					Mask = "Building and Sending emails...",
					CausesDataChange = true,
					OperatingOnTypes = new List<Type>() { typeof(Email)},
					Method = MethodConfiguration.LambdaMethod(
						(p) => {
							ValidationResultCollection v = ValidationResultCollection.Success;

							// EmailType is compared with ==, which is case sensitive, so "html" or
							// null falls through to the error branch.
							var type = p.GetValueOr<string>("EmailType", null);
							// Body starts empty, so an unknown type also fails the body check. For
							// example, type "Markdown" yields two results, one for type and one
							// for body.
							string body = "";
							// Only the body for the chosen type is read; the other two bodies are
							// never checked.
							if (type == "Html")
								body = p.GetValueOr<string>("EmailBodyHtml", null);
							else if (type == "Plaintext")
								body = p.GetValueOr<string>("EmailBodyPlainText", null);
							else if (type == "Template")
								body = p.GetValueOr<string>("EmailBodyTemplate", null);
							else
								v.AddResult("Type of Email", "The Type of Email selected is not HTML, Plain Text, or Template and has not been implemented. #87YSE5G7HY8WE4F7H8");


							// Contains is ordinal and case sensitive, so "{{linkToReferenceForm}}"
							// does not count. A body without the exact marker is refused.
							if (string.IsNullOrEmpty(body))
								v.AddResult("Body", "Email Must Contain a Body");
							else if (!body.Contains("{{LinkToReferenceForm}}"))
								v.AddResult("Body", "Email Must Contain at least one {{LinkToReferenceForm}} Marker");

							// DoSend runs only when every check passed; otherwise the collected
							// results are returned and nothing is sent.
							if (v.WasSuccessful)
								return this.DoSend(p, true);
							else
								return v;

							}
							)
					
				};
				return ret;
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

		public override Type ViewTypeForTemplateHints {
			get {
				return typeof(ReferenceRequestView);
			}
		}
	}//eoc
}//eon
