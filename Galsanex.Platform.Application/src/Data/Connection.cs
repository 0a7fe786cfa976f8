/*
 * Builds SQL Server backup and restore scripts as text and runs them through a PlatformDataContext
 * opened on the common connection string, copying databases between a live database and its
 * testing counterpart. Each operation that takes a nullable Confirmed returns a confirmation
 * prompt when it is null. Otherwise it reads the database name, and some operations reject names
 * or request URLs that mark the wrong environment before running a script. SQL errors come back in
 * a ValidationResultCollection, but a missing connection string or a wrong database in
 * RestoreTesting throws. Client settings record when the last backup and restore were made.
 */
using System;
using System.Linq;
using System.Web;
using System.Configuration;
using System.Data.Linq;
using Galsanex.Platform.Application.ClientSettings;
using Galsanex.Common.Lib.Validation;

namespace Galsanex.Platform.Application.Data
{
    /// <summary>
    /// Functions for working with database connections
    /// </summary>
    public static class Connection
    {
        /// <summary>
        /// Keys into the configuration connectionStrings section; a missing entry makes the getters
        /// below throw rather than return null.
        /// </summary>
        private const string SHARED_CONNECTIONSTRING_KEY = "shared";
        private const string COMMON_CONNECTIONSTRING_KEY = "jalmevo.com";

        private static string _command_text = @"
use [master];
-- Backup testing versions
backup database [testing-{0}] to disk='E:\JalmeVo\Database Backups\Testing\testing-{0}.bak' with init;
-- Restore live to testing
alter database [testing-{0}] set single_user with rollback immediate;
restore database [testing-{0}] from disk='E:\JalmeVo\Database Backups\{0}.bak';
alter database [testing-{0}] set multi_user with rollback immediate;
alter authorization on database::[testing-{0}] to ""IIS APPPOOL\{1}.jalmevo.com"";
-- Set client settings for testing db
use [testing-{0}];
update tw_SettingValue set Value = (select replace(Value, 'https://','https://testing-')) WHERE (Value LIKE 'https://%.jalmevo.com%')";

        /// <summary>
        /// Script template for BackupProduction; only {0}, the database name, appears in it, and
        /// with init overwrites the previous file of that name.
        /// </summary>
        private const string _backup_format = @"
            use [master];
            -- Backup live versions
            backup database [{0}] to disk='E:\JalmeVo\Database Backups\{0}.bak' with init;
            ";



        /// <summary>
        /// Get the connection string for the shared database
        /// </summary>
        public static string GetSharedConnectionString()
        {
            ConnectionStringSettings connectionStringSetting = System.Configuration.ConfigurationManager.ConnectionStrings[SHARED_CONNECTIONSTRING_KEY];
            if (connectionStringSetting == null) throw new Exception("The shared connection string is not defined!");
            return connectionStringSetting.ConnectionString;
        }

        /// <summary>
        /// Get the connection string for the common database
        /// </summary>
        public static string GetConnectionString()
        {
            // Every database operation in this class connects through this string, so the database
            // it names decides which database is backed up or restored.
            ConnectionStringSettings connectionStringSetting = System.Configuration.ConfigurationManager.ConnectionStrings[COMMON_CONNECTIONSTRING_KEY];
            if (connectionStringSetting == null) throw new Exception("The shared connection string is not defined!");
            return connectionStringSetting.ConnectionString;
        }

