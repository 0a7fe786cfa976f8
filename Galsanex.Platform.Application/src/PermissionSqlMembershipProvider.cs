/*
 * Extends SqlMembershipProvider with static helpers over the ASP.NET Membership and Roles APIs:
 * paged user and role lists through QueryModifier, role create and delete, user-to-role
 * assignment, and user save and disable. UserHasPermission copies three permission tables into
 * static lists under one lock, reloading them after six hours or after DumpCaches clears the
 * timestamp, then joins them in memory against the current user's role names and user key. In that
 * check a matching deny wins and a grant is required. The object-level and any-permission checks
 * query the database on every call instead. Several operations catch exceptions and return them as
 * an Error ValidationResult.
 */
using Galsanex.Common.Lib;
using Galsanex.Platform.Application.Data;
using Galsanex.Common.Lib.Security;
using System.Linq;
using System.Data.Linq;
using System.Web.Security;
using System;
using System.Collections.Generic;
using Galsanex.Common.Lib.Application;
using Galsanex.Common.ApplicationModel;
using Galsanex.Common.Lib.Validation;
using Galsanex.Common.AuthNet.Lib;
using System.Web.UI;

namespace Galsanex.Platform.Application
{
    public partial class PermissionSqlMembershipProvider : SqlMembershipProvider, IPermissionProvider, ISecurable
    {
        /// <summary>
        /// These three lists are filled together inside UserHasPermission and read by its in-memory
        /// join. They are never filled separately.
        /// </summary>
        private static List<tw_PermissionJoin> _permission_join_cache = null;
        private static List<tw_Permission> _permission_cache = null;
        private static List<tw_Permissionable> _permissionable_cache = null;
        /// <summary>
        /// UTC time of the last table load. Null forces a reload on the next permission check, and
        /// DumpCaches sets it to null.
        /// </summary>
        private static DateTime? _permissions_last_cached = null;
        /// <summary>
        /// Has no time-based expiry; only DumpPermissionGroupCaches clears it.
        /// </summary>
        private static DateTime? _permission_groups_last_cached = null;
        /// <summary>
        /// Shared by both dump methods and the reload in UserHasPermission, so a clear and a reload
        /// cannot interleave.
        /// </summary>
        private static object _permission_cache_lock = new object();
        
        /// <summary>
        /// Loads every membership user on each call. The collection is copied into a List because
        /// MembershipUserCollection is non-generic and cannot go through AsQueryable directly.
        /// </summary>
        public static PagedResult<MembershipUser> GetList(QueryModifier modifier = null)
        {
            var all_users = Membership.GetAllUsers();

            var _all_users = new List<MembershipUser>();
            foreach (MembershipUser user in all_users)
            {
                _all_users.Add(user);
            }

            // The modifier is flagged for in-memory LINQ because the source is a List, not a
            // database query. A null modifier is passed through as null.
            if (modifier != null)
                modifier.ForLinq2Objects = true;

            return QueryModifier.Apply<MembershipUser>(null, _all_users.AsQueryable(), modifier);
        }

        public override bool ChangePassword(string username, string oldPassword, string newPassword)
        {
            // Any return value of the check is discarded, so it can stop the password change only
            // by throwing.
            WebSecurity.CheckForInvalidPassword(username, newPassword);
            return base.ChangePassword(username, oldPassword, newPassword);
        }

        /// <summary>
        /// Lightweight role row. ProviderUserKey is filled only by the user-role helpers;
        /// GetRoleList and GetRole leave it null.
        /// </summary>
        public class Role
        {
            public string RoleName { get; set; }

            public string ProviderUserKey { get; set; }
        }

