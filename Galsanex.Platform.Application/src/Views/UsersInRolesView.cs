/*
 * Builds admin screens over the ASP.NET role and membership providers. One screen is a per-user
 * grid with one checkbox row per role. The other is a read-only table showing which users hold
 * each role whose name starts with "JalmeVo". Each StateConfiguration names a LayoutCommand that
 * matches a layout property's LayoutCommand: GRIDFORUSER pairs with GRIDFORUSERFORM, and
 * BIGSISROLESUMMARY pairs with BIGSISROLESUMMARYFORM. The lambda methods query the static Roles
 * and Membership classes and return objects whose property names match the DataField names that
 * the paired form binds.
 */
using System;
using System.Linq;
using System.Web.Security;
using System.Collections.Generic;
using Galsanex.Common.Admin.Views;
using Galsanex.Common.Lib;
using Galsanex.Platform.Application;

namespace Galsanex.Platform.Application.Views
{
    public class UsersInRolesView : ViewConfiguration
    {
        /// <summary>
        /// The mark written into a UserData column when the user holds the matching role; columns
        /// for roles the user does not hold stay null.
        /// </summary>
        private const string _checkbox = "√";

        [DataField]
        [NiceName("User ID")]
        public string ProviderUserKey { get; set; }

        [DataField]
        [NiceName("Role")]
        public string RoleName { get; set; }

        [DataField]
        public bool InRole { get; set; }

        /// <summary>
        /// The summary method returns its whole list under this property name, so the summary
        /// form's single data field binds the complete table.
        /// </summary>
        [DataField]
        [DoNotEncode]
        public List<UserData> UserDatas { get; set; }

        /// <summary>
        /// Each grid row's label comes from this template, which reads RoleName from the same row.
        /// </summary>
        [TemplateField]
        public string RoleTemplate
        {
            get { return "{{RoleName}}"; }
            // The setter discards any assigned value, so the getter always returns the same
            // template.
            set { }
        }

        public StateConfiguration GridForUser
        {
            get
            {
                return new StateConfiguration
                {
                    Command = "GRIDFORUSER",
                    LayoutCommand = "GRIDFORUSERFORM",
                    OperatingOnTypes = new List<Type> { typeof(UsersInRolesView) },
                    Mask = "Loading...",
                    Method = MethodConfiguration.LambdaMethod(
                        p =>
                        {
                            // The user key comes from the call parameters, and a missing key
                            // defaults to null. Null or empty stops the call with an exception
                            // before any provider is queried.
                            var useridstr = p.GetValueOr<string>("ProviderUserKey", null);

                            if (String.IsNullOrEmpty(useridstr))
                                throw new Exception("The ProviderUserKey is empty in GridForUser!");

                            // The key must parse as a Guid; any other text makes the Guid
                            // constructor throw a FormatException.
                            var userid = new Guid(useridstr);

                            // A null role list becomes empty, so the grid shows zero rows instead
                            // of failing. The roles are sorted so rows appear in name order.
                            var allroles = (Roles.GetAllRoles() ?? new string[0]).AsQueryable().OrderBy(x => x).ToList();

                            // Looks the user up by provider key. An unknown key gives null, and
                            // the next line handles that.
                            var membershipuser = Membership.GetUser(userid);

                            // For an unknown user no role counts as held, but every role is still
                            // listed, all unchecked.
                            var userin = membershipuser != null ? Roles.GetRolesForUser(membershipuser.UserName) ?? new string[0] : new string[0];

                            // Returns one row per role, and the property names match
                            // GridForUserForm's DataFields. Example: roles {Admin, Editor} with
                            // the user only in Editor yield (id, Admin, false) and (id, Editor,
                            // true).
                            return allroles
                                .Select(r => new { ProviderUserKey = useridstr, RoleName = r, InRole = userin.Contains(r) })
                                .ToList();
                        })
                };
            }
        }

