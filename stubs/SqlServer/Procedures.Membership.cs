// stubs/SqlServer: the membership procedures (aspnet_Membership_*, aspnet_Users_DeleteUser) as
// Mono's SqlMembershipProvider calls them, over aspnet_users and aspnet_membership (membership.sql).
// Return codes and the columns of each result set, in order, are those the provider reads.
using System;
using System.Collections.Generic;
using System.Linq;

namespace SqlServer
{
    public static partial class Procedures
    {
        /// <summary>The columns of a membership user as the provider reads them (GetUserFromReader),
        /// with the user's id or name (whichever the caller did not give) in ninth place.</summary>
        private const string UserColumns = @"m.email, m.passwordquestion, m.comment, m.isapproved, m.createdate, m.lastlogindate,
            u.lastactivitydate, m.lastpasswordchangeddate, {0}, m.islockedout, m.lastlockoutdate";

        private static readonly string[] UserColumnTypes =
        {
            "Email", "nvarchar", "PasswordQuestion", "nvarchar", "Comment", "nvarchar", "IsApproved", "bit",
            "CreateDate", "datetime", "LastLoginDate", "datetime", "LastActivityDate", "datetime",
            "LastPasswordChangedDate", "datetime", "{0}", "{1}", "IsLockedOut", "bit", "LastLockoutDate", "datetime",
        };

        private static string[] UserColumnsNamed(string ninth, string ninthType, bool userNameFirst)
        {
            var cols = UserColumnTypes.Select(x => x == "{0}" ? ninth : x == "{1}" ? ninthType : x).ToList();
            if (userNameFirst)
                cols.InsertRange(0, new[] { "UserName", "nvarchar" });
            return cols.ToArray();
        }

        /// <summary>@ApplicationName, @UserName, @Password, @PasswordSalt, @Email, @PasswordQuestion,
        /// @PasswordAnswer, @IsApproved, @CurrentTimeUtc, @CreateDate, @UniqueEmail, @PasswordFormat,
        /// @UserId (in and out). 0 made; 6 the name is taken (or its user has another id); 7 the e-mail
        /// is taken and must be unique; 10 the id is another user's.</summary>
        private static int Membership_CreateUser(Call c)
        {
            var appId = c.ApplicationId(true).Value;
            var userName = c.Str("@UserName");
            var email = c.Str("@Email");
            var givenId = c.Guid("@UserId");
            var createDate = c.Get("@CurrentTimeUtc") != null ? c.Date("@CurrentTimeUtc") : c.Get("@CreateDate") != null ? c.Date("@CreateDate") : DateTime.UtcNow;

            // Every check comes before the first write, so a refused call leaves nothing behind (SQL
            // Server's rolls its work back).
            var userId = (Guid?)c.Scalar("select userid from aspnet_users where applicationid = @app and loweredusername = lower(@name)", "app", appId, "name", userName);
            var newUser = userId == null;
            if (newUser)
            {
                userId = givenId ?? Guid.NewGuid();
                if (c.Scalar("select 1 from aspnet_users where userid = @id", "id", userId.Value) != null)
                    return 10;
            }
            else if (givenId != null && givenId.Value != userId.Value)
            {
                return 6;
            }
            if (!newUser && c.Scalar("select 1 from aspnet_membership where userid = @id", "id", userId.Value) != null)
                return 6;
            if (c.Bool("@UniqueEmail")
                && c.Scalar("select 1 from aspnet_membership where applicationid = @app and loweredemail = lower(@email)", "app", appId, "email", email ?? "") != null)
                return 7;

            if (newUser)
                c.Execute(@"insert into aspnet_users (applicationid, userid, username, loweredusername, mobilealias, isanonymous, lastactivitydate)
                    values (@app, @id, @name, lower(@name), null, false, @date)",
                    "app", appId, "id", userId.Value, "name", userName, "date", createDate);
            else
                c.Execute("update aspnet_users set lastactivitydate = @date where userid = @id", "date", createDate, "id", userId.Value);

            c.Execute(@"insert into aspnet_membership (applicationid, userid, password, passwordsalt, email, loweredemail, passwordquestion, passwordanswer,
                    passwordformat, isapproved, islockedout, createdate, lastlogindate, lastpasswordchangeddate, lastlockoutdate,
                    failedpasswordattemptcount, failedpasswordattemptwindowstart, failedpasswordanswerattemptcount, failedpasswordanswerattemptwindowstart)
                values (@app, @id, @password, @salt, @email, lower(@email), @question, @answer,
                    @format, @approved, false, @date, @date, @date, @nodate, 0, @nodate, 0, @nodate)",
                "app", appId, "id", userId.Value, "password", c.Str("@Password"), "salt", c.Str("@PasswordSalt"),
                "email", email, "question", c.Str("@PasswordQuestion"), "answer", c.Str("@PasswordAnswer"),
                "format", c.Int("@PasswordFormat"), "approved", c.Bool("@IsApproved"), "date", createDate, "nodate", NoDate);
            c.Set("@UserId", userId.Value);
            return 0;
        }