        /// <summary>
        /// The modifier is applied to the raw role-name strings, and the resulting page is then
        /// wrapped into Role objects.
        /// </summary>
        public static PagedResult<Role> GetRoleList(QueryModifier modifier = null)
        {
            var all_roles = Roles.GetAllRoles();
            var paged_result = QueryModifier.Apply<string>(null, all_roles.AsQueryable(), modifier);
            var result = new PagedResult<Role>();
            result.PagedData = new List<Role>();
            foreach (var rolename in paged_result.PagedData)
            {
                result.PagedData.Add(new Role
                {
                    RoleName = rolename
                });
            }
            // TotalRecords is the count of all roles before the modifier. For example, 40 roles
            // with a page size of 10 give 10 items and TotalRecords 40.
            result.TotalRecords = all_roles.Length;

            return result;
        }

        /// <summary>
        /// These properties hide MembershipUser's read-only UserName, ProviderUserKey and
        /// CreationDate with settable ones. Code holding a MembershipUser reference still sees the
        /// base values.
        /// </summary>
        public class GalsanexUser : MembershipUser
        {
            public string PasswordForAddNew {get;set;}
            public string UserName {get;set;}
            public string ProviderUserKey {get;set;}
            public DateTime CreationDate {get;set;}
        }

        public override MembershipUser CreateUser(string username, string password, string email, string passwordQuestion, string passwordAnswer, bool isApproved, object providerUserKey, out MembershipCreateStatus status)
        {
            // The caller's email argument is ignored, and every user created here gets an address
            // from Email.App.CreateDummyEmailAddress.
            var dummy_email = Email.App.CreateDummyEmailAddress();
            var user = base.CreateUser(username, password, dummy_email, passwordQuestion, passwordAnswer, isApproved, providerUserKey, out status);

            return user;
        }

        public override void UpdateUser(MembershipUser user)
        {
            base.UpdateUser(user);
        }

        public static Role GetRole(string RoleName)
        {
            // Returns null when the role does not exist; otherwise returns a Role with only its
            // name set.
            if (Roles.RoleExists(RoleName))
            {
                var ret = new Role();
                ret.RoleName = RoleName;
                return ret;
            }
            else
                return null;
        }

        /// <summary>
        /// Refuses to delete a role while users remain in it. For example, 25 users produce an
        /// error that reports 25 and lists the first 10 names, comma-separated.
        /// </summary>
        public static ValidationResultCollection DeleteRole(string RoleName)
        {
            var hasUsers = Roles.GetUsersInRole(RoleName);
            if (hasUsers.Length > 0)
            {
                var take10 = hasUsers.Length > 10 ? 10 : hasUsers.Length;
                var take10Users = string.Join(",", hasUsers.Take(take10).ToArray());
                var vrs = new ValidationResultCollection();

                vrs.AddResult(new ValidationResult
                {
                    ResultWarningLevel = ValidationResult.ValidateResultWarningLevelEnum.Error,
                    Message = "The role (" + RoleName + ") cannot be deleted because there are " + hasUsers.Length.ToString() + " users still attached to the role.  The top 10 are: " + take10Users
                });

                return vrs;
            }

            // DumpCaches follows the delete because cached permission joins can carry role names
            // as ParentID, so the next check reloads them.
            Roles.DeleteRole(RoleName);
            DumpCaches();
            return ValidationResultCollection.Success;
        }

        public static ValidationResultCollection DeleteMembershipUser(Guid ProviderUserKey)
        {
            try
            {
                // deleting membership users is complicated by the fact that they can have all sorts of stuff attached
                // to them so we need to program specifically to take care of these issues
                var user = PermissionSqlMembershipProvider.Get(ProviderUserKey);

                // The user is disabled by clearing IsApproved rather than removed. If no user is
                // found, the null dereference lands in the catch and comes back as an error
                // result.
                user.IsApproved = false;
                Membership.UpdateUser(user);
            }
            catch (Exception exc)
            {
                var vrs = new ValidationResultCollection();

                vrs.AddResult(new ValidationResult
                {
                    ResultWarningLevel = ValidationResult.ValidateResultWarningLevelEnum.Error,
                    Message = exc.Message
                });
                return vrs;
            }

            return ValidationResultCollection.Success;
        }

