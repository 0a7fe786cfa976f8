/*
 * Lets a type declare that, when an object of another type passes through ProcessDefaults, an
 * empty property on a related row of the declaring type is filled from that object.
 * ProcessDefaults finds the declaring types by reflection over T's assembly and keeps them per T
 * in a shared static dictionary. It then loads each related row through Get and writes the value
 * with RawUpdate.
 */
using System;
using System.Linq;
using System.Reflection;

namespace Galsanex.Common.Lib.Application
{
    /// <summary>
    /// Placed on a type to fill an empty property of a related row with a value taken from
    /// an object of the type named in From.
    /// </summary>
    [AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
    public class DefaultAutoSet : TraitAttribute
    {
        public Type From
        { get; set; }

        public string LocalPropertyName
        { get; set; }

        public string ForeignKeyPropertyName
        { get; set; }

        public string SearchByPropertyName
        { get; set; }

        /// <summary>
        /// get_target_by names the From-type property whose value is passed to Get, and
        /// fk_propertyname names the From-type property whose value is written. local_propertyname
        /// is the related row's property that receives that value.
        /// </summary>
        public DefaultAutoSet(Type from, string local_propertyname, string fk_propertyname, string get_target_by)
        {
            From = from;
            LocalPropertyName = local_propertyname;
            ForeignKeyPropertyName = fk_propertyname;
            SearchByPropertyName = get_target_by;
        }

        /// <summary>
        /// Maps each T to the types in its assembly that carry DefaultAutoSet and have the
        /// parameterless constructor Activator.CreateInstance needs.
        /// </summary>
        static readonly System.Collections.Concurrent.ConcurrentDictionary<Type, Type[]> TypesFor = new System.Collections.Concurrent.ConcurrentDictionary<Type, Type[]>();

        public static T ProcessDefaults<T>(T tee)
        {
            // Every save comes here: the scan of the assembly's types is made once for T (on Mono
            // it costs more than the save's own statements).
            var types = TypesFor.GetOrAdd(typeof(T), x => Assembly.GetAssembly(x).GetTypes()
                .Where(t => Extension.HasCustomAttribute(t, typeof(DefaultAutoSet)) && t.GetConstructor(new Type[0]) != null).ToArray());

            // Keeps only declaring types that have at least one attribute whose From is exactly
            // typeof(T). Attributes are read without inheritance.
            var targets = types
                .Select(t => new { t, items = t.GetCustomAttributes(typeof(DefaultAutoSet), false).AsQueryable().Where(x => (x as DefaultAutoSet).From == typeof(T)) })
                .Where(a => a.items.Count() > 0)
                .Select(a => new { Items = a.items.ToList(), Type = a.t })
                .ToList();

            foreach (var target in targets)
            {
                var dbo = Activator.CreateInstance(target.Type) as IGalsanexLinqObject;
                if (dbo != null)
                {
                    foreach (var item in target.Items)
                    {
                        var autoSet = item as DefaultAutoSet;
                        if (autoSet != null)
                        {
                            var fkProp = typeof(T).GetProperty(autoSet.ForeignKeyPropertyName);
                            var searchProp = typeof(T).GetProperty(autoSet.SearchByPropertyName);
                            if (fkProp != null && searchProp != null)
                            {
                                var fkValue = fkProp.GetValue(tee, null);
                                var searchValue = searchProp.GetValue(tee, null);
                                // Example: with ForeignKeyPropertyName A and SearchByPropertyName
                                // B, an object whose A is 7 and B is 3 loads the related row by 3.
                                // If that row's local property is still null, it is set to 7; a
                                // value already set is never overwritten.
                                var related = dbo.Get(searchValue) as IGalsanexLinqObject;
                                if (related != null)
                                {
                                    var localProp = related.GetType().GetProperty(autoSet.LocalPropertyName);
                                    if (localProp != null && localProp.GetValue(related, null) == null)
                                    {
                                        ParameterDictionary change = new ParameterDictionary();
                                        change[autoSet.LocalPropertyName] = fkValue;
                                        related.RawUpdate(change);
                                    }
                                }
                            }
                        }
                    }
                }
            }

            return tee;
        }
    }
}
