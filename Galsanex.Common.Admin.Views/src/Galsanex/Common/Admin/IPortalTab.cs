/*
 * Declares a portal tab's identifier, title and active flag as read-write properties.
 */
namespace Galsanex.Common.Admin
{
	using System;
	using System.Web;
	using System.Web.UI;
	using System.Web.UI.WebControls;

	public interface IPortalTab
	{
		#region Properties
		Guid PortalTabID { get; set; }
		string Title { get; set; }
		bool Active { get; set; }
		#endregion
	}
}