        /// <summary>
        /// Builds one UserData record per user who holds at least one prefixed role, with a mark in
        /// each column for a role they hold.
        /// </summary>
        public StateConfiguration JalmeVoRoleSummary
        {
            get
            {
                return new StateConfiguration
                {
                    Command = "BIGSISROLESUMMARY",
                    LayoutCommand = "BIGSISROLESUMMARYFORM",
                    Method = MethodConfiguration.LambdaMethod(
                    p =>
                    {
                        var data = new List<UserData>();
                        var allroles = Roles.GetAllRoles();
                        foreach (var role in allroles)
                        {
                            // Only roles whose names start with this prefix reach the summary. The
                            // check is case-sensitive, so a role named "jalmevo ..." is skipped.
                            if (!role.StartsWith("JalmeVo"))
                                continue;
                            // A role with no users adds nothing to the summary.
                            var users = Roles.GetUsersInRole(role);
                            if (users != null && users.Length > 0)
                            {
                                foreach (var username in users)
                                {
                                    // Reuses the record of a user already seen under an earlier
                                    // role, so a user in three roles gets one record with three
                                    // marks. The match on user name is exact.
                                    var record = data.Where(x => x.UserName == username).FirstOrDefault();
                                    if(record == null)
                                    {
                                        record = new UserData { UserName = username };
                                        data.Add(record);
                                    }
                                    // Maps exact role names to columns. A prefixed role not listed
                                    // here still creates records for its users but sets no column,
                                    // so those users appear with blank cells.
                                    switch (role)
                                    {
                                        case "JalmeVo Advanced":
                                            record.Advanced = _checkbox;
                                            break;
                                        case "JalmeVo Advanced Admissions":
                                            record.AdvancedAdmissions = _checkbox;
                                            break;
                                        case "JalmeVo Admissions":
                                            record.Admissions = _checkbox;
                                            break;
                                        case "JalmeVo Attendance":
                                            record.Attendance = _checkbox;
                                            break;
                                        case "JalmeVo Calendars":
                                            record.Calendars = _checkbox;
                                            break;
                                        case "JalmeVo Charts":
                                            record.Charts = _checkbox;
                                            break;
                                        case "JalmeVo Development":
                                            record.Development = _checkbox;
                                            break;
                                        case "JalmeVo Documents":
                                            record.Documents = _checkbox;
                                            break;
                                        case "JalmeVo Forms":
                                            record.Forms = _checkbox;
                                            break;
                                        case "JalmeVo Health Info":
                                            record.HealthInfo = _checkbox;
                                            break;
                                        case "JalmeVo Inquiries":
                                            record.Inquiries = _checkbox;
                                            break;
                                        case "JalmeVo Lead Contracts":
                                            record.LeadContracts = _checkbox;
                                            break;
                                        case "JalmeVo People":
                                            record.People = _checkbox;
                                            break;
                                        case "JalmeVo Registrar":
                                            record.Registrar = _checkbox;
                                            break;
                                        case "JalmeVo Volunteers":
                                            record.Volunteer = _checkbox;
                                            break;
                                        case "JalmeVo Custom Reports":
                                            record.CustomReports = _checkbox;
                                            break;
                                    }
                                }
                            }
                        }
                        // Sorts the records by user name and wraps the list in a single object
                        // under UserDatas. For example, records for "kim" and "al" come out as al,
                        // kim.
                        return new List<object>() { new { UserDatas = data.OrderBy(x => x.UserName).ToList() } };
                    }
                )};
            }
        }


        /// <summary>
        /// The summary form's toolbar refers to this action by the name "Close".
        /// </summary>
        public ActionConfiguration Close
        {
            get
            {
                return ActionLibrary.Close("Close", "Cancel");
            }
        }

