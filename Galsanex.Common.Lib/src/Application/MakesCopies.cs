using System;
using System.Reflection;

namespace Galsanex.Common.Lib.Application
{
    /// <summary>
    /// Specifies this object to make copies of the current
    /// object for reinsert into database
    /// </summary>
    public class MakesCopies : TraitAttribute
    {
        /// <summary>
        /// Uses reflection to make a copy of This (following CopyValue attributes)
        /// Override this method if you need a specific type of copy
        /// </summary>
        /// <returns></returns>
        public virtual object MakeCopy()
        {
            // Starts from a full property copy, then overwrites only properties marked with
            // CopyValue.
            object o = MakeExactCopy();

            foreach (var prop in GetTraitTargetType().GetProperties())
            {
                var atts = prop.GetCustomAttributes(typeof(CopyValue), true);

                if (atts != null && atts.Length > 0)
                {
                    //custom copy value
                    var val = prop.GetValue(This, null);
                    CopyValue custom = atts[0] as CopyValue;
                    object new_value = val;
                    // Only string, Guid and nullable Guid values are transformed; other types keep
                    // the copied value.
                    if (val is String)
                        new_value = custom.GetCopyValue(val as String);
                    else if (val is Guid)
                        new_value = custom.GetCopyValue(val as Nullable<Guid>).Value;
                    else if (val is Nullable<Guid>)
                        new_value = custom.GetCopyValue(val as Nullable<Guid>);

                    prop.SetValue(o, new_value, null);
                }

            }

            return o;
        }

        /// <summary>
        /// Uses reflection and Extensions to make an exact copy of (This) 
        /// </summary>
        /// <returns></returns>
        public object MakeExactCopy()
        {
            // The target type needs a public parameterless constructor.
            object o = Activator.CreateInstance(GetTraitTargetType());
            Extension.CopyProperties(o, This);
            return o;
        }
    }
}
