/*
 * Gives typed access to three AppSettings entries for the remote token service: the token URL, the
 * password and the redirect URL. Each property reads its setting on every access and throws when
 * the setting is missing or empty. A misconfigured site therefore fails at first use instead of
 * sending blank values.
 */
using System;
using System.Configuration;

namespace Galsanex.Common.Lib.MagicHour
{
    public static class MagicHourConfig
    {
        /// <summary>
        /// These are the key names as they must appear in the appSettings section of the
        /// application configuration.
        /// </summary>
        private const string _get_token_url_key = "MagicHour.GetTokenUrl";
        private const string _password_key = "MagicHour.Password";
        private const string _redirect_url_key = "MagicHour.RedirectUrl";

        public static string GetTokenUrl
        {
            get
            {
                string val = ConfigurationManager.AppSettings[_get_token_url_key];
                if (string.IsNullOrEmpty(val))
                    throw new Exception("The Magic Hour GetTokenUrl is not set in AppSettings.");
                return val;
            }
        }

        public static string Password
        {
            get
            {
                string val = ConfigurationManager.AppSettings[_password_key];
                if (string.IsNullOrEmpty(val))
                    throw new Exception("The Magic Hour Password is not set in AppSettings.");
                return val;
            }
        }

        public static string RedirectUrl
        {
            get
            {
                string val = ConfigurationManager.AppSettings[_redirect_url_key];
                if (string.IsNullOrEmpty(val))
                    throw new Exception("The Magic Hour Redirect Url is not set in AppSettings.");
                return val;
            }
        }
    }
}