        /// <summary>
        /// Backs up the current database only when it is live. If the name matches
        /// IsTestingDatabase or the request URL contains "testing-", a message is added and nothing
        /// runs.
        /// </summary>
        public static ValidationResultCollection BackupLiveDB(bool? Confirmed)
        {
            ValidationResultCollection vrc = ValidationResultCollection.Success;
            if (!Confirmed.HasValue)
            {
                vrc.AddResult(new ValidationResult()
                {
                    ReturnAnyConfirmationResult = false,
                    ResultWarningLevel = ValidationResult.ValidateResultWarningLevelEnum.WarningWithConfirmation,
                    Message = "Are you sure you want to back up the Production database?"
                });
            }
            else
            {
                var dbName = GetDatabaseName();
                // The testing check needs Request.Url, so without a current HTTP context nothing
                // runs.
                if(HttpContext.Current != null)
                {
                    var siteUrl = HttpContext.Current.Request.Url.GetLeftPart(UriPartial.Path);
                    if (string.IsNullOrEmpty(dbName))
                    {
                        vrc.AddResult("", "No database found");
                    }
                    else if (IsTestingDatabase() || siteUrl.ToLower().Contains("testing-"))
                    {
                        vrc.AddResult("", "Backup may only be performed on a live database, no testing dbs!");
                    }
                    else
                    {
                        // The LatestBackup setting is written before the script runs, so it is
                        // stamped even when the backup then fails.
                        ClientSettingBase<string, LatestBackup>.SetValue(String.Format("Backed Up from Live: {0: yyyy-MM-dd hh:mm:ss tt} (Client Time)", ClientSettingsHelper.ClientNow()));
             
                        var dbFileName = GetDbFileName(dbName);
                        var testingUser = BuildTestingDbUser(dbName);

                        // The script adds the testing login as a db_owner user before the backup
                        // and drops it afterwards. The backup file therefore carries that user for
                        // when it is restored as the testing database, while the live database
                        // ends without it. The IF NOT EXISTS guard stops a leftover user from
                        // making CREATE USER fail.
                        string commandText = String.Format("use [{0}];\r\n", dbName);
                            commandText += String.Format("IF NOT EXISTS (select name from[sys].[database_principals] where name = N'{0}')\r\n", testingUser);
                            commandText += String.Format("BEGIN\r\n");
                                commandText += String.Format("CREATE USER [{0}] FOR LOGIN [{0}];\r\n", testingUser);
                                commandText += String.Format("EXEC sp_addrolemember N'db_owner', N'{0}';\r\n", testingUser);
                            commandText += String.Format("END\r\n");
                            commandText += String.Format("BACKUP DATABASE [{0}] to disk='{1}' with init;\r\n", dbName, dbFileName);
                            commandText += String.Format("DROP USER [{0}];\r\n", testingUser);
               
                        // += merges the execution results into vrc, so a caught SQL exception
                        // makes WasSuccessful false and the generic message is added.
                        vrc += ExecuteSqlCommands(commandText);
                        if (!vrc.WasSuccessful) vrc.AddResult("Uh oh!", "Something went wrong!");
                        else vrc.Message = "The Live database was backed-up and can be restored to Testing database.";
                    }
                }
                else vrc.AddResult("", "No HTTPContext");
                
            }

            return vrc;
        }

        /// <summary>
        /// Backs up to a timestamped file in a separate OneTime folder, so it never replaces the
        /// file RestoreTestingDB restores from. No live or testing check is made here.
        /// </summary>
        public static ValidationResultCollection BackupOneTime(bool? Confirmed)
        {
            ValidationResultCollection vrc = ValidationResultCollection.Success;
            if (!Confirmed.HasValue)
            {
                vrc.AddResult(new ValidationResult()
                {
                    ReturnAnyConfirmationResult = false,
                    ResultWarningLevel = ValidationResult.ValidateResultWarningLevelEnum.WarningWithConfirmation,
                    Message = "Are you sure you want to back up the database to a new 'one-time' file?"
                });
            }
            else
            {
                var dbName = GetDatabaseName();
                if (HttpContext.Current != null)
                {
                    if (string.IsNullOrEmpty(dbName))
                    {
                        vrc.AddResult("", "No database found");
                    }
                    else
                    {
                        var oneTimeFileName = GetOneTimeDbFileName(dbName);
                        // use [master] switches away from the connected database before BACKUP
                        // runs.
                        string commandText = String.Format("use [master];\r\n");
                        commandText += String.Format("BACKUP DATABASE [{0}] to disk='{1}' with init;", dbName, oneTimeFileName);

                        vrc += ExecuteSqlCommands(commandText);
                        if (!vrc.WasSuccessful) vrc.AddResult("Uh oh!", "Something went wrong!");
                        else vrc.Message = String.Format("The database was backed up as: <em>'{0}'</em> (<strong>please make a note of this</strong>).<br />This file CANNOT be automatically restored. Please ask a tech to restore manually as needed.", oneTimeFileName);
                    }
                }
                else vrc.AddResult("", "No HTTPContext");
            }

            return vrc;
        }

