/*
 * Declares an admin screen for managing users: the fields it carries, the states that load data,
 * the actions that change it, and the links it opens. Each state pairs a Command with a
 * LayoutCommand that matches one of the form layouts at the bottom: GRIDFORM, NEWFORM, EDITFORM or
 * WHOSONLINEFORM. Most states and actions route to User.App methods named by string. Save and
 * ChangePassword carry their logic inline as lambdas over the submitted parameter dictionary. Save
 * turns checkbox flags into role names, widening some choices to the roles they depend on.
 * ChangePassword checks the new password against the Membership settings before applying it.
 */
using System;
using System.Collections.Generic;
using System.Web.Security;
using Galsanex.Common.Admin;
using Galsanex.Common.Admin.Views;
using Galsanex.Common.Lib;
using Galsanex.Common.Lib.Application;
using Galsanex.Common.Lib.Linq;
using Galsanex.Common.Lib.Search;
using Galsanex.Common.Lib.Validation;

namespace Galsanex.Platform.Application.Views
{
    /// <summary>
    /// Every property getter builds a fresh configuration object on each read. A caller can
    /// therefore mutate the result, as SaveAndClose does, without affecting later reads.
    /// </summary>
    public class UnifiedUserView : ViewConfiguration {
        /// <summary>
        /// Primary key of the row. It is the only field of this class sent to the Edit and Delete
        /// calls and read back by ChangePassword.
        /// </summary>
        [DataField] public Guid UserID { get; set; }

        [DataField, NiceName("Username"), IsRequired, Sortable, Searchable] public string UserName { get; set; }

        /// <summary>
        /// Chosen through a modal picklist. PersonTitle is named as its display property, so the
        /// grid and the edit form show the person's title instead of the raw Guid.
        /// </summary>
        [DataField, NiceName("Person"), IsRequired, PicklistField(PicklistName = typeof(Person.PersonPickList), Mode = PicklistMode.ModalPicklist, JITDisplayPropertyName = "PersonTitle")] public Guid? PersonID { get; set; }
        [DataField, NiceName("Person"), Sortable, Searchable] public string PersonTitle { get; set; }
        /// <summary>
        /// Required on forms that include it, and searchable and sortable in the grid.
        /// </summary>
        [DataField, NiceName("Person Default Email Address"), Sortable, Searchable, IsRequired] public string EmailAddress { get; set; }
        /// <summary>
        /// False displays as Inactive. The edit form's Disable and Enable buttons compare this
        /// value against "true" and "false".
        /// </summary>
        [DataField, BoolDisplay("Active", "Inactive", "Inactive"), NiceName("Active")] public bool Active { get; set; }
        [DataField] public Guid? ProviderUserKey { get; set; }

        /// <summary>
        /// Password and Password2 are used only by NEWFORM, where both are required. Comparing them
        /// is left to GetNewUnifiedShape and UpdateUnifiedShape, not to this class.
        /// </summary>
        [DataField, NiceName("Password"), IsRequired] public string Password { get; set; }
        [DataField, NiceName("Retype Password"), IsRequired] public string Password2 { get; set; }

        /// <summary>
        /// Read only by the ChangePassword action. EDITFORM lists them under IgnoreDirtyOn, so
        /// typing here does not make the form dirty.
        /// </summary>
        [DataField, NiceName("New Password")] public string NewPassword1 { get; set; }
        [DataField, NiceName("Re-enter New Password")] public string NewPassword2 { get; set; }

        [DataField, DatetimeDisplay(Display = DatetimeDisplayEnum.DateAndTime), Sortable] public DateTime Created { get; set; }
        [DataField, NiceName("Last Login"), DatetimeDisplay(Display = DatetimeDisplayEnum.DateAndTime)] public DateTime? LastLogin { get; set; }
        [DataField, NiceName("Single Sign On")] public string SingleSignOn { get; set; }
        /// <summary>
        /// Shown as Yes or No in the grid, with No for the third display value as well.
        /// </summary>
        [DataField, NiceName("Locked Out?"), BoolDisplay("Yes", "No", "No")] public bool LockedOutOrUnapproved { get; set; }

        #region States

