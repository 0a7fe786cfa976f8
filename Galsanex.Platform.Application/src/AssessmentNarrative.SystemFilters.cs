/*
 * Declares the nested SystemFilters class for assessment narratives, which has only an empty
 * parameterless constructor and defines no filters.
 */
using System.Data.Linq;
using System.Data.SqlClient;
using System.Linq.Expressions;

using Galsanex.Common.Lib.Validation;
using Galsanex.Common.Lib;
using Galsanex.Common.Lib.Linq;
using Galsanex.Common.Lib.Application;
using Galsanex.Common.Lib.Security;

namespace Galsanex.Platform.Application
{
    public partial class AssessmentNarrative
    {
        public class SystemFilters
        {
            public SystemFilters()
            {
            }
        }
    }
}
