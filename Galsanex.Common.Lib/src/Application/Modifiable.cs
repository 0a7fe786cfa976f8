using Galsanex.Common.Lib.Validation;
using System;
using System.Data.Linq;
using System.Linq.Dynamic;

namespace Galsanex.Common.Lib.Application
{
    /// <summary>
    /// Mark an object with this extended attribute to 
    /// indicate that whenever it is saved that the system should
    /// set it's Created, CreatedBy, Modified, and ModifiedBy properties
    /// appropriately.
    /// </summary>
    /// <remarks>The "CreatedBy" and "ModifiedBy" properties should be nullable Guid's.</remarks>
    public class Modifiable : TraitAttribute
    {
        /// <summary>
		/// Apply the Modifiable logic to your target trait object.
        /// </summary>
        /// <param name="IsInsert">Indicate if it is an insert (new object) or just an edit (old object)</param>
        /// <returns></returns>
        public ValidationResult Apply(bool IsInsert)
        {
            ValidationResult ret = ValidationResult.Successful;
            if (This == null) return ret;

            DateTime now = DateTime.UtcNow;
            // May be null, for example when no user is signed in, so the By columns are expected
            // to be nullable.
            Guid? by = PermissionHelper.ActualCurrentUserID;

            // can either use what was given, or if missing..  set the system defaults
            This.SetValue("Modified", now);
            This.SetValue("ModifiedBy", by);

            if (IsInsert)
            {
                This.SetValue("Created", now);
                This.SetValue("CreatedBy", by);
            }

            return ret;
        }
    }
}
