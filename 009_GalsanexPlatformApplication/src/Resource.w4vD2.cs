using System.Collections.Generic;
using System.Linq;

namespace Galsanex.Platform.Application
{
	public partial class Resource
	{
		public partial class App
		{
			/// <summary>
			/// Resource types that at least one resource belongs to: the resource calendar shows one
			/// calendar per such type.
			/// </summary>
			public static List<ResourceType.Full> GetTypesWithAttachedResources()
			{
				using (Data.PlatformDataContext ctx = Resource.NewDataContext)
				{
					return ResourceType.App.search_query(ctx).Where(rt => ctx.tw_Resources.Any(r => r.ResourceTypeID == rt.ResourceTypeID)).ToList();
				}
			}
		}
	}
}
