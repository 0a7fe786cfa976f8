/*
 * Class attribute that marks a type as a join row linking a parent, found through
 * ParentPropertyName, to another item. JoinDataType names the row table and CorrespondingTraitType
 * names the trait on the linked side. CheckUnique searches the join table for a different row with
 * the same parent and the same UniqueOn value, and throws if it finds one.
 * GetForeignJoinTraitsAsForeignKeys scans the Galsanex assemblies for join types whose
 * corresponding trait matches one on a given type, and describes each match as a foreign key.
 */
using System;
using System.Data.Linq;
using System.Linq;
using System.Linq.Dynamic;
using Galsanex.Common.Lib.Validation;
using System.Collections.Generic;
using System.Reflection;

namespace Galsanex.Common.Lib.Application
{
    [AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
    public class JoinTrait : TraitAttribute
    {
        public Type JoinDataType = null;
        public Type CorrespondingTraitType = null;
        public string UniqueOn = null;
        /// <summary>
        /// These defaults hold unless a constructor overrides them. ParentTitlePropertyName can
        /// only be changed by a named attribute argument.
        /// </summary>
        public string ParentPropertyName = "ParentID";
        public string ParentTitlePropertyName = "ParentTitle";
        public JoinTrait(Type JoinDataType, Type CorrespondingTraitType)
        {
            this.JoinDataType = JoinDataType;
            this.CorrespondingTraitType = CorrespondingTraitType;
        }

        public JoinTrait(Type JoinDataType, Type CorrespondingTraitType, string UniqueOn)
            : this(JoinDataType, CorrespondingTraitType)
        {
            this.UniqueOn = UniqueOn;
        }

        public JoinTrait(Type JoinDataType, Type CorrespondingTraitType, string UniqueOn, string ParentPropertyName)
            : this(JoinDataType, CorrespondingTraitType, UniqueOn)
        {
            this.ParentPropertyName = ParentPropertyName;
        }

        public ValidationResultCollection CheckUnique(DataContext ctx)
        {
            var ret = ValidationResultCollection.Success;

            // The check runs only when both UniqueOn and ParentPropertyName are set; otherwise it
            // returns success.
            if (!string.IsNullOrEmpty(UniqueOn) && !string.IsNullOrEmpty(ParentPropertyName))
            {
                var parent_id_value = This.GetValue<object>(ParentPropertyName);
                object unique_on_value = This.GetValue<object>(UniqueOn);

                string pk = null;

                var lio = This as IGalsanexLinqObject;
                if (lio == null)
                    return ret;

                var pk_names = lio.PrimaryKeyNames;
                // Objects with no key list, or with a composite key, skip the check and return
                // success.
                if (pk_names == null || pk_names.Length > 1)
                    return ret;

                pk = pk_names[0];
                var pk_value = lio.PrimaryKeyValues[0];
                

                // The first filter excludes this object's own row by its key. For example, with
                // UniqueOn "TagID", adding tag X under parent P finds any other row that has
                // ParentID P and TagID X.
                var data = ctx.GetTable(JoinDataType)
                    .AsQueryable()
                    .Where(string.Format("{0} != @0",pk), pk_value)
                    .Where(string.Format("{0} = @0", ParentPropertyName), parent_id_value)
                    .Where(string.Format("{0} = @0", UniqueOn), unique_on_value);

                var count = data.Count();

                // Only the first duplicate is examined. An Active value of false makes it throw
                // ItemAlreadyAddedButInactive; any other case throws ItemAlreadyAdded.
                if (count > 0)
                {
                    foreach(var d in data)
                    {
                        var t = d.GetType();
                        var active_prop = t.GetProperty("Active");
                        if(active_prop != null)
                        {
                            var act = active_prop.GetValue(d, null) as Nullable<bool>;
                            if(act == false)
                                throw new ItemAlreadyAddedButInactive();
                        }
                        break;
                    }

                    throw new ItemAlreadyAdded();
                }
            }

            return ret;
        }

        public static Dictionary<Type, Dictionary<string, ForeignKey>> GetForeignJoinTraitsAsForeignKeys(Type Type)
        {
            // Returns null for a null type. Otherwise each matching join type maps to one
            // ForeignKey, keyed by its ParentPropertyName and built with its UniqueOn value, or an
            // empty string when UniqueOn is unset.
            if (Type == null)
                return null;

            var ret = new Dictionary<Type, Dictionary<string, ForeignKey>>();

            var the_assemblies = ReflectionHelper.GetGalsanexAssemblies();

            // Inherited trait attributes are included.
            var types_defined_as = Type.GetCustomAttributes(true).Where(t => t is TraitAttribute);

            foreach (var asm in the_assemblies)
            {
            
                foreach (var typ in asm.GetTypes().Where(t=>t.GetCustomAttributes(typeof(JoinTrait),false).Length > 0))
                {
                
                    // Only the first JoinTrait returned for each type is compared.
                    var attrib = (JoinTrait)typ.GetCustomAttributes(typeof(JoinTrait),false)[0];
                    foreach(var t in types_defined_as)
                    {
                        //We found a JoinTrait with referring to the type 
                        if(attrib.CorrespondingTraitType == t.GetType())
                        {
                            ret.Add(typ, new Dictionary<string, ForeignKey> { { attrib.ParentPropertyName, new ForeignKey(typ, attrib.UniqueOn ?? "","JOINTRAIT","JOINTRAIT") } });
                        
                        }
                    }

                }
            }

            return ret;
        }
    }
}
