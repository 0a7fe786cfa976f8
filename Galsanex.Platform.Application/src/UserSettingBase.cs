/*
 * Stores typed per-user settings as strings in the SettingValue store, keyed by the signed-in
 * user's ID and the setting's Key. Tthis is the concrete subclass. The static GetValue and
 * SetValue create a Tthis instance to read its Key, database default and conversion overrides.
 * GetScrub turns the stored string into Tvalue and SetScrub does the reverse. When nothing is
 * stored and a non-empty default exists, GetValue first writes the default and then reads it back.
 */
using System;

using Galsanex.Common.Lib;
using Galsanex.Platform.Application.Data;
using Galsanex.Common.Lib.Application;
using Galsanex.Common.Lib.Linq;
using Galsanex.Common.Lib.Validation;
using System.Data.Linq;
using System.Xml.Serialization;
using Galsanex.Common.Lib.Security;
using System.Transactions;
using Galsanex.Common.Admin.Views;
using System.Web;
using System.Web.UI;
using System.Xml.Schema;
using System.Xml.XPath;
using System.Xml.Xsl;
using System.Web.Security;


namespace Galsanex.Platform.Application
{
	/// <summary>
	/// Tthis needs a public parameterless constructor, because both static methods build it with
	/// Activator.CreateInstance.
	/// </summary>
	public abstract class UserSettingBase<Tvalue, Tthis> : ClientSettings.ISetting where Tthis : UserSettingBase<Tvalue, Tthis>
	{
		public abstract string Title
		{
			get;
		}

		public abstract string Key
		{
			get;
		}

		public abstract string CategoryTitle
		{
			get;
		}

		#region getter/setter functions

		/// <summary>
		/// GetValue also calls this with null when no stored row exists, so overrides must accept
		/// null.
		/// </summary>
		public virtual Tvalue GetScrub(string SettingValue)
		{
			return (Tvalue)CoerceData.Coerce(typeof(Tvalue), SettingValue, null);
		}

		/// <summary>
		/// Should round-trip with GetScrub, since SetValue stores this string and GetValue reads it
		/// back through GetScrub.
		/// </summary>
		public virtual string SetScrub(Tvalue SettingValue)
		{
			return Convert.ToString(SettingValue);
		}
		#endregion

		#region Default settings
		/// <summary>
		/// GetValue seeds the store only when this is non-empty, so the null default means nothing
		/// is written.
		/// </summary>
		public virtual string DefaultValueForDatabase
		{
			get { return null; }
		}

		public virtual object TryOtherSetting
		{
			get { return null; }
		}



		private static string UserParentIDValue
		{
			get
			{
				if (PermissionHelper.CurrentUserID.HasValue == false)
					return null;

				return PermissionHelper.CurrentUserID.Value.ToString();
			}
		}

		/// <summary>
		/// Does nothing without a signed-in user. OnlyWhenMissing leaves an existing stored value
		/// untouched.
		/// </summary>
		public void SetDefaultValue()
		{
			String ok = UserParentIDValue;
			if (string.IsNullOrEmpty(ok))
				return;

			SettingValue.App.Set(UserParentIDValue,
					SettingParentTypePickList.GetValue("User"),
					Key, DefaultValueForDatabase, this, OnlyWhenMissing: true);
		}
		#endregion

		#region Standard functions

		public static Tvalue GetValue()
		{
			// With nobody signed in, the result is a new Tvalue instance (an empty string for text),
			// not the stored value or the database default.
			if (string.IsNullOrEmpty(UserParentIDValue))
				return typeof(Tvalue) == typeof(string) ? (Tvalue)(object)string.Empty : Activator.CreateInstance<Tvalue>();

			UserSettingBase<Tvalue, Tthis> blank = Activator.CreateInstance(typeof(Tthis)) as UserSettingBase<Tvalue, Tthis>;

			SettingValue setting_value = SettingValue.App.GetSettingValue(UserParentIDValue, blank.Key);

			if (setting_value == null)
			{
				if (string.IsNullOrEmpty(blank.DefaultValueForDatabase) == false)
				{
					blank.SetDefaultValue();
					// Reads the row again so the value just seeded is the one returned.
					setting_value = SettingValue.App.GetSettingValue(UserParentIDValue, blank.Key);
				}


				if (setting_value == null)
					return blank.GetScrub(null);
			}

			return blank.GetScrub(setting_value.Value);
		}

		public static void SetValue(Tvalue val)
		{
			UserSettingBase<Tvalue, Tthis> blank = Activator.CreateInstance(typeof(Tthis)) as UserSettingBase<Tvalue, Tthis>;

			String val2 = blank.SetScrub(val);

			// Unlike SetDefaultValue, this write is not limited to missing values.
			SettingValue.App.Set(UserParentIDValue,
					SettingParentTypePickList.GetValue("User"),
					blank.Key, val2, blank);
		}



		#endregion
	}
}
