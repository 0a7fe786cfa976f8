// stubs/SqlServer: the ASP.NET membership and role stored procedures (aspnet_*) that Mono's
// SqlMembershipProvider and SqlRoleProvider call by name, written in C# over the PostgreSQL tables
// of membership.sql. Each one reads the parameters the provider sends and gives back the result
// sets, output parameters and return codes the provider reads, as SQL Server's procedures do.
// This file holds the entry point and what the procedures share; Procedures.Membership.cs and
// Procedures.Roles.cs hold the procedures.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using Npgsql;
using NpgsqlTypes;

namespace SqlServer
{
    public static partial class Procedures
    {
        /// <summary>One procedure: does its work and gives its return code.</summary>
        private delegate int Procedure(Call c);

        private static readonly Dictionary<string, Procedure> _procedures = new Dictionary<string, Procedure>(StringComparer.OrdinalIgnoreCase)
        {
            { "aspnet_CheckSchemaVersion", CheckSchemaVersion },
            { "aspnet_Membership_CreateUser", Membership_CreateUser },
            { "aspnet_Membership_GetUserByName", Membership_GetUserByName },
            { "aspnet_Membership_GetUserByUserId", Membership_GetUserByUserId },
            { "aspnet_Membership_GetUserByEmail", Membership_GetUserByEmail },
            { "aspnet_Membership_GetPasswordWithFormat", Membership_GetPasswordWithFormat },
            { "aspnet_Membership_UpdateUserInfo", Membership_UpdateUserInfo },
            { "aspnet_Membership_SetPassword", Membership_SetPassword },
            { "aspnet_Membership_ResetPassword", Membership_ResetPassword },
            { "aspnet_Membership_ChangePasswordQuestionAndAnswer", Membership_ChangePasswordQuestionAndAnswer },
            { "aspnet_Membership_UpdateUser", Membership_UpdateUser },
            { "aspnet_Membership_UnlockUser", Membership_UnlockUser },
            { "aspnet_Membership_FindUsersByName", Membership_FindUsersByName },
            { "aspnet_Membership_FindUsersByEmail", Membership_FindUsersByEmail },
            { "aspnet_Membership_GetAllUsers", Membership_GetAllUsers },
            { "aspnet_Membership_GetNumberOfUsersOnline", Membership_GetNumberOfUsersOnline },
            { "aspnet_Users_DeleteUser", Users_DeleteUser },
            { "aspnet_Roles_CreateRole", Roles_CreateRole },
            { "aspnet_Roles_DeleteRole", Roles_DeleteRole },
            { "aspnet_Roles_RoleExists", Roles_RoleExists },
            { "aspnet_Roles_GetAllRoles", Roles_GetAllRoles },
            { "aspnet_UsersInRoles_AddUsersToRoles", UsersInRoles_AddUsersToRoles },
            { "aspnet_UsersInRoles_RemoveUsersFromRoles", UsersInRoles_RemoveUsersFromRoles },
            { "aspnet_UsersInRoles_IsUserInRole", UsersInRoles_IsUserInRole },
            { "aspnet_UsersInRoles_GetRolesForUser", UsersInRoles_GetRolesForUser },
            { "aspnet_UsersInRoles_GetUsersInRoles", UsersInRoles_GetUsersInRoles },
            { "aspnet_UsersInRoles_FindUsersInRole", UsersInRoles_FindUsersInRole },
        };

        /// <summary>Runs the procedure called name ("aspnet_X", "dbo.aspnet_X", "[dbo].[aspnet_X]", any
        /// case). False when there is no such procedure. A failure is sent to the sink as an error and
        /// gives -1, and what the procedure had done is undone (the session's own transaction, if one is
        /// open, is left for its owner to end).</summary>
        public static bool TryRun(Session s, string name, IList<SqlParam> parameters, IResultSink sink, out int returnValue)
        {
            returnValue = 0;
            Procedure procedure;
            if (name == null || !_procedures.TryGetValue(BareName(name), out procedure))
                return false;

            var own = s.Transaction == null;
            var c = new Call
            {
                Session = s,
                Parameters = parameters ?? new List<SqlParam>(),
                Sink = sink,
                Transaction = s.Transaction ?? s.Connection.BeginTransaction(),
            };
            try
            {
                returnValue = procedure(c);
                if (own)
                    c.Transaction.Commit();
            }
            catch (Exception e)
            {
                if (own)
                {
                    try { c.Transaction.Rollback(); } catch { }
                }
                sink.Error(50000, e.Message);
                returnValue = -1;
            }
            finally
            {
                if (own)
                    c.Transaction.Dispose();
            }
            return true;
        }

