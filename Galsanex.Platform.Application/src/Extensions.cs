using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using System.Reflection;

namespace Galsanex.Platform.Application
{
    public static class Extensions
    {
        /// <summary>
        /// Throws when the two methods' parameter names differ. Parameters of type List&lt;Guid&gt;
        /// or QueryModifier are ignored, and types and order are not compared.
        /// </summary>
        public static void MatchParametersAgainst(this MethodInfo Method, MethodInfo OtherMethod)
        {
            var first_params = Method.GetParameters()
                .Where(x => x.ParameterType != typeof(List<Guid>) && x.ParameterType != typeof(Galsanex.Common.Lib.QueryModifier))
                .Select(x => x.Name);
            var second_params = OtherMethod.GetParameters()
                .Where(x => x.ParameterType != typeof(List<Guid>) && x.ParameterType != typeof(Galsanex.Common.Lib.QueryModifier))
                .Select(x => x.Name);
            // Takes the names found on only one side, deduplicated. (a, b) against (b, c) reports
            // "a, c".
            var missingInEither = first_params.Where(x => !second_params.Contains(x))
                .Union(second_params.Where(x => !first_params.Contains(x)));

            // Two methods with no compared parameters match.
            if(missingInEither.Count() > 0)
            {
                var description = $"Method Parameter Mismatch occured on {Method.Name} vs {OtherMethod.Name}: {String.Join(", ", missingInEither)}";
                throw new Exception(description);
            }
        }

        /// <summary>
        /// The query with what its lambdas capture put in as values (a captured query as its own
        /// expression, in turn), as LINQ to SQL does only for the query it runs. A query held in a
        /// variable and used inside another one (x => held.Contains(x.ID)) is read as it stands, so
        /// a list or a query it captures stops the outer one ("Queries with local collections are
        /// not supported") on .NET Framework's LINQ to SQL as on Mono's.
        /// </summary>
        public static IQueryable<T> Inline<T>(this IQueryable<T> Query)
        {
            return Query.Provider.CreateQuery<T>(new CapturedValues().Visit(Query.Expression));
        }

        class CapturedValues : ExpressionVisitor
        {
            protected override Expression VisitMember(MemberExpression node)
            {
                var member = (MemberExpression)base.VisitMember(node);
                var closure = member.Expression as ConstantExpression;
                var field = member.Member as FieldInfo;
                if (closure == null || closure.Value == null || field == null || !closure.Type.Name.StartsWith("<>"))
                    return member;
                var value = field.GetValue(closure.Value);
                var query = value as IQueryable;
                return query != null && !(query.Expression is ConstantExpression) ? Visit(query.Expression) : Expression.Constant(value, member.Type);
            }
        }
    }
}
