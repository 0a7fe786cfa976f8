/*
 * Stores and reads one typed setting per derived class, with every value filed under the single
 * "CLIENT" parent token. A derived class supplies Key, the titles and, optionally, a default or an
 * override. The static methods create an instance of Tthis only to reach those overridable
 * members. They then read or write the stored text through SettingValue.App, using GetScrub to
 * turn text into Tvalue and SetScrub to turn Tvalue into text. On a missing value, GetValue first
 * tries to seed the default before converting.
 */
using System;
using Galsanex.Common.Lib;
using Galsanex.Platform.Application.ClientSettings;

namespace Galsanex.Platform.Application
{
    public abstract class ClientSettingBase<Tvalue, Tthis> : ISetting
        where Tthis : ClientSettingBase<Tvalue, Tthis>
    {
        /// <summary>
        /// Passed as the parent on every read and write, so settings from all derived classes share
        /// one parent and must differ by Key.
        /// </summary>
        private const string ClientSettingParentToken = "CLIENT";

        public abstract string Title { get; }
        public abstract string Key { get; }
        public abstract string CategoryTitle { get; }

        /// <summary>
        /// GetValue passes null here when no row exists even after seeding, so a missing setting
        /// yields whatever CoerceData.Coerce returns for null.
        /// </summary>
        public virtual Tvalue GetScrub(string SettingValue)
        {
            return (Tvalue)CoerceData.Coerce(typeof(Tvalue), SettingValue, null);
        }
        /// <summary>
        /// Tvalue is generic, so this calls Convert.ToString(object), which turns a null value into
        /// an empty string.
        /// </summary>
        public virtual string SetScrub(Tvalue SettingValue)
        {
            return Convert.ToString(SettingValue);
        }
        /// <summary>
        /// Null or empty means GetValue seeds nothing and converts null instead.
        /// </summary>
        public virtual string DefaultValueForDatabase
        {
            get { return null; }
        }
        /// <summary>
        /// When this is non-null, GetOtherOrValue converts it through Convert.ToString and GetScrub
        /// and skips the stored setting entirely.
        /// </summary>
        public virtual object TryOtherSetting
        {
            get
            {
                return null;
            }
        }
        public void SetDefaultValue()
        {
            SettingValue.App.Set(ClientSettingParentToken, SettingParentTypePickList.GetValue("Client"), Key, DefaultValueForDatabase, this, OnlyWhenMissing: true);
        }

        public static Tvalue GetOtherOrValue()
        {
            // Activator needs Tthis to have a public parameterless constructor; the instance
            // exists only to reach Key, TryOtherSetting and the scrub methods.
            ClientSettingBase<Tvalue,Tthis> setting = Activator.CreateInstance(typeof(Tthis)) as ClientSettingBase<Tvalue, Tthis>;
            object other = setting.TryOtherSetting;
            if (other != null)
                return setting.GetScrub(Convert.ToString(other));
            else
                return GetValue();
        }

        public static Tvalue GetValue()
        {
            ClientSettingBase<Tvalue, Tthis> setting = Activator.CreateInstance(typeof(Tthis)) as ClientSettingBase<Tvalue, Tthis>;
            SettingValue val = SettingValue.App.GetSettingValue(ClientSettingParentToken, setting.Key);
            if (val == null)
            {
                // Example: no row and a default of "10" writes "10", re-reads it and returns
                // GetScrub("10").
                if (!string.IsNullOrEmpty(setting.DefaultValueForDatabase))
                {
                    setting.SetDefaultValue();
                    val = SettingValue.App.GetSettingValue(ClientSettingParentToken, setting.Key);
                }
                // The re-read can still find nothing, so the null path is kept after seeding.
                if (val == null)
                    return setting.GetScrub(null);
            }
            return setting.GetScrub(val.Value);
        }

        public static void SetValue(Tvalue val)
        {
            ClientSettingBase<Tvalue, Tthis> setting = Activator.CreateInstance(typeof(Tthis)) as ClientSettingBase<Tvalue, Tthis>;
            string value = setting.SetScrub(val);
            // Unlike SetDefaultValue, no OnlyWhenMissing flag is passed, so the converted value is
            // written in every case.
            SettingValue.App.Set(ClientSettingParentToken, SettingParentTypePickList.GetValue("Client"), setting.Key, value, setting);
        }
    }
}