        /// <summary>
        /// Only the timestamp is cleared; the old lists stay in memory until the next
        /// UserHasPermission call reloads all three.
        /// </summary>
        public static void DumpCaches()
        {
            lock (_permission_cache_lock)
            {
                _permissions_last_cached = null;
            }
        }

        /// <summary>
        /// This is the only place the group timestamp is cleared.
        /// </summary>
        public static void DumpPermissionGroupCaches()
        {
            lock (_permission_cache_lock)
            {
                _permission_groups_last_cached = null;
            }
        }

        public bool UserHasPermission(string PermissionableName, string code)
        {
            // A null permissionable name means no restriction and returns true even with no
            // signed-in user.
            if (PermissionableName == null)
                return true;

            var user = PermissionHelper.GetUser();
            if (user == null)
                return false;

            var ProviderUserKey = user.ProviderUserKey as string;

            // caching rules.  Every six hours cache the permissions table
            lock (_permission_cache_lock)
            {
                // 60 × 6 = 360 minutes: tables loaded at 00:00 UTC are reused until a check after
                // 06:00 reloads them.
                if (!_permissions_last_cached.HasValue || (DateTime.UtcNow - _permissions_last_cached.Value).TotalMinutes > (60d*6d)) // refresh rate is every 6 hours
                {
                    using (var dbo = new PlatformDataContext(Connection.GetConnectionString()))
                    {
                        _permission_cache = dbo.tw_Permissions.ToList();
                        _permission_join_cache = dbo.tw_PermissionJoins.ToList();
                        _permissionable_cache = dbo.tw_Permissionables.ToList();
                        _permissions_last_cached = DateTime.UtcNow;
                    }
                }

                if (!_permission_groups_last_cached.HasValue) // never do an automatic refresh rate because we need to control these manually
                {
                    using (var dbo = new PlatformDataContext(Connection.GetConnectionString()))
                    {
                        _permission_groups_last_cached = DateTime.UtcNow;
                    }
                }
            }

            // With no roles, only joins whose ParentID equals the user's key can match.
            var roles = PermissionHelper.CurrentUserRoles ?? new string[0];

            // ParentID holds either a role name or a user key string; both are compared as strings
            // against the current user.
            var query = from pj in _permission_join_cache
                        join p in _permission_cache on pj.PermissionID equals p.PermissionID
                        join pm in _permissionable_cache on p.PermissionableID equals pm.PermissionableID
                        where p.PermissionCode == code && pm.Name == PermissionableName && (roles.Contains(pj.ParentID) || pj.ParentID.ToString() == user.ProviderUserKey.ToString())
                        select new {pj, p, pm};

            // Any matching deny returns false at once, even if a role also grants. With no
            // matching rows the result is false; otherwise it is true.
            var hit = false;
            foreach (var p in query)
            {
                if (p.pj != null)
                {
                    if (p.pj.Deny)
                        return false;

                    hit = true;
                }
            }

            return hit;
        }


        /// <summary>
        /// The match is exact and case-sensitive against the names from GetRolesForUser.
        /// </summary>
        public static bool UserHasRole(MembershipUser user, string role_name)
        {
            var roles = GetRolesForUser(user);
            if (roles != null)
            {
                foreach (var r in roles)
                {
                    if (r == role_name)
                        return true;
                }
            }
            return false;
        }

        public static ValidationResultCollection AddNewRole(string RoleName)
        {
            try
            {
                // Roles.CreateRole throws for an existing or invalid name, so that case returns an
                // error prefixed "Unable to create new role: ".
                Roles.CreateRole(RoleName);
                return ValidationResultCollection.Success;
            }
            catch (Exception exc)
            {
                var vrs = new ValidationResultCollection();
                vrs.AddResult(new ValidationResult
                {
                    ResultWarningLevel = ValidationResult.ValidateResultWarningLevelEnum.Error,
                    Message = "Unable to create new role: " + exc.Message
                });
                return vrs;
            }
        }