        /// <summary>The procedure's own name: the last part of a dotted name, without [ ] or " ".</summary>
        private static string BareName(string name)
        {
            var parts = name.Trim().Split('.');
            return parts[parts.Length - 1].Trim().Trim('[', ']', '"');
        }

        /// <summary>SQL Server's "no date" in these tables: CONVERT(datetime, '17540101', 112).</summary>
        private static readonly DateTime NoDate = new DateTime(1754, 1, 1);

        /// <summary>One call of a procedure: its parameters, where its results go, and its SQL.</summary>
        private sealed class Call
        {
            public Session Session;
            public IList<SqlParam> Parameters;
            public IResultSink Sink;
            public NpgsqlTransaction Transaction;

            private SqlParam Find(string name)
            {
                return Parameters.FirstOrDefault(p => p.Name != null && string.Equals(p.Name.TrimStart('@'), name.TrimStart('@'), StringComparison.OrdinalIgnoreCase));
            }

            /// <summary>A parameter's value, null when it is NULL or not sent (as the procedures' defaults are).</summary>
            public object Get(string name)
            {
                var p = Find(name);
                return p == null || p.Value is DBNull ? null : p.Value;
            }

            public string Str(string name)
            {
                var v = Get(name);
                return v == null ? null : Convert.ToString(v, CultureInfo.InvariantCulture);
            }

            public int Int(string name, int def = 0)
            {
                var v = Get(name);
                if (v == null)
                    return def;
                if (v is string)
                    return int.Parse((string)v, CultureInfo.InvariantCulture);
                return Convert.ToInt32(v, CultureInfo.InvariantCulture);
            }

            public bool Bool(string name)
            {
                var v = Get(name);
                if (v == null)
                    return false;
                if (v is bool)
                    return (bool)v;
                if (v is string)
                {
                    var t = ((string)v).Trim();
                    return t == "1" || t.Equals("true", StringComparison.OrdinalIgnoreCase);
                }
                return Convert.ToInt64(v, CultureInfo.InvariantCulture) != 0;
            }

            /// <summary>A datetime parameter; the provider sends one value as text (GetNumberOfUsersOnline).</summary>
            public DateTime Date(string name)
            {
                var v = Get(name);
                if (v is DateTime)
                    return (DateTime)v;
                DateTime d;
                if (v is string && (DateTime.TryParse((string)v, CultureInfo.CurrentCulture, DateTimeStyles.None, out d)
                                    || DateTime.TryParse((string)v, CultureInfo.InvariantCulture, DateTimeStyles.None, out d)))
                    return d;
                return DateTime.UtcNow;
            }

            /// <summary>A uniqueidentifier parameter, sent as a Guid or as its text; null when neither.</summary>
            public Guid? Guid(string name)
            {
                var v = Get(name);
                if (v is Guid)
                    return (Guid)v;
                if (v is byte[] && ((byte[])v).Length == 16)
                    return new Guid((byte[])v);
                Guid g;
                if (v is string && System.Guid.TryParse((string)v, out g))
                    return g;
                return null;
            }

            /// <summary>Sets an output parameter's value.</summary>
            public void Set(string name, object value)
            {
                var p = Find(name);
                if (p != null)
                    p.Value = value;
            }

            /// <summary>A command on the session's connection, in this call's transaction, with the
            /// named values given as name, value, name, value ….</summary>
            public NpgsqlCommand Command(string sql, object[] args)
            {
                var cmd = new NpgsqlCommand(sql, Session.Connection, Transaction);
                for (int i = 0; i + 1 < args.Length; i += 2)
                {
                    var value = args[i + 1];
                    var p = new NpgsqlParameter { ParameterName = (string)args[i] };
                    if (value is DateTime)
                    {
                        p.NpgsqlDbType = NpgsqlDbType.Timestamp;
                        p.Value = DateTime.SpecifyKind((DateTime)value, DateTimeKind.Unspecified);
                    }
                    else if (value == null)
                    {
                        p.Value = DBNull.Value;
                    }
                    else
                    {
                        p.Value = value;
                    }
                    cmd.Parameters.Add(p);
                }
                return cmd;
            }