        /// <summary>@ApplicationName, @UserName, @CurrentTimeUtc, @UpdateLastActivity: one row of the
        /// user's columns with the user's id ninth; -1 when there is no such member.</summary>
        private static int Membership_GetUserByName(Call c)
        {
            var userId = c.MemberId();
            if (userId == null)
            {
                c.Rows(new List<object[]>(), UserColumnsNamed("UserId", "uniqueidentifier", false));
                return -1;
            }
            if (c.Bool("@UpdateLastActivity"))
                c.Execute("update aspnet_users set lastactivitydate = @date where userid = @id", "date", c.Date("@CurrentTimeUtc"), "id", userId.Value);
            var rows = c.Query("select " + string.Format(UserColumns, "u.userid") + " from aspnet_users u join aspnet_membership m on m.userid = u.userid where u.userid = @id",
                "id", userId.Value);
            c.Rows(rows, UserColumnsNamed("UserId", "uniqueidentifier", false));
            return 0;
        }

        /// <summary>@UserId, @CurrentTimeUtc, @UpdateLastActivity: one row of the user's columns with
        /// the user's name ninth; -1 when there is no such member.</summary>
        private static int Membership_GetUserByUserId(Call c)
        {
            var userId = c.Guid("@UserId");
            var rows = userId == null ? new List<object[]>()
                : c.Query("select " + string.Format(UserColumns, "u.username") + " from aspnet_users u join aspnet_membership m on m.userid = u.userid where u.userid = @id",
                    "id", userId.Value);
            if (rows.Count > 0 && c.Bool("@UpdateLastActivity"))
            {
                c.Execute("update aspnet_users set lastactivitydate = @date where userid = @id", "date", c.Date("@CurrentTimeUtc"), "id", userId.Value);
                rows[0][6] = DateTime.SpecifyKind(c.Date("@CurrentTimeUtc"), DateTimeKind.Unspecified);
            }
            c.Rows(rows, UserColumnsNamed("UserName", "nvarchar", false));
            return rows.Count > 0 ? 0 : -1;
        }

        /// <summary>@ApplicationName, @Email: the name of the first member with that e-mail (a NULL
        /// @Email finds one without); 0 found, 1 none.</summary>
        private static int Membership_GetUserByEmail(Call c)
        {
            var email = c.Str("@Email");
            var rows = c.Query(@"select u.username from aspnet_users u join aspnet_applications a on a.applicationid = u.applicationid
                    join aspnet_membership m on m.userid = u.userid
                where a.loweredapplicationname = lower(@app) and " + (email == null ? "m.email is null" : "m.loweredemail = lower(@email)") + @"
                order by u.username limit 1",
                "app", c.Str("@ApplicationName") ?? "", "email", email);
            c.Rows(rows, "UserName", "nvarchar");
            return rows.Count > 0 ? 0 : 1;
        }

