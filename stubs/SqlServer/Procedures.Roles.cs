// stubs/SqlServer: the role procedures (aspnet_Roles_*, aspnet_UsersInRoles_*) as Mono's
// SqlRoleProvider calls them, over aspnet_roles and aspnet_usersinroles (membership.sql).
// Return codes and result sets are those the provider reads.
using System;
using System.Collections.Generic;
using System.Linq;

namespace SqlServer
{
    public static partial class Procedures
    {
        /// <summary>The id of the role @RoleName in application appId, or null.</summary>
        private static Guid? RoleId(Call c, Guid appId, string roleName)
        {
            return (Guid?)c.Scalar("select roleid from aspnet_roles where applicationid = @app and loweredrolename = lower(@name)",
                "app", appId, "name", roleName ?? "");
        }

        /// <summary>@ApplicationName, @RoleName: 0 made, 1 it already exists.</summary>
        private static int Roles_CreateRole(Call c)
        {
            var appId = c.ApplicationId(true).Value;
            var roleName = c.Str("@RoleName");
            if (RoleId(c, appId, roleName) != null)
                return 1;
            c.Execute("insert into aspnet_roles (applicationid, roleid, rolename, loweredrolename) values (@app, @id, @name, lower(@name))",
                "app", appId, "id", Guid.NewGuid(), "name", roleName);
            return 0;
        }

        /// <summary>@ApplicationName, @RoleName, @DeleteOnlyIfRoleIsEmpty: 0 deleted (with its
        /// members), 1 no such role, 2 it has members and was to be deleted only when empty.</summary>
        private static int Roles_DeleteRole(Call c)
        {
            var appId = c.ApplicationId(false);
            var roleId = appId == null ? null : RoleId(c, appId.Value, c.Str("@RoleName"));
            if (roleId == null)
                return 1;
            if (c.Bool("@DeleteOnlyIfRoleIsEmpty") && c.Scalar("select 1 from aspnet_usersinroles where roleid = @id limit 1", "id", roleId.Value) != null)
                return 2;
            c.Execute("delete from aspnet_usersinroles where roleid = @id", "id", roleId.Value);
            c.Execute("delete from aspnet_roles where roleid = @id", "id", roleId.Value);
            return 0;
        }

        /// <summary>@ApplicationName, @RoleName: 1 it exists, 0 not.</summary>
        private static int Roles_RoleExists(Call c)
        {
            var appId = c.ApplicationId(false);
            return appId != null && RoleId(c, appId.Value, c.Str("@RoleName")) != null ? 1 : 0;
        }

        /// <summary>@ApplicationName: the role names (RoleName), ordered.</summary>
        private static int Roles_GetAllRoles(Call c)
        {
            var appId = c.ApplicationId(false);
            var rows = appId == null ? new List<object[]>()
                : c.Query("select rolename from aspnet_roles where applicationid = @app order by rolename", "app", appId.Value);
            c.Rows(rows, "RoleName", "nvarchar");
            return 0;
        }

        /// <summary>@ApplicationName, @UserNames, @RoleNames (comma-separated), @CurrentTimeUtc: puts
        /// every user in every role, making the users not yet known (as SQL Server's does); 0 done,
        /// 2 a role does not exist, 3 a user is already in one of the roles.</summary>
        private static int UsersInRoles_AddUsersToRoles(Call c)
        {
            var appId = c.ApplicationId(true).Value;
            var roleIds = new List<Guid>();
            foreach (var roleName in SplitNames(c.Str("@RoleNames")))
            {
                var roleId = RoleId(c, appId, roleName);
                if (roleId == null)
                    return 2;
                roleIds.Add(roleId.Value);
            }
            // The users already known are checked before any is made, so a refused call leaves
            // nothing behind (SQL Server's rolls its work back).
            var userNames = SplitNames(c.Str("@UserNames"));
            var userIds = new List<Guid?>();
            foreach (var userName in userNames)
                userIds.Add((Guid?)c.Scalar("select userid from aspnet_users where applicationid = @app and loweredusername = lower(@name)", "app", appId, "name", userName));
            if (c.Scalar("select 1 from aspnet_usersinroles where userid = any(@users) and roleid = any(@roles) limit 1",
                    "users", userIds.Where(x => x != null).Select(x => x.Value).ToArray(), "roles", roleIds.ToArray()) != null)
                return 3;
            for (int i = 0; i < userIds.Count; i++)
            {
                if (userIds[i] == null)
                {
                    userIds[i] = Guid.NewGuid();
                    c.Execute(@"insert into aspnet_users (applicationid, userid, username, loweredusername, isanonymous, lastactivitydate)
                        values (@app, @id, @name, lower(@name), false, @date)",
                        "app", appId, "id", userIds[i].Value, "name", userNames[i], "date", c.Date("@CurrentTimeUtc"));
                }
            }
            foreach (var userId in userIds)
                foreach (var roleId in roleIds)
                    c.Execute("insert into aspnet_usersinroles (userid, roleid) values (@u, @r)", "u", userId.Value, "r", roleId);
            return 0;
        }

