/*
 * Drives a public signup page keyed by a person user code. The PUBLICWITHID state loads data for
 * that code, or a notice for a visitor who is already logged in, and its layout command selects
 * PublicWithIDForm, whose items switch on the returned ShowSignup, ShowUrls and ShowLogout flags.
 * The SUBMITWITHID action sends the form to PersonUserCode.App.CreateWithID and, on success,
 * changes to the SUCCESS state, whose layout command selects SuccessForm. Portal links in both
 * forms are read from PortalUrl and LeadPortalUrl each time a form is built.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using Galsanex.Common.Admin.Views;
using Galsanex.Common.Lib;
using Galsanex.Platform.Application;
using Galsanex.Platform.Application.ClientSettings;

namespace Galsanex.Platform.Application.Views
{
	[PublicView]
	public class UserSignupFormView : ViewConfiguration
	{
		/// <summary>
		/// The setter discards its value, so this field always reports the current PermissionHelper
		/// login state rather than anything posted back.
		/// </summary>
		[DataField]
		public bool LoggedIn { get { return PermissionHelper.LoggedIn; } set { } }

		[DataField]
		public String UserSignupDescription { get; set; }
		[DataField]
		public Guid? PersonUserCodeID { get; set; }

		[DataField]
		[Required]
		public string Username { get; set; }

		[DataField]
		[NiceName("Email Address")]
		[Required]
		public string EmailAddress { get; set; }
		[DataField]
		[NiceName("First name")]
		[Required]
		public string Firstname { get; set; }
		[DataField]
		[NiceName("Last Name")]
		[Required]
		public string Lastname { get; set; }
		[DataField]
		[Required]
		public string Password { get; set; }
		[DataField]
		[Required]
		public string Password2 { get; set; }

		/// <summary>
		/// Message shown by sign up form
		/// </summary>
		[DataField]
		[DoNotEncode]
		public String Message { get; set; }

		/// <summary>
		/// Indicates that the resource has already been used for registration
		/// </summary>
		[DataField]
		public Boolean AlreadyUsed { get; set; }

		[DataField]
		public Boolean Expired { get; set; }

        /// <summary>
        /// Read from PortalUrl on every access; the empty setter ignores incoming values.
        /// </summary>
        [DataField]
        [DoNotEncode]
        public string PortalLink { get { return PortalUrl.GetValue(); } set { } }

        /// <summary>
        /// The placeholder is filled from the UserSignupDescription data field.
        /// </summary>
        [TemplateField]
		public String HeaderTemplate { get { return "<h2>{{UserSignupDescription}}</h2>"; } }


		[DataField]
		public Boolean ShowSignup { get; set; }

		[DataField]
		public Boolean ShowLogout { get; set; }

		[DataField]
		public Boolean ShowUrls { get; set; }

		/// <summary>
		/// Message indicating that the resource has already been used for registration
		/// </summary>
		[DataField]
		[DoNotEncode]
		public String AlreadyMessage { get; set; }

		[TemplateField]
		public String NoteTemplate { get { return "&nbsp"; } }

		/// <summary>
		/// Entry state for the signup page; its lambda returns different data for a logged-in
		/// visitor, a valid code, a redeemed code and an expired code.
		/// </summary>
		public StateConfiguration PublicWithID
		{
			get
			{
				return new StateConfiguration()
				{
					Command = "PUBLICWITHID",
					LayoutCommand = "PUBLICWITHIDFORM",
					IncludeQueryString = true,
					OperatingOnTypes = new List<Type>() { typeof(UserSignupFormView) },
					Method = MethodConfiguration.LambdaMethod((p) =>
					{
                        
                        // A logged-in visitor is not offered signup: the result turns on the
                        // ShowUrls and ShowLogout flags that gate the portal link and the Logout
                        // button, and leaves ShowSignup unset.
                        if (PermissionHelper.LoggedIn)
                        {
                            var currentUser = PermissionHelper.CurrentUserName;

                            return new
                            {
                                Expired = false,
                                ShowUrls = true,
                                ShowLogout = true,
                                AlreadyMessage = $"You are already logged in as <b>{currentUser}</b>. <br/><br/>",
                                Username = currentUser
                            };
                        }

						// Nested lookup: PersonUserCodeID wins; if it is missing, id is tried, and
						// if both are missing the result is null.
						var code = p.GetValueOr<Guid?>("PersonUserCodeID", p.GetValueOr<Guid?>("id", default(Guid?)));

						// Without a code there is nothing to look up, so the state fails with an
						// exception instead of returning data.
						if (!code.HasValue) { throw new Exception("An ID was not provided.  Please contact tech support."); }

						var portalLink = PortalUrl.GetValue();

						try
						{
							// GetUnused reports an already-redeemed or expired code through the
							// two exception types caught below; a null result means the code is
							// unknown.
							var result = PersonUserCode.App.GetUnused(code.Value);

							// This exception is not one of the caught types, so it leaves the try
							// block and surfaces as a failure of the state.
							if(result == null) { throw new Exception("Sorry, but the ID code provided does not match a known code in our system!"); }

							// Wrapping the found record in a ParameterDictionary lets the extra
							// ShowSignup flag be added next to its fields.
							var item = new ParameterDictionary(result);

							// This path sets ShowSignup to true explicitly, the value that the
							// username, password, button and SSO items of PublicWithIDForm are
							// tied to.
							item["ShowSignup"] = true;

							return item;
						}
						catch(UserSignupAlreadyRedeemedException ex)
						{
							// Two messages: a null or empty Username means the code was redeemed
							// without creating a user; otherwise the existing username and a
							// portal link are shown, so Username "abc" yields 'Your username is:
							// "abc"' followed by the link.
							var message = string.IsNullOrEmpty(ex.Username) ? "This user code has already been redeemed but a User was not created.  Please request a new Signup Code from your school. <br/><br/>" : $"You have already redeemed your signup link. Your username is: \"{ex.Username}\" and you can log in to the portal here: <a href=\"{portalLink}\">{portalLink}</a><br/><br/>";
							return new
							{
								Expired = false,
								AlreadyMessage = message,
								Username = ex.Username,
								AlreadyUsed = true
							};
						}
						catch(UserSignupExpiredException)
						{
							// The expired case returns only a message; it sets neither ShowSignup
							// nor the link and logout flags.
							return new
							{
								Expired = false,
								AlreadyMessage = "The Access Code has already Expired.  Please contact your school to get a new access code."
							};
						}
					}),
				};
			}
		}

		/// <summary>
		/// Reached after SubmitWithID succeeds; its layout command SUCCESSFORM selects SuccessForm,
		/// and the lambda supplies the Message that form renders.
		/// </summary>
		public StateConfiguration Success
		{
			get
			{
				return new StateConfiguration()
				{
					Command = "SUCCESS",
					LayoutCommand = "SUCCESSFORM",
					Launch = LaunchConfiguration.Inline,
					Method = MethodConfiguration.LambdaMethod((p) => { return new { Message = "Your user was created." }; })
				};
			}
		}

		/// <summary>
		/// Calls CreateWithID on PersonUserCode.App with the form's data; a successful call
		/// switches the view to the SUCCESS state. The selection rule requires a record and picks
		/// the first one automatically.
		/// </summary>
		public ActionConfiguration SubmitWithID
		{
			get
			{
				return new ActionConfiguration()
				{
					Command = "SUBMITWITHID",
					Label = LabelConfiguration.TextAndIcon("Create My Account", "tw-icon-save"),
					Method = MethodConfiguration.MethodInvoke(typeof (PersonUserCode.App), "CreateWithID"),
					OnSuccessChangeToCommand = "SUCCESS",
					Selection = SelectionConfiguration.IsRequiredAndAutoSelectFirst(),
					Mask="Registering User..."
				};
			}
		}

		public ActionConfiguration Logout
		{
			get
			{
				// Reuses the logout action defined by LoginView and retargets it at this view type
				// so it can be placed on this form.
				var logout = new LoginView().Logout;
				logout.OperatingOnTypes = new List<Type>() { typeof(UserSignupFormView) };
				return logout;
			}
		}

		/// <summary>
		/// Layout for the PUBLICWITHID state, matched through the shared PUBLICWITHIDFORM layout
		/// command.
		/// </summary>
		public LayoutConfiguration PublicWithIDForm
		{
			get
			{
				// Shared condition: every item given it is tied to ShowSignup equalling true, so
				// one flag switches the whole signup block at once.
				var listenForChange = new DataAwareChangeConfiguration()
				{
					PropertyName = "ShowSignup",
					Value = "true",
					Type = DataAwareChangeTypeEnum.Equals
				};

				// Labels are hidden, so the empty-text hints are what name each input. The first
				// item shows AlreadyMessage under the opposite condition, ShowSignup equal to
				// false. The SSO block becomes an empty template when
				// DisableSSOFromAccountOptionsForAll is set, and its Google and Facebook links
				// pass the code as ticketid through the {{PersonUserCodeID}} placeholder.
				var form = new FormConfiguration()
				{
					LayoutCommand = "PUBLICWITHIDFORM",
					Size = SizeConfiguration.Box(400, 300),
					IgnoreDirty = true,
					Unstyled = true,
					ListenForDataChanges = true,
					CssClass = "tw-usersignup-form",
					DataFields = new List<string>() { "PersonUserCodeID", "Password", "Password2", "Username", "PortalLink", "ShowSignup", "AlreadyMessage", "ShowLogout", "ShowUrls" },
					HideLabels = true,
					FocusPropertyName = "Username",
					Items = new List<LayoutFieldConfiguration>()
				{
					FieldConfiguration.TemplateField("{{AlreadyMessage}}")
						.WithDataAwareness(new DataAwareChangeConfiguration()
						{
							PropertyName = "ShowSignup",
							Value = false,
							Type = DataAwareChangeTypeEnum.Equals
						}),
					FieldConfiguration.TemplateField($"<h4 class=\"header blue lighter bigger\"><i class=\"icon-home green\"></i> Create an account to access the {RebrandingConfig.SystemName} portal</h4>")
						.WithDataAwareness(listenForChange),
						FieldConfiguration.TemplateField(
							ClientSettings.DisableSSOFromAccountOptionsForAll.GetValue() ? "" :
							@"<div>
                                                                <div class=""clearfix"">
                                                                    <div class=""tw-sso-login-blurb"">
                                                                        <p>Connect your Facebook or Google account to access the " + 
                                                                            RebrandingConfig.SystemName + @" portal.&nbsp;&nbsp;" +
                                                                            @"<span class=""help-button"" data-rel=""popover"" data-trigger=""hover"" data-placement=""above"" data-html=""true"" data-content=""When creating an account with " + 
                                                                            RebrandingConfig.SystemName + 
                                                                            ", you have two options: 1) You may create a " + 
                                                                            RebrandingConfig.SystemName + 
                                                                            " account by entering a username and password below, or 2) You may create a " + 
                                                                            RebrandingConfig.SystemName +
                                                                            @" account by using your Facebook or Google profiles.<br/><br/>If you use Google or Facebook, you will be taken to a page on those sites where you must confirm that you want to use them to log in.<br/><br/>Once you confirm, you will be returned to this page and automatically logged in to " +
                                                                            RebrandingConfig.SystemName +
                                                                            @".<br/><br/>Creating an account this way will allow you to log on to " +
                                                                            RebrandingConfig.SystemName +
                                                                            @" in the future with a single click of the Google or Facebook button.<br/><br/>Alternatively, you can ignore the Google and Facebook sign ups and just create a new account with " +
                                                                            RebrandingConfig.SystemName +
                                                                            @" by using the fields below."" title="""" data-original-title=""Signup"">?</span></p>
                                                                    </div>
                                                                </div>

                                                                <div class=""tw-single-signup-buttons"">
															        <div class=""pull-right""><a class=""google button"" href=""/auth/redirect.aspx?provider=Google&location=portal&ticketid={{PersonUserCodeID}}""><span class=""icon-google-plus""></span><span class=""tw-signup-label"">Sign up with Google</span></a></div>
															        <div><a class=""fb-login button"" href=""/auth/redirect.aspx?provider=Facebook&location=portal&ticketid={{PersonUserCodeID}}""><span class=""icon-facebook""></span><span class=""tw-signup-label"">Sign up with Facebook</span></a></div>
                                                                </div>

                                                                <div class=""tw-login-or-container"">
																    <span class=""tw-login-divider width-45"">&nbsp;</span>
																	<span class=""tw-login-or blue lighter"">OR</span>
																    <span class=""tw-login-divider width-45"">&nbsp;</span>
															    </div>

                                                                <div class=""tw-sso-login-blurb"">
                                                                     <p>Sign up for a "+ RebrandingConfig.SystemName + @" account.</p>
                                                                </div>
														</div>")
                            .WithDataAwareness(listenForChange)
                            .WithCssClass("tw-single-signup"),
					FieldConfiguration.Auto("Username").WithEmptyText("Username")
						.WithDataAwareness(listenForChange), 
					FieldConfiguration.TemplateField("<span style='color: rgb(133, 133, 133);'>Password Rules</span>")
                        .WithQuickTip("<ul><li>The password cannot contain your username</li><li>The password cannot contain first name or last name</li><li>The password cannot contain a related person's first name or last name (if stored in the "+RebrandingConfig.SystemName+ " database)</li><li>The password must be a minimum of 8 characters</li><li>The password cannot contain common phrases like 'pass'</li></ul>")
                        .WithDataAwareness(listenForChange)
                        .WithCssClass("tw-single-signup"),
					FieldConfiguration.Password("Password").WithEmptyText("Password").WithDataAwareness(listenForChange).WithCssClass("tw-signup-password-1"),
					FieldConfiguration.Password("Password2").WithEmptyText("Re-enter Password").WithDataAwareness(listenForChange).WithCssClass("tw-signup-password-2"),
					FieldConfiguration.Button("SubmitWithID").WithDataAwareness(listenForChange).WithCssClass("tw-user-signup-create-account-btn"),
					FieldConfiguration.TemplateField("NoteTemplate").WithDataAwareness(listenForChange)}
				};

                // Link targets are read here, so the form reflects the settings in force when the
                // layout is built.
                var portalLink = PortalUrl.GetValue();
                var leadLink = LeadPortalUrl.GetValue();
                // Only a null lead URL falls back; an empty string is kept. For example,
                // LeadPortalUrl null and PortalUrl "P" make both anchors below point to "P".
                leadLink = leadLink ?? portalLink;

                // Added only when PortalUrl is non-empty. The isLeads and notIsLeads sections
                // choose between the portal link and the application-form link, and the whole item
                // is tied to ShowUrls being true, which the logged-in branch sets.
                if (!string.IsNullOrEmpty(portalLink)) form.Items.Add(FieldConfiguration.TemplateField(
                     @"{{#notIsLeads}}<a href=""" + portalLink + @""" class=""tw-goto-portal btn-success"">
                            <span class=""icon-globe""></span>
                            <span class=""tw-signup-label"">Go to " + RebrandingConfig.SystemName+ @" Portal</span>
                        </a>{{/notIsLeads}}
                        {{#isLeads}}<a href=""" + leadLink + @""" class=""tw-goto-portal btn-success"">
                            <span class=""icon-globe""></span>
                            <span class=""tw-signup-label"" style=""margin-right: 10px"">Continue to Application Form</span>
                        </a>{{/isLeads}}")
                                                        .WithDataAwareness(new DataAwareChangeConfiguration()
                                                        {
                                                            PropertyName = "ShowUrls",
                                                            Value = true,
                                                            Type = DataAwareChangeTypeEnum.Equals
                                                        }));

                // The Logout button is tied to ShowLogout being true, which the logged-in branch
                // of PublicWithID sets.
                form.Items.Add(FieldConfiguration.Button("Logout").WithDataAwareness(new DataAwareChangeConfiguration()
				{
					PropertyName = "ShowLogout",
					Value = true,
					Type = DataAwareChangeTypeEnum.Equals
				}).WithCssClass("tw-sso-signup-logout-btn"));


				return form;
			}
		}

		/// <summary>
		/// Layout for the SUCCESS state, selected through the SUCCESSFORM layout command.
		/// </summary>
		public LayoutConfiguration SuccessForm
		{
			get
			{
				// Its single base item renders the Message returned by the Success state's lambda.
				var form = new FormConfiguration()
				{
					LayoutCommand = "SUCCESSFORM",
					Size = SizeConfiguration.WidthValue(400),
					Unstyled = true,
					IgnoreDirty = true,
					CssClass = "tw-usersignup-success-form",
					
					DataFields = new List<string>() { "UserSignupID", "Message" },
					Items = new List<LayoutFieldConfiguration>() { FieldConfiguration.TemplateField("{{Message}}") }
				};

				var portalLink = PortalUrl.GetValue();

                var leadLink = LeadPortalUrl.GetValue();
                // Same fallback as in PublicWithIDForm: a null lead URL takes the portal URL, an
                // empty one does not.
                leadLink = leadLink ?? portalLink;

                // Same link markup as in PublicWithIDForm, but no data-aware condition is attached
                // here, so it is not tied to ShowUrls.
                if (!string.IsNullOrEmpty(portalLink)) form.Items.Add(FieldConfiguration.TemplateField(
                                                                       @"{{#notIsLeads}}<a href=""" + portalLink + @""" class=""tw-goto-portal btn-success"">
                            <span class=""icon-globe""></span>
                            <span class=""tw-signup-label"">Go to " + RebrandingConfig.SystemName + @" Portal</span>
                        </a>{{/notIsLeads}}
                        {{#isLeads}}<a href=""" + leadLink + @""" class=""tw-goto-portal btn-success"">
                            <span class=""icon-globe""></span>
                            <span class=""tw-signup-label"" style=""margin-right: 10px"">Continue to Application Form</span>
                        </a>{{/isLeads}}"));

				return form;
			}
		}
	}
}