        /// <summary>@ApplicationName, @UserName, @UpdateLastLoginActivityDate, @CurrentTimeUtc: one row
        /// of Password, PasswordFormat, PasswordSalt, FailedPasswordAttemptCount,
        /// FailedPasswordAnswerAttemptCount, IsApproved, LastLoginDate, LastActivityDate; 1 no such
        /// member, 99 locked out (no row).</summary>
        private static int Membership_GetPasswordWithFormat(Call c)
        {
            var columns = new[]
            {
                "Password", "nvarchar", "PasswordFormat", "int", "PasswordSalt", "nvarchar", "FailedPasswordAttemptCount", "int",
                "FailedPasswordAnswerAttemptCount", "int", "IsApproved", "bit", "LastLoginDate", "datetime", "LastActivityDate", "datetime",
            };
            var userId = c.MemberId();
            var found = userId == null ? null : c.Query(@"select m.password, m.passwordformat, m.passwordsalt, m.failedpasswordattemptcount,
                    m.failedpasswordanswerattemptcount, m.isapproved, m.lastlogindate, u.lastactivitydate, m.islockedout
                from aspnet_users u join aspnet_membership m on m.userid = u.userid where u.userid = @id",
                "id", userId.Value).FirstOrDefault();
            if (found == null || (bool)found[8])
            {
                c.Rows(new List<object[]>(), columns);
                return found == null ? 1 : 99;
            }
            c.Rows(new List<object[]> { found.Take(8).ToArray() }, columns);
            if (c.Bool("@UpdateLastLoginActivityDate") && (bool)found[5])
            {
                var now = c.Date("@CurrentTimeUtc");
                c.Execute("update aspnet_membership set lastlogindate = @date where userid = @id", "date", now, "id", userId.Value);
                c.Execute("update aspnet_users set lastactivitydate = @date where userid = @id", "date", now, "id", userId.Value);
            }
            return 0;
        }

