/*
 * Declares the SystemFilters type for links, which holds no filters.
 */
using Galsanex.Platform.Application.Views;

namespace Galsanex.Platform.Application
{
    public partial class ResourceJoinOccurrence : GalsanexPlatformObject<ResourceJoinOccurrence, Data.tw_ResourceJoinOccurrence>
    {
        public class SystemFilters
        {
        }
    }
}
