/*
 * Extension methods that let LINQ to SQL queries be written as query.Apply(ctx, modifier) and
 * similar. Each forwards the same context, query and modifier to a static QueryModifier method.
 * Apply and GetQueryResults return a PagedResult, optionally converting each row with a converter,
 * while the Prepare methods return an IQueryable that can still be composed. DistinctBy is a
 * separate in-memory helper.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Data.Linq;
using System.Linq.Expressions;
using System.Collections;

namespace Galsanex.Common.Lib
{
    public static class WhereExtensions
    {
        public static PagedResult<T> Apply<T>(this IQueryable<T> query, DataContext ctx, QueryModifier modifier) where T : class
        {
            return QueryModifier.Apply(ctx, query, modifier);
        }
        public static PagedResult<K> Apply<T, K>(this IQueryable<T> query, DataContext ctx, QueryModifier modifier, Func<T, K> converter) where T : class where K : class
        {
            return QueryModifier.Apply(ctx, query, modifier, converter);
        }

        public static PagedResult<K> GetQueryResults<T, K>(this IQueryable<T> query, DataContext ctx, QueryModifier modifier, Func<T, K> converter) where T : class where K : class
        {
            // Same call as the converter overload of Apply, so the two are interchangeable.
            return QueryModifier.Apply(ctx, query, modifier, converter);
        }

        public static IQueryable<T> PrepareQuery<T>(this IQueryable<T> query, DataContext ctx, QueryModifier modifier) where T : class
        {
            return QueryModifier.PrepareQuery(ctx, query, modifier);
        }

        public static IQueryable<T> PrepareQueryWithSearches<T>(this IQueryable<T> query, DataContext ctx, QueryModifier modifier) where T : class
        {
            return QueryModifier.PrepareQueryWithSearches(ctx, query, modifier);
        }

        public static IQueryable<T> PrepareJoin<T>(this IQueryable<T> query, DataContext ctx, QueryModifier modifier) where T : class
        {
            // PrepareJoin and PrepareSubquery both call QueryModifier.ApplyToJoin, so they give
            // the same result.
            return QueryModifier.ApplyToJoin(ctx, query, modifier);
        }
        public static IQueryable<T> PrepareSubquery<T>(this IQueryable<T> query, DataContext ctx, QueryModifier modifier) where T : class
        {
            return QueryModifier.ApplyToJoin(ctx, query, modifier);
        }

         /// <summary>
        /// Use this NOT borrowed from http://stackoverflow.com/questions/344737/linq-to-sql-exclude-rows-that-are-in-a-subquery
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="expression"></param>
        /// <returns></returns>
        public static Expression Not<T>(this Expression expression)
        {
            // Wraps the expression in a Not node, which is logical NOT for bool and bitwise
            // complement for integer types.
            return Expression.Not(expression);
        }

        /// <summary>
        /// Lazily yields the first element for each key in source order; enumerating again reruns
        /// the body with a new, empty set.
        /// </summary>
        public static IEnumerable<TSource> DistinctBy<TSource, TKey>(this IEnumerable<TSource>source,Func<TSource, TKey> keySelector)
        {
            HashSet<TKey> knownKeys = new HashSet<TKey>();
            foreach (TSource element in source)
            {
                // HashSet.Add returns false for a key already seen, so with keys 1, 2, 1 only the
                // first two elements are yielded.
                if (knownKeys.Add(keySelector(element)))
                {
                    yield return element;
                }
            }
        }



    }

}
