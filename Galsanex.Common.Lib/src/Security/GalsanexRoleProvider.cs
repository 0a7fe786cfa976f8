/*
 * Inherits SqlRoleProvider unchanged, so roles behave exactly as the base provider.
 */
using System.Web;
using System.Web.Security;

namespace Galsanex.Common.Lib.Security
{
    public class GalsanexRoleProvider : SqlRoleProvider
    {
    }
}
