using System;
using System.Collections.Generic;
using System.Linq;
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
    }
}
