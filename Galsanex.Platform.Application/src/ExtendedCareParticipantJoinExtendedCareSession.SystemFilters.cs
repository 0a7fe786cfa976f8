using System.Xml.Serialization;

using Galsanex.Common.Lib;
using Galsanex.Common.Admin;
using Galsanex.Common.Admin.Views;
using Galsanex.Platform.Application.Data;
using Galsanex.Platform.Application.Views;

namespace Galsanex.Platform.Application
{
	public partial class ExtendedCareParticipantJoinExtendedCareSession
	{
		/// <summary>
		/// This is used to associate the filter in the SystemFilters folder, this is how the software
		/// enumerates all the filters that are associated with a particular system class.  So if you
		/// add a filter to this class inherited from ExtraSearch, the api and webview will pick up on it.
		/// </summary>
		public class SystemFilters
		{

		}
	}
}