        /// <summary>
        /// Default listing, filled by User.App.UnifiedSearch. The method name is a string, so
        /// renaming it on User.App is not caught at compile time.
        /// </summary>
        public StateConfiguration Grid {
            get {
                return new StateConfiguration {
                    Command = "GRID",
                    LayoutCommand = "GRIDFORM",
                    Method = MethodConfiguration.MethodInvoke(typeof(User.App), "UnifiedSearch"),
                    OperatingOnTypes = new List<Type> { typeof(User) }
                };
            }
        }
        /// <summary>
        /// Loads an empty shape from GetNewUnifiedShape into NEWFORM. It needs no selection because
        /// no user exists yet.
        /// </summary>
        public StateConfiguration New {
            get {
                return new StateConfiguration {
                    Command = "NEW",
                    LayoutCommand = "NEWFORM",
                    Method = MethodConfiguration.MethodInvoke(typeof(User.App), "GetNewUnifiedShape"),
                    Label = LabelConfiguration.TextAndIcon("New", "tw-icon-addnew"),
                };
            }
        }
        /// <summary>
        /// Needs a selected row before it is enabled, then loads GetUnifiedShape into EDITFORM. The
        /// grid's double-click also routes here.
        /// </summary>
        public StateConfiguration Edit {
            get {
                return new StateConfiguration {
                    Command = "EDIT",
                    LayoutCommand = "EDITFORM",
                    Selection = SelectionConfiguration.RequiredAndEnableOn(),
                    Method = MethodConfiguration.MethodInvoke(typeof(User.App), "GetUnifiedShape"),
                    Label = LabelConfiguration.TextAndIcon("Edit", "tw-icon-edit"),
                    OperatingOnTypes = new List<Type> { typeof(User) }
                };
            }
        }
        /// <summary>
        /// Read-only list of current sessions from GetWhosOnlineList, shown in WHOSONLINEFORM.
        /// </summary>
        public StateConfiguration WhosOnline {
            get {
                return new StateConfiguration {
                    Command = "WHOSONLINE",
                    LayoutCommand = "WHOSONLINEFORM",
                    Method = MethodConfiguration.MethodInvoke(typeof(User.App), "GetWhosOnlineList")
                };
            }
        }




        public ActionConfiguration Close { get { return ActionLibrary.Close(); } }