        /// <summary>
        /// Shown for the BIGSISROLESUMMARYFORM layout command. Each {{…}} name in the template must
        /// equal a UserData property name exactly, such as {{Volunteer}}, or that column renders
        /// from a missing value. The column order follows the header, not the property order.
        /// </summary>
        public LayoutConfiguration JalmeVoRoleSummaryForm
        {
            get
            {
                return new FormConfiguration
                {
                    LayoutCommand = "BIGSISROLESUMMARYFORM",
                    DataFields = new List<string> { "UserDatas" },
                    Label = LabelConfiguration.TextOnly("JalmeVo User's Role Summary"),
                    TopToolbar = new List<ToolbarItemConfiguration> { ToolbarItemConfiguration.Action("Close") },
                    Items = new List<LayoutFieldConfiguration>
                    {
                        FieldConfiguration.TemplateField(
@"<table class=""table tw-jalmevo-role-summary-table"">
							<thead>
								<tr>
                                    <td>User</td>
									<td>People</td>
									<td>Admissions</td>
									<td>Advanced Admissions</td>
									<td>Registrar</td>
									<td>Attendance</td>
									<td>Inquiries</td>
									<td>Lead Contracts</td>
									<td>Health Info</td>
									<td>Development</td>
									<td>Volunteers</td>
									<td>Calendars</td>
									<td>Documents</td>
									<td>Forms</td>
									<td>Custom Reports</td>
									<td>Charts</td>
									<td>Advanced</td>
								</tr>
							</thead>
							{{#each UserDatas}}
							<tr>
								<td>{{UserName}}</td>
                                <td>{{People}}</td>
								<td>{{Admissions}}</td>
								<td>{{AdvancedAdmissions}}</td>
                                <td>{{Registrar}}</td>
								<td>{{Attendance}}</td>
								<td>{{Inquiries}}</td>
								<td>{{LeadContracts}}</td>
								<td>{{HealthInfo}}</td>
								<td>{{Development}}</td>
								<td>{{Volunteer}}</td>
								<td>{{Calendars}}</td>
								<td>{{Documents}}</td>
								<td>{{Forms}}</td>
								<td>{{CustomReports}}</td>
								<td>{{Charts}}</td>
								<td>{{Advanced}}</td>
							</tr>
							{{/each}}
						</table>").IsModernTemplate()
                    }
                };
            }
        }


        /// <summary>
        /// Shown for the GRIDFORUSERFORM layout command and bound to the three fields that
        /// GridForUser returns for each row.
        /// </summary>
        public LayoutConfiguration GridForUserForm {
            get
            {
                return new FormConfiguration
                {
                    LayoutCommand = "GRIDFORUSERFORM",
                    Label = LabelConfiguration.TextOnly("Roles"),
                    ListenForDataChanges = true,
                    DataFields = new List<string> { "ProviderUserKey", "RoleName", "InRole" },
                    Unstyled = true,
                    CssClass = "tw-users-in-roles-view",
                    Items = new List<LayoutFieldConfiguration>
                    { new InlineListConfiguration
                    {
                        // The row layout puts the InRole checkbox and the RoleTemplate label side
                        // by side in a 20:80 flex split, with label width 0 so no field caption
                        // takes space.
                        Items = new List<LayoutFieldConfiguration>
                        {
                            ContainerConfiguration.Horizontal(SizeConfiguration.Anchor95,
                                new List<LayoutFieldConfiguration>
                                {
                                    FieldConfiguration
                                        .Auto("InRole")
                                            .WithSize(SizeConfiguration.FlexValue(20))
                                            .WithWrapperCssClass("tw-users-in-roles-checkbox"),
                                    FieldConfiguration
                                        .TemplateField("RoleTemplate")
                                            .WithSize(SizeConfiguration.FlexValue(80))
                                            .WithCssClass("tw-users-in-roles-label")
                                })
                                            .WithLabelWidth(0)
                                            .WithCssClass("tw-users-in-roles-row"),
                        }
                    }}
                };
            }
        }

        /// <summary>
        /// One row of the summary table. UserName identifies the user, and each other property is
        /// either null or the check mark for one role.
        /// </summary>
        public class UserData
        {
            public string UserName { get; set; }
            public string Advanced { get; set; }
            public string AdvancedAdmissions { get; set; }
            public string People { get; set; }
            public string Attendance { get; set; }
            public string HealthInfo { get; set; }
            public string Inquiries { get; set; }
            public string LeadContracts { get; set; }
            public string Admissions { get; set; }
            public string Registrar { get; set; }
            public string Development { get; set; }
            public string Calendars { get; set; }
            public string Charts { get; set; }
            public string Forms { get; set; }
            public string Documents { get; set; }
            public string Volunteer { get; set; }
            public string CustomReports { get; set; }
        }
    }
}