        /// <summary>@ApplicationName, @UserName, @IsPasswordCorrect, @UpdateLastLoginActivityDate,
        /// @MaxInvalidPasswordAttempts, @PasswordAttemptWindow, @CurrentTimeUtc, @LastLoginDate,
        /// @LastActivityDate: counts a wrong password (locking the member out at the most allowed within
        /// the window) or clears the counts after a right one; 1 when there is no such member.</summary>
        private static int Membership_UpdateUserInfo(Call c)
        {
            var userId = c.MemberId();
            if (userId == null)
                return 1;
            var m = c.Query(@"select islockedout, lastlockoutdate, failedpasswordattemptcount, failedpasswordattemptwindowstart,
                    failedpasswordanswerattemptcount, failedpasswordanswerattemptwindowstart
                from aspnet_membership where userid = @id for update", "id", userId.Value)[0];
            if ((bool)m[0])
                return 0;

            var lockedOut = false;
            var lastLockout = (DateTime)m[1];
            var failed = (int)m[2];
            var windowStart = (DateTime)m[3];
            var answerFailed = (int)m[4];
            var answerWindowStart = (DateTime)m[5];
            var now = c.Date("@CurrentTimeUtc");

            if (!c.Bool("@IsPasswordCorrect"))
            {
                failed = now > windowStart.AddMinutes(c.Int("@PasswordAttemptWindow")) ? 1 : failed + 1;
                windowStart = now;
                if (failed >= c.Int("@MaxInvalidPasswordAttempts"))
                {
                    lockedOut = true;
                    lastLockout = now;
                }
            }
            else if (failed > 0 || answerFailed > 0)
            {
                failed = 0;
                windowStart = NoDate;
                answerFailed = 0;
                answerWindowStart = NoDate;
                lastLockout = NoDate;
            }

            if (c.Bool("@UpdateLastLoginActivityDate"))
            {
                c.Execute("update aspnet_users set lastactivitydate = @date where userid = @id", "date", c.Date("@LastActivityDate"), "id", userId.Value);
                c.Execute("update aspnet_membership set lastlogindate = @date where userid = @id", "date", c.Date("@LastLoginDate"), "id", userId.Value);
            }
            c.Execute(@"update aspnet_membership set islockedout = @locked, lastlockoutdate = @lockdate,
                    failedpasswordattemptcount = @failed, failedpasswordattemptwindowstart = @window,
                    failedpasswordanswerattemptcount = @afailed, failedpasswordanswerattemptwindowstart = @awindow
                where userid = @id",
                "locked", lockedOut, "lockdate", lastLockout, "failed", failed, "window", windowStart,
                "afailed", answerFailed, "awindow", answerWindowStart, "id", userId.Value);
            return 0;
        }

        /// <summary>@ApplicationName, @UserName, @NewPassword, @PasswordSalt, @CurrentTimeUtc,
        /// @PasswordFormat: 0 set, 1 no such member.</summary>
        private static int Membership_SetPassword(Call c)
        {
            var userId = c.MemberId();
            if (userId == null)
                return 1;
            c.Execute(@"update aspnet_membership set password = @password, passwordformat = @format, passwordsalt = @salt,
                    lastpasswordchangeddate = @date where userid = @id",
                "password", c.Str("@NewPassword"), "format", c.Int("@PasswordFormat"), "salt", c.Str("@PasswordSalt"),
                "date", c.Date("@CurrentTimeUtc"), "id", userId.Value);
            return 0;
        }

        /// <summary>@ApplicationName, @UserName, @NewPassword, @MaxInvalidPasswordAttempts,
        /// @PasswordAttemptWindow, @PasswordSalt, @CurrentTimeUtc, @PasswordFormat, @PasswordAnswer:
        /// 0 reset, 1 no such member, 99 locked out. The answer is not checked: the site's provider is
        /// set not to require one (requiresQuestionAndAnswer="false"), where .NET's provider sends none,
        /// but Mono's sends the answer hashed, which never matches the answer it stored unhashed.</summary>
        private static int Membership_ResetPassword(Call c)
        {
            var userId = c.MemberId();
            if (userId == null)
                return 1;
            var lockedOut = (bool)c.Scalar("select islockedout from aspnet_membership where userid = @id for update", "id", userId.Value);
            if (lockedOut)
                return 99;
            c.Execute(@"update aspnet_membership set password = @password, passwordformat = @format, passwordsalt = @salt,
                    lastpasswordchangeddate = @date, failedpasswordanswerattemptcount = 0, failedpasswordanswerattemptwindowstart = @nodate
                where userid = @id",
                "password", c.Str("@NewPassword"), "format", c.Int("@PasswordFormat"), "salt", c.Str("@PasswordSalt"),
                "date", c.Date("@CurrentTimeUtc"), "nodate", NoDate, "id", userId.Value);
            return 0;
        }

        /// <summary>@ApplicationName, @UserName, @NewPasswordQuestion, @NewPasswordAnswer: 0 changed,
        /// 1 no such member.</summary>
        private static int Membership_ChangePasswordQuestionAndAnswer(Call c)
        {
            var userId = c.MemberId();
            if (userId == null)
                return 1;
            c.Execute("update aspnet_membership set passwordquestion = @q, passwordanswer = @a where userid = @id",
                "q", c.Str("@NewPasswordQuestion"), "a", c.Str("@NewPasswordAnswer"), "id", userId.Value);
            return 0;
        }

        /// <summary>@ApplicationName, @UserName, @Email, @Comment, @IsApproved, @LastLoginDate,
        /// @LastActivityDate, @UniqueEmail, @CurrentTimeUtc: 0 saved, 1 no such member, 7 the e-mail is
        /// another member's and must be unique.</summary>
        private static int Membership_UpdateUser(Call c)
        {
            var userId = c.MemberId();
            if (userId == null)
                return 1;
            var email = c.Str("@Email");
            if (c.Bool("@UniqueEmail")
                && c.Scalar(@"select 1 from aspnet_membership where applicationid = (select applicationid from aspnet_users where userid = @id)
                    and userid <> @id and loweredemail = lower(@email)", "id", userId.Value, "email", email ?? "") != null)
                return 7;
            c.Execute("update aspnet_users set lastactivitydate = @date where userid = @id", "date", c.Date("@LastActivityDate"), "id", userId.Value);
            c.Execute(@"update aspnet_membership set email = @email, loweredemail = lower(@email), comment = @comment,
                    isapproved = @approved, lastlogindate = @date where userid = @id",
                "email", email, "comment", c.Str("@Comment"), "approved", c.Bool("@IsApproved"),
                "date", c.Date("@LastLoginDate"), "id", userId.Value);
            return 0;
        }

        /// <summary>@ApplicationName, @UserName: clears the lock-out and the failure counts; 0 done,
        /// 1 no such member.</summary>
        private static int Membership_UnlockUser(Call c)
        {
            var userId = c.MemberId();
            if (userId == null)
                return 1;
            c.Execute(@"update aspnet_membership set islockedout = false, failedpasswordattemptcount = 0,
                    failedpasswordattemptwindowstart = @nodate, failedpasswordanswerattemptcount = 0,
                    failedpasswordanswerattemptwindowstart = @nodate, lastlockoutdate = @nodate
                where userid = @id", "nodate", NoDate, "id", userId.Value);
            return 0;
        }

        /// <summary>A page of members (ordered by name) that match where, as UserName then the user's
        /// columns with the user's id ninth; the return code is the count of all that match.</summary>
        private static int UserPage(Call c, string where, params object[] args)
        {
            var from = @" from aspnet_users u join aspnet_applications a on a.applicationid = u.applicationid
                    join aspnet_membership m on m.userid = u.userid
                where a.loweredapplicationname = lower(@app)" + where;
            var all = new List<object>(args) { "app", c.Str("@ApplicationName") ?? "" };
            var total = Convert.ToInt32(c.Scalar("select count(*)" + from, all.ToArray()));
            long pageIndex = c.Int("@PageIndex"), pageSize = c.Int("@PageSize");
            all.AddRange(new object[] { "skip", pageIndex * pageSize, "take", pageSize });
            var rows = c.Query("select u.username, " + string.Format(UserColumns, "u.userid") + from + " order by u.username offset @skip limit @take", all.ToArray());
            c.Rows(rows, UserColumnsNamed("UserId", "uniqueidentifier", true));
            return total;
        }

        /// <summary>@ApplicationName, @PageIndex, @PageSize.</summary>
        private static int Membership_GetAllUsers(Call c)
        {
            return UserPage(c, "");
        }

        /// <summary>@ApplicationName, @UserNameToMatch (a LIKE pattern), @PageIndex, @PageSize.</summary>
        private static int Membership_FindUsersByName(Call c)
        {
            return UserPage(c, " and u.loweredusername like lower(@match) escape ''", "match", c.Str("@UserNameToMatch") ?? "");
        }

        /// <summary>@ApplicationName, @EmailToMatch (a LIKE pattern; NULL finds those without), @PageIndex, @PageSize.</summary>
        private static int Membership_FindUsersByEmail(Call c)
        {
            var match = c.Str("@EmailToMatch");
            return match == null ? UserPage(c, " and m.email is null")
                : UserPage(c, " and m.loweredemail like lower(@match) escape ''", "match", match);
        }

        /// <summary>@ApplicationName, @MinutesSinceLastInActive, @CurrentTimeUtc: the count of users
        /// active within those minutes.</summary>
        private static int Membership_GetNumberOfUsersOnline(Call c)
        {
            var since = c.Date("@CurrentTimeUtc").AddMinutes(-c.Int("@MinutesSinceLastInActive"));
            return Convert.ToInt32(c.Scalar(@"select count(*) from aspnet_users u join aspnet_applications a on a.applicationid = u.applicationid
                    join aspnet_membership m on m.userid = u.userid
                where a.loweredapplicationname = lower(@app) and u.lastactivitydate > @since",
                "app", c.Str("@ApplicationName") ?? "", "since", since));
        }

        /// <summary>@ApplicationName, @UserName, @TablesToDeleteFrom (1 membership, 2 roles, 4 profile,
        /// 8 web parts), @NumTablesDeletedFrom (out: the tables rows went from). The user itself goes
        /// when all four are asked for. Returns 0.</summary>
        private static int Users_DeleteUser(Call c)
        {
            var n = 0;
            var userId = c.UserId();
            var tables = c.Int("@TablesToDeleteFrom");
            if (userId != null)
            {
                if ((tables & 1) != 0 && c.Execute("delete from aspnet_membership where userid = @id", "id", userId.Value) > 0)
                    n++;
                if ((tables & 2) != 0 && c.Execute("delete from aspnet_usersinroles where userid = @id", "id", userId.Value) > 0)
                    n++;
                if ((tables & 15) == 15
                    && c.Scalar("select 1 from aspnet_membership where userid = @id union all select 1 from aspnet_usersinroles where userid = @id", "id", userId.Value) == null
                    && c.Execute("delete from aspnet_users where userid = @id", "id", userId.Value) > 0)
                    n++;
            }
            c.Set("@NumTablesDeletedFrom", n);
            return 0;
        }
    }
}
