/*
 * Carries two integers, Start and Limit, describing a page of results.
 */
using System.Linq.Expressions;

namespace Galsanex.Common.Lib.Linq
{
    public class PageBy
    {
        public int Start { get; set; }
        public int Limit { get; set; }
    }
}
