/*
 * Shape of one pick-list entry in the type-ahead response built by PickListRequestConfiguration.
 */
namespace Galsanex.Common.Admin.Handlers
{
	public class PickListItemForTypeAhead
	{
		public string value { get; set; }
		public string ID { get; set; }
		public string text { get; set; }
		public string[] tokens { get; set; }
	}
}
