	/*
	 * Reads MailChimp settings from AppSettings under fixed keys: the API key, which throws when
	 * absent; an optional comma-separated filter of managed list ids; and an opt-in override flag
	 * that is true only for the text "true" in any case.
	 */
	using System;
using System.Configuration;

namespace Galsanex.Common.MailChimp.Lib
{
	public class MailChimpConfig
	{
		private const string _API_KEY = "Galsanex.Common.MailChimp.Lib.APIKey";
		private const string _MANAGE_LISTS_KEY = "Galsanex.Common.MailChimp.Lib.Lists";

		private const string _OPTIN_OVERRIDE_KEY = "Galsanex.Common.MailChimp.Lib.OptInOverride";



		/// <summary>
		/// Turns the exception that APIKey throws for a missing key into false, so callers can test
		/// for configuration without catching anything.
		/// </summary>
		public static bool HasMailChimp
		{
			get
			{
				try
				{
					if (!String.IsNullOrEmpty(APIKey))
						return true;
				}catch
				{
					return false;
				}
				return false;
			}
		}

		public static string APIKey
		{
			get
			{
				string ApiKey = ConfigurationManager.AppSettings[_API_KEY];
				if (string.IsNullOrEmpty(ApiKey))
					throw new Exception("The MailChimp APIKey is not set!  Please set it in AppSettings before continuing.  (Galsanex.Common.MailChimp.Lib.APIKey)");
				return ApiKey;
			}
		}

		/// <summary>
		/// Returns the list of managed list keys.  Returns null if we are to manage all lists
		/// </summary>
		public static string Lists
		{
			get
			{
				string list = ConfigurationManager.AppSettings[_MANAGE_LISTS_KEY];
				return list; ;
			}
		}


		public static bool OptInOverride
		{
			get
			{
				string o = ConfigurationManager.AppSettings[_OPTIN_OVERRIDE_KEY];
				if (!string.IsNullOrEmpty(o) && o.ToLower() == "true")
					return true;
				else
					return false;
			}
		}
	}
}
