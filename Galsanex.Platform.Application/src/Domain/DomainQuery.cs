/*
 * Opens a platform data context, builds the enrollment super-term and term query into a local, and
 * disposes the context when the block ends.
 */
using System.Web;

using Galsanex.Common.Lib;
using Galsanex.Common.Lib.Linq;
using Galsanex.Platform.Application.Data;

namespace Galsanex.Platform.Application.Domain
{
    public class DomainQuery
    {
        public static void TheQuery()
        {
            using (var dc = new PlatformDataContext(Connection.GetConnectionString()))
            {
                var query = Enrollment.App.CreateSuperTermAndTermLogicForEnrollments(dc, null, true);
            }
        }

    }

}
