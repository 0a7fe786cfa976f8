/*
 * Defines the My Account screen as a set of states, actions and layouts, each found by its command
 * name. The EDIT state gathers the logged-in user's membership, person and single sign-on details
 * into a parameter dictionary whose keys match the DataFields of EDITFORM. In that form, HasAPE,
 * Facebook, Google and HasAdminAccess decide which sections and buttons are visible. A separate
 * reset-password path starts at RESETPASSWORD with a ticket from the query string and shows
 * RESETPASSWORDFORM. From there it runs DoResetPassword, which on success moves to
 * RESETPASSWORDSUCCESS and carries Location forward. Edit and EditForm build a new object on each
 * access, so the variants derived from them rename and change their own copy.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web;
using System.Web.Security;
using Galsanex.Common.Admin.Views;
using Galsanex.Common.Lib;
using Galsanex.Common.Lib.Linq;
using Galsanex.Common.Lib.Tickets;
using Galsanex.Common.Lib.Validation;
using Galsanex.Platform.Application;

namespace Galsanex.Platform.Application.Views
{
	[PublicView]
	[DoNotCacheView]
	public class MyAccountView : ViewConfiguration
	{
		#region properties

		/// <summary>
		/// Set by the RESETPASSWORD state to an explanation when the ticket is no longer valid, and
		/// left null otherwise. The reset form shows either this text or the password inputs,
		/// depending on whether it is null.
		/// </summary>
		[DataField]
		public string AlreadyMessage { get; set; }

		/// <summary>
		/// Carried from DoResetPassword into RESETPASSWORDSUCCESS. There it is reduced by
		/// LocalLocationOrDefault to a local or same-host address, with /portal as the default,
		/// before it becomes a link target.
		/// </summary>
		[DataField]
		public string Location { get; set; }

		[DataField]
		public bool HasAdminAccess { get; set; }

		/// <summary>
		/// Holds finished link markup, so it is marked not to be encoded. The location inside it is
		/// attribute-encoded when ResetPasswordSuccess builds the link.
		/// </summary>
		[DataField]
		[DoNotEncode]
		public string AdminLink { get; set; }

		/// <summary>
		/// True when the user has a single sign-on record whose provider name is Facebook. It
		/// switches the Facebook button between attach and detach.
		/// </summary>
		[DataField]
		public bool Facebook { get; set; }

		/// <summary>
		/// Same as Facebook, for records whose provider name is Google.
		/// </summary>
		[DataField]
		public bool Google { get; set; }

		[DataField]
		public string UserID { get; set; }

		[DataField]
		[NiceName("Username")]
		public string Username { get; set; }

		/// <summary>
		/// Identifier of the reset-password ticket. On first load it can arrive as the id query
		/// parameter, and it is sent back with DoResetPassword.
		/// </summary>
		[DataField]
		public Guid? TicketID { get; set; }

		[DataField]
		[NiceName("Address")]
		public string AddressText { get; set; }

		[DataField]
		[NiceName("Email Address")]
		[Required]
		public string EmailText { get; set; }

		[DataField]
		[NiceName("Phone Number")]
		public string PhoneNumberText { get; set; }

		/// <summary>
		/// True only when the person has a default email address. When false, the form hides the
		/// password, personal, settings and sign-on sections and shows the Missing Information
		/// section instead.
		/// </summary>
		[DataField]
		public bool HasAPE { get; set; }

		[DataField]
		public bool HasName { get; set; }


		/// <summary>
		/// Passed to the address, email and phone subviews as ParentID, together with SystemClassID
		/// as ParentSystemClassID.
		/// </summary>
		[DataField]
		public Guid PersonID { get; set; }

		[DataField]
		public int SystemClassID { get; set; }

		[DataField]
		[NiceName("Old password")]
		public string OldPassword { get; set; }

		/// <summary>
		/// Used both by ChangePassword and by DoResetPassword, with NewPassword2 as the
		/// confirmation copy.
		/// </summary>
		[DataField]
		[NiceName("New Password")]
		public string NewPassword1 { get; set; }

		[DataField]
		[NiceName("Re-enter New Password")]
		public string NewPassword2 { get; set; }

		[DataField]
		[NiceName("First Name")]
		[Required]
		public string Firstname { get; set; }

		[DataField]
		[NiceName("Last Name")]
		[Required]
		public string Lastname { get; set; }

		#endregion

		/// <summary>
		/// Static markup; the double-brace placeholders are filled by name from row data, and their
		/// names match the properties of UserInformation.
		/// </summary>
		[TemplateField]
		public string UserSummary
		{
			get
			{
				return "<div>Username:<h2>{{UserName}}</h2>Name:<h3>{{Firstname}} {{Lastname}}</h3>Email Address:<h4>{{Email}}</h4></div>";
			}
		}

		public ActionConfiguration Close
		{
			get { return ActionLibrary.Close("Close", "Cancel"); }
		}

		/// <summary>
		/// Final step of the ticket-based reset. It resolves the account from the ticket, not from
		/// the current session, then sets the new password and logs that account in. On success it
		/// switches to RESETPASSWORDSUCCESS, passing Location back.
		/// </summary>
		public ActionConfiguration DoResetPassword
		{
			get
			{
				return new ActionConfiguration()
				{
					Command = "DORESETPASSWORD",
					Label = LabelConfiguration.TextAndIcon("Reset Password", "tw-icon-save"),
					Selection = SelectionConfiguration.IsRequiredAndAutoSelectFirst(),
					Mask = "Resetting password...",
					OnSuccessChangeToCommand = "RESETPASSWORDSUCCESS",
					ApplyParametersOnReturn = new List<string> { "Location" },
					Method = MethodConfiguration.LambdaMethod(delegate(ParameterDictionary p)
					{
						var vrs = ValidationResultCollection.Success;
						// TicketID comes from the hidden data field that the RESETPASSWORD state
						// filled in.
						Guid? id = p.GetValueOr("TicketID", (Guid?)null);

						if (id.HasValue)
						{
							//  By doing this everytime it freshens the ticket, so the expiration timer never elapses.
							var data = TicketOffice.Redeem((Guid)id, false, true);

							// A ticket that cannot be redeemed stops the action with an exception
							// rather than a field-level validation result.
							if (data == null)
								throw new Exception("The link you are using has already been used or is expired.");

							//  This is the logic path for resetting our password
							//  a link is double clicked.  So we will log them out here
							//  and make sure they are logged in as who the ticket says
							//  they are supposed to be.

							if (PermissionHelper.CurrentUserID != null)
								WebSecurity.Logout();

							// The username stored in the ticket decides whose password is changed,
							// so the session was logged out just above.
							var un = data.GetValueOr("Username", (string)null);

							if (!string.IsNullOrEmpty(un))
							{
								MembershipUser mu = Membership.GetUser(un);

								if (mu != null)
								{
									string pw1 = p.GetValueOr("NewPassword1", (string)null);
									string pw2 = p.GetValueOr("NewPassword2", (string)null);

									// Both empty fields are reported together. The mismatch check
									// runs only when both are present, so it never adds to a
									// missing-field message.
									if (string.IsNullOrEmpty(pw1))
										vrs.AddResult("NewPassword1", "Please type in your password");
									if (string.IsNullOrEmpty(pw2))
										vrs.AddResult("NewPassword2", "Please re-type your password to verify it is correct");

									if (vrs.WasSuccessful && pw1 != pw2)
										vrs.AddResult("NewPassword2", "Please re-type your password, the two passwords do not match!");

									if (!vrs.WasSuccessful)
										return vrs;

									try
									{
										// ChangePassword needs the current password, which is
										// unknown here. So a new one is generated with
										// ResetPassword and used as the old value. When the
										// account has a password question, the overload that takes
										// an answer is used instead.
										string token = string.IsNullOrEmpty(mu.PasswordQuestion) ? mu.ResetPassword() : mu.ResetPassword("because");
										mu.ChangePassword(token, pw1);

										//  The changePassword in Membership does not throw an exception, so,
										//  it might return 'true' and still not have changed the password
										//  because it violates a minumum length, character, etc.
										//  By calling this function it will throw an exception if it
										//  does not comply with the configured rule.
										WebSecurity.CheckForInvalidPassword(un, pw1);
										// Logging in comes after the rule check, so the user is
										// signed in only when the new password passed it.
										WebSecurity.Login(un, pw1);

										// Redeemed again once the change and login have succeeded.
										// This second result, not the first, becomes vrs.Data
										// below.
										data = TicketOffice.Redeem((Guid)id, false);
									}
									catch (Exception e)
									{
										// Any exception from the reset, change, rule check, login
										// or second redeem becomes an error on NewPassword1, with
										// its message after a line break.
										vrs.AddResult("NewPassword1", string.Format("Sorry, we're unable to change your password because:<br/>{0}", e.Message));
									}

									if (vrs.WasSuccessful)
										vrs.Data = data;
								}
							}
						}

						return vrs;

					})
				};
			}


		}

		/// <summary>
		/// Changes the password of the logged-in user. The old password must be supplied, and the
		/// rules are checked before the membership provider is called.
		/// </summary>
		public ActionConfiguration ChangePassword
		{
			get
			{
				return new ActionConfiguration()
				{
					Command = "CHANGEPASSWORD",
					CausesDataChange = true,
					ResetDirty = true,
					Selection = SelectionConfiguration.IsRequiredAndAutoSelectFirst(),
					OperatingOnTypes = new List<Type> { typeof(Views.MyAccountView) },
					Label = LabelConfiguration.TextAndIcon("Change Password", "tw-icon-save"),
					Mask = "Changing password...",
					Method = MethodConfiguration.LambdaMethod(delegate(ParameterDictionary p)
					{
						var res1 = ValidationResultCollection.Success;

						// Requires a logged-in user; without one the action throws instead of
						// returning validation results.
						MembershipUser mu = PermissionHelper.GetUser();

						if (mu == null)
							throw new Exception("Please log in to change your password!");

						// These checks run in order, and each returns a single-message result. So
						// only the first problem found is reported: missing old password, then a
						// missing new value, then a mismatch, then length.
						string oldpw = p.GetValueOr("OldPassword", (string)null);
						if (string.IsNullOrEmpty(oldpw))
							return ValidationResultCollection.CreateException("Please enter your old password.");

						string newpw1 = p.GetValueOr("NewPassword1", (string)null);
						string newpw2 = p.GetValueOr("NewPassword2", (string)null);

						if (string.IsNullOrEmpty(newpw1) || string.IsNullOrEmpty(newpw2))
							return ValidationResultCollection.CreateException("Please enter your new password into both boxes! (One of them is missing)");

						if (newpw1 != newpw2)
							return ValidationResultCollection.CreateException("Please re-enter your new password, the new password values did not match!");

						// Example: with a configured minimum of 8, a 7-character password returns
						// "Your new password must be at least 8 characters long." The provider is
						// never called.
						if (newpw1.Length < Membership.MinRequiredPasswordLength)
							return ValidationResultCollection.CreateException
							(string.Format("Your new password must be at least {0} characters long.",
								Membership.MinRequiredPasswordLength));

						bool result = false;
						try
						{
							// Runs before ChangePassword, so a password that breaks the configured
							// rules throws InvalidPasswordException and the stored password stays
							// unchanged.
							WebSecurity.CheckForInvalidPassword(mu.UserName, newpw1);
							// Membership's ChangePassword returns false instead of throwing when
							// the old password does not match, hence the message about the old
							// password.
							result = mu.ChangePassword(oldpw, newpw1);
							if (!result)
								return ValidationResultCollection.CreateException("Your password could not be changed!  Did you type in the correct Old Password?");

							// The message and the alert are reached only after ChangePassword
							// returned true.
							res1.Message = "Your password was changed successfully!";
							//  We have had our helpdesk receive an answer/response to the alert email.
							//  We do not want a response/reply to the person to be there. We want
							//  our people to sent reports to the helpdesk for responses.  Otherwise
							//  they may accidently send secure/personal information [login, whatever]
							//  to someone outside of the school [if an imposter joins them].
							PasswordChangeAlert.SendAlerts(mu.UserName);
						}
						catch (InvalidPasswordException ipe)
						{
							// Only InvalidPasswordException is turned into a field error. Other
							// exceptions pass out of the action.
							res1.AddResult("NewPassword1", string.Format("Unable to change password because:<br/>{0}", ipe.Message));
						}

						return (res1);
					})
				};
			}
		}

		/// <summary>
		/// Fills in missing contact details and names from the Missing Information section. On
		/// success it switches back to EDIT, which recomputes HasAPE.
		/// </summary>
		public ActionConfiguration UpdateAPE
		{
			get
			{
				return new ActionConfiguration()
				{
					Command = "UPDATEAPE",
					Label = LabelConfiguration.TextAndIcon("Update Address, Phone, and Email", "tw-icon-save"),
					CausesDataChange = true,
					OnSuccessChangeToCommand = "EDIT",
					OperatingOnTypes = new List<Type> { typeof(Views.MyAccountView) },
					Selection = SelectionConfiguration.IsRequiredAndAutoSelectFirst(),
					Mask = "Updating information....",
					Method = MethodConfiguration.LambdaMethod(delegate(ParameterDictionary p)
					{
						var vrs = ValidationResultCollection.Success;

						var uid = PermissionHelper.CurrentUserID;

						Person person = Person.App.GetLoggedInPerson();

						string email = p.GetValueOr("EmailText", (string)null);
						string address = p.GetValueOr("AddressText", (string)null);
						string phone = p.GetValueOr("PhoneNumberText", (string)null);
						string first = p.GetValueOr("Firstname", (string)null);
						string last = p.GetValueOr("Lastname", (string)null);

						//  we need to require an email address
						if (string.IsNullOrEmpty(email))
							vrs.AddResult("EmailText", "Please provide an email.");

						// SetPrimaryAPE is called only when the email check passed, and its
						// results are merged into the same collection with +=.
						if (vrs.WasSuccessful)
						{
							vrs += Person.App.SetPrimaryAPE(person.PersonID, address, phone, email, first, last);
						}

						return (vrs);
					})
				};
			}
		}

		/// <summary>
		/// Icon-only save that writes the posted first and last name onto the logged-in person.
		/// </summary>
		public ActionConfiguration Save
		{
			get
			{
				return new ActionConfiguration()
				{
					Command = "SAVE",
					Label = LabelConfiguration.IconOnly("tw-icon-save"),
					Selection = SelectionConfiguration.IsRequiredAndAutoSelectFirst(),
					Method = MethodConfiguration.LambdaMethod
					(
						delegate(ParameterDictionary p)
						{
							// Without a logged-in person, the else branch throws instead of
							// returning a result.
							var lip = Person.App.GetLoggedInPerson();

							if (lip != null)
							{
								string first = p.GetValueOr("Firstname", (string)null);
								string last = p.GetValueOr("Lastname", (string)null);

								lip.Firstname = first;
								lip.Lastname = last;

								// The result of Person.App.Update is returned directly as the
								// action result.
								return Person.App.Update(lip);
							}
							else
								throw new Exception("Unable to get the logged-in person!");
						}
					)
				};
			}
		}
		/// <summary>
		/// Calls DetachFacebook on UserSingleSignOn.App by name. Refresh reloads the view so the
		/// Facebook flag and its buttons update.
		/// </summary>
		public ActionConfiguration DetachFacebook
		{
			get
			{
				return new ActionConfiguration()
				{
					Command = "DETACHFACEBOOK",
					Label = LabelConfiguration.TextOnly("<i class='icon-chain-broken'></i><br />Detach Facebook"),
					Method = MethodConfiguration.MethodInvoke(typeof(Galsanex.Platform.Application.UserSingleSignOn.App), "DetachFacebook"),
					Refresh = true
				};
			}
		}
		/// <summary>
		/// Same as DetachFacebook, for the Google link.
		/// </summary>
		public ActionConfiguration DetachGoogle
		{
			get
			{
				return new ActionConfiguration()
				{
					Command = "DETACHGOOGLE",
					Label = LabelConfiguration.TextOnly("<i class='icon-chain-broken'></i><br />Detach Google"),
					Method = MethodConfiguration.MethodInvoke(typeof(Galsanex.Platform.Application.UserSingleSignOn.App), "DetachGoogle"),
					Refresh = true
				};
			}
		}

		#region StateConfigurations

		/// <summary>
		/// Same data as EDIT, but it pairs with the portal layout.
		/// </summary>
		public StateConfiguration EditForPortal
		{
			get
			{
				// Edit builds a new StateConfiguration on each access, so changing Command and
				// LayoutCommand here leaves EDIT itself unchanged.
				var sc = this.Edit;
				sc.Command = "EDITFORPORTAL";
				sc.LayoutCommand = "EDITFORPORTALFORM";
				return sc;
			}
		}

		/// <summary>
		/// Same data as EDIT, paired with the layout whose back button is replaced by Close.
		/// </summary>
		public StateConfiguration EditWithBack
		{
			get
			{
				var sc = this.Edit;
				sc.Command = "EDITWITHBACK";
				sc.LayoutCommand = "EDITWITHBACKFORM";
				return sc;
			}
		}

		/// <summary>
		/// Loads the account data for every EDIT variant. The keys of ret1 line up with the
		/// DataFields of EditForm.
		/// </summary>
		public StateConfiguration Edit
		{
			get
			{
				StateConfiguration ret = new StateConfiguration()
				{
					Command = "EDIT",
					OperatingOnTypes = new List<Type> { typeof(Views.MyAccountView) },
					Mask = "Loading My Account...",
					LayoutCommand = "EDITFORM",
					Method = MethodConfiguration.LambdaMethod(delegate(ParameterDictionary p)
					{
						// Login is checked here in the state itself, and RequiresSecurity is
						// thrown when nobody is logged in.
						if (!PermissionHelper.LoggedIn)
							throw new RequiresSecurity();

						MembershipUser mu = PermissionHelper.CurrentUser;
						ParameterDictionary ret1 = new ParameterDictionary()
						{
							{ "UserID" , PermissionHelper.CurrentUserID },
							{ "Username" , PermissionHelper.CurrentUserName },
							{ "HasAdminAccess" , PermissionHelper.CurrentHasAdminAccess() }
						};

						// Unlike the actions, which use GetLoggedInPerson, this call may create a
						// person record for the user.
						Person lip = Person.App.GetLoggedInPersonOrCreateFor();

						if (lip != null)
						{
							// The full record is needed for the person's email addresses, which
							// the basic logged-in person does not carry here.
							Person.Full per = Person.App.GetFull(lip.PersonID, false);

							if (lip != null)
							{
								ret1.Add("PersonID", per.PersonID);
								ret1.Add("Firstname", per.Firstname);
								var sso = UserSingleSignOn.App.GetByUserID((Guid)PermissionHelper.CurrentUserID, null);

								// The Facebook and Google keys are added only when a sign-on list
								// comes back. Otherwise they are absent from the data.
								if (sso != null)
								{
									var faceboook = sso.Where(x => x.ProviderName == "Facebook").FirstOrDefault();
									ret1.Add("Facebook", faceboook != null);
									var google = sso.Where(x => x.ProviderName == "Google").FirstOrDefault();
									ret1.Add("Google", google != null);
								}
								// A last name of exactly "Unknown" is sent as empty, so the name
								// field shows blank instead of that value.
								if (per.Lastname == "Unknown")
									ret1.Add("Lastname", "");
								else
									ret1.Add("Lastname", per.Lastname);


								// HasAPE becomes true only when a default email exists. Example:
								// addresses present but none marked Default gives HasAPE false and
								// no EmailText. A null address list gives HasAPE false, with
								// EmailText taken from the membership user when there is one.
								var hasAPE = false;
								if (per.EmailAddresses != null)
								{
									var den = per.EmailAddresses.Where(x => x.Default).FirstOrDefault();

									if (den != null)
									{
										ret1.Add("EmailText", den.Email);
										hasAPE = true;
									}
								}
								else
								{
									if (mu != null)
										ret1.Add("EmailText", mu.Email);
								}
								ret1.Add("HasAPE", hasAPE);

								// Sent on to the subviews as ParentSystemClassID through the
								// ParameterMap in EditForm.
								ret1.Add("SystemClassID", lip.GetSystemClassId());
							}
						}

						return ret1;
					})

				};


				return ret;
			}
		}

		/// <summary>
		/// Entry point of the reset link. IncludeQueryString lets the ticket id arrive from the
		/// link's query string. The ticket is only checked here; it is redeemed later by
		/// DoResetPassword.
		/// </summary>
		public StateConfiguration ResetPassword
		{
			get
			{
				return new StateConfiguration()
				{
					Command = "RESETPASSWORD",
					LayoutCommand = "RESETPASSWORDFORM",
					IncludeQueryString = true,
					Method = MethodConfiguration.LambdaMethod(delegate(ParameterDictionary p)
					{

						string message = null;

						// TicketID takes precedence, and the id parameter is the fallback.
						// Example: a fresh link with only id set uses that id; after a round trip
						// TicketID is present and wins.
						Guid? id = p.GetValueOr("TicketID", p.GetValueOr("id", (Guid?)null));

						if (id.HasValue)
						{
							//  Determine if the link they are using has already been used.
							bool valid = TicketOffice.TicketIsValid((Guid)id);

							// An invalid ticket still returns form data, so the page shows
							// AlreadyMessage instead of failing.
							if (!valid)
							{
								message = "The link you followed has already been used or has expired.  Please request a new reset password email.";
							}
							else
							{
								//  This is the logic path for resetting our password
								//  a link is double clicked.  So we will log them out here
								//  and make sure they are logged in as who the ticket says
								//  they are supposed to be.

								if (PermissionHelper.CurrentUserID != null)
									WebSecurity.Logout();
							}

							// The password fields are cleared and TicketID is stored, so
							// DoResetPassword can read it back. Property names match the
							// DataFields of ResetPasswordForm.
							return new { NewPassword1 = "", NewPassword2 = "", TicketID = id, AlreadyMessage = message };
						}
						else
							throw new Exception("Please follow the link that was sent in your email.");
					})
				};
			}
		}

		/// <summary>
		/// Builds the link shown after a successful reset from the Location passed back by
		/// DoResetPassword.
		/// </summary>
		public StateConfiguration ResetPasswordSuccess
		{
			get
			{
				return new StateConfiguration()
				{
					Command = "RESETPASSWORDSUCCESS",
					LayoutCommand = "RESETPASSWORDSUCCESSFORM",
					Method = MethodConfiguration.LambdaMethod(delegate(ParameterDictionary p)
					{
						// A missing or rejected Location falls back to /portal.
						string location = LocalLocationOrDefault(p.GetValueOr("Location", "/portal"), "/portal");
						// The label is picked by the first match in this order. Example:
						// "/admin/home" contains no "portal" but does contain "admin", giving
						// "Admin". A location matching none of the words gives "Portal".
						string appname = location.Contains("portal") ? "Portal" : location.Contains("admin") ? "Admin" : location.Contains("admission") ? "Admissions" : "Portal";

						// The location is attribute-encoded because AdminLink is marked
						// DoNotEncode and is placed into the page as markup.
						string sso = string.Format("<a href='{0}'>" + Galsanex.Common.Lib.RebrandingConfig.SystemName + " {1}</a><br/>", HttpUtility.HtmlAttributeEncode(location), appname);

						// A single row whose AdminLink fills the {{AdminLink}} placeholder in
						// ResetPasswordSuccessForm.
						return new System.Collections.Generic.List<object>()
						{
							new { AdminLink = sso }
						};

					})
				};
			}
		}

		#endregion

		/// <summary>
		/// Returns the location only when it is a root-relative path or an absolute http or https
		/// address on the host of the current request. Anything else gives the fallback.
		/// </summary>
		private static string LocalLocationOrDefault(string location, string fallback)
		{
			if (string.IsNullOrEmpty(location))
				return fallback;

			// A leading single slash counts as local, but "//" and "/\" prefixes are excluded and
			// go on to the absolute-address check.
			if (location.StartsWith("/") && !location.StartsWith("//") && !location.StartsWith("/\\"))
				return location;

			Uri uri;
			// Example: an https address whose host matches the current request host, ignoring
			// case, is returned unchanged. The same address on another host, or with another
			// scheme, falls through to the fallback.
			if (Uri.TryCreate(location, UriKind.Absolute, out uri)
				&& (uri.Scheme == Uri.UriSchemeHttp || uri.Scheme == Uri.UriSchemeHttps))
			{
				var ctx = HttpContext.Current;
				// Without a current HTTP context, absolute addresses are never accepted.
				if (ctx != null && string.Equals(uri.Host, ctx.Request.Url.Host, StringComparison.OrdinalIgnoreCase))
					return location;
			}

			return fallback;
		}

		#region LayoutConfigurations

		/// <summary>
		/// Builds the static part of the success page. Admin users get an admin link, a homepage
		/// link is added when a public website is configured, and the per-request link comes in
		/// through {{AdminLink}}.
		/// </summary>
		public LayoutConfiguration ResetPasswordSuccessForm
		{
			get
			{
				string admLink = "";
				bool hasAdminAccess = PermissionHelper.HasAdminAccess();

				if (hasAdminAccess)
					admLink = @"<a href = ""/admin"">" + Galsanex.Common.Lib.RebrandingConfig.SystemName + " Admin</a>";

				var publicSite = ClientSettingBase<string, Galsanex.Platform.Application.ClientSettings.PublicWebsiteUrl>.GetValue();

				if (!string.IsNullOrEmpty(publicSite))
					admLink += $"<a href='{publicSite}'>Homepage</a><br />";

				// The placeholder is added last, so the dynamic link always follows the admin and
				// homepage links.
				admLink = admLink + "{{AdminLink}}<br />";


				return new FormConfiguration()
				{
					LayoutCommand = "RESETPASSWORDSUCCESSFORM",
					CssClass = "tw-reset-password-success-container",
					DataFields = new List<string> { "Username", "AdminLink", "Location" },
					Items = new List<LayoutFieldConfiguration>
						{
							FieldConfiguration.TemplateField("<h4 class='header blue lighter bigger'>Your password was set successfully and you have been logged-in.</h4>"),
							FieldConfiguration.TemplateField("<p class='tw-reset-to-portal'>" +
														      "<span class='tw-reset-header'>Helpful Links</span><br /><br />" +
															   admLink +
															 "</p>")
						}
				};
			}
		}

		/// <summary>
		/// Shows either the AlreadyMessage text or the password entry block. The two data-awareness
		/// rules use the same value with opposite hide and show types, so only one of them is
		/// visible at a time.
		/// </summary>
		public LayoutConfiguration ResetPasswordForm
		{
			get
			{
				return new FormConfiguration()
				{
					LayoutCommand = "RESETPASSWORDFORM",
					IgnoreDirty = true,
					DataFields = new List<string> { "TicketID", "NewPassword1", "NewPassword2", "AlreadyMessage" },

					Items = new List<LayoutFieldConfiguration>
					{
						FieldConfiguration.TemplateField("{{AlreadyMessage}}").WithDataAwareness(new DataAwareChangeConfiguration
						{
							PropertyName = "AlreadyMessage",
							Value = "null",
							Type = DataAwareChangeTypeEnum.HideWhenValueIs
						}),
						ContainerConfiguration.Horizontal
						(
							SizeConfiguration.AnchorValue(100),
							new List<LayoutFieldConfiguration>
							{
								ContainerConfiguration.Horizontal
								(
									SizeConfiguration.AnchorValue(100),
									new List<LayoutFieldConfiguration>
									{
										FieldConfiguration.TemplateField("<h4 class='header blue lighter bigger'>Please enter your new password</h4>")
											.WithCssClass("tw-reset-password-title"),
										FieldConfiguration.Password("NewPassword1"),
										FieldConfiguration.Password("NewPassword2"),
										FieldConfiguration.Button("DoResetPassword").WithENTER().WithCssClass("tw-reset-password-btn")
									})
									.WithCssClass("tw-reset-password-form")
							}
						).WithDataAwareness(new DataAwareChangeConfiguration{ PropertyName = nameof(AlreadyMessage), Value = "null", Type = DataAwareChangeTypeEnum.ShowWhenValueIs})
						.WithCssClass("tw-reset-password-form-container")
					}
				};
			}
		}

		/// <summary>
		/// Starts from a new EditForm and swaps every top-level back-type field for the Close
		/// button.
		/// </summary>
		public virtual LayoutConfiguration EditWithBackForm
		{
			get
			{
				LayoutConfiguration fc = EditForm;
				fc.LayoutCommand = "EDITWITHBACKFORM";
				// Items matching the predicate are replaced in place by the Close button
				// configuration.
				fc.Items.ReplaceBy(x => x is FieldConfiguration && (x as FieldConfiguration).FieldType == FieldType.back, FieldConfiguration.Button("Close"));

				return fc;
			}
		}

		/// <summary>
		/// Builds the main account form. Its base sections are a title, login settings, missing
		/// information, personal data, user settings with email accounts, and saved payment
		/// methods. The sign-on section and an optional intro are inserted afterwards.
		/// </summary>
		public virtual LayoutConfiguration EditForm
		{
			get
			{
				const string FIELDSET_USERSETTINGS = "USERSETTINGS";
				const string FIELD_OLDPASSWORD = "OldPassword";
				const string FIELD_NEWPASSWORD1 = "NewPassword1";
				const string FIELD_NEWPASSWORD2 = "NewPassword2";

				// da shows a section when HasAPE is true, and da2 shows one when it is false.
				// Sections using da and da2 are therefore never visible at the same time.
				DataAwareChangeConfiguration da = new DataAwareChangeConfiguration()
				{
					PropertyName = "HasAPE",
					Value = "true",
					Type = DataAwareChangeTypeEnum.ShowWhenValueIs
				};

				DataAwareChangeConfiguration da2 = new DataAwareChangeConfiguration()
				{
					PropertyName = "HasAPE",
					Value = "false",
					Type = DataAwareChangeTypeEnum.ShowWhenValueIs
				};

				FormConfiguration fc = new FormConfiguration()
				{
					LayoutCommand = "EDITFORM",
					ListenForDataChanges = true,
					IgnoreDirty = true,
					SemiModal = true,
					Label = LabelConfiguration.TextOnly("My Account"),
					Size = SizeConfiguration.Anchor95,
					Padding = 10,
					CssClass = "tw-my-account-view",

					DataFields = new List<string>
					{
						"UserID",
						"PersonID",
						"Firstname",
						"Lastname",
						"Username",
						"HasAPE",
						"EmailText",
						"AddressText",
						"PhoneNumberText",
						"SystemClassID",
						FIELD_OLDPASSWORD,
						FIELD_NEWPASSWORD1,
						FIELD_NEWPASSWORD2,
						"doEditName",
						"Google",
						"Facebook",
						"HasAdminAccess",
					},

					Items = new List<LayoutFieldConfiguration>()
					{
						new FieldSetConfiguration
						{
							// Title row showing the person's name, filled from the Firstname and
							// Lastname data fields.
							Collapsible = false,
							Items = new Fast.Fields()
							{
								FieldConfiguration.TemplateField
								(
									"<div class=\"tw-nv-title tw-my-account-title\">{{Firstname}} {{Lastname}}</div>"
								)
							}
						},

						new FieldSetConfiguration
						{
							Label = LabelConfiguration.TextOnly("Login Info and Settings"),
							Collapsed = false,
							Collapsible = true,
							Items = new List<LayoutFieldConfiguration>
							{
								new Fast.Horizontal(new Fast.Fields.Horizontal()
								{
									FieldConfiguration.Auto("Username").WithTemplate("<span class='text-warning' style='font-size: 14px; padding-bottom:5px; position: relative; top: -5px;'>The username below may only be updated by contacting the school.</span><br /><span class='grey' style='font-size: 14px;'>{{Username}}</span>"),

									new FieldSetConfiguration
									{
										Label = LabelConfiguration.TextOnly("Change Password"),
										DataAwareness = da,
										LabelWidth = 180,
										Collapsible = true,
										Collapsed = true,
										CssClass = "tw-my-account-change-password-container",
										Items = new List<LayoutFieldConfiguration>
										{
											FieldConfiguration.Password(FIELD_OLDPASSWORD, "Old Password"),
											FieldConfiguration.Password(FIELD_NEWPASSWORD1, "New Password"),
											FieldConfiguration.Password(FIELD_NEWPASSWORD2, "Re-enter new password"),
											FieldConfiguration
												.Button("ChangePassword")
												.WithCssClass("tw-change-password-btn")
										}
									}
								})
							}
						},

						new FieldSetConfiguration
						{
							Label = LabelConfiguration.TextOnly("Missing Information"),
							Collapsed = false,
							DataAwareness = da2,
							Items = new List<LayoutFieldConfiguration>()
							{
								FieldConfiguration.TemplateField("We are missing some of your information.  Please supply the missing information below, thanks!")
									.WithDataAwareness(da2),
								FieldConfiguration.Auto("Firstname").WithDataAwareness(da2),
								FieldConfiguration.Auto("Lastname").WithDataAwareness(da2),
								FieldConfiguration.Auto("EmailText").WithDataAwareness(da2),
								FieldConfiguration.Auto("AddressText").WithDataAwareness(da2),
								FieldConfiguration.Auto("PhoneNumberText").WithDataAwareness(da2),
								FieldConfiguration.Button("UpdateAPE").WithDataAwareness(da2),
							}
						},

						new FieldSetConfiguration
						{
							Label = LabelConfiguration.TextOnly("Personal Information"),
							Collapsed = false,
							Collapsible = true,
							DataAwareness = da,
							Items = new Fast.Fields
							{
								SubviewConfiguration.Simple("Addresses", typeof(MyAccountAddressJoinNiceView), "NICE",
									new ParameterMap("PersonID", "ParentID").AddTo("SystemClassID", "ParentSystemClassID"))
									.WithCssClass("tw-space-after-nice-view"),
								SubviewConfiguration.Simple("Email Addresses (For Receiving Email From The School)", typeof(EmailAddressView.NiceView), "NICE",
									new ParameterMap("PersonID", "ParentID").AddTo("SystemClassID", "ParentSystemClassID"))
									.WithCssClass("tw-space-after-nice-view"),
								SubviewConfiguration.Simple("Phone Numbers", typeof(MyAccountPhoneNumberJoinNiceView), "NICE",
									new ParameterMap("PersonID", "ParentID").AddTo("SystemClassID", "ParentSystemClassID"))
									.WithCssClass("tw-space-after-nice-view"),
							}
						},
						ContainerConfiguration.Horizontal
						(
							SizeConfiguration.Anchor100,
							new List<LayoutFieldConfiguration>
							{
								new FieldSetConfiguration
								{
									// EditForPortalForm removes items by this token, so the token
									// must stay the same in both places.
									InjectionToken = FIELDSET_USERSETTINGS,
									Label = LabelConfiguration.TextOnly("User Settings"),
									DataAwareness = da,
									Collapsed = true,
									Items = new List<LayoutFieldConfiguration>
									{
										FieldConfiguration.TemplateField("No User Settings to Display.")
											.WithDataAwareness(new DataAwareChangeConfiguration
											{
												PropertyName = "HasAdminAccess",
												Value = true,
												Type = DataAwareChangeTypeEnum.HideWhenValueIs
											}),
										SubviewConfiguration.Simple(null, typeof(UserSettingView), "GRID")
											.WithDataAwareness(new DataAwareChangeConfiguration
											{
												PropertyName = "HasAdminAccess",
												Value = true,
												Type = DataAwareChangeTypeEnum.ShowWhenValueIs
											}),
									}
								},

								new FieldSetConfiguration
								{
									InjectionToken = "EMAILACCOUNTS",
									Label = LabelConfiguration.TextOnly("Email Accounts (For Sending Email From the Portal) / Set Email Account Passwords"),
									Collapsible = true,
									Collapsed = true,
									DataAwareness = da,
									CssClass = "tw-set-email-passwords-container",
									Items = new List<LayoutFieldConfiguration>
									{
										SubviewConfiguration.SimpleAsFit(null, typeof(MyAccountEmailAccountView), "GRID"),
									}
								}
							}
						),
						new FieldSetConfiguration
						{
							Label = LabelConfiguration.TextOnly("Saved Payment Methods"),
							Collapsed = false,
							Collapsible = true,
							Items = new Fast.Fields
							{
								SubviewConfiguration.Simple("Saved Payment Methods", typeof(ExternalPaymentProfileView), "ForPersonPortal")
									.WithCssClass("tw-space-after-nice-view"),
							}
						}
					}
				};


				// The code below inserts by position, so the order of the sections built above
				// matters.
				FormConfiguration ret = fc;

				//  Add single sign on option
				if ((!ClientSettingBase<bool, Galsanex.Platform.Application.ClientSettings.DisableSSOFromAccountOptionsForAdmins>.GetValue()
							||
							!PermissionHelper.HasAdminAccess())
						&&
						(!ClientSettingBase<bool, Galsanex.Platform.Application.ClientSettings.DisableSSOFromAccountOptionsForAll>.GetValue()))
				{
					// Index 2 puts the sign-on section after the title and the login settings,
					// before Missing Information. The condition shows it unless sign-on is
					// disabled for everyone, or disabled for admins and the user has admin access.
					ret.Items.InsertAt(2, new FieldSetConfiguration
					{
						Label = LabelConfiguration.TextOnly("Single Sign-On"),
						Collapsed = false,
						Collapsible = true,
						DataAwareness = da,
						Items = new List<LayoutFieldConfiguration>
						{
							FieldConfiguration.TemplateField("Single Sign-On lets you connect your Facebook or Google logins" +
															" with JalmeVo to make it quicker and easier to log in to the system." +
															" This is entirely optional, if you prefer not to connect your Facebook or Google accounts, you may log" +
															" in with your JalmeVo user account instead."),

							FieldConfiguration.TemplateField(@"<a target=""_blank"" class=""tw-login-facebook fb-login button"" style=""min-width: 185px"" href=""/auth/redirect.aspx?provider=Facebook&amp;attach=1""><span class=""icon-facebook""></span><span class=""tw-signup-label"">Attach Facebook Login</span></a>")
								.WithDataAwareness(new DataAwareChangeConfiguration
								{
									PropertyName = "Facebook",
									Value = "true",
									Type = DataAwareChangeTypeEnum.HideWhenValueIs
								}),

							FieldConfiguration.TemplateField(@"<a target=""_blank"" class=""tw-login-google google button"" style=""min-width: 185px"" href=""/auth/redirect.aspx?provider=Google&&attach=1""><span class=""icon-google-plus""></span><span class=""tw-signup-label"">Attach Google Login</a>")
								.WithDataAwareness(new DataAwareChangeConfiguration
								{
									PropertyName = "Google",
									Value = "true",
									Type = DataAwareChangeTypeEnum.HideWhenValueIs
								}),
							ContainerConfiguration.Horizontal(
								SizeConfiguration.AnchorValue(100),
								new List<LayoutFieldConfiguration>()
								{
									FieldConfiguration.Button("DetachFacebook")
										.WithDataAwareness(new DataAwareChangeConfiguration
										{
											PropertyName = "Facebook",
											Value = "true",
											Type = DataAwareChangeTypeEnum.ShowWhenValueIs
										})
										.WithCssClass("btn-primary tw-my-account-detach-sso tw-my-account-detach-facebook"),
									FieldConfiguration.Button("DetachGoogle")
										.WithDataAwareness(new DataAwareChangeConfiguration
										{
											PropertyName = "Google",
											Value = "true",
											Type = DataAwareChangeTypeEnum.ShowWhenValueIs
										})
										.WithCssClass("btn-danger tw-my-account-detach-sso tw-my-account-detach-google"),
								})
							.WithCssClass("tw-my-account-detach-sso-wrapper")
						}
					});
				}
				else
				{
					// Restricted version for the disabled cases. It has no attach links but keeps
					// the detach buttons, which are shown only while a link to that provider
					// exists.
					ret.Items.InsertAt(2, new FieldSetConfiguration
					{
						Label = LabelConfiguration.TextOnly("Single Sign-On (Restricted Access for Admins)"),
						Collapsed = false,
						Collapsible = true,
						DataAwareness = da,
						Items = new List<LayoutFieldConfiguration>
						{
							FieldConfiguration.TemplateField("<span class='icon-warning'></span> Your organization has "
															+ "elected to disable single sign-on (SSO) for for security reasons. <em>If you see "
															+ "a button for 'Detach Facebook' or 'Detach Google' below, please click the button(s) in "
															+ "order to remove the option to log in to your account with Facebook and/or Google.</em> "
															+ "If you do not see these buttons then no further action is necessary. If you have "
															+ "any questions about this, please contact your organization's administrative office."),

							ContainerConfiguration.Horizontal(
								SizeConfiguration.AnchorValue(100),
								new List<LayoutFieldConfiguration>()
								{
									FieldConfiguration.Button("DetachFacebook")
										.WithDataAwareness(new DataAwareChangeConfiguration
										{
											PropertyName = "Facebook",
											Value = "true",
											Type = DataAwareChangeTypeEnum.ShowWhenValueIs
										})
										.WithCssClass("btn-primary tw-my-account-detach-sso tw-my-account-detach-facebook"),
									FieldConfiguration.Button("DetachGoogle")
										.WithDataAwareness(new DataAwareChangeConfiguration
										{
											PropertyName = "Google",
											Value = "true",
											Type = DataAwareChangeTypeEnum.ShowWhenValueIs
										})
										.WithCssClass("btn-danger tw-my-account-detach-sso tw-my-account-detach-google"),
								})
							.WithCssClass("tw-my-account-detach-sso-wrapper")
						}
					});
					}


				///////////////////////////////////////////////////////////////////////////////
				//  If there is a view global document entitled 'myaccount.intro' then 
				//  place that into the first field in the container.
				Snippet introsnippet = Snippet.App.Get("myaccount.intro");
				// The intro is inserted at index 0 after the sign-on section was placed at index
				// 2. Doing it in this order keeps the sign-on section directly after the login
				// settings.
				if (introsnippet != null)
					ret.Items.InsertAt(0,
							FieldConfiguration.TemplateField(string.Format(
												"<p>{0}</p>", introsnippet.Html)));

				return ret;
			}
		}

		/// <summary>
		/// Portal variant of EditForm. It applies the view's adjustment, drops the user settings by
		/// token, and puts the payment-profile errors subview at the top.
		/// </summary>
		public LayoutConfiguration EditForPortalForm
		{
			get
			{
				LayoutConfiguration ret = base.RunAdjustment(this.EditForm);
				ret.LayoutCommand = "EDITFORPORTALFORM";
				// The token matches FIELDSET_USERSETTINGS in EditForm.
				ret.Items.RemoveBy(x => x.InjectionToken == "USERSETTINGS");
				// Inserted at index 0 after the other changes, so it comes before any intro
				// snippet EditForm may have added.
				ret.Items.InsertAt(0, SubviewConfiguration.SimpleAsFit("", typeof(ExternalPaymentProfileView), "ProfileErrors"));
				return ret;
			}
		}

		#endregion

		/// <summary>
		/// Plain data holder whose UserName, Email, Firstname and Lastname names match the
		/// placeholders in UserSummary.
		/// </summary>
		public class UserInformation
		{
			public Guid PersonID { get; set; }

			public string UserName { get; set; }

			public string Email { get; set; }

			public string Firstname { get; set; }

			public string Lastname { get; set; }

			public string ProviderUserKey { get; set; }
		}
	}
}
