/*
 * Comparison modes: exact match, lower-cased, lower-cased and trimmed, or date part only.
 */
using System;
using System.Linq.Expressions;
using Galsanex.Common.Lib.Linq;

namespace Galsanex.Common.Lib.Application
{
    public enum SimilarityOption { Exact, ToLower, ToLowerAndTrim, DateOnly }
}
