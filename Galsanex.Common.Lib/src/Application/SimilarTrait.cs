using System;
using System.Collections.Generic;
using System.Data.Linq;
using System.Linq;
using System.Reflection;
using Galsanex.Common.Lib.Linq;
namespace Galsanex.Common.Lib.Application
{
    /// <summary>
    /// Carries the matching record so a caller catching it can show or link to it.
    /// </summary>
    public class FoundSimilar:Exception
    {
        public object SimilarObject
        {
            get;
            set;
        }
        public FoundSimilar(object similar_object)
        {
            this.SimilarObject = similar_object;
        }
    }

    /// <summary>
    /// Use this to provide context where 
    /// you would like to test matching another item in the database
    /// automatically told to user.
    /// </summary>
    public class SimilarTrait : TraitAttribute
    {
        /// <summary>
        /// Marker string names; their handling lies outside this class.
        /// </summary>
        public const string IgnoreToken = "__IGNORE_SIMILARITY";

        public const string GentleFindSimilarity = "__USE_GENTLE_FIND_SIMILARY";

        /// <summary>
        /// Should be overridden so that the object has a chance to constrain the query
        /// to be validated.
        /// </summary>
        /// <returns>
        /// The similar items found, or null when no check is performed.
        /// </returns>
        public virtual SimilarResult CheckForSimilar()
        {
            return null;
        }

        /// <summary>
        /// Pass this into subclasses
        /// In its simplest state
        /// </summary>
        /// <typeparam name="Tdata"></typeparam>
        /// <param name="ctx">The data context</param>
        /// <param name="search">The search to check for duplicates</param>
        /// <returns>The matches that were found</returns>
        public SimilarResult CheckForSimilar<Tdata>(DataContext ctx, IQueryable<Tdata> search) where Tdata : class
        {
            // Builds an exact-match filter from each property marked SimilarityCheck: Exact trims its
            // text, ToLower lower-cases it and ToLowerAndTrim does both (the database's collation
            // compares text case-insensitively); a null value is matched as an empty string.
            var ret = new SimilarResult();
            var candidates = This.GetType().GetProperties().Where(t => t.HasCustomAttribute(typeof(SimilarityCheck))).Select(t => new { PropertyInfo = t, Attributes = t.GetCustomAttributes(typeof(SimilarityCheck), true) });

            var obj_dict = new Dictionary<PropertyInfo, SimilarityOption>();

            foreach (var c in candidates)
            {
                if (c != null && c.Attributes != null && c.Attributes.Length > 0)
                    obj_dict[c.PropertyInfo] = (c.Attributes[0] as SimilarityCheck).SimilarityOption;

            }


            var filter = new QueryModifier();
            
            if (obj_dict.Keys.Count > 0)
            {
                foreach (var k in obj_dict.Keys)
                {
                    var val = k.GetValue(This, null);
                    if (val == null)
                        val = "";
                    var option = obj_dict[k];
                    switch (option)
                    {
                        case SimilarityOption.Exact:
                            filter.AddColumnFilter(new ColumnFilter { PropertyName=k.Name, Type=k.PropertyType.Name,Value=val.ToString().Trim() });
                            break;
                        case SimilarityOption.ToLower:
                            filter.AddColumnFilter(new ColumnFilter { PropertyName=k.Name, Type=k.PropertyType.Name,Value=val.ToString().ToLower() });
                            break;
                        case SimilarityOption.ToLowerAndTrim:
                            filter.AddColumnFilter(new ColumnFilter { PropertyName=k.Name, Type=k.PropertyType.Name,Value=val.ToString().ToLower().Trim() });
                            break;
                        // DateOnly adds no filter, so a type with only DateOnly checks never finds
                        // matches.
                        case SimilarityOption.DateOnly:
                            break;
                    }
                }
            }
            // With no filters the query is skipped and an empty result is returned, not null.
            if (filter.ColumnFilters != null && filter.ColumnFilters.Count > 0)
            {
                var found = QueryModifier.Apply<Tdata>(ctx, search, filter);
                if (found.PagedData != null && found.PagedData.Count > 0)
                {
                    // Matches are taken from enumerating the result, while PagedData only decides
                    // whether there are any.
                    ret.Matches = new List<object>();
                    foreach (var i in found)
                    {
                        ret.Matches.Add(i);
                    }
                }
            }
            return ret;
        }
    }
}