        /// <summary>
        /// Used by both NEWFORM and EDITFORM. The shape and the role list are built from the same
        /// parameter dictionary and handed together to UpdateUnifiedShape.
        /// </summary>
        public ActionConfiguration Save {
            get {
                return new ActionConfiguration {
                    Command = "SAVE",
                    Label = LabelConfiguration.TextAndIcon("Save", "tw-icon-save"),
                    ResetDirty = true,
                    OperatingOnTypes = new List<Type> { typeof(User) },
                    CausesDataChange = true,
                    Selection = SelectionConfiguration.IsRequiredAndAutoSelectFirst(),
                    Method = MethodConfiguration.LambdaMethod(p => {
                        // ApplyDictionary copies the matching submitted values onto the shape,
                        // such as UserName, PersonID and the passwords. Roles are handled
                        // separately below.
                        User.App.UnifiedUserShape shape = new User.App.UnifiedUserShape();
                        shape.ApplyDictionary(p);
                        var roles = new List<string>();
                        // The roles subview posts a nested dictionary of boolean flags. When it is
                        // absent, an empty dictionary stands in, every flag falls back to false,
                        // and the role list stays empty.
                        var rolesObj = p.GetValueOr<ParameterDictionary>("Roles", new ParameterDictionary());
                        var isJalmeVoPeople = rolesObj.GetValueOr("JalmeVoPeople", false);
                        var isJalmeVoLeadContracts = rolesObj.GetValueOr("JalmeVoLeadContracts", false);

                        var isJalmeVoAdmissions = rolesObj.GetValueOr("JalmeVoAdmissions", false);
                        var isJalmeVoAdvancedAdmissions = rolesObj.GetValueOr("JalmeVoAdvancedAdmissions", false);
                        var isJalmeVoRegistrar = rolesObj.GetValueOr("JalmeVoRegistrar", false);
                        var isJalmeVoAttendance = rolesObj.GetValueOr("JalmeVoAttendance", false);
                        var isJalmeVoInquiries = rolesObj.GetValueOr("JalmeVoInquiries", false);
                        var isJalmeVoDevelopment = rolesObj.GetValueOr("JalmeVoDevelopment", false);
                        var isJalmeVoForms = rolesObj.GetValueOr("JalmeVoForms", false);
                        var isJalmeVoVolunteers = rolesObj.GetValueOr("JalmeVoVolunteers", false);
                        var isJalmeVoCalendars = rolesObj.GetValueOr("JalmeVoCalendars", false);
                        var isJalmeVoDocuments = rolesObj.GetValueOr("JalmeVoDocuments", false);

                        var isJalmeVoAdvanced = rolesObj.GetValueOr("JalmeVoAdvanced", false);
                        var isJalmeVoCustomReports = rolesObj.GetValueOr("JalmeVoCustomReports", false);

                        var isJalmeVoCharts = rolesObj.GetValueOr("JalmeVoCharts", false);
                        var isJalmeVoFinancialData = rolesObj.GetValueOr("JalmeVoFinancialData", false);
                        var isJalmeVoHealthInfo = rolesObj.GetValueOr("JalmeVoHealthInfo", false);

                        // Registrar or Attendance implies Admissions. This line must run before
                        // the next one so the implied Admissions also pulls in People.
                        if (isJalmeVoRegistrar || isJalmeVoAttendance) isJalmeVoAdmissions = true;
                        if (isJalmeVoAdmissions || isJalmeVoInquiries || isJalmeVoDevelopment || isJalmeVoVolunteers || isJalmeVoHealthInfo || isJalmeVoLeadContracts || isJalmeVoAdvancedAdmissions) isJalmeVoPeople = true;
                        // Advanced Admissions also implies Admissions. This can run after the
                        // People line because Advanced Admissions is already one of its triggers.
                        if (isJalmeVoAdvancedAdmissions) isJalmeVoAdmissions = true;


                        // The flags are turned into display role names in a fixed order, not the
                        // order they were ticked. Each name appears at most once.
                        if (isJalmeVoAdmissions) roles.Add("JalmeVo Admissions");
                        if (isJalmeVoAdvancedAdmissions) roles.Add("JalmeVo Advanced Admissions");
                        if (isJalmeVoAttendance) roles.Add("JalmeVo Attendance");
                        if (isJalmeVoCalendars) roles.Add("JalmeVo Calendars");
                        if (isJalmeVoDevelopment) roles.Add("JalmeVo Development");
                        if (isJalmeVoDocuments) roles.Add("JalmeVo Documents");
                        if (isJalmeVoForms) roles.Add("JalmeVo Forms");
                        if (isJalmeVoInquiries) roles.Add("JalmeVo Inquiries");
                        if (isJalmeVoPeople) roles.Add("JalmeVo People");
                        if (isJalmeVoLeadContracts) roles.Add("JalmeVo Lead Contracts");
                        if (isJalmeVoRegistrar) roles.Add("JalmeVo Registrar");
                        if (isJalmeVoVolunteers) roles.Add("JalmeVo Volunteers");
                        if (isJalmeVoAdvanced) roles.Add("JalmeVo Advanced");
                        if (isJalmeVoCustomReports) roles.Add("JalmeVo Custom Reports");
                        if (isJalmeVoHealthInfo) roles.Add("JalmeVo Health Info");
                        if (isJalmeVoCharts) roles.Add("JalmeVo Charts");
                        if (isJalmeVoFinancialData) roles.Add("JalmeVo Financial Data");
                        // The API role is honoured only when the current user is a JalmeVo admin.
                        // For anyone else the BigSISAPI flag is ignored, and "JalmeVo API" is not
                        // added.
                        if (PermissionHelper.CurrentUserIsJalmeVoAdmin()) {
                            var isBigSISAPI = rolesObj.GetValueOr("BigSISAPI", false);
                            if(isBigSISAPI) roles.Add("JalmeVo API");
                        }
                        // The computed list is passed as the full set of roles for the user,
                        // together with the shape.
                        return User.App.UpdateUnifiedShape(shape, roles);
                    })
                };
            }
        }
        /// <summary>
        /// Reuses Save's lambda, selection and types, changing only the closing flag, the command
        /// and the label. Mutation is harmless because Save returns a new object per read.
        /// </summary>
        public ActionConfiguration SaveAndClose {
            get {
                var a = Save;
                a.Close = true;
                a.Command = "SAVEANDCLOSE";
                a.Label = LabelConfiguration.TextAndIcon("Save and Back", "tw-icon-saveandclose");
                return a;
            }
        }
        /// <summary>
        /// Requires a selected row, like Edit.
        /// </summary>
        public ActionConfiguration Delete {
            get {
                return new ActionConfiguration {
                    Command = "DELETE",
                    OperatingOnTypes = new List<Type> { typeof(User) },
                    CausesDataChange = true,
                    Selection = SelectionConfiguration.RequiredAndEnableOn(),
                    Method = MethodConfiguration.MethodInvoke(typeof(User.App), "DeleteUnified"),
                    Label = LabelConfiguration.TextAndIcon("Delete", "tw-icon-delete"),
                };
            }
        }
        /// <summary>
        /// Disable and Enable set no Selection. They act on the record loaded in the edit form,
        /// where they appear as buttons next to the status.
        /// </summary>
        public ActionConfiguration Disable {
            get {
                return new ActionConfiguration {
                    Command = "DISABLE",
                    OperatingOnTypes = new List<Type> { typeof(User) },
                    CausesDataChange = true,
                    Method = MethodConfiguration.MethodInvoke(typeof(User.App), "DisableUnified"),
                    Label = LabelConfiguration.TextAndIcon("Disable User", "tw-icon-delete")
                };
            }
        }
        public ActionConfiguration Enable {
            get {
                return new ActionConfiguration {
                    Command = "ENABLE",
                    OperatingOnTypes = new List<Type> { typeof(User) },
                    CausesDataChange = true,
                    Method = MethodConfiguration.MethodInvoke(typeof(User.App), "EnableUnified"),
                    Label = LabelConfiguration.TextAndIcon("Enable/Unlock User", "tw-icon-save")
                };
            }
        }
        /// <summary>
        /// Listed under MyAccountView's types and placed in EDITFORM's collapsed Change Password
        /// fieldset. The checks return the first failing message and stop there.
        /// </summary>
        public ActionConfiguration ChangePassword {
            get {
                return new ActionConfiguration {
                    Command = "CHANGEPASSWORD",
                    OperatingOnTypes = new List<Type> { typeof(MyAccountView) },
                    CausesDataChange = true,
                    ResetDirty = true,
                    Selection = SelectionConfiguration.IsRequiredAndAutoSelectFirst(),
                    Label = LabelConfiguration.TextAndIcon("Change Password", "tw-icon-save"),
                    Mask = "Changing password...",
                    Method = MethodConfiguration.LambdaMethod(p => {
                        var root = ValidationResultCollection.Success;
                        // A missing UserID throws instead of returning a validation message, so
                        // the caller sees an error rather than a form warning.
                        var userID = p.GetValueOr<Guid?>("UserID", null);
                        if (!userID.HasValue)
                            throw new Exception("A UserID was not provided!  Please contact tech support.");

                        // The Guid is passed as the membership provider user key. mu is used from
                        // the invalid-password check onward.
                        MembershipUser mu = System.Web.Security.Membership.GetUser(userID.Value);

                        var newPassword = p.GetValueOr<string>("NewPassword1", null);
                        var newPassword2 = p.GetValueOr<string>("NewPassword2", null);

                        // A value missing from the dictionary comes back as null and fails here,
                        // so both boxes must be filled before any other check runs.
                        if (String.IsNullOrEmpty(newPassword) || String.IsNullOrEmpty(newPassword2))
                            return ValidationResultCollection.CreateException("Please enter your new password into both boxes! (One of them is missing)");
                        if (newPassword != newPassword2)
                            return ValidationResultCollection.CreateException("Please re-enter your new password, the new password values did not match!");
                        // With a configured minimum of 7, for example, "abc123" (length 6) is
                        // rejected with the message naming 7.
                        if (newPassword.Length < System.Web.Security.Membership.MinRequiredPasswordLength)
                            return ValidationResultCollection.CreateException(String.Format("Your new password must be at least {0} characters long.", System.Web.Security.Membership.MinRequiredPasswordLength));
                        // Runs after the length check and before the character-class checks,
                        // taking the account's user name with the candidate password.
                        WebSecurity.CheckForInvalidPassword(mu.UserName, newPassword);
                        // Counts characters that are neither Unicode letters nor decimal digits.
                        // For "abc12!?x" the count is 2, which passes a minimum of 2 and fails a
                        // minimum of 3.
                        if (System.Text.RegularExpressions.Regex.Matches(newPassword, @"[^\p{L}\p{Nd}]").Count < System.Web.Security.Membership.MinRequiredNonAlphanumericCharacters)
                            return ValidationResultCollection.CreateException(String.Format("Your new password must contain at least {0} non-alphanumeric characters.", System.Web.Security.Membership.MinRequiredNonAlphanumericCharacters));
                        // The strength pattern is applied only when one is configured. An empty
                        // setting skips this check.
                        if (!String.IsNullOrEmpty(System.Web.Security.Membership.PasswordStrengthRegularExpression) && !System.Text.RegularExpressions.Regex.IsMatch(newPassword, System.Web.Security.Membership.PasswordStrengthRegularExpression))
                            return ValidationResultCollection.CreateException("Your new password does not meet the password strength requirements.");
                        // ResetPassword returns a freshly generated password. That value serves as
                        // the old password for ChangePassword, so the form never asks for the
                        // current one. This happens only after every check above has passed.
                        var oldPassword = mu.ResetPassword();

                        var success = mu.ChangePassword(oldPassword, newPassword);

                        if (!success)
                            return ValidationResultCollection.CreateException("Your password could not be changed!  Did you type in the correct Old Password?");

                        // The success message rides on the returned result.
                        root.Message = "The password was changed successfully!";

                        // Alerts go out only after a successful change, keyed by user name.
                        PasswordChangeAlert.SendAlerts(mu.UserName);
                        return root;
                    })
                };
            }
        }
        #endregion

