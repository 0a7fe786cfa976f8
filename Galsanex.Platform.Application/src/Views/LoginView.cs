/*
 * Defines two public views: an invoice list for a user's own account, and a login form with
 * account-recovery and signup actions. MyAccountInvoiceView builds on InvoiceView. It adds view
 * and edit permissions to the inherited Grid and Edit states, lists invoices newest first, and
 * changes the inherited edit form to use account-facing subviews. LoginView's Grid state returns a
 * single object that describes the current login. LoginForm, paired with that state through the
 * LOGINFORM layout command, uses its LoggedIn value to show either the login fields or the welcome
 * text and logout. The login, recovery and signup actions read their inputs by parameter name and
 * report through a ValidationResultCollection, though some failures throw instead.
 */
using System;
using System.Collections.Generic;
using System.Web.Security;

using Galsanex.Common.Admin.Views;
using Galsanex.Platform.Application.Data;
using Galsanex.Common.AuthNet;
using Galsanex.Common.Lib;
using static Galsanex.Common.Admin.Views.FieldConfiguration;
using System.Web;
using Galsanex.Common.Lib.Linq;
using Galsanex.Common.Lib.Tickets;
using Galsanex.Common.Lib.Validation;

namespace Galsanex.Platform.Application.Views
{
    [PublicView]
    public class MyAccountInvoiceView : InvoiceView
    {
        /// <summary>The name of the property the expression reads: PropertyName(() => Title) gives "Title".</summary>
        static string PropertyName<T>(System.Linq.Expressions.Expression<Func<T>> property) => ((System.Linq.Expressions.MemberExpression)property.Body).Member.Name;

        /// <summary>
        /// The view's own type name, "MyAccountInvoiceView", is the permissionable name checked by
        /// the Grid and Edit states below.
        /// </summary>
        public string PermissionableName
        {
            get { return typeof(MyAccountInvoiceView).Name; }
        }

        [DataField]
        public Guid InvoiceID { get; set; }
        [DataField]
        public string InvoiceNumber { get; set; }
        [DataField]
        public bool PaidInFull { get; set; }
        [DataField]
        public DateTime InvoiceDate { get; set; }
        [DataField]        
        public decimal Amount { get; set; }        

        /// <summary>
        /// Starts from the inherited Grid state and changes only its security. A user now needs the
        /// VIEW permission on PermissionableName.
        /// </summary>
        public override StateConfiguration Grid
        {
            get
            {
                var state = base.Grid;
                state.SecureWith = new ViewSecurity(PermissionableName, "VIEW");
                return state;
            }
        }

        /// <summary>
        /// Starts from the inherited Edit state, requires the EDIT permission on
        /// PermissionableName, and requires a selected invoice before the state can run.
        /// </summary>
        public override StateConfiguration Edit
        {
            get
            {
                var state = base.Edit;
                state.SecureWith = new ViewSecurity(PermissionableName, "EDIT");
                state.Selection = SelectionConfiguration.IsRequired();
                return state;
            }
        }

        /// <summary>
        /// Exposed as an action named Close, which EditForm places in its top toolbar by that name.
        /// </summary>
        public ActionConfiguration Close
        {
            get
            {                
                return ActionLibrary.Close("Close", "Cancel");
            }
        }

