using System.Web;
using Galsanex.Common.Lib;
using Galsanex.Common.Lib.Application;
using Galsanex.Common.Lib.Validation;
using Galsanex.Platform.Application.Datasources;
using Galsanex.Platform.Application.Views;

namespace Galsanex.Platform.Application.Views
{
    /*<ProtectedSource>*/

    #region [Supporting Types]

    #endregion [Supporting Types]

    #region [Constructor]

    #endregion [Constructor]

    public partial class PaymentPlanUpcomingSendEmailView
    {
        /*</ProtectedSource>*/
        /*<ProtectedSource>*/
        /*</ProtectedSource>*/
        /*<ProtectedSource>*/
        //---------------------
        #region [EntityAuditing]

        #endregion [EntityAuditing]
        //---------------------
        #region [OverlyPopularCode]

        #endregion [OverlyPopularCode]
        //---------------------
        /*</ProtectedSource>*/
        /*<ProtectedSource>*/
    }
}
