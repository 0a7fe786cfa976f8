/*
 * Gives central read access to the SchoolMessenger export settings in the application
 * configuration. Each public constant is an appSettings key. Each static property reads its key
 * from ConfigurationManager.AppSettings on every access, with no caching, so a changed config
 * value is seen on the next read. Only the port has a fallback; the other properties return null
 * when their key is absent.
 */
using System;
using System.Configuration;
using System.Web;
using System.Web.Configuration;

namespace Galsanex.Platform.Application.Datasources.SchoolMessenger
{
	public class SchoolMessengerHelper
	{
		/// <summary>
		/// The keys are public so other code can refer to the same setting names. Renaming one
		/// stops existing config entries that use the old name from being found.
		/// </summary>
		public const string _SCHOOLMESSENGER_OUTPUT_PATH_KEY = "Galsanex.Platform.Application.SchoolMessenger.ExportLocation";
		public const string _SCHOOLMESSENGER_HOSTNAME_KEY = "Galsanex.Platform.Application.SchoolMessenger.HostName";
		public const string _SCHOOLMESSENGER_USERNAME_KEY = "Galsanex.Platform.Application.SchoolMessenger.UserName";
		public const string _SCHOOLMESSENGER_PASSWORD_KEY = "Galsanex.Platform.Application.SchoolMessenger.Password";
		public const string _SCHOOLMESSENGER_FTP_PORT = "Galsanex.Platform.Application.SchoolMessenger.FtpPort";
		public const string _SCHOOLMESSENGER_HOSTKEY_KEY = "Galsanex.Platform.Application.SchoolMessenger.SshHostKeyFingerprint";

		public static string SchoolMessengerOutputPath
		{
			get
			{
				var v = ConfigurationManager.AppSettings[_SCHOOLMESSENGER_OUTPUT_PATH_KEY];

				return v;
			}
		}
		public static string SchoolMessengerHostname
		{
			get
			{
				var v = ConfigurationManager.AppSettings[_SCHOOLMESSENGER_HOSTNAME_KEY];

				return v;
			}
		}
		public static string SchoolMessengerUserName
		{
			get
			{
				var v = ConfigurationManager.AppSettings[_SCHOOLMESSENGER_USERNAME_KEY];

				return v;
			}
		}
		public static string SchoolMessengerPassword
		{
			get
			{
				var v = ConfigurationManager.AppSettings[_SCHOOLMESSENGER_PASSWORD_KEY];

				return v;
			}
		}
		public static string SchoolMessengerFtpPort
		{
			get
			{
				var v = ConfigurationManager.AppSettings[_SCHOOLMESSENGER_FTP_PORT];

				// Both a missing key and an empty value fall back to "9922". A whitespace-only
				// value does not, because IsNullOrEmpty treats it as present. The port stays a
				// string, so a caller that needs a number must parse it.
				if (String.IsNullOrEmpty(v))
				{
					v = "9922";
				}

				return v;
			}
		}
		public static string SchoolMessengerHostKey
		{
			get
			{
				var v = ConfigurationManager.AppSettings[_SCHOOLMESSENGER_HOSTKEY_KEY];

				return v;
			}
		}
	}
}
