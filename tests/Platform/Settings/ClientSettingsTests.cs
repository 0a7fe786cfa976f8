using System;
using System.Collections.Generic;
using System.Configuration;
using System.IO;
using System.Linq;
using System.Security.Principal;
using System.Threading.Tasks;
using System.Web;
using Galsanex.Common.Lib;
using Galsanex.Platform.Application;
using Galsanex.Platform.Application.Data;
using Galsanex.Platform.Application.ClientSettings;
using Xunit;

namespace Galsanex.Tests.Platform.Settings
{
    /// <summary>
    /// The settings store the tests' App.config names ("Galsanex.Common.Lib.SettingProviderType"),
    /// as the site names SettingValue. Values are kept per thread, so a value one test stores is
    /// seen by no other test.
    /// </summary>
    public class TestSettingStore : ISettingProvider
    {
        [ThreadStatic]
        public static Dictionary<string, string> Stored;

        /// <summary>Set, the reads go to the site's store (SettingValue, the database) instead.</summary>
        [ThreadStatic]
        public static bool FromDatabase;

        public string Get(string ParentID, string Key)
        {
            if (FromDatabase) return ((ISettingProvider)new SettingValue()).Get(ParentID, Key);
            string value = null;
            if (Stored != null) Stored.TryGetValue(ParentID + "/" + Key, out value);
            return value;
        }
    }

    /// <summary>A switch with a default, on a key no earlier run has stored.</summary>
    public class FreshSwitch : ClientSettingBase<bool, FreshSwitch>
    {
        static readonly string key = "tests.switch." + Guid.NewGuid().ToString("N");
        public override string Title => "Fresh Switch";
        public override string Key => key;
        public override string CategoryTitle => "Tests";
        public override string DefaultValueForDatabase => "False";
    }

    public class ClientSettingsTests
    {
        static ClientSettingsTests()
        {
            AppDomain.CurrentDomain.SetData(".appPath", AppDomain.CurrentDomain.BaseDirectory);
            AppDomain.CurrentDomain.SetData(".appVPath", "/");
        }

        /// <summary>
        /// Requests reading a switch for the first time at once (the dashboard's) write its default
        /// once: one Setting row and one value, so what a Save stores is what the next reads give.
        /// </summary>
        [Fact]
        public void ConcurrentFirstReadsStoreOneValueThatASaveKeeps()
        {
            Action<Action> asAdmin = a =>
            {
                HttpContext.Current = new HttpContext(new HttpRequest("", "http://127.0.0.1/", ""), new HttpResponse(TextWriter.Null))
                    { User = new GenericPrincipal(new GenericIdentity("admin"), new string[0]) };
                try { a(); }
                finally { HttpContext.Current = null; }
            };
            Parallel.For(0, 8, i => asAdmin(() => FreshSwitch.GetValue()));
            asAdmin(() =>
            {
                FreshSwitch.SetValue(true);
                Assert.True(FreshSwitch.GetValue());
                FreshSwitch.SetValue(false);
                Assert.False(FreshSwitch.GetValue());
            });

            var key = new FreshSwitch().Key;
            using (var ctx = new PlatformDataContext(ConfigurationManager.ConnectionStrings["jalmevo.com"].ConnectionString))
            {
                Assert.Equal(1, ctx.tw_Settings.Count(x => x.Key == key));
                Assert.Equal(1, ctx.tw_SettingValues.Count(x => x.tw_Setting.Key == key));
            }
        }

        /// <summary>
        /// Settings > Transcripts' Show Logo by Default is stored as the setting Transcript Show Logo, and Show Admission
        /// and Enrollment Notes as the notes setting (each was kept under the other's key and title).
        /// </summary>
        [Fact]
        public void TheTranscriptLogoAndNotesSwitchesAreKeptUnderTheirOwnSettings()
        {
            HttpContext.Current = new HttpContext(new HttpRequest("", "http://127.0.0.1/", ""), new HttpResponse(TextWriter.Null))
                { User = new GenericPrincipal(new GenericIdentity("admin"), new string[0]) };
            bool logo = TranscriptShowLogo.GetValue(), notes = TranscriptShowNotesFromAdmissionAndEnrollment.GetValue();
            try
            {
                TranscriptShowLogo.SetValue(true);
                TranscriptShowNotesFromAdmissionAndEnrollment.SetValue(false);
                using (var ctx = new PlatformDataContext(ConfigurationManager.ConnectionStrings["jalmevo.com"].ConnectionString))
                {
                    Assert.Equal("True", ctx.tw_SettingValues.Single(x => x.ParentID == "CLIENT" && x.tw_Setting.Title == "Transcript Show Logo").Value);
                    Assert.Equal("False", ctx.tw_SettingValues.Single(x => x.ParentID == "CLIENT" && x.tw_Setting.Title == "Transcript Show Admission and Enrollment Notes").Value);
                }
            }
            finally
            {
                TranscriptShowLogo.SetValue(logo);
                TranscriptShowNotesFromAdmissionAndEnrollment.SetValue(notes);
                HttpContext.Current = null;
            }
        }

        private static readonly DateTime Utc = new DateTime(2026, 1, 15, 12, 0, 0, DateTimeKind.Utc);

        [Fact]
        public void ClientTimeWithNoStoredTimezoneIsTheServersTime()
        {
            TestSettingStore.Stored = null;

            Assert.Equal(TimeZoneInfo.ConvertTimeFromUtc(Utc, TimeZoneInfo.Local), Utc.NormalizeToClientTimezone());
        }

        [Fact]
        public void ClientTimeFollowsTheStoredTimezone()
        {
            TestSettingStore.Stored = new Dictionary<string, string> { { "CLIENT/dates.timezone", "Asia/Tokyo" } };
            try
            {
                Assert.Equal(new DateTime(2026, 1, 15, 21, 0, 0), Utc.NormalizeToClientTimezone());
                Assert.Equal(Utc, ClientSettingsHelper.NormalizeFromClientTimezone(new DateTime(2026, 1, 15, 21, 0, 0)));
            }
            finally
            {
                TestSettingStore.Stored = null;
            }
        }

        /// <summary>
        /// Settings > a setting's Parent lists each user under the id a user's own settings are kept under (the
        /// signed-in user's id, as UserSettingBase reads them), so a value an admin stores for a user is the one that
        /// user reads (it was the user name, which no read asks for).
        /// </summary>
        [Fact]
        public void ASettingsParentUserIsTheIdTheUsersOwnSettingsAreKeptUnder()
        {
            HttpContext.Current = new HttpContext(new HttpRequest("", "http://127.0.0.1/", ""), new HttpResponse(TextWriter.Null))
                { User = new GenericPrincipal(new GenericIdentity("admin"), new string[0]) };
            try
            {
                var admin = new SettingParentPickList().GetItems(null).Single(x => x.Text == "admin");
                Assert.Equal(PermissionHelper.CurrentUserID.Value.ToString(), admin.Value);
            }
            finally { HttpContext.Current = null; }
        }
    }
}
