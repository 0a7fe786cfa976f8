namespace Galsanex.Platform.Application
{
	public partial class Person
	{
		/// <summary>
		/// The person portal's state commands, as the portal items name them
		/// (Person.Portal.Commands.MAIN.ToString()).
		/// </summary>
		public static class Portal
		{
			public enum Commands { MAIN, MAINNOLOGOUT, FORGUARDIAN, FORGUARDIANS, FORLOGGEDIN, FORPORTAL }
		}
	}
}
