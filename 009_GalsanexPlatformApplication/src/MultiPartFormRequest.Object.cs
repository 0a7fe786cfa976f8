using System;
using System.Data.Linq;
using System.Linq;
using Galsanex.Common.Lib;
using Galsanex.Common.Lib.Application;
using Galsanex.Platform.Application.Data;

namespace Galsanex.Platform.Application
{
    public partial class MultiPartFormRequest
    {
        public override DataContext GetDataContext()
        {
            return new PlatformDataContext(GetConnectionString()) { CommandTimeout = 36000 };
        }

        // Every read opens a new context; the caller owns it and disposes it.
        protected static new PlatformDataContext NewDataContext
        {
            get { return new MultiPartFormRequest().GetDataContext() as PlatformDataContext; }
        }

        public override int GetSystemClassId()
        {
            throw new Exception("The type MultiPartFormRequest does not have its SystemClassId set!");
        }

        public override string SecurableName
        {
            get { return "MultiPartFormRequest"; }
        }

        int IFilterable.GetFilterCount(Guid FilterIDOrFilterConditionID)
        {
            QueryModifier modifier = new QueryModifier();
            modifier.FilterID = FilterIDOrFilterConditionID;
            using (var ctx = NewDataContext)
            {
                var query = GalsanexCrudApplicationLogicBase<MultiPartFormRequest, tw_MultiPartFormRequest, MultiPartFormRequest.Full, MultiPartFormRequest.App>.search_query(ctx, modifier);
                return query.Apply(ctx, modifier).Count();
            }
        }
    }
}