        /// <summary>
        /// Fields are listed through PropertyName, so renaming a property also changes the data
        /// field name the form binds to. The rows are sorted newest InvoiceDate first.
        /// </summary>
        public override LayoutConfiguration GridForm
        {
            get
            {
                return new FormConfiguration
                {
                    LayoutCommand = "GRIDFORM",
                    DataFields = new List<string>
                    {
                        PropertyName(() => InvoiceID),
                        PropertyName(() => InvoiceNumber),
                        PropertyName(() => Amount),
                        PropertyName(() => PaidInFull),
                        PropertyName(() => InvoiceDate),                        
                    },
                    IsUserAware = true,
                    HeaderCssClass = "tw-nice-section-header",
                    NoBorder = true,
                    Unstyled = true,
                    ListenForDataChanges = true,
                    InitialSort = SortBy.DESC(PropertyName(() => InvoiceDate)),
                    Items = new List<LayoutFieldConfiguration>()
                    {
                        new InlineListConfiguration
                        {
                            // Each row is one sentence, for example "Invoice #1042 for {{money
                            // Amount}} on {{date ...}}.". The Edit button appears only while the
                            // mouse is over the form. With no invoices, the EmptyTemplate shows
                            // "None.".
                            MouseOverListItemCssClass = "tw-form-item-nice-list",
                            DontAttachDefaultStyles = true,
                            EmptyTemplate = @"<div style=""color: #666; height: 26px; font-size: 12px; padding: 5px 0 0 10px"">None.</div>",
                            Items = new List<LayoutFieldConfiguration>()
                            {
                                new Fast.Horizontal(
                                    TemplateField(@"<div class=""tw-nice-list-item"">Invoice #{{InvoiceNumber}} for {{money Amount}} on {{date InvoiceDate ""M d Y""}}.</div>")
                                            .Flex(6),
                                    Button("Edit")
                                        .WithCssClass("tw-nice-button btn-minier")
                                        .WithHideShow(HideShowConfiguration.ShowOnFormMouseOver)
                                ),
                            }
                        },                       
                    }
                };
            }
        }

        /// <summary>
        /// Begins from a fresh InvoiceView's EditForm, so the base form's fields are kept, and then
        /// changes that copy in place.
        /// </summary>
        public override LayoutConfiguration EditForm
        {
            get
            {
                var editFormConfig = new InvoiceView().EditForm;
                editFormConfig.Size = SizeConfiguration.Box(700, 1100);
                // The toolbar is replaced, not appended to, so Close is the only toolbar item.
                editFormConfig.TopToolbar = new List<ToolbarItemConfiguration>() { ToolbarItemConfiguration.Action("Close") };
                // Every tab in the base form is removed, so the only tab left is the one added
                // below.
                editFormConfig.Items.RemoveBy(x => x is TabConfiguration);
                // Any subview that shows InvoiceLineItemView is pointed at
                // MyAccountInvoiceLineItemView instead. Other subviews are left as they are.
                editFormConfig.Items.ChangeBy<LayoutFieldConfiguration>(x => x is SubviewConfiguration && (x as SubviewConfiguration).ViewName == typeof(InvoiceLineItemView), x => { var subview = x as SubviewConfiguration; subview.ViewName = typeof(MyAccountInvoiceLineItemView); return subview; });
                // Adds one tab with the payment schedule and payments applied to this invoice.
                // Both subviews open in their FORINVOICE command.
                editFormConfig.Items.Add
                (
                    new TabConfiguration
                    {
                        Size = SizeConfiguration.Anchor95AndHeight(400),
                        Items = new List<LayoutFieldConfiguration>
                        {
                            SubviewConfiguration.SimpleAsFit("Payment Schedule", typeof(MyAccountPaymentScheduleView), "FORINVOICE"),
                            SubviewConfiguration.SimpleAsFit("Payments", typeof(MyAccountPaymentAppliedToInvoiceView), "FORINVOICE"),
                        }

                    }
                );

                return editFormConfig;
            }
        }
    }

    [PublicView]
    public class LoginView : ViewConfiguration
    {
        /// <summary>The name of the property the expression reads: PropertyName(() => Title) gives "Title".</summary>
        static string PropertyName<T>(System.Linq.Expressions.Expression<Func<T>> property) => ((System.Linq.Expressions.MemberExpression)property.Body).Member.Name;