        /// <summary>
        /// Overwrites the current testing database with the live backup. The database name must
        /// contain "testing" and the request URL must contain "testing-", both checked
        /// case-insensitively.
        /// </summary>
        public static ValidationResultCollection RestoreTestingDB(bool? Confirmed)
        {
            ValidationResultCollection vrc = ValidationResultCollection.Success;
            if (!Confirmed.HasValue)
            {
                vrc.AddResult(new ValidationResult()
                {
                    ReturnAnyConfirmationResult = false,
                    ResultWarningLevel = ValidationResult.ValidateResultWarningLevelEnum.WarningWithConfirmation,
                    Message = "Are you sure you want to restore the last Production database backup to the Testing database?"
                });
            }
            else
            {
                var dbName = GetDatabaseName();
                if (HttpContext.Current != null)
                {
                    var siteUrl = HttpContext.Current.Request.Url.GetLeftPart(UriPartial.Path);
                    if (string.IsNullOrEmpty(dbName))
                    {
                        vrc.AddResult("", "No database found");
                    }
                    else if (!dbName.ToLower().Contains("testing") || !siteUrl.ToLower().Contains("testing-") )
                    {
                        vrc.AddResult("", "Restore may only be performed on a testing database, no live dbs!");
                    }
                    else
                    {
                        var dbFileName = GetDbFileName(dbName);
                        // Holds a backup path, not a name. For "testing-school_jalmevo" it is
                        // E:\DB_Backup\school_jalmevo.bak, the file BackupLiveDB writes for the
                        // live database.
                        var productionDbName = dbFileName.Replace("testing-", "");
                        // The current testing database is backed up into the Testing folder before
                        // it is overwritten, so its previous state is kept in a file separate from
                        // the live backup.
                        var testingDbFileName = GetTestingDBFileName(dbName);

                        string commandText = "use [master];\r\n";
                            commandText += String.Format("backup database [{0}] to disk='{1}' with init;\r\n", dbName, testingDbFileName);
                            commandText += String.Format("alter database [{0}] set single_user with rollback immediate;\r\n", dbName);
                            commandText += String.Format("restore database [{0}] from disk='{1}';\r\n", dbName, productionDbName);
                            commandText += String.Format("alter database [{0}] set multi_user with rollback immediate;\r\n", dbName);
                            commandText += String.Format("\r\n");
                            commandText += String.Format("use [{0}];\r\n", dbName);
                            commandText += String.Format("update tw_SettingValue set Value = (select replace(Value, 'https://','https://testing-')) WHERE (Value LIKE 'https://%.jalmevo.com%');\r\n");
                            commandText += String.Format("update tw_SettingValue set Value = 'True' where SettingID in (select SettingID from tw_Setting where ([Key] = N'is.testing.site'));\r\n");

                        vrc += Connection.ExecuteSqlCommands(commandText);
                        if (!vrc.WasSuccessful) vrc.AddResult("Uh oh!", "Something went wrong!");
                        else vrc.Message = "The Testing database was restored from the most recent Live back-up";
                    }
                }
                else vrc.AddResult("", "No HTTPContext");

                // Only a successful restore stamps LatestRestore, whereas BackupLiveDB stamps
                // before running.
                if(vrc.WasSuccessful)
                {
                    ClientSettingBase<string, LatestRestore>.SetValue(String.Format("Restored to Testing: {0: yyyy-MM-dd hh:mm:ss tt} (Client Time)", ClientSettingsHelper.ClientNow()));
                }
                
                
            }

            return vrc;
        }

        private static string BuildTestingDbUser(string dbName)
        {
            // "school_jalmevo" gives "jalmevo_testing_school_user".
            var userName = String.Format("jalmevo_testing_{0}_user", dbName.Replace("_jalmevo", ""));
            return userName;
        }

        /// <summary>
        /// Runs the whole script as one command on a new context over the common connection string,
        /// and returns any exception as a result instead of throwing it. CommandTimeout is in
        /// seconds, so 100000 allows a little under 28 hours for long backups and restores.
        /// </summary>
        private static ValidationResultCollection ExecuteSqlCommands(string sqlCommand)
        {
            ValidationResultCollection vrc = ValidationResultCollection.Success;
            using (var ctx = new PlatformDataContext(GetConnectionString()))
            {
                try
                {
                    ctx.CommandTimeout = 100000;
                    ctx.ExecuteCommand(sqlCommand);
                }
                catch (Exception ex)
                {
                    vrc.Add(ex);
                }

                return vrc;
            }
        }

        /// <summary>
        /// Live and testing names share this path scheme: "testing-x" maps to testing-x.bak, and
        /// stripping "testing-" from that path gives the live database's file.
        /// </summary>
        private static string GetDbFileName(string dbName)
        {
            return String.Format(@"E:\DB_Backup\{0}.bak", dbName);
        }

        /// <summary>
        /// Builds a timestamp to the second from local time, as year-month-day_hour.minute.second
        /// with two-digit padding, so month 3, hour 9 and minute 5 become 03, 09 and 05. Two calls
        /// in the same second give the same name, and with init then overwrites the first file.
        /// </summary>
        private static string GetOneTimeDbFileName(string dbName)
        {
            var now = DateTime.Now;
            string timestamp = String.Format("{0}-{1:00}-{2:00}_{3:00}.{4:00}.{5:00}", now.Year, now.Month, now.Day, now.Hour, now.Minute, now.Second);
            return String.Format(@"E:\DB_Backup\OneTime\{0}_{1}.bak", dbName, timestamp);
        }

