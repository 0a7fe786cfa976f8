/*
 * Open-join trait that binds to LeadContractLineItem and supplies a delete hook that always
 * reports success.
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
    public class LeadContractLineItemsTrait : OpenJoinTraitAttribute
    {
        public override ValidationResultCollection OnDelete(Galsanex.Common.Lib.Application.IGalsanexLinqObject Parent)
        {
            var result = ValidationResultCollection.Success;
            // Both the null check and the fall-through return the same Success collection, so this
            // trait never blocks a delete.
            if (Parent == null) return result;

            return result;
        }

        #region Common Implementation
        public override Type TargetType
        {
            get
            {
                return typeof(LeadContractLineItem);
            }
            // Assignments are ignored, so TargetType always stays LeadContractLineItem.
            set { }
        }
        #endregion
    }
}