        /// <summary>
        /// Fixed name that this provider reports through ISecurable.
        /// </summary>
        public string SecurableName { get { return "Role"; } }

        public ValidationResultCollection Save(MembershipUser user)
        {
            try
            {
                // Failures come back as a single Error result whose message has an HTML line break
                // before the exception text.
                Membership.UpdateUser(user);
            }
            catch (Exception exc)
            {
                var vrs = new ValidationResultCollection();
                vrs.AddResult(new ValidationResult
                {
                    ResultWarningLevel = ValidationResult.ValidateResultWarningLevelEnum.Error,
                    Message = "Could not save user: <br/>" + exc.Message
                });
                return vrs;
            }

            return ValidationResultCollection.Success;
        }

        public ValidationResultCollection SaveNew(string UserName, string PasswordForAddNew)
        {
            try
            {
                // As in CreateUser, the new user gets a dummy email. Creation failures arrive as
                // exceptions and are returned as errors.
                Membership.CreateUser(UserName, PasswordForAddNew, Email.App.CreateDummyEmailAddress());
            }
            catch (Exception exc)
            {
                var vrs = new ValidationResultCollection();
                vrs.AddResult(new ValidationResult
                {
                    ResultWarningLevel = ValidationResult.ValidateResultWarningLevelEnum.Error,
                    Message = "Could not save user: <br/>" + exc.Message
                });
                return vrs;
            }

            return ValidationResultCollection.Success;
        }

        public ValidationResultCollection SaveRole(string RoleName)
        {
            // Idempotent: an existing role returns Success unchanged. Exceptions from CreateRole
            // are not caught here.
            if (!Roles.RoleExists(RoleName))
            {
                Roles.CreateRole(RoleName);
                return ValidationResultCollection.Success;
            }
            else
            {
                return ValidationResultCollection.Success;
            }
        }


        public static MembershipUser Get(Guid ProviderUserKey)
        {
            // The Guid is converted to its string form for the cached user lookup.
            return PermissionHelper.GetCachedUser(ProviderUserKey.ToString());
        }

        /// <summary>
        /// Blank template with an empty name, for a new-role form.
        /// </summary>
        public static Role GetNewRole()
        {
            return new Role
            {
                RoleName = ""
            };
        }

        public static GalsanexUser GetNew()
        {
            return null;
        }

        /// <summary>
        /// Scans every membership user, comparing each key's string form with the argument. A Guid
        /// key prints lowercase with hyphens, so an uppercase key string finds nobody and returns
        /// null.
        /// </summary>
        public static PagedResult<Role> GetUserRoles(QueryModifier modifier, string ProviderUserKey)
        {
            var users = Membership.GetAllUsers();
            foreach (MembershipUser user in users)
                if (user.ProviderUserKey.ToString() == ProviderUserKey.ToString())
                {
                    var roles = Roles.GetRolesForUser(user.UserName);
                    if (roles != null)
                    {
                        var _roles = new List<Role>();
                        foreach (var r in roles)
                            _roles.Add(new Role
                            {
                                RoleName = r,
                                ProviderUserKey = ProviderUserKey
                            });

                        // Only the matched user's roles are paged; each Role carries the caller's
                        // key string.
                        return QueryModifier.Apply<Role>(null, _roles.AsQueryable(), modifier);
                    }
                }

            return null;
        }

        /// <summary>
        /// Looks roles up by user name rather than by key.
        /// </summary>
        public static List<string> GetRolesForUser(MembershipUser user)
        {
            var roles = Roles.GetRolesForUser(user.UserName);
            return roles.ToList();
        }

        /// <summary>
        /// Blank role template pre-bound to a user key, for an add-role-to-user form.
        /// </summary>
        public static Role GetNewRoleForUser(string ProviderUserKey)
        {
            var ret = new Role
            {
                ProviderUserKey = ProviderUserKey,
                RoleName = ""
            };
            return ret;
        }

