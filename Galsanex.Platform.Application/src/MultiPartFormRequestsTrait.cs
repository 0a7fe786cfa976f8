/*
 * Open-join trait whose only job is to report MultiPartFormRequest as its target type. It adds no
 * delete or validation logic of its own.
 */
using System;
using System.Linq.Expressions;
using Galsanex.Platform.Application.Datasources;
using Galsanex.Common.Lib.Application;
using Galsanex.Common.Lib.Validation;
using Galsanex.Common.Lib;
using System.Data.Linq;
using Galsanex.Common.Admin.Views;
using Galsanex.Platform.Application.Views;
namespace Galsanex.Platform.Application
{
    public class MultiPartFormRequestsTrait : OpenJoinTraitAttribute
    {
        #region Common Implementation
        public override Type TargetType
        {
            get
            {
                return typeof(MultiPartFormRequest);
            }
            // The setter discards the assigned value, so the target type is fixed at
            // MultiPartFormRequest.
            set { }
        }
        #endregion
    }
}
