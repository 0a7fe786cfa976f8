using System;
using System.Collections.Generic;
using Galsanex.Common.Lib;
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

        public string Get(string ParentID, string Key)
        {
            string value = null;
            if (Stored != null) Stored.TryGetValue(ParentID + "/" + Key, out value);
            return value;
        }
    }

    public class ClientSettingsTests
    {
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
    }
}