        #region Views

        /// <summary>
        /// Opens UserView inline with its LAUNCHIMPERSONATE command for the selected row.
        /// </summary>
        public ViewLinkConfiguration Impersonate {
            get {
                return new ViewLinkConfiguration {
                    ViewName = typeof(UserView),
                    Command = "LAUNCHIMPERSONATE",
                    Launch = LaunchConfiguration.InlineSlide,
                    Label = LabelConfiguration.TextAndIcon("Impersonate", "tw-icon-impersonate"),
                    Selection = SelectionConfiguration.RequiredAndEnableOn(),
                };
            }
        }

        /// <summary>
        /// EditPerson and EditMembershipUser open in their own window with EDIT and set no
        /// Selection here. Neither is placed on any toolbar in this class.
        /// </summary>
        public ViewLinkConfiguration EditPerson {
            get {
                return new ViewLinkConfiguration {
                    ViewName = typeof(PersonView),
                    Command = "EDIT",
                    Launch = LaunchConfiguration.Window,
                    Label = LabelConfiguration.TextAndIcon("Edit Person", "tw-icon-edit")
                };
            }
        }
        public ViewLinkConfiguration EditMembershipUser {
            get {
                return new ViewLinkConfiguration {
                    ViewName = typeof(MembershipUserView),
                    Command = "EDIT",
                    Launch = LaunchConfiguration.Window,
                    Label = LabelConfiguration.TextAndIcon("Edit Membership User", "tw-icon-edit")
                };
            }
        }
        #endregion