            /// <summary>Runs a statement; the rows it touched.</summary>
            public int Execute(string sql, params object[] args)
            {
                using (var cmd = Command(sql, args))
                    return cmd.ExecuteNonQuery();
            }

            /// <summary>The first column of the first row, or null.</summary>
            public object Scalar(string sql, params object[] args)
            {
                using (var cmd = Command(sql, args))
                {
                    var v = cmd.ExecuteScalar();
                    return v is DBNull ? null : v;
                }
            }

            /// <summary>Every row of a query, each as its values (NULL as null).</summary>
            public List<object[]> Query(string sql, params object[] args)
            {
                var rows = new List<object[]>();
                using (var cmd = Command(sql, args))
                using (var reader = cmd.ExecuteReader())
                {
                    while (reader.Read())
                    {
                        var row = new object[reader.FieldCount];
                        for (int i = 0; i < row.Length; i++)
                            row[i] = reader.IsDBNull(i) ? null : reader.GetValue(i);
                        rows.Add(row);
                    }
                }
                return rows;
            }

            /// <summary>Sends a result set whose columns are given as name, SQL Server type, ….</summary>
            public void Rows(List<object[]> rows, params string[] columns)
            {
                var cols = new List<ResultColumn>();
                for (int i = 0; i + 1 < columns.Length; i += 2)
                    cols.Add(new ResultColumn { Name = columns[i], TypeName = columns[i + 1], ClrType = ClrTypeOf(columns[i + 1]) });
                Sink.Rows(cols, rows);
            }

            /// <summary>The application's id, or null; made first when create is set (as
            /// aspnet_Applications_CreateApplication does).</summary>
            public Guid? ApplicationId(bool create)
            {
                var name = Str("@ApplicationName");
                if (name == null)
                    return null;
                var id = Scalar("select applicationid from aspnet_applications where loweredapplicationname = lower(@n)", "n", name);
                if (id == null && create)
                {
                    Execute("insert into aspnet_applications (applicationname, loweredapplicationname, applicationid) values (@n, lower(@n), @id) on conflict do nothing",
                        "n", name, "id", System.Guid.NewGuid());
                    id = Scalar("select applicationid from aspnet_applications where loweredapplicationname = lower(@n)", "n", name);
                }
                return (Guid?)id;
            }

            /// <summary>The id of the user called @UserName in @ApplicationName, or null.</summary>
            public Guid? UserId()
            {
                return (Guid?)Scalar(@"select u.userid from aspnet_users u join aspnet_applications a on a.applicationid = u.applicationid
                    where a.loweredapplicationname = lower(@app) and u.loweredusername = lower(@user)",
                    "app", Str("@ApplicationName") ?? "", "user", Str("@UserName") ?? "");
            }

            /// <summary>The id of the user called @UserName who has a membership row, or null.</summary>
            public Guid? MemberId()
            {
                return (Guid?)Scalar(@"select u.userid from aspnet_users u join aspnet_applications a on a.applicationid = u.applicationid
                    join aspnet_membership m on m.userid = u.userid
                    where a.loweredapplicationname = lower(@app) and u.loweredusername = lower(@user)",
                    "app", Str("@ApplicationName") ?? "", "user", Str("@UserName") ?? "");
            }
        }

        private static Type ClrTypeOf(string sqlType)
        {
            switch (sqlType)
            {
                case "uniqueidentifier": return typeof(Guid);
                case "bit": return typeof(bool);
                case "datetime": return typeof(DateTime);
                case "int": return typeof(int);
                default: return typeof(string);
            }
        }

        /// <summary>The names of a comma-separated list (AddUsersToRoles' @UserNames …), trimmed, each once.</summary>
        private static List<string> SplitNames(string list)
        {
            var names = new List<string>();
            foreach (var part in (list ?? "").Split(','))
            {
                var n = part.Trim();
                if (n.Length > 0 && !names.Any(x => string.Equals(x, n, StringComparison.OrdinalIgnoreCase)))
                    names.Add(n);
            }
            return names;
        }

        /// <summary>aspnet_CheckSchemaVersion: 0 when the feature's schema is of the version asked for.
        /// These tables are the version 1 schema of every feature the providers check.</summary>
        private static int CheckSchemaVersion(Call c)
        {
            return (c.Str("@CompatibleSchemaVersion") ?? "").Trim() == "1" ? 0 : 1;
        }
    }
}
