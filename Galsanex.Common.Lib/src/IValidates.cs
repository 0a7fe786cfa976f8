/*
 * Validates an object, exposes its rule paths, and accepts a function that receives those paths
 * and the object and returns an adjusted list.
 */
using System;
using System.Collections.Generic;
using System.Security;
using Galsanex.Common.Lib.Security;
using Galsanex.Common.Lib.Validation;

namespace Galsanex.Common.Lib
{
    public interface IValidates
    {
        ValidationResultCollection Validate();
        List<RulePath> GetRulePaths();
        void SetValidationAdjustmentFunction(Func<List<RulePath>, IValidates, List<RulePath>> adjust);
    }
}