        /// <summary>
        /// The grid pulls exactly these DataFields from UnifiedSearch and sorts by PersonTitle at
        /// first. ListenForDataChanges is set so actions marked CausesDataChange, such as Save and
        /// Delete, can refresh it.
        /// </summary>
        public LayoutConfiguration GridForm {
            get {
                return new FormConfiguration {
                    LayoutCommand = "GRIDFORM",
                    DataFields = new List<string> { 
                        "UserID",
                        "UserName",
                        "PersonTitle",
                        "EmailAddress",
                        "Active",
                        "Created",
                        "SingleSignOn",
                        "LastLogin",
                        "LockedOutOrUnapproved"
                    },
                    ListenForDataChanges = true,
                    Label = LabelConfiguration.TextOnly("Manage Users"),
                    InitialSort = new SortBy {
                        PropertyName = "PersonTitle"
                    },
                    TopToolbar = new List<ToolbarItemConfiguration>{
                        ToolbarItemConfiguration.Action("New"),
                        ToolbarItemConfiguration.Action("Edit"),
                        ToolbarItemConfiguration.Action("Delete"),
                        ToolbarItemConfiguration.Action("Impersonate"),
                        ToolbarItemConfiguration.Picklist(typeof(ActiveColumnFilter), "Active", PrimitiveType.Boolean, "By Status", 100, false, false, false, true, "true"),
                        ToolbarItemConfiguration.Picklist(typeof(SingleSignOnProvidersPickList), "SingleSignOnProviderName", PrimitiveType.String, "By Single Sign On", 100, false, false, false, false, "null"),
                        ToolbarItemConfiguration.Search
                    },
                    Items = new List<LayoutFieldConfiguration> { 
                        new GridConfiguration {
                            // Double-click names the Edit state, so opening a row follows the same
                            // selection rule and loader as the toolbar button.
                            DoubleClickPropertyName = "Edit",
                            ColumnSetup = new List<GridColumnConfiguration> { 
                                GridColumnConfiguration.Simple("UserName", 160),
                                GridColumnConfiguration.Simple("Active", 100),
                                GridColumnConfiguration.Simple("LockedOutOrUnapproved", 100),
                                GridColumnConfiguration.Simple("PersonTitle", 300),
                                GridColumnConfiguration.Simple("SingleSignOn", 100),
                                GridColumnConfiguration.Simple("LastLogin", 100),
                                GridColumnConfiguration.Simple("EmailAddress", 300),
                                GridColumnConfiguration.Simple("Created", 100)
                            }
                        }
                    },
                    BottomToolbar = new List<ToolbarItemConfiguration> { 
                        PagingConfiguration.DefaultOn
                    }
                };
            }
        }



