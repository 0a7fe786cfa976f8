	using MailChimp;

namespace Galsanex.Common.MailChimp.Lib
{
	public class General
	{
		
		/// <summary>
		/// Returns an instance of the MailChimpManager using the given APIKey in the WebConfig
		/// </summary>
		public static MailChimpManager GetManager()
		{
			// Reads the key on every call, so a missing key throws here rather than when the
			// library loads.
			return new MailChimpManager(MailChimpConfig.APIKey);
		}

		/// <summary>
		/// Callers negate this to get the double opt-in flag, so true means subscribers are added
		/// without a confirmation email.
		/// </summary>
		public static bool SingleOptIn()
		{
			return true;
		}
	}
}
