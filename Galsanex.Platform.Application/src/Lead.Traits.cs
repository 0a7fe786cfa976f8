using System.Web;
using System.Data.Linq.Mapping;
using System.Data.Linq;
using Galsanex.Common.Admin;
using Galsanex.Common.Admin.Views;
using Galsanex.Common.Lib;
using InMeta = Galsanex.Common.Lib;
using Galsanex.Common.Lib.Application;
using Galsanex.Platform.Application.Data;
using Galsanex.Platform.Application.Views;

namespace Galsanex.Platform.Application
{
	[GenerateNiceView]
	[TasksTrait]
	[Lead.CascadingDelete]
	[LeadContractLineItemsTrait]
	public partial class Lead : GalsanexPlatformObject<Lead, Data.tw_Lead>, IFilterable, ITitleExpression<Data.tw_Lead>
	{
		
	}
}