        /// <summary>
        /// The shape of the object the Grid state returns. Only LoggedIn and Username are filled
        /// there, and Name and Email stay null.
        /// </summary>
        public class UserLoginInformation
        {            
            public bool LoggedIn { get; set; }
            public string Username { get; set; }
            public string Name { get; set; }
            public string Email { get; set; }
        }

        /// <summary>
        /// A fixed relative page name, exposed as a data field for the form.
        /// </summary>
        [DataField]
        public string MyAccountUrl { get { return "MyAccount.aspx"; } }

        /// <summary>
        /// Read from PermissionHelper on each access. The form uses its true or false value to
        /// choose which fields to show.
        /// </summary>
        [DataField]
        public bool LoggedIn { get { return PermissionHelper.LoggedIn; } }

        [DataField]
        [NiceName("User Name")]
        public string Username { get { return PermissionHelper.CurrentUserName; } }

        /// <summary>
        /// Holds the typed password. It is marked not encoded.
        /// </summary>
        [DataField]        
        [NiceName("Password")]
        [DoNotEncode]
        public string Password { get; set; }

        /// <summary>
        /// The address typed in the Forgot Username box. ForgotUsername reads it from the "Email"
        /// parameter.
        /// </summary>
        [DataField]
        public string Email { get; set; }

        /// <summary>
        /// DoSignup reads its address from an "EmailAddress" parameter.
        /// </summary>
        [DataField]
        [DoNotEncode]
        public string EmailAddress { get; set; }

        public StateConfiguration Grid
        {
            get
            {
                // Command GRID with LayoutCommand LOGINFORM pairs this state with LoginForm. The
                // method returns a single object rather than a list.
                var findUserAccountAction = new StateConfiguration
                {
                    Command = "GRID", LayoutCommand = "LOGINFORM", OperatingOnTypes = new List<Type> { typeof(LoginView) },
                    Method = MethodConfiguration.LambdaMethod
                    (p =>
                        {                            
                            return new UserLoginInformation { LoggedIn = this.LoggedIn, Username = this.Username };                            
                        }
                    )
                };

                return findUserAccountAction;
            }
        }
       
        public ActionConfiguration Logout
        {
            get
            {
                // Calls WebSecurity.Logout and ignores any input. It is marked as causing a data
                // change and resetting the dirty state, and the "Logging out..." mask covers the
                // form while it runs.
                var logout = new ActionConfiguration { Command = "LOGOUT", Label = LabelConfiguration.TextAndIcon("Logout", "tw-icon-logout"), CausesDataChange = true, ResetDirty = true, OperatingOnTypes = new List<Type>() { typeof(LoginView) }, Mask = "Logging out...", Method = MethodConfiguration.LambdaMethod(p => WebSecurity.Logout()) };
                return logout;
            }
        }

