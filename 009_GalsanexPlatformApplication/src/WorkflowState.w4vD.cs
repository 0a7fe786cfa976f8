using System;
using System.Linq;
using Galsanex.Common.Lib;
using Galsanex.Common.Lib.Application;
using Galsanex.Common.Lib.Linq;

namespace Galsanex.Platform.Application
{
    public partial class WorkflowState
    {
        public partial class App
        {
            /// <summary>
            /// The open states of one workflow: those of WorkflowID whose CompletedDateTime is
            /// still null, as in GetAllIncomplete.
            /// </summary>
            public static PagedResult<Full> GetIncompleteListForWorkflow(Guid WorkflowID, QueryModifier modifier = null)
            {
                using (var ctx = NewDataContext)
                {
                    var query = from wfs in ctx.tw_WorkflowStates
                                where wfs.WorkflowID == WorkflowID && wfs.CompletedDateTime == null
                                select new Full(wfs);

                    return query.Apply(ctx, modifier);
                }
            }
        }
    }
}
