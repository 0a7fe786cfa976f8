/*
 * Pick list of application roles for the EXTENDEDCARE role code.
 */
namespace Galsanex.Platform.Application
{
    public class ExtendedCareApplicationRoleTypePicklist : ApplicationRolePickList
    {
        public override string ApplicationRoleCode
        {
            get
            {
                return "EXTENDEDCARE";
            }
        }
    }
}