        /// <summary>@ApplicationName, @UserNames, @RoleNames (comma-separated): takes every user out of
        /// every role; 0 done, 1 a user does not exist, 2 a role does not exist, 3 a user is not in one
        /// of the roles.</summary>
        private static int UsersInRoles_RemoveUsersFromRoles(Call c)
        {
            var appId = c.ApplicationId(false);
            if (appId == null)
                return 2;
            var userIds = new List<Guid>();
            foreach (var userName in SplitNames(c.Str("@UserNames")))
            {
                var userId = (Guid?)c.Scalar("select userid from aspnet_users where applicationid = @app and loweredusername = lower(@name)", "app", appId.Value, "name", userName);
                if (userId == null)
                    return 1;
                userIds.Add(userId.Value);
            }
            var roleIds = new List<Guid>();
            foreach (var roleName in SplitNames(c.Str("@RoleNames")))
            {
                var roleId = RoleId(c, appId.Value, roleName);
                if (roleId == null)
                    return 2;
                roleIds.Add(roleId.Value);
            }
            var pairs = Convert.ToInt64(c.Scalar("select count(*) from aspnet_usersinroles where userid = any(@users) and roleid = any(@roles)",
                "users", userIds.ToArray(), "roles", roleIds.ToArray()));
            if (pairs != (long)userIds.Count * roleIds.Count)
                return 3;
            c.Execute("delete from aspnet_usersinroles where userid = any(@users) and roleid = any(@roles)",
                "users", userIds.ToArray(), "roles", roleIds.ToArray());
            return 0;
        }

        /// <summary>@ApplicationName, @UserName, @RoleName: 1 the user is in the role, 0 not, 2 no such
        /// user, 3 no such role.</summary>
        private static int UsersInRoles_IsUserInRole(Call c)
        {
            var appId = c.ApplicationId(false);
            if (appId == null)
                return 2;
            var userId = c.UserId();
            if (userId == null)
                return 2;
            var roleId = RoleId(c, appId.Value, c.Str("@RoleName"));
            if (roleId == null)
                return 3;
            return c.Scalar("select 1 from aspnet_usersinroles where userid = @u and roleid = @r", "u", userId.Value, "r", roleId.Value) != null ? 1 : 0;
        }

        /// <summary>@ApplicationName, @UserName: the user's role names (RoleName), ordered; 0 done,
        /// 1 no such user, -1 no such application.</summary>
        private static int UsersInRoles_GetRolesForUser(Call c)
        {
            var appId = c.ApplicationId(false);
            var userId = appId == null ? null : c.UserId();
            var rows = userId == null ? new List<object[]>()
                : c.Query(@"select r.rolename from aspnet_roles r join aspnet_usersinroles ur on ur.roleid = r.roleid
                    where ur.userid = @u order by r.rolename", "u", userId.Value);
            c.Rows(rows, "RoleName", "nvarchar");
            return appId == null ? -1 : userId == null ? 1 : 0;
        }

        /// <summary>@ApplicationName, @RoleName: the names (UserName) of the role's users, ordered;
        /// 0 done, 1 no such role.</summary>
        private static int UsersInRoles_GetUsersInRoles(Call c)
        {
            return UsersOfRole(c, "");
        }

        /// <summary>@ApplicationName, @RoleName, @UserNameToMatch (a LIKE pattern): as GetUsersInRoles,
        /// only the names that match.</summary>
        private static int UsersInRoles_FindUsersInRole(Call c)
        {
            return UsersOfRole(c, " and u.loweredusername like lower(@match) escape ''", "match", c.Str("@UserNameToMatch") ?? "");
        }

        private static int UsersOfRole(Call c, string where, params object[] args)
        {
            var appId = c.ApplicationId(false);
            var roleId = appId == null ? null : RoleId(c, appId.Value, c.Str("@RoleName"));
            var rows = roleId == null ? new List<object[]>()
                : c.Query(@"select u.username from aspnet_users u join aspnet_usersinroles ur on ur.userid = u.userid
                    where ur.roleid = @r" + where + " order by u.username",
                    new List<object>(args) { "r", roleId.Value }.ToArray());
            c.Rows(rows, "UserName", "nvarchar");
            return roleId == null ? 1 : 0;
        }
    }
}
