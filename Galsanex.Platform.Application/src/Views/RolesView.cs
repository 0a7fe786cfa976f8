/*
 * Defines the admin screens for membership roles: a grid of roles, a form to add one, an edit form
 * that shows a role's permissions, and a checkbox form of one user's JalmeVo roles. Each state or
 * action names a PermissionSqlMembershipProvider method by string or runs an inline lambda. Its
 * LayoutCommand picks the LayoutConfiguration property with the same command, for example GRID to
 * GRIDFORM to GridForm and BIGSISROLES to BIGSISROLESFORM to JalmeVoRolesForm. Toolbars,
 * double-click and subviews refer to these members by their property names. Every getter builds a
 * new configuration object, so the permission checks in JalmeVoRolesForm run again on each read
 * and reflect whoever is signed in at that moment.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Galsanex.Common.Admin.Views;
using System.Web.Security;
using Galsanex.Common.Lib;
using Galsanex.Common.Admin;
using Fast = Galsanex.Common.Admin.Views.Fast;

namespace Galsanex.Platform.Application.Views
{
    /// <summary>
    /// The "Roles" securable named here is the same text that SecurableName returns at the end of
    /// the class.
    /// </summary>
    [SecureView("Roles", "VIEW")]
    public class RolesView : ViewConfiguration
    {
        /// <summary>
        /// RoleName is the one field shown in the grid, the new-role form and the edit header. Its
        /// name is also repeated as plain strings: in DataFields lists, the grid column, the
        /// {{RoleName}} template, the subview map and Save's parameter lookup. Renaming the
        /// property means updating each of those strings, because the compiler does not check them.
        /// </summary>
        [DataField, Sortable, NiceName("Role Name"), Required]
        public string RoleName { get; set; }

        /// <summary>
        /// ParentID is worked out from TransformObject and not stored. The getter gives the
        /// RoleName of the Role being transformed, or null when there is none. EditForm names
        /// ParentID in its subview map with RoleName, which links the permission grid to this role.
        /// </summary>
        public string ParentID
        {
            get
            {
                // An "as" cast returns null both when TransformObject is null and when it holds
                // some other type, so either case takes the null branch.
                PermissionSqlMembershipProvider.Role roleObject = TransformObject as PermissionSqlMembershipProvider.Role;
                if (roleObject == null)
                    return null;
                else
                    return roleObject.RoleName;
            }
            // Any value assigned is thrown away, so reading ParentID always reflects
            // TransformObject and never an earlier assignment.
            set { }
        }

        /// <summary>
        /// The JalmeVo flags below each mirror one role named "JalmeVo " plus the label, e.g.
        /// JalmeVoHealthInfo for "JalmeVo Health Info". They are filled only by the JalmeVoRoles
        /// state.
        /// </summary>
        [DataField, NiceName("People")]
        public bool JalmeVoPeople { get; set; }

        /// <summary>
        /// Like every flag here, this one only becomes true when the user holds the exact role text
        /// built in JalmeVoRoles, which here is "JalmeVo Lead Contracts".
        /// </summary>
        [DataField, NiceName("Lead Contracts")]
        public bool JalmeVoLeadContracts { get; set; }

        [DataField, NiceName("Admissions")]
        public bool JalmeVoAdmissions { get; set; }

        /// <summary>
        /// Advanced Admissions is the one flag whose row in JalmeVoRolesForm has a checkbox but no
        /// help popover.
        /// </summary>
        [DataField, NiceName("Advanced Admissions")]
        public bool JalmeVoAdvancedAdmissions { get; set; }

        [DataField, NiceName("Registrar")]
        public bool JalmeVoRegistrar { get; set; }

        [DataField, NiceName("Attendance")]
        public bool JalmeVoAttendance { get; set; }

        [DataField, NiceName("Inquiries")]
        public bool JalmeVoInquiries { get; set; }

        [DataField, NiceName("Development")]
        public bool JalmeVoDevelopment { get; set; }

        [DataField, NiceName("Forms")]
        public bool JalmeVoForms { get; set; }

        [DataField, NiceName("Volunteers")]
        public bool JalmeVoVolunteers { get; set; }

        [DataField, NiceName("Calendars")]
        public bool JalmeVoCalendars { get; set; }

        [DataField, NiceName("Documents")]
        public bool JalmeVoDocuments { get; set; }

        /// <summary>
        /// JalmeVoAdvanced is the first checkbox in JalmeVoRolesForm with a data-aware rule tied to
        /// HasAdvanced. The rule uses the literal Value "true", unlike the two rows after it.
        /// </summary>
        [DataField, NiceName("Advanced")]
        public bool JalmeVoAdvanced { get; set; }

        [DataField, NiceName("Custom Reports")]
        public bool JalmeVoCustomReports { get; set; }

        [DataField, NiceName("Health Info")]
        public bool JalmeVoHealthInfo { get; set; }

        /// <summary>
        /// The flag list ends with Charts; the last two flags follow with their own permission
        /// gates.
        /// </summary>
        [DataField, NiceName("Charts")]
        public bool JalmeVoCharts { get; set; }

        /// <summary>
        /// Financial Data appears in the form's data fields only for a user who passes
        /// CurrentUserIsJalmeVoAdmin.
        /// </summary>
        [DataField, NiceName("Financial Data")]
        public bool JalmeVoFinancialData { get; set; }

        /// <summary>
        /// API Access appears in the form's data fields only for a user who passes
        /// CurrentUserIsJalmeVoPaymentRunner.
        /// </summary>
        [DataField, NiceName("API Access")]
        public bool BigSISAPI { get; set; }

        /// <summary>
        /// HasAdvanced describes the administrator viewing the form, not the user being edited.
        /// JalmeVoRoles sets it from the signed-in user's roles, and the form uses it to disable the
        /// Advanced, Financial Data and API checkboxes.
        /// </summary>
        [DataField]
        public bool HasAdvanced { get; set; }



        /// <summary>
        /// EditForm places this template first by naming the property "EditHeader". The
        /// {{RoleName}} placeholder is filled from the RoleName data field of the role being
        /// edited.
        /// </summary>
        [TemplateField]
        public string EditHeader
        {
            get
            {
                // The markup is a fixed string with inline styles; only the {{RoleName}} token
                // changes per role.
                return "<div style='height: 60px;padding:10px;'>Editing Role: <b>{{RoleName}}</b></div>";
            }
        }



        /// <summary>
        /// The default list state. The provider method is named by string, so if GetRoleList is
        /// renamed it fails when the state runs, not at build time. OperatingOnTypes lists
        /// System.Web.Security.Roles, as Delete and Save also do.
        /// </summary>
        public StateConfiguration Grid
        {
            get
            {
                return new StateConfiguration
                {
                    Command = "GRID",
                    LayoutCommand = "GRIDFORM",
                    OperatingOnTypes = new List<Type>() { typeof(Roles) },
                    Method = MethodConfiguration.MethodInvoke(typeof(PermissionSqlMembershipProvider), "GetRoleList")
                };
            }
        }

        /// <summary>
        /// Edit needs a selected grid row; RequiredAndEnableOn ties it to a selection. GridForm
        /// opens the same state from its toolbar button and by double-clicking a row. GetRole is
        /// named by string, as in Grid.
        /// </summary>
        public StateConfiguration Edit
        {
            get
            {
                return new StateConfiguration
                {
                    Command = "EDIT",
                    LayoutCommand = "EDITFORM",
                    Method = MethodConfiguration.MethodInvoke(typeof(PermissionSqlMembershipProvider), "GetRole"),
                    Label = LabelConfiguration.TextAndIcon(icon: "tw-icon-edit"),
                    Selection = SelectionConfiguration.RequiredAndEnableOn()
                };
            }
        }

        /// <summary>
        /// New sets no Selection, so unlike Edit it is not tied to a selected row. NEWFORM gets its
        /// starting record from the provider's GetNewRole.
        /// </summary>
        public StateConfiguration New
        {
            get
            {
                return new StateConfiguration
                {
                    Command = "NEW",
                    LayoutCommand = "NEWFORM",
                    Method = MethodConfiguration.MethodInvoke(typeof(PermissionSqlMembershipProvider), "GetNewRole"),
                    Label = LabelConfiguration.TextAndIcon(icon: "tw-icon-addnew")
                };
            }
        }

        /// <summary>
        /// This state is for one user's roles, not the role grid, and has no label or toolbar entry
        /// in this class. It is reached by its command, BIGSISROLES. The lambda returns the data
        /// that JalmeVoRolesForm binds to.
        /// </summary>
        public StateConfiguration JalmeVoRoles
        {
            get
            {
                return new StateConfiguration
                {
                    Command = "BIGSISROLES",
                    LayoutCommand = "BIGSISROLESFORM",
                    Method = MethodConfiguration.LambdaMethod(p =>
                        {
                            // The caller must pass UserID in the parameters. Without it, or when
                            // it is null, the lambda throws at once instead of returning a set of
                            // all-false flags.
                            Guid? userId = p.GetValueOr<Guid?>("UserID");
                            if (userId == null)
                            {
                                // A plain Exception is thrown, so callers cannot tell this case
                                // apart by exception type.
                                throw new Exception("UserID was not provided to JalmeVoRoles!");
                            }

                            // get the role names for the user and the role names for the current active user
                            MembershipUser u = Membership.GetUser(userId.Value);

                            // Membership.GetUser returns null for an unknown id. That case gets an
                            // empty array, so every flag for the edited user comes out false; only
                            // HasAdvanced can still be true, since it depends on the signed-in
                            // user.
                            string[] roleNames = u == null ? new string[0] : Roles.GetRolesForUser(u.UserName);
                            // GetRolesForUser with no argument reads the roles of the current
                            // signed-in user. The null guard keeps the Contains calls below from
                            // failing.
                            string[] activeUserRoleNames = Roles.GetRolesForUser() ?? new string[0];

                            // The list holds exactly one object, and the form binds to it. Each
                            // property name must match a field name in JalmeVoRolesForm and a
                            // property on this class, or that checkbox has nothing to bind.
                            return new List<object>
                            {
                                new
                                {
                                    // Each flag is a LINQ Contains over the role names. It uses
                                    // the default string comparer, which is ordinal and
                                    // case-sensitive, so "jalmevo people" would not set
                                    // JalmeVoPeople. BigSISAPI is the exception to the name
                                    // pattern: it checks "JalmeVo API". HasAdvanced is true if the
                                    // signed-in user has either of two roles. For example, a
                                    // viewer with only "JalmeVo Advanced" gets true, and one with
                                    // neither gets false.
                                    JalmeVoPeople = roleNames.Contains("JalmeVo People"),
                                    JalmeVoLeadContracts = roleNames.Contains("JalmeVo Lead Contracts"),
                                    JalmeVoAdmissions = roleNames.Contains("JalmeVo Admissions"),
                                    JalmeVoAdvancedAdmissions = roleNames.Contains("JalmeVo Advanced Admissions"),
                                    JalmeVoRegistrar = roleNames.Contains("JalmeVo Registrar"),
                                    JalmeVoAttendance = roleNames.Contains("JalmeVo Attendance"),
                                    JalmeVoInquiries = roleNames.Contains("JalmeVo Inquiries"),
                                    JalmeVoDevelopment = roleNames.Contains("JalmeVo Development"),
                                    JalmeVoForms = roleNames.Contains("JalmeVo Forms"),
                                    JalmeVoVolunteers = roleNames.Contains("JalmeVo Volunteers"),
                                    JalmeVoCalendars = roleNames.Contains("JalmeVo Calendars"),
                                    JalmeVoDocuments = roleNames.Contains("JalmeVo Documents"),
                                    JalmeVoAdvanced = roleNames.Contains("JalmeVo Advanced"),
                                    JalmeVoCustomReports = roleNames.Contains("JalmeVo Custom Reports"),
                                    JalmeVoHealthInfo = roleNames.Contains("JalmeVo Health Info"),
                                    JalmeVoCharts = roleNames.Contains("JalmeVo Charts"),
                                    JalmeVoFinancialData = roleNames.Contains("JalmeVo Financial Data"),
                                    BigSISAPI = roleNames.Contains("JalmeVo API"),
                                    HasAdvanced = activeUserRoleNames.Contains("Galsanex Administrator") || activeUserRoleNames.Contains("JalmeVo Advanced")
                                }
                            };
                        })
                };
            }
        }

        /// <summary>
        /// Delete acts on the selected row through the provider's DeleteRole, named by string.
        /// CausesDataChange is set, and GridForm sets ListenForDataChanges, so the grid reacts
        /// after a delete.
        /// </summary>
        public ActionConfiguration Delete
        {
            get
            {
                return new ActionConfiguration
                {
                    Command = "DELETE",
                    Method = MethodConfiguration.MethodInvoke(typeof(PermissionSqlMembershipProvider), "DeleteRole"),
                    Label = LabelConfiguration.TextAndIcon(icon: "tw-icon-delete"),
                    OperatingOnTypes = new List<Type>() { typeof(Roles) },
                    Selection = SelectionConfiguration.RequiredAndEnableOn(),
                    CausesDataChange = true
                };
            }
        }

        /// <summary>
        /// Save creates a new role from NewForm; it does not rename or change an existing one. The
        /// action closes the form and resets the dirty state after it runs, and its label reads
        /// "Save and Back". IsRequiredAndAutoSelectFirst picks the first record when none is
        /// selected.
        /// </summary>
        public ActionConfiguration Save
        {
            get
            {
                return new ActionConfiguration
                {
                    Command = "SAVE",
                    CausesDataChange = true,
                    OperatingOnTypes = new List<Type>() { typeof(Roles) },
                    Method = MethodConfiguration.LambdaMethod((p) =>
                    {
                        // The value is looked up by the string "RoleName", which must match the
                        // RoleName data field of NewForm.
                        var roleName = p.GetValueOr<string>("RoleName");

                        // An empty or blank name skips creation, yet the code below still runs and
                        // still reports success. For example, "   " creates no role, and the form
                        // closes because Close is set. What happens with a name that already
                        // exists is left to the role provider.
                        if (!String.IsNullOrWhiteSpace(roleName))
                        {
                            // The role is created through the ASP.NET Roles API, not through
                            // PermissionSqlMembershipProvider, which only has its caches cleared
                            // afterwards.
                            Roles.CreateRole(roleName);
                        }

                        // DumpCaches runs whether or not a role was created, so a save with a
                        // blank name still clears the caches.
                        PermissionSqlMembershipProvider.DumpCaches();

                        // Save always returns Successful; any failure inside CreateRole shows up
                        // as an exception, not as a validation result.
                        return Galsanex.Common.Lib.Validation.ValidationResult.Successful;
                    }
                    ),
                    Label = LabelConfiguration.TextAndIcon("Save and Back", "tw-icon-save"),
                    Selection = SelectionConfiguration.IsRequiredAndAutoSelectFirst(),
                    ResetDirty = true,
                    Close = true
                };
            }

        }

        /// <summary>
        /// Close has no Method and changes no data; it only closes the form. EditForm and NewForm
        /// put it on their toolbars, and NewForm also binds it to ESC.
        /// </summary>
        public ActionConfiguration Close
        {
            get
            {
                return new ActionConfiguration
                {
                    Command = "CLOSE",
                    Close = true,
                    Label = LabelConfiguration.TextOnly("Close")
                };
            }
        }

        /// <summary>
        /// The form binds to the single object that JalmeVoRoles returns. The list below holds 17
        /// names: 16 role flags plus HasAdvanced, which the disable rules in the layout read. The
        /// two permission checks below can add one or two more names, so the list holds 17 to 19.
        /// </summary>
        public LayoutConfiguration JalmeVoRolesForm
        {
            get
            {
                //starter list for fields to use in the layout
                List<string> DateFieldsList = new List<string>
                {
                    "JalmeVoPeople",
                    "JalmeVoLeadContracts",
                    "JalmeVoAdmissions",
                    "JalmeVoAdvancedAdmissions",
                    "JalmeVoRegistrar",
                    "JalmeVoAttendance",
                    "JalmeVoInquiries",
                    "JalmeVoDevelopment",
                    "JalmeVoVolunteers",
                    "JalmeVoCalendars",
                    "JalmeVoDocuments",
                    "JalmeVoForms",
                    "JalmeVoAdvanced",
                    "JalmeVoCustomReports",
                    "JalmeVoHealthInfo",
                    "JalmeVoCharts",
                    "HasAdvanced",
                };

                // admins should have access to financial data
                if (PermissionHelper.CurrentUserIsJalmeVoAdmin())
                {
                    // Only when CurrentUserIsJalmeVoAdmin is true does JalmeVoFinancialData join
                    // DataFields. Its checkbox row stays in Items below either way, so hiding the
                    // value depends on this list and not on the layout.
                    DateFieldsList.Add("JalmeVoFinancialData");
                }

                // payment runners should have access to API Access, which grants encryption keys
                if (PermissionHelper.CurrentUserIsJalmeVoPaymentRunner())
                {
                    // BigSISAPI follows the same rule, but gated on
                    // CurrentUserIsJalmeVoPaymentRunner. A user can pass one check and not the
                    // other, so the two additions are independent.
                    DateFieldsList.Add("BigSISAPI");
                }

                // Rows appear in Items order, which is not the order of DataFields. Most rows put
                // a role checkbox next to a help popover. Rows that start with an empty tw-bracket
                // div of tw-25-width or tw-50-width are indented under the rows above them by CSS
                // alone; no code here makes one checkbox depend on another. The last three rows
                // carry Disable rules keyed to HasAdvanced. The Advanced rule uses the literal
                // "true". The Financial Data and API rules use bool.ToString() of a permission
                // check, which gives "True" or "False", so their value changes with the signed-in
                // user. Those rules are built each time this getter runs.
                return new FormConfiguration
                {
                    LayoutCommand = "BIGSISROLESFORM",
                    CssClass= "tw-jalmevo-roles-form",
                    DataFields = DateFieldsList,
                    Items = new List<LayoutFieldConfiguration>
                    {
                        new Fast.Horizontal(new Fast.Fields.Horizontal{
                            FieldConfiguration.CheckBox("JalmeVoPeople"),
                            FieldConfiguration.TemplateField("<span id=\"tw-people-help-span\" class=\"help-button\" data-rel=\"popover\" data-trigger=\"hover\" data-placement=\"top\" data-content=\"Read and write access to management of basic information about people. This includes access to contact info (e.g., addresses, email addresses and phone numbers), related people (e.g., parents, children, guardians, etc.), adding tags, and assigning tasks to people. Additionally, this role grants the user permission to create and edit filters.\" title=\"\" data-original-title=\"People\">?</span>")
                            .WithCssClass("tw-role-help-btn")
                        }),

                        new Fast.Horizontal(new Fast.Fields.Horizontal{
                            FieldConfiguration.TemplateField("<div>&nbsp;</div>")
                            .WithCssClass("tw-bracket tw-25-width"),

                            FieldConfiguration.CheckBox("JalmeVoAdmissions"),
                            FieldConfiguration.TemplateField("<span id=\"tw-admissions-help-span\" class=\"help-button\" data-rel=\"popover\" data-trigger=\"hover\" data-placement=\"top\" data-content=\"Read and write access to management of admissions and enrollments, as well student information. Requires permissions to the people role.\" title=\"\" data-original-title=\"Admissions\">?</span>")
                            .WithCssClass("tw-role-help-btn")
                        }),

                        new Fast.Horizontal(new Fast.Fields.Horizontal{
                            FieldConfiguration.TemplateField("<div>&nbsp;</div>")
                            .WithCssClass("tw-bracket tw-50-width"), 

                            FieldConfiguration.CheckBox("JalmeVoRegistrar"),
                            FieldConfiguration.TemplateField("<span id=\"tw-registrar-help-span\" class=\"help-button\" data-rel=\"popover\" data-trigger=\"hover\" data-placement=\"top\" data-content=\"Read and write access to management of registration records (i.e., management of which students are registered for which courses) as well as to management of grades and written assessments. This includes the ability to set up courses, course templates and curricula. Requires permission to the admissions role.\" title=\"\" data-original-title=\"Registrar\">?</span>")
                            .WithCssClass("tw-role-help-btn")
                        }),
                        new Fast.Horizontal(new Fast.Fields.Horizontal{
                            FieldConfiguration.TemplateField("<div>&nbsp;</div>")
                            .WithCssClass("tw-bracket tw-50-width"), 

                            FieldConfiguration.CheckBox("JalmeVoAdvancedAdmissions"),
                        }),

                        new Fast.Horizontal(new Fast.Fields.Horizontal{
                            FieldConfiguration.TemplateField("<div>&nbsp;</div>")
                            .WithCssClass("tw-bracket tw-50-width"), 

                            FieldConfiguration.CheckBox("JalmeVoAttendance"),
                            FieldConfiguration.TemplateField("<span id=\"tw-attendance-help-span\" class=\"help-button\" data-rel=\"popover\" data-trigger=\"hover\" data-placement=\"top\" data-content=\"Read and write access to all features in the Attendance & Truancy Management module. Requires permissions to the admission role.\" title=\"\" data-original-title=\"Attendance\">?</span>")
                            .WithCssClass("tw-role-help-btn")
                        }),

                        new Fast.Horizontal(new Fast.Fields.Horizontal{
                            FieldConfiguration.TemplateField("<div>&nbsp;</div>")
                            .WithCssClass("tw-bracket tw-25-width"),

                            FieldConfiguration.CheckBox("JalmeVoInquiries"),
                            FieldConfiguration.TemplateField("<span id=\"tw-inquiries-help-span\" class=\"help-button\" data-rel=\"popover\" data-trigger=\"hover\" data-placement=\"top\" data-content=\"Read and write access to inquiry management. This includes access to task and workflow management allowing the user to set up tasks for each step of the inquiry workflow.\" title=\"\" data-original-title=\"Inquiries\">?</span>")
                            .WithCssClass("tw-role-help-btn")
                        }),

                        new Fast.Horizontal(new Fast.Fields.Horizontal{
                            FieldConfiguration.TemplateField("<div>&nbsp;</div>")
                            .WithCssClass("tw-bracket tw-25-width"),

                            FieldConfiguration.CheckBox("JalmeVoLeadContracts"),
                            FieldConfiguration.TemplateField("<span id=\"tw-lead-contracts-help-span\" class=\"help-button\" data-rel=\"popover\" data-trigger=\"hover\" data-placement=\"top\" data-content=\"Read and write access to management of Lead Contracts. Requires permissions to the people role.\" title=\"\" data-original-title=\"Admissions\">?</span>")
                            .WithCssClass("tw-role-help-btn")
                        }),

                        new Fast.Horizontal(new Fast.Fields.Horizontal{
                            FieldConfiguration.TemplateField("<div>&nbsp;</div>")
                            .WithCssClass("tw-bracket tw-25-width"),

                            FieldConfiguration.CheckBox("JalmeVoHealthInfo"),
                            FieldConfiguration.TemplateField("<span id=\"tw-inquiries-help-span\" class=\"help-button\" data-rel=\"popover\" data-trigger=\"hover\" data-placement=\"top\" data-content=\"View and manage Health Information for People.\" title=\"\" data-original-title=\"Health Info\">?</span>")
                            .WithCssClass("tw-role-help-btn")
                        }),

                        new Fast.Horizontal(new Fast.Fields.Horizontal{
                            FieldConfiguration.TemplateField("<div>&nbsp;</div>")
                            .WithCssClass("tw-bracket tw-25-width"),

                            FieldConfiguration.CheckBox("JalmeVoDevelopment"),
                            FieldConfiguration.TemplateField("<span id=\"tw-development-help-span\" class=\"help-button\" data-rel=\"popover\" data-trigger=\"hover\" data-placement=\"top\" data-content=\"Read and write access to fundraising and development tools. This includes access to donation, invoice, and payment management.\" title=\"\" data-original-title=\"Development\">?</span>")
                            .WithCssClass("tw-role-help-btn")
                        }),

                        new Fast.Horizontal(new Fast.Fields.Horizontal{
                            FieldConfiguration.TemplateField("<div>&nbsp;</div>")
                            .WithCssClass("tw-bracket tw-25-width"),

                            FieldConfiguration.CheckBox("JalmeVoVolunteers"),
                            FieldConfiguration.TemplateField("<span id=\"tw-volunteers-help-span\" class=\"help-button\" data-rel=\"popover\" data-trigger=\"hover\" data-placement=\"top\" data-content=\"Read and write access to volunteer management. This includes the ability to set up activities, manage volunteer signups, and review volunteer work logs.\" title=\"\" data-original-title=\"Volunteers\">?</span>")
                            .WithCssClass("tw-role-help-btn")
                        }),

                        new Fast.Horizontal(new Fast.Fields.Horizontal{
                            FieldConfiguration.CheckBox("JalmeVoCalendars"),
                            FieldConfiguration.TemplateField("<span id=\"tw-calendars-help-span\" class=\"help-button\" data-rel=\"popover\" data-trigger=\"hover\" data-placement=\"top\" data-content=\"Read and write access to management of calendars and events. This includes the ability to create calendars and sub-calendars, to set up viewing privileges for calendars and events, and to manage event registration.\" title=\"\" data-original-title=\"Calendars\">?</span>")
                            .WithCssClass("tw-role-help-btn")
                        }),

                        new Fast.Horizontal(new Fast.Fields.Horizontal{
                            FieldConfiguration.CheckBox("JalmeVoDocuments"),
                            FieldConfiguration.TemplateField("<span id=\"tw-documents-help-span\" class=\"help-button\" data-rel=\"popover\" data-trigger=\"hover\" data-placement=\"top\" data-content=\"Read and write access to document center management. This includes the ability to upload and manage all uploaded documents as well as determine who may view particular documents.\" title=\"\" data-original-title=\"Documents\">?</span>")
                            .WithCssClass("tw-role-help-btn")
                        }),

                        new Fast.Horizontal(new Fast.Fields.Horizontal{
                            FieldConfiguration.CheckBox("JalmeVoForms"),
                            FieldConfiguration.TemplateField("<span id=\"tw-forms-help-span\" class=\"help-button\" data-rel=\"popover\" data-trigger=\"hover\" data-placement=\"top\" data-content=\"Read and write access to management of custom online forms. This includes the ability to create online forms and to view form submissions.\" title=\"\" data-original-title=\"Forms\">?</span>")
                            .WithCssClass("tw-role-help-btn")
                        }),
                        
                        new Fast.Horizontal(new Fast.Fields.Horizontal{
                            FieldConfiguration.CheckBox("JalmeVoCustomReports"),
                            FieldConfiguration.TemplateField("<span id=\"tw-forms-help-span\" class=\"help-button\" data-rel=\"popover\" data-trigger=\"hover\" data-placement=\"top\" data-content=\"Manage and Design Custom Reports.\" title=\"\" data-original-title=\"Forms\">?</span>")
                            .WithCssClass("tw-role-help-btn")
                        }),

                        new Fast.Horizontal(new Fast.Fields.Horizontal{
                            FieldConfiguration.CheckBox("JalmeVoCharts"),
                            FieldConfiguration.TemplateField("<span id=\"tw-forms-help-span\" class=\"help-button\" data-rel=\"popover\" data-trigger=\"hover\" data-placement=\"top\" data-content=\"View Custom Charts.\" title=\"\" data-original-title=\"Charts\">?</span>")
                            .WithCssClass("tw-role-help-btn")
                        }),
                        
                        new Fast.Horizontal(new Fast.Fields.Horizontal{
                            FieldConfiguration.CheckBox("JalmeVoAdvanced")
                            .WithDataAwareness(new DataAwareChangeConfiguration
                            {
                                PropertyName="HasAdvanced",
                                Type = DataAwareChangeTypeEnum.Disable,
                                Value = "true"
                            }),
                            
                            FieldConfiguration.TemplateField("<span id=\"tw-advanced-help-span\" class=\"help-button\" data-rel=\"popover\" data-trigger=\"hover\" data-placement=\"top\" data-content=\"Read and write access to advanced administration tools. This includes access to admin and portal user accounts, administrative email accounts, employee information, alerts, assessment periods (e.g., end of term assessment reports or mid-term assessment reports), templates, system types (e.g., different types of phone numbers like home and office as well as different types of addresses, email addresses, documents, etc.) and many other advanced features.\" title=\"\" data-original-title=\"Advanced\">?</span>")
                            .WithCssClass("tw-role-help-btn")
                        }),

                        new Fast.Horizontal(new Fast.Fields.Horizontal{
                            FieldConfiguration.CheckBox("JalmeVoFinancialData")
                                .WithDataAwareness(new DataAwareChangeConfiguration
                                {
                                    PropertyName="HasAdvanced",
                                    Type = DataAwareChangeTypeEnum.Disable,
                                    Value = Common.Lib.PermissionHelper.CurrentUserIsJalmeVoAdmin().ToString()
                                }),
                            FieldConfiguration.TemplateField("<span id=\"tw-forms-help-span\" class=\"help-button\" data-rel=\"popover\" data-trigger=\"hover\" data-placement=\"top\" data-content=\"View and edit Financial Data.\" title=\"\" data-original-title=\"Charts\">?</span>")
                            .WithCssClass("tw-role-help-btn")
                            .WithDataAwareness(new DataAwareChangeConfiguration
                            {
                                PropertyName="HasAdvanced",
                                Type = DataAwareChangeTypeEnum.Disable,
                                Value = Common.Lib.PermissionHelper.CurrentUserIsJalmeVoAdmin().ToString()
                            })
                        }),
                        

                        new Fast.Horizontal(new Fast.Fields.Horizontal{
                            FieldConfiguration.CheckBox("BigSISAPI")
                                .WithDataAwareness(new DataAwareChangeConfiguration
                                {
                                    PropertyName="HasAdvanced",
                                    Type = DataAwareChangeTypeEnum.Disable,
                                    Value = Common.Lib.PermissionHelper.CurrentUserIsJalmeVoPaymentRunner().ToString()
                                }),
                            FieldConfiguration.TemplateField("<span id=\"tw-api-help-span\" class=\"help-button\" data-rel=\"popover\" data-trigger=\"hover\" data-placement=\"top\" data-content=\"Read and write access to the JalmeVo API\" title=\"\" data-original-title=\"API\">?</span>")
                            .WithCssClass("tw-role-help-btn")
                            .WithDataAwareness(new DataAwareChangeConfiguration
                            {
                                PropertyName="HasAdvanced",
                                Type = DataAwareChangeTypeEnum.Disable,
                                Value = Common.Lib.PermissionHelper.CurrentUserIsJalmeVoPaymentRunner().ToString()
                            }),
                        })

                    }
                };
            }
        }

        /// <summary>
        /// The list layout. The toolbar names New, Edit and Delete by property name, and paging is
        /// on in the bottom toolbar. ListenForDataChanges lets actions that set CausesDataChange,
        /// such as Delete and Save, refresh this grid.
        /// </summary>
        public LayoutConfiguration GridForm
        {
            get
            {
                return new FormConfiguration
                {
                    LayoutCommand = "GRIDFORM",
                    DataFields = new List<string> { "RoleName" },
                    Size = SizeConfiguration.Box(500, 200),
                    Label = LabelConfiguration.TextOnly("Roles"),
                    TopToolbar = new List<ToolbarItemConfiguration>
                    {
                        ToolbarItemConfiguration.Action("New"),
                        ToolbarItemConfiguration.Action("Edit"),
                        ToolbarItemConfiguration.Action("Delete")
                    },
                    PanelLayout = "fit",
                    ListenForDataChanges = true,
                    Items = new List<LayoutFieldConfiguration>
                    {
                        new GridConfiguration
                        {
                            // The grid has one column, RoleName, 400 wide. Double-clicking a row
                            // runs the member named Edit, the same state as the toolbar button.
                            ColumnSetup = new List<GridColumnConfiguration>
                            {
                                GridColumnConfiguration.Simple("RoleName", 400)
                            },
                            DoubleClickPropertyName = "Edit"
                        }
                    },
                    BottomToolbar = new List<ToolbarItemConfiguration>
                    {
                        PagingConfiguration.DefaultOn
                    }
                };
            }
        }

        /// <summary>
        /// The edit form has no Save button and no editable RoleName field, so a role's name cannot
        /// change here. Apart from Close, it shows the header and a PermissionJoinView grid linked
        /// to this role through the RoleName and ParentID map.
        /// </summary>
        public LayoutConfiguration EditForm
        {
            get
            {
                return new FormConfiguration
                {
                    LayoutCommand = "EDITFORM",
                    Label = LabelConfiguration.TextOnly("Edit Role"),
                    DataFields = new List<string> { "RoleName" },
                    Size = SizeConfiguration.Box(800, 700),
                    TopToolbar = new List<ToolbarItemConfiguration>
                    {
                        ToolbarItemConfiguration.Action("Close")
                    },
                    Items = new List<LayoutFieldConfiguration>
                    {
                        FieldConfiguration.TemplateField("EditHeader"),
                        SubviewConfiguration.Simple("Role Permissions", typeof(PermissionJoinView), "GRID").WithMap("RoleName", "ParentID")
                    }
                };
            }
        }

        /// <summary>
        /// ENTER runs Save and ESC runs Close. Focus starts in RoleName, the only field, whose
        /// value Save reads by that same name.
        /// </summary>
        public LayoutConfiguration NewForm
        {
            get
            {
                return new FormConfiguration
                {
                    LayoutCommand = "NEWFORM",
                    Size = SizeConfiguration.Box(600, 500),
                    Label = LabelConfiguration.TextOnly("Add New Role"),
                    DataFields = new List<string> { "RoleName" },
                    FocusPropertyName = "RoleName",
                    TopToolbar = new List<ToolbarItemConfiguration>
                    {
                        ToolbarItemConfiguration.Action("Save").WithENTER(),
                        ToolbarItemConfiguration.Action("Close").WithESC()
                    },
                    Items = new List<LayoutFieldConfiguration>
                    {
                        FieldConfiguration.Auto("RoleName")
                    }
                };
            }
        }

        /// <summary>
        /// Returns the same "Roles" name as the SecureView attribute on the class.
        /// </summary>
        public string SecurableName
        {
            get { return "Roles"; }
        }
    }
}
