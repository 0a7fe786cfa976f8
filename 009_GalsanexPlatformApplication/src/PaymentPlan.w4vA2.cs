using System;
using System.Collections.Generic;

using Galsanex.Common.Lib;

namespace Galsanex.Platform.Application
{
    public partial class PaymentPlan
    {
        public partial class App
        {
            /// <summary>
            /// The plans of the families the person belongs to (GetByPersonID) as a list.
            /// </summary>
            public static List<PaymentPlan.Full> GetListByPersonID(Guid PersonID, QueryModifier modifier = null)
            {
                return GetByPersonID(PersonID, modifier).PagedData;
            }
        }
    }
}
