using System;
using System.Linq;
using Galsanex.Platform.Application.Data;

namespace Galsanex.Platform.Application.Views
{
    /// <summary>
    /// The terms helper the Student view's Enroll link calls: the first term (by begin date) that has not ended;
    /// with none, an empty Term_ID (the link reads Term_ID whenever the view is served, before any term is made).
    /// </summary>
    public static class TWTermsLib
    {
        public class AvailableTerm
        {
            public Guid Term_ID { get; set; }
        }

        public static AvailableTerm GetFirstAvailableTerm()
        {
            using (PlatformDataContext ctx = new Term().GetDataContext() as PlatformDataContext)
            {
                return ctx.tw_Terms
                    .Where(t => Convert.ToDateTime(t.EndDate) >= DateTime.Today)
                    .OrderBy(t => Convert.ToDateTime(t.BeginDate))
                    .Select(t => new AvailableTerm { Term_ID = t.TermID })
                    .FirstOrDefault() ?? new AvailableTerm();
            }
        }
    }
}