        public ActionConfiguration PerformLogin
        {
            get
            {
                var performLogin = new ActionConfiguration
                {
                    Command = "PERFORMLOGIN",
                    Label = LabelConfiguration.TextAndIcon("Log In", "tw-icon-login"),
                    Mask = "Logging in....",
                    ResetDirty = true,
                    OperatingOnTypes = new List<Type>() { typeof(LoginView) },
                    Selection = SelectionConfiguration.IsRequiredAndAutoSelectFirst(),
                    CausesDataChange = true,
                    Method = MethodConfiguration.LambdaMethod(p =>
                    {
                        // A missing parameter gives null, and the null value is passed on to
                        // WebSecurity.Login unchanged.
                        string username = p.GetValueOr<string>("Username", null);
                        string password = p.GetValueOr<string>("Password", null);

                        // Starts as success, so the outcome comes only from the login result or
                        // from the message added in the catch block.
                        ValidationResultCollection col = ValidationResultCollection.Success;

                        try
                        {
                            // Only InvalidPasswordException is caught below. Any other exception
                            // from Login leaves this method.
                            col += WebSecurity.Login(username, password);
                        }
                        catch(InvalidPasswordException ipex)
                        {
                            // A password rejected by policy gets a reset link, not a plain
                            // failure. Without a configured reset URL, the method throws instead
                            // of returning a result.
                            var resetPasswordUrl = ClientSettings.ResetPasswordUrl.GetValue();

                            if (String.IsNullOrEmpty(resetPasswordUrl))                            
                                throw new Exception("The ResetPasswordUrl has not been set, please contact tech support!");                            

                            // The ticket carries the username, and its ID becomes the id query
                            // value. For a reset URL R and ticket T, the link is R?id=T. The
                            // second argument, 60, is passed to TicketOffice.New as given.
                            var ticketId = TicketOffice.New(new ParameterDictionary("Username", username), 60);

                            var url = String.Format(@"Please follow the link below to reset your password:<br/><br/><a href=""{0}?id={1}"">Reset Password</a>", resetPasswordUrl, ticketId.ToString());

                            var message = String.Format(@"Due to new, stricter password policy, your password must be reset because:<br/><b>{0}</b><br/>{1}", ipex.Message, url);

                            // The reason from the exception and the reset link are joined into one
                            // message. It is added to the collection as an exception, so the login
                            // attempt reports failure.
                            col.Add(new Exception(message));
                        }

                        return col;
                    })
                };

                return performLogin;
            }
        }

