/*
 * Inherits SqlProfileProvider unchanged, so profiles behave exactly as the base provider.
 */
using System.Web;
using System.Web.Profile;

namespace Galsanex.Common.Lib.Security
{
    public class GalsanexProfileProvider : SqlProfileProvider
    {
    }
}