        /// <summary>
        /// Carries Roles, ProviderUserKey and UserID as data without a visible field of their own.
        /// Roles comes back through the RolesView subview under the property name Roles, which is
        /// the key Save reads.
        /// </summary>
        public LayoutConfiguration NewForm {
            get {
                return new FormConfiguration {
                    LayoutCommand = "NEWFORM",
                    DataFields = new List<string> { 
                        "UserName",
                        "PersonID",
                        "EmailAddress",
                        "Roles",
                        "ProviderUserKey",
                        "UserID",
                        "Password",
                        "Password2"
                    },
                    Label = LabelConfiguration.TextOnly("New User"),
                    TopToolbar = new List<ToolbarItemConfiguration>{
                        ToolbarItemConfiguration.Action("Save"),
                        ToolbarItemConfiguration.Action("SaveAndClose"),
                        ToolbarItemConfiguration.Action("Close")
                    },
                    Items = new List<LayoutFieldConfiguration> {
                        FieldConfiguration.Auto("UserName"),
                        FieldConfiguration.Password("Password"),
                        FieldConfiguration.Password("Password2"),
                        FieldConfiguration.Auto("PersonID"),
                        SubviewConfiguration.Simple("Add to Roles", typeof(RolesView), "BIGSISROLES").WithPropertyName("Roles")
                    }
                };
            }
        }