        public ActionConfiguration ForgotPassword
        {
            get
            {
                var forgot = new ActionConfiguration
                {
                    Command = "FORGOTPASSWORD",                    
                    Label = LabelConfiguration.TextAndIcon("Retrieve New Password", "tw-icon-save"),
                    Selection = SelectionConfiguration.IsRequiredAndAutoSelectFirst(),
                    Mask = "Please wait...",
                    Method = MethodConfiguration.LambdaMethod(p =>
                    {
                        // Checks run in order: username given, user found, not locked out, linked
                        // Person, email present, reset URL set. The first two failures return an
                        // exception result, and the rest throw.
                        var col = ValidationResultCollection.Success;

                        string username = p.GetValueOr<string>("Username", null);
                        // Falls back to "/portal" when no Location is posted. The value travels in
                        // the ticket with the username.
                        string location = p.GetValueOr<string>("Location", "/portal");

                        if (!String.IsNullOrEmpty(username))
                        {                            
                            var membershipUser = Membership.GetUser(username);

                            if(membershipUser != null)
                            {
                                if(membershipUser.IsLockedOut)
                                {
                                    throw new Exception
                                    (@"Your account is locked out and must be unlocked before resetting your password.<br/>
                                                        Please contact your school administrator to get your account unlocked.");
                                }

                                // The membership user's ProviderUserKey, turned into a string, is
                                // the user ID used to find the Person.
                                var person = Person.App.GetByUserID(membershipUser.ProviderUserKey.ToString());

                                if(person == null)                                
                                    throw new Exception("I cannot send a Reset Password email because the username is not tied to a Person!  Please contact support.");                                

                                var emailAddress = person.DefaultEmailAddressTitle;

                                if (String.IsNullOrEmpty(emailAddress))                                
                                    throw new Exception("I cannot send a Reset Password email because the Person tied to this user does not have an Email!");                                

                                var url = ClientSettings.ResetPasswordUrl.GetValue();

                                if (String.IsNullOrEmpty(url))                                
                                    throw new Exception("The ResetPasswordUrl has not been set, please contact tech support!");                                

                                // Stores the membership user's own UserName, which may differ in
                                // letter case from the typed one, along with the Location.
                                var ticketId = TicketOffice.New(new ParameterDictionary("Username", membershipUser.UserName).AddTo("Location", location), 60);

                                var emailContent = String.Format(@"Please follow the link below to reset your password:<br/><br/><a href=""{0}?id={1}"">Reset Password</a>", url, ticketId.ToString());

                                // The email result is merged into the collection, so a failed send
                                // shows as a failed action.
                                col += EmailAccount.App.SendEndUserEmail(emailAddress, "Information Request", emailContent, true, String.Format("Sent reset password for {0} to {1}.", membershipUser.UserName, emailAddress), true, false);

                                // The confirmation text replaces the message only when sending
                                // succeeded. Otherwise the result from SendEndUserEmail is
                                // returned.
                                if (col.WasSuccessful)                                
                                    col.Message = "A link to reset your password has been sent to the email address associated with the username you provided.";                                
                            }                            
                            else
                                col = ValidationResultCollection.CreateException("The username provided does not match any known users!");                            
                        }
                        else
                            col = ValidationResultCollection.CreateException("Please provide a username!");

                        return col;
                    })
                };

                return forgot;
            }
        }

        public ActionConfiguration ForgotUsername
        {
            get
            {
                var forgot = new ActionConfiguration
                {
                    Command = "FORGOTUSERNAME",
                    Label = LabelConfiguration.TextAndIcon("Retrieve Username", "tw-icon-save"),
                    Selection = SelectionConfiguration.IsRequiredAndAutoSelectFirst(),
                    Mask = "Please wait...",
                    Method = MethodConfiguration.LambdaMethod(p =>
                    {
                        // An empty or missing email gives the exception result below. Otherwise
                        // the result from WebSecurity.SendUsername is returned as it is.
                        var col = ValidationResultCollection.Success;

                        string email = p.GetValueOr<string>("Email", null);

                        if (!String.IsNullOrEmpty(email))
                        {                            
                            return WebSecurity.SendUsername(email);
                        }
                        else
                        {
                            col = ValidationResultCollection.CreateException("Please provide an email address!");
                            return col;
                        }
                    })
                };

                return forgot;
            }
        }

        public ActionConfiguration DoSignup
        {
            get
            {
                var act = new ActionConfiguration
                {
                    Command = "DOSIGNUP",
                    Selection = SelectionConfiguration.IsRequiredAndAutoSelectFirst(),
                    Mask = "Please wait...",
                    Method = MethodConfiguration.LambdaMethod(p =>
                    {
                        // The signup setting is checked before any field is read, so with signups
                        // off the request gets a Forbidden result and nothing else runs.
                        var col = ValidationResultCollection.Success;

                        if (!ClientSettings.AllowAnonymousUserSignup.GetValue())
                        {
                            col.AddResult(new Common.Lib.Validation.ValidationResult
                            {
                                Message = "Anonymous Signups are not allowed.",
                                ResultWarningLevel = Common.Lib.Validation.ValidationResult.ValidateResultWarningLevelEnum.Forbidden
                            });

                            return col;
                        }
                        
                        string firstName = p.GetValueOr<string>("Firstname", null);
                        string lastName = p.GetValueOr<string>("Lastname", null);
                        string email = p.GetValueOr<string>("EmailAddress", null);

                        string captcha = p.GetValueOr<string>("Captcha", null);
                        string token = p.GetValueOr<string>("Token", null);

                        // IsLeads defaults to false when not posted, and it is passed straight to
                        // WebSecurity.Signup.
                        bool isLeads = p.GetValueOr<bool>("IsLeads", false);                        

                        // The captcha check comes before account creation. A failed check returns
                        // at once and no signup is tried.
                        col += Common.Admin.Views.Captcha.Check(token, captcha);

                        if (!col.WasSuccessful)
                            return col;
                        
                        col += WebSecurity.Signup(firstName, lastName, email, isLeads);

                        if (col.WasSuccessful)
                        {
                            // The captcha token is dropped only after a successful signup. If the
                            // signup fails, Dump is not called and the token stays.
                            Common.Admin.Views.Captcha.Dump(token);
                        }

                        return col;
                    })
                };

                return act;
            }
        }       

        /// <summary>
        /// LoginForm refers to this template by its name, "LoggedInTemplate". {{Username}} is
        /// filled from the Username data field.
        /// </summary>
        [TemplateField]
        public string LoggedInTemplate
        {
            get
            {
                return @"<div>Welcome, {{Username}}.</div>";
            }
        }        

        /// <summary>
        /// Every item is shown or hidden by the LoggedIn data field. When it is "false", the form
        /// shows the username and password row, the login button, which ENTER also triggers, and
        /// the two collapsed recovery fieldsets. When it is "true", the form shows the welcome
        /// template and logout. "Name" is given as a literal because LoginView has no Name
        /// property; it matches UserLoginInformation.Name. The Forgot Password fieldset binds to
        /// the same Username field as the login row, so text typed in one shows in the other.
        /// </summary>
        public LayoutConfiguration LoginForm
        {
            get
            {
                return new FormConfiguration
                {
                    LayoutCommand = "LOGINFORM",
                    Unstyled = true,
                    IgnoreDirty = true,
                    ListenForDataChanges = true,
                    DataFields = new List<string>()
                    {
                        PropertyName(() => LoggedIn),
                        PropertyName(() => Username),
                        PropertyName(() => Password),
                        PropertyName(() => Email),
                        "Name",
                        PropertyName(() => MyAccountUrl)
                    },
                    FocusPropertyName = PropertyName(() => Username),
                    CssClass = "tw-login-form",
                    Items = new List<LayoutFieldConfiguration>()
                    {
                        new Fast.Horizontal(Auto(() => Username), FieldConfiguration.Password(() => Password))
                                 .WithDataAwareness(new DataAwareChangeConfiguration{ PropertyName = PropertyName(() => LoggedIn), Value = "false", Type = DataAwareChangeTypeEnum.ShowWhen}),
                        new Fast.Horizontal(Button("PerformLogin").WithENTER()).WithDataAwareness(new DataAwareChangeConfiguration{ PropertyName = PropertyName(() => LoggedIn), Value = "false", Type = DataAwareChangeTypeEnum.ShowWhen}),
                        new Fast.Horizontal(
                            new FieldSetConfiguration
                            {
                                CssClass = "tw-login-form-forgot-password",
                                Layout = FieldSetLayout.HORIZONTAL,
                                Size = SizeConfiguration.FlexValue(10),
                                Collapsed = true,
                                Collapsible = true,
                                Label = LabelConfiguration.TextOnly("Forgot Username?"),
                                LabelWidth = 180,
                                Items = new List<LayoutFieldConfiguration>
                                {
                                    TextBox(() => Email, emptyText: "Enter your email address"),
                                    Button("ForgotUsername")
                                }
                            },
                            new FieldSetConfiguration
                            {
                                CssClass = "tw-login-form-forgot-password",
                                Layout = FieldSetLayout.HORIZONTAL,
                                Size = SizeConfiguration.FlexValue(10),
                                Collapsed = true,
                                Collapsible = true,
                                Label = LabelConfiguration.TextOnly("Forgot Password?"),
                                LabelWidth = 180,
                                Items = new List<LayoutFieldConfiguration>
                                {
                                    TextBox(() => Username, emptyText: "Enter your username"),
                                    Button("ForgotPassword")
                                }
                            }
                        ).WithDataAwareness(new DataAwareChangeConfiguration { PropertyName = PropertyName(() => LoggedIn), Value = "false", Type = DataAwareChangeTypeEnum.ShowWhen }),
                        TemplateField("LoggedInTemplate").WithDataAwareness(new DataAwareChangeConfiguration{ PropertyName = PropertyName(() => LoggedIn), Value = "true", Type = DataAwareChangeTypeEnum.ShowWhen}),
                        FieldConfiguration.Logout("").WithDataAwareness(new DataAwareChangeConfiguration{ PropertyName = PropertyName(() => LoggedIn), Value = "true", Type = DataAwareChangeTypeEnum.ShowWhen})
                    }
                };
            }
        }
    }
}
