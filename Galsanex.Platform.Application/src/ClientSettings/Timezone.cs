/*
 * Stores the client time zone under dates.timezone as its TimeZoneInfo Id string and turns that id
 * back into a TimeZoneInfo on read.
 */
using System;
using Galsanex.Common.Lib;

namespace Galsanex.Platform.Application.ClientSettings
{
    public class Timezone : ClientSettingBase<TimeZoneInfo, Timezone>
    {
        public override string Title => "Timezone";
        public override string Key => "dates.timezone";
        public override string CategoryTitle => "Dates";

        public override TimeZoneInfo GetScrub(string SettingValue)
        {
            // A null or empty stored value falls back to the server's local zone id from
            // DefaultValueForDatabase.
            if (string.IsNullOrEmpty(SettingValue))
            {
                SettingValue = DefaultValueForDatabase;
            }
            // Throws TimeZoneNotFoundException when the stored id is not known on this machine.
            TimeZoneInfo CurrentTimeZone = TimeZoneInfo.FindSystemTimeZoneById(SettingValue);
            return CurrentTimeZone;
        }

        public override string SetScrub(TimeZoneInfo SettingValue)
        {
            // Only the Id is kept, so reading it back runs it through FindSystemTimeZoneById
            // again.
            if (SettingValue != null) return SettingValue.Id;
            else return null;
        }
        public override string DefaultValueForDatabase => TimeZoneInfo.Local.Id;
    }
}
