/*
 * Keeps code written against the System.Linq.Dynamic names compiling by forwarding each call, with
 * its arguments unchanged, to DynamicExpressionParser or DynamicQueryableExtensions in
 * System.Linq.Dynamic.Core. No state is kept. Parsing, errors and the meaning of @0, @1
 * placeholders for the values array all come from the Core library.
 */
using System.Linq.Expressions;
using System.Linq.Dynamic.Core;

// The namespace of the first Dynamic LINQ library, which the files name; the served
// System.Linq.Dynamic.Core does the work.
namespace System.Linq.Dynamic
{
    public static class DynamicExpression
    {
        /// <summary>
        /// itType is the type of the single implicit parameter that the expression refers to as
        /// "it".
        /// </summary>
        public static LambdaExpression ParseLambda(Type itType, Type resultType, string expression, params object[] values)
        {
            return DynamicExpressionParser.ParseLambda(itType, resultType, expression, values);
        }

        /// <summary>
        /// This overload is for expressions that name their parameters explicitly instead of using
        /// "it".
        /// </summary>
        public static LambdaExpression ParseLambda(ParameterExpression[] parameters, Type resultType, string expression, params object[] values)
        {
            return DynamicExpressionParser.ParseLambda(parameters, resultType, expression, values);
        }
    }

    public static class DynamicQueryable
    {
        /// <summary>
        /// Keeps T, so the caller can go on chaining typed LINQ operators.
        /// </summary>
        public static IQueryable<T> Where<T>(this IQueryable<T> source, string predicate, params object[] values)
        {
            return DynamicQueryableExtensions.Where(source, predicate, values);
        }

        public static IQueryable Where(this IQueryable source, string predicate, params object[] values)
        {
            return DynamicQueryableExtensions.Where(source, predicate, values);
        }

        /// <summary>
        /// The result is a plain IQueryable because the projected type only exists at run time.
        /// </summary>
        public static IQueryable Select(this IQueryable source, string selector, params object[] values)
        {
            return DynamicQueryableExtensions.Select(source, selector, values);
        }

        public static IQueryable<T> OrderBy<T>(this IQueryable<T> source, string ordering, params object[] values)
        {
            return DynamicQueryableExtensions.OrderBy(source, ordering, values);
        }

        /// <summary>
        /// Counts non-generic sources, such as the result of Select above.
        /// </summary>
        public static int Count(this IQueryable source)
        {
            return DynamicQueryableExtensions.Count(source);
        }
    }
}