        /// <summary>
        /// UserName and EmailAddress use templates that render their values. The Disable and Enable
        /// buttons watch Active, and the Roles subview writes back into the same Roles key that
        /// Save turns into role names.
        /// </summary>
        public LayoutConfiguration EditForm {
            get {
                return new FormConfiguration {
                    LayoutCommand = "EDITFORM",
                    Label = LabelConfiguration.TextOnly("Edit User"),

                    DataFields = new List<string> {
                        "UserID",
                        "ProviderUserKey",
                        "UserName",
                        "PersonID",
                        "PersonTitle",
                        "EmailAddress",
                        "Roles",
                        "Active",
                        "NewPassword1",
                        "NewPassword2"
                    },
                    ListenForDataChanges = true,
                    IgnoreDirtyOn = new List<string> { 
                        "NewPassword1",
                        "NewPassword2"
                    },
                    TopToolbar = new List<ToolbarItemConfiguration>{
                        ToolbarItemConfiguration.Action("Save"),
                        ToolbarItemConfiguration.Action("SaveAndClose"),
                        ToolbarItemConfiguration.Action("Close")
                    },
                    Items = new List<LayoutFieldConfiguration> {
                        FieldConfiguration.Auto("UserName").WithTemplate("{{UserName}}"),
                        FieldConfiguration.Auto("PersonID"),
                        FieldConfiguration.Auto("EmailAddress").WithTemplate("{{EmailAddress}}"),
                        ContainerConfiguration.Horizontal(SizeConfiguration.Anchor100, new List<LayoutFieldConfiguration> {
                            FieldConfiguration.Auto("Active").WithTemplate(@"Status: {{#if Active}}<span style=""font-size:20px;color:Green"">Active</span>{{/if}}{{#unless Active}}<span style=""color:Red;font-size:20px"">Inactive</span>{{/unless}}"),
                            FieldConfiguration.Button("Disable").WithDataAwareness(new DataAwareChangeConfiguration {
                                PropertyName = "Active",
                                Type = DataAwareChangeTypeEnum.Compare,
                                Value = "true"
                            }),
                            FieldConfiguration.Button("Enable").WithDataAwareness(new DataAwareChangeConfiguration {
                                PropertyName = "Active",
                                Type = DataAwareChangeTypeEnum.Compare,
                                Value = "false"
                            })
                        }),
                        new FieldSetConfiguration {
                            Label = LabelConfiguration.TextOnly("Change Password"),
                            Collapsible = true,
                            Collapsed = true,
                            Items = new List<LayoutFieldConfiguration> { 
                                FieldConfiguration.TemplateField("Admin users cannot use repeating numbers, the words JalmeVo, password, teacher, etc."),
                                FieldConfiguration.Password("NewPassword1", "New Password"),
                                FieldConfiguration.Password("NewPassword2", "Re-enter new password"),
                                FieldConfiguration.Button("ChangePassword"),
                            }
                        },
                        new FieldSetConfiguration {
                            Label = LabelConfiguration.TextOnly("Email Accounts"),
                            Collapsed = true,
                            Collapsible = true,
                            CssClass = "tw-user-email-accounts-fieldset",
                            Items = new List<LayoutFieldConfiguration> { 
                                SubviewConfiguration.Simple("Email Accounts", typeof(UserJoinEmailAccountView), "FORUSER").WithCssClass("tw-user-email-accounts-view")
                            }
                        },
                        SubviewConfiguration.Simple("Roles", typeof(RolesView), "BIGSISROLES").WithPropertyName("Roles").WithLabel(LabelConfiguration.TextOnly("Permissions"))
                    }
                };
            }
        }


        /// <summary>
        /// Shows only name and title. Its sole action is Close, so nothing here changes data.
        /// </summary>
        public LayoutConfiguration WhosOnlineForm {
            get {
                return new FormConfiguration {
                    LayoutCommand = "WHOSONLINEFORM",
                    DataFields = new List<string> { 
                        "UserID",
                        "UserName",
                        "PersonTitle",
                        "ProviderUserKey"
                    },
                    Label = LabelConfiguration.TextOnly("Who's Online Currently"),
                    TopToolbar = new List<ToolbarItemConfiguration>{
                        ToolbarItemConfiguration.Action("Close")
                    },
                    Items = new List<LayoutFieldConfiguration>{
                        new GridConfiguration {
                            // Two columns only: UserID and ProviderUserKey are fetched as data but
                            // not shown.
                            ColumnSetup = new List<GridColumnConfiguration> { 
                                GridColumnConfiguration.Simple("UserName", 200),
                                GridColumnConfiguration.Simple("PersonTitle", 400)
                            }
                        }
                    }
                };
            }
        }

    }
}
