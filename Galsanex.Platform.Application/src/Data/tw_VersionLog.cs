/*
 * Empty data class carrying only the NoHistoryLogging attribute.
 */
using System.Data.Linq;
using System.Data.Linq.Mapping;

namespace Galsanex.Platform.Application.Data
{
    [NoHistoryLogging]
    public class tw_VersionLog
    {
    }
}
