using System;
using System.Linq.Expressions;

namespace Galsanex.Platform.Application.Views.ReportCustomGridViews.DonationReports
{
    /// <summary>
    /// this.Prop(m => m.X) gives "X": the report grid views name their data fields and columns
    /// through it, so a renamed property is caught by the compiler.
    /// </summary>
    public static class ViewPropertyNames
    {
        public static string Prop<TView, TValue>(this TView view, Expression<Func<TView, TValue>> property)
        {
            var body = property.Body is UnaryExpression unary ? unary.Operand : property.Body;
            return ((MemberExpression)body).Member.Name;
        }
    }
}