        private static string GetTestingDBFileName(string dbName)
        {
            return String.Format(@"E:\DB_Backup\Testing\{0}.bak", dbName);
        }

        /// <summary>
        /// Reads the database name from the connection without running a query; each call opens and
        /// disposes a new context.
        /// </summary>
        private static string GetDatabaseName()
        {
            using (var ctx = new PlatformDataContext(GetConnectionString()))
            {
                return ctx.Connection.Database;
            }
        }

        /// <summary>
        /// Tests the current database name, ignoring case, for any of three substrings; for
        /// example, a name containing "Demo" counts as testing.
        /// </summary>
        public static bool IsTestingDatabase()
        {
            using (var ctx = new PlatformDataContext(GetConnectionString()))
            {
                var dbName = ctx.Connection.Database;
                if (dbName.ToLower().Contains("testing") || dbName.ToLower().Contains("jalmevo_dev") || dbName.ToLower().Contains("demo"))
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Backs up the current database with no confirmation step and no live or testing check.
        /// When the request comes from the local machine, the E: backup folder in the script is
        /// swapped for a local D: folder. The success message is set only after ExecuteCommand
        /// returns.
        /// </summary>
        public static ValidationResultCollection BackupProduction()
        {
            ValidationResultCollection vrc = ValidationResultCollection.Success;
            using (var ctx = new PlatformDataContext(GetConnectionString()))
            {
                var dbName = ctx.Connection.Database;
                var siteName = dbName.Replace("_jalmevo", "");
                string commandText = String.Format(_backup_format, dbName, siteName);

                try
                {
                    var httpContext = HttpContext.Current;
                    if (httpContext != null)
                    {
                        if (httpContext.Request.IsLocal)
                        {
                            commandText = commandText.Replace("E:\\JalmeVo\\Database Backups", "D:\\JalmeVo\\SQL_Data\\Backup\\JalmeVo");
                        }
                    }

                    ctx.CommandTimeout = 100000;
                    ctx.ExecuteCommand(commandText);
                    vrc.Message = "The Live database was backed-up and can be restored to Testing database.";
                }
                catch (Exception ex)
                {
                    vrc.Add(ex);
                } 
            }

            return vrc;
        }

        /// <summary>
        /// Pushes the live backup onto the testing database using _command_text. A null Confirmed
        /// returns the prompt, true runs the script, and false returns the unchanged success result
        /// without running anything. A database name without "testing" throws rather than returning
        /// a message.
        /// </summary>
        public static ValidationResultCollection RestoreTesting(bool? Confirmed)
        {
            ValidationResultCollection vrc = ValidationResultCollection.Success;
            if (!Confirmed.HasValue)
            {
                vrc.AddResult(new ValidationResult()
                {
                    ReturnAnyConfirmationResult = false,
                    ResultWarningLevel = ValidationResult.ValidateResultWarningLevelEnum.WarningWithConfirmation,
                    Message = "Are you sure you want to push the Production database to the Testing database?"
                });
            }
            else
            {
                if (Confirmed == true)
                {
                    
                    using (var ctx = new PlatformDataContext(GetConnectionString()))
                    {
                        var dbName = ctx.Connection.Database;
                        if (!dbName.ToLower().Contains("testing"))
                        {
                            throw new Exception("This function CAN ONLY run when you are on the testing database.");
                        }
                        // The site name is taken before "testing-" is stripped.
                        // "testing-school_jalmevo" gives site "testing-school" and database
                        // "school_jalmevo".
                        var siteName = dbName.Replace("_jalmevo", "");
                        dbName = dbName.Replace("testing-", "");
                        // {0} receives the live name, used for the backup file and for
                        // testing-{0}, and {1} receives the site name used for the application
                        // pool identity.
                        string commandText = String.Format(_command_text, dbName, siteName);

                        try
                        {
                            var httpContext = HttpContext.Current;
                            if (httpContext != null)
                            {
                                // Same local-machine path swap as in BackupProduction, applied to
                                // every backup path in the template.
                                if (httpContext.Request.IsLocal)
                                {
                                    commandText = commandText.Replace("E:\\JalmeVo\\Database Backups", "D:\\JalmeVo\\SQL_Data\\Backup\\JalmeVo");
                                }
                            }

                            ctx.CommandTimeout = 100000;
                            ctx.ExecuteCommand(commandText);
                            vrc.Message = "The Testing database was updated to the Production database.";
                        }
                        catch (Exception ex)
                        {
                            vrc.Add(ex);
                        } 


                    }

                }
            }



            return vrc;
        }

    }
}
