/*
 * Trait that sets properties of its target object from their NewValue attributes. For each
 * property it uses the first NewValue and may skip a property that already holds a non-default
 * value. It may swap in a foreign-key type's default row key, then converts the value and sets it.
 * The virtual OnFinished runs at the end.
 */
using System;
using System.Data.Linq;
using System.Reflection;
using System.Linq;

namespace Galsanex.Common.Lib.Application
{
    public class HasNewValues : TraitAttribute
    {

        public void Apply()
        {
            PropertyInfo[] props = GetTraitTargetType().GetProperties();
            foreach (var prop in props)
            {
                // search for NewValue; on Bool prop
                var attrs = prop.GetCustomAttributes(typeof(NewValue), true);
                if (attrs != null && attrs.Length > 0)
                {
                    var theAttr = attrs[0] as NewValue;
                    var valueToSet = theAttr.Value;

                    // A DateTime value for a string property is turned to text with
                    // ToProperString.
                    if (prop.PropertyType == typeof(string) && valueToSet != null && valueToSet.GetType() == typeof(DateTime))
                        valueToSet = Convert.ToDateTime(valueToSet).ToProperString();

                    if (theAttr.OnlyIfNull)
                    {
                        var def = prop.GetValue(This, null);
                        // For a value type this compares the boxed value with the type's default by
                        // value; for a reference type it matches only when the property is null.
                        var defVal = prop.PropertyType.IsValueType ? Activator.CreateInstance(prop.PropertyType) : null;
                        // Example: with OnlyIfNull, an int property holding 0 is set, while one
                        // holding 5 is skipped.
                        if (!object.Equals(def, defVal))
                        {
                            continue;
                        }
                    }


                    if (theAttr.Special == NewValue.SpecialValue.GetDefaultFromForeignKey)
                    {
                        bool wasSuccessful = false;
                        // The special value needs a ForeignKey attribute on the property and
                        // HasDefaultTraitAttribute on the key's type. The value becomes the first
                        // key of a row whose default flag is true, or null when no row has it. A
                        // missing attribute throws.
                        var fkattrs = prop.GetCustomAttributes(typeof(ForeignKey), true);
                        if (fkattrs != null && fkattrs.Length > 0)
                        {
                            var fk = fkattrs[0] as ForeignKey;
                            var foreignKeyType = fk.ForeignKeyType;
                            var defaultTraitAttributes = foreignKeyType.GetCustomAttributes(typeof(HasDefaultTraitAttribute), true);

                            if (defaultTraitAttributes != null && defaultTraitAttributes.Length > 0)
                            {
                                var hdt = defaultTraitAttributes[0] as HasDefaultTraitAttribute;
                                valueToSet = hdt.GetDefaultFor(foreignKeyType);
                                wasSuccessful = true;
                            }
                        }

                        if (!wasSuccessful)
                            throw new Exception("NewValue.SpecialValue.getDefaultFromForeignKey is specified on " + This.GetType().Name + "." + prop.Name + " but the foreign key object does not have [HasDefaultTrait]!  Please add [HasDefaultTrait] to the foreign key target!");
                    }

                    // Types that implement IConvertible or are listed in CoerceData.ConvertTypes
                    // go through Convert.ChangeType; other types take the value as is. Any failure
                    // is rethrown with the type and property name.
                    try
                    {
                        // A Guid.Empty value leaves the property unchanged.
                        if (valueToSet is Guid || valueToSet is Guid?)
                            if (valueToSet != null && ((Guid?)valueToSet) == Guid.Empty) continue;

                        // handle special values
                        if (prop.PropertyType.HasInterface(typeof(IConvertible)) || CoerceData.ConvertTypes.Contains(prop.PropertyType))
                            prop.SetValue(This, Convert.ChangeType(valueToSet, prop.PropertyType), null);
                        else
                            prop.SetValue(This, valueToSet, null);
                    }
                    catch (Exception exc)
                    {
                        Type thisType = This.GetType();
                        throw new Exception($"Unable to set a [NewValue] on {thisType.Name}.{prop.Name} because: {exc.Message}");
                    }
                }
            }

            // Runs once after every property is handled, and not at all if a property throws.
            OnFinished();
        }

        public virtual void OnFinished()
        {
        }

    }
}
