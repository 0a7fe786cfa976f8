	/*
	 * Holds one person's name, email address and identifier for list and segment operations.
	 */
	using System;

namespace Galsanex.Common.MailChimp.Lib
{
	public class ChimpTarget
	{
		public Guid PersonID { get; set; }
		public string FirstName { get; set; }
		public string LastName { get; set; }
		public string EmailAddress { get; set; }
	}
}