        public static ValidationResultCollection SaveUserIntoRole(string ProviderUserKey, string RoleName)
        {
            try
            {
                // A key that is not a valid Guid throws FormatException here, and it returns as an
                // error result.
                var Id = new Guid(ProviderUserKey);

                var user = Membership.GetUser(Id);
                // An unknown user returns Success with nothing changed. The membership check skips
                // users who already have the role, since AddUserToRole throws for them.
                if (user != null && !UserHasRole(user, RoleName))
                {
                    Roles.AddUserToRole(user.UserName, RoleName);
                }

                return ValidationResultCollection.Success;
            }
            catch (Exception exc)
            {
                var vrs = new ValidationResultCollection();
                vrs.AddResult(new ValidationResult
                {
                    ResultWarningLevel = ValidationResult.ValidateResultWarningLevelEnum.Error,
                    Message = exc.Message
                });
                return vrs;
            }
        }

        public static ValidationResultCollection RemoveUserFromRole(string ProviderUserKey, string RoleName)
        {
            try
            {
                var Id = new Guid(ProviderUserKey);

                // An unknown user returns Success. A user not in the role makes RemoveUserFromRole
                // throw, which is returned as an error.
                var user = Membership.GetUser(Id);
                if (user != null)
                {
                    Roles.RemoveUserFromRole(user.UserName, RoleName);
                }

                return ValidationResultCollection.Success;
            }
            catch (Exception exc)
            {
                var vrs = new ValidationResultCollection();
                vrs.AddResult(new ValidationResult
                {
                    ResultWarningLevel = ValidationResult.ValidateResultWarningLevelEnum.Error,
                    Message = exc.Message
                });
                return vrs;
            }
        }


        public bool UserHasAtLeastOnePermission()
        {
            // With no signed-in user the answer is false.
            var user = PermissionHelper.GetUser();
            if (user != null)
            {
                return UserHasAtLeastOnePermission(user);
            }

            return false;
        }
        /// <summary>
        /// True when one of the user's roles, or the user's own key, holds a permission join that
        /// is not a deny.
        /// </summary>
        public bool UserHasAtLeastOnePermission(MembershipUser user)
        {
            if (user == null)
                return false;

            // Role names and the key string are compared with ParentID, as in UserHasPermission.
            var roles = GetRolesForUser(user) ?? new List<string>();
            var key = user.ProviderUserKey.ToString();
            using (var dbo = new PlatformDataContext(Connection.GetConnectionString()))
            {
                // Runs against the database on every call and ignores the static caches. One
                // non-deny row is enough, even if other rows for the same user deny.
                return dbo.tw_PermissionJoins.Any(pj => !pj.Deny && (roles.Contains(pj.ParentID) || pj.ParentID == key));
            }
        }

        /// <summary>
        /// UserHasPermission for one object: the permission code on the Permissionable that
        /// ObjectPermission made for the object. As there, a deny wins and no grant denies.
        /// </summary>
        public bool UserHasObjectPermission(Guid ObjectID, string permissioncode)
        {
            var user = PermissionHelper.GetUser();
            if (user == null)
                return false;

            // Roles come from the current user, matching the user fetched just above.
            var roles = PermissionHelper.CurrentUserRoles ?? new string[0];
            var key = user.ProviderUserKey.ToString();
            using (var dbo = new PlatformDataContext(Connection.GetConnectionString()))
            {
                var denies = (from pj in dbo.tw_PermissionJoins
                              join p in dbo.tw_Permissions on pj.PermissionID equals p.PermissionID
                              join pm in dbo.tw_Permissionables on p.PermissionableID equals pm.PermissionableID
                              where p.PermissionCode == permissioncode && pm.ObjectID == ObjectID && (roles.Contains(pj.ParentID) || pj.ParentID == key)
                              select pj.Deny).ToList();
                // Deny flags [false, false] give true; [false, true] give false; no rows give
                // false.
                return denies.Count > 0 && !denies.Contains(true);
            }
        }
    }
}
