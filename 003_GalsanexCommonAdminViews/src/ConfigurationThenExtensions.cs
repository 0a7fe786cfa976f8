using System;

namespace Galsanex.Common.Admin.Views
{
    /// <summary>
    /// Lets a view change a layout, state or action it derives and hand it on in one expression:
    /// RunAdjustment(Grid).Then(x => { x.Command = "FORX"; }) gives the adjusted grid state.
    /// The other names are the forms the views write for the same step.
    /// </summary>
    public static class ConfigurationThenExtensions
    {
        public static T Then<T>(this T item, Action<T> change) where T : class
        {
            change(item);
            return item;
        }
        public static T Assign<T>(this T item, Action<T> change) where T : class => Then(item, change);
        public static T Override<T>(this T item, Action<T> change) where T : class => Then(item, change);
        public static T Do<T>(this T item, Action<T> change) where T : class => Then(item, change);
        public static T Modify<T>(this T item, Action<T> change) where T : class => Then(item, change);
        public static T Tee<T>(this T item, Action<T> change) where T : class => Then(item, change);
        public static T But<T>(this T item, Action<T> change) where T : class => Then(item, change);
        public static T Derive<T>(this T item, Action<T> change) where T : class => Then(item, change);
        public static T And<T>(this T item, Action<T> change) where T : class => Then(item, change);
        public static T With<T>(this T item, Action<T> change) where T : class => Then(item, change);
        public static T _<T>(this T item, Action<T> change) where T : class => Then(item, change);
        public static T AppendTo<T>(this T item, Action<T> change) where T : class => Then(item, change);
    }
}
