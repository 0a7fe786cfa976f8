/*
 * Collects the entity types related to T: the target types of T's own [ForeignKey] properties,
 * then every concrete IGalsanexLinqObject type in this assembly (and in the Person assembly, if it
 * loads) that has a [ForeignKey] pointing at T. A type marked [JoinTrait] gets an empty list. The
 * result is rebuilt by reflection on every call, with no caching.
 */
using System;
using System.Collections.Generic;
using System.Reflection;
using System.Linq;
using System.Linq.Dynamic;

namespace Galsanex.Common.Lib.Application
{
    public static class ObjectGrapher
    {
        /// <summary>
        /// Uncached.
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <returns></returns>
        public static List<Type> GetRelatedTypes<T>()
        {
            var type = typeof(T);
            var related_types = new List<Type>();

            //  is this JOIN TO TRAIT??  
            object[] join_attributes = type.GetCustomAttributes(typeof(JoinTrait), true);
            // Only the first JoinTrait found is used; when one is present, both passes are skipped
            // and the method returns an empty list.
            var containment_trait = join_attributes != null && join_attributes.Length > 0 ? join_attributes[0] as JoinTrait : null;
            if (containment_trait != null)
            {
                // no children returned... this is weak
            }
            else
            {
                //  add all main properties
                foreach (PropertyInfo prop in type.GetProperties())
                {
                    // Inherited ForeignKey attributes count here, but only the first one on each
                    // property is read.
                    object[] attributes = prop.GetCustomAttributes(typeof(ForeignKey), true);

                    if (attributes != null && attributes.Length > 0)
                    {
                        ForeignKey vld = attributes[0] as ForeignKey;
                        Type FKType = vld.ForeignKeyType;
                        // The Contains check keeps the list free of duplicates; two properties
                        // keyed to type A add A once.
                        if (!related_types.Contains(FKType))
                            related_types.Add(FKType);
                    }
                }

                //  there will be several types to look into... we need primarily to select everything not in the current type...
                IQueryable<Type> asm_types = null;
                // If GetTypes throws, the exception is swallowed and asm_types stays null, leaving
                // only the Person assembly's types, if any.
                try
                {
                    asm_types = Assembly.GetExecutingAssembly().GetTypes().AsQueryable();
                }
                catch
                { }
                // Type.GetType returns null when that assembly cannot be resolved, so this second
                // source of types is optional.
                var additional_asm = Type.GetType("Galsanex.Platform.Application.Person, Galsanex.Platform.Application");
                if (additional_asm != null)
                {
                    var people_asm_types = Assembly.GetAssembly(additional_asm).GetTypes().AsQueryable();
                    if (asm_types == null)
                        asm_types = people_asm_types;
                    else
                        asm_types = asm_types.Union(people_asm_types);
                }

                //  get all instantiable things in that assembly 
                var types = (from t in (asm_types)
                             where !t.IsInterface && !t.IsAbstract
                                     && (t.GetInterfaces() ?? new Type[0]).Contains(typeof(IGalsanexLinqObject))
                                     && t.Name != "Full"  //  FULL hack!
                                     && t.Name != "Composite" 
                             select t
                            ).ToList();

                //  iterate thru entries, choose one that has a foreign key on the containment type
                var foreign_key_types = types.Where(
                    p => p.GetProperties().Count(prop =>
                        prop.HasCustomAttribute(typeof(ForeignKey))
                        && (prop.GetCustomAttributes(typeof(ForeignKey), true)[0] as ForeignKey).ForeignKeyType == type
                        ) > 0
                    );
                // The query above runs here and matches only a ForeignKeyType equal to T itself,
                // not to T's base type.
                foreach (var fk_type in foreign_key_types)
                {
                    //  the type must be creatable
                    if (
                            fk_type.GetConstructor(new Type[] { }) == null
                            || (Activator.CreateInstance(fk_type) as IGalsanexLinqObject) == null
                       )
                    {
                        // Types without a public parameterless constructor are skipped; for the
                        // rest, an instance is constructed once just to test that it can be
                        // created.
                        continue;
                    }

                    if (!related_types.Contains(fk_type))
                        related_types.Add(fk_type);
                }
            }

            // T's own foreign key targets come first, followed by the referencing types in the
            // order they were found.
            return related_types;
        }
    }
}
