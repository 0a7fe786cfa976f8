/*
 * Base for attributes used as traits: an attribute found on a class is bound to one object of that
 * class through the protected This field, so trait code can act on that object. CreateOn finds the
 * first matching attribute by reflection and binds it, and HasTrait only tests whether one is
 * present. RunOnDeletes calls OnDelete on every trait of an object and merges the validation
 * results. GetCustomAttributes returns fresh attribute instances on each call, so binding This to
 * one object does not carry over to another.
 */
using System;
using System.Linq;
using Galsanex.Common.Lib.Validation;
using Galsanex.Common.Lib.Application;

namespace Galsanex.Common.Lib
{
    public abstract class TraitAttribute : Attribute
    {
        /// <summary>
        /// Holds a reference to the object we are extending
        /// </summary>
        protected object This = null;
        

        /// <summary>
        /// An Order that is never set stays at int.MaxValue, the largest possible value.
        /// </summary>
        private Int32 _order = int.MaxValue;
        /// <summary>
        /// This generically lets us set an order attribute
        /// </summary>
        public Int32 Order { get { return _order; } set { _order = value;} }

        /// <summary>
        /// Looks up T on the static type K rather than the runtime type, including attributes
        /// inherited from base classes; only the first match is bound and returned.
        /// </summary>
        public static T CreateOn<T, K>(K obj) where T : TraitAttribute
        {
            if (obj == null) return null as T;


            Object[] attrs = typeof(K).GetCustomAttributes(typeof(T), true);


            if (attrs.Length > 0)
            {
                T i = attrs[0] as T;
                i.SetThis(obj);
                return i;
            }
            else
                return null;
        }

        /// <summary>
        /// Uses the object's runtime type; it returns null when there is no match or the first
        /// match is not a TraitAttribute.
        /// </summary>
        public static object CreateOn(Type trait_type, object obj)
        {
            if (obj == null) return null;

            Object[] attrs = obj.GetType().GetCustomAttributes(trait_type, true);

            if (attrs.Length > 0)
            {
                TraitAttribute i = attrs[0] as TraitAttribute;
                if (i != null)
                {
                    i.SetThis(obj);
                    return i;
                }
            }
            return null;
        }
        /// <summary>
        /// Set's the parent object -- object that extends this type.
        /// </summary>
        /// <param name="obj"></param>
        protected void SetThis(object obj)
        {
            This = obj;
        }
        /// <summary>
        /// Gets the type that the trait is registered to.
        /// </summary>
        /// <returns>System.Type if the trait is attached to an object; otherwise null.</returns>
        protected Type GetTraitTargetType()
        {
            if (This == null)
                return null;
            else
                return This.GetType();
        }
        /// <summary>
        /// True when T, or a base class of T, carries an attribute of TraitType.
        /// </summary>
        public static bool HasTrait<T>(Type TraitType)
        {
            object[] attrs = typeof(T).GetCustomAttributes(TraitType, true);

            return (attrs != null && attrs.Length > 0);

        }
        /// <summary>
        /// By default a trait raises no objection to a delete; subclasses override this to return
        /// validation failures.
        /// </summary>
        public virtual ValidationResultCollection OnDelete(IGalsanexLinqObject Parent)
        {
            return ValidationResultCollection.Success;
        }
        /// <summary>
        /// A null parent gives Success; otherwise the result of every trait's OnDelete is combined
        /// with +=, starting from Success.
        /// </summary>
        public static ValidationResultCollection RunOnDeletes(IGalsanexLinqObject ParentObject)
        {
            var result = ValidationResultCollection.Success;
            if (ParentObject == null)
                return result;
            // IsSubclassOf matches any descendant of TraitAttribute, however deep.
            var attrs = ParentObject.GetType().GetCustomAttributes(true)
                .Where(c => c.GetType().IsSubclassOf(typeof(TraitAttribute)));

            foreach (var item in attrs)
            {
                var attr = item as TraitAttribute;
                if (attr != null)
                    result += attr.OnDelete(ParentObject);

            }
            return result;
        }
    }
}
