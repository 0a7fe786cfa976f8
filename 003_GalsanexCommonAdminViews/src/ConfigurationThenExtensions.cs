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
        /// <summary>Appends one more item to a field list and hands the list on: Fields.And(new TabConfiguration { ... }).</summary>
        public static System.Collections.Generic.List<T> And<T>(this System.Collections.Generic.List<T> list, T item) { list.Add(item); return list; }
        public static T With<T>(this T item, Action<T> change) where T : class => Then(item, change);
        public static T _<T>(this T item, Action<T> change) where T : class => Then(item, change);
        public static T AppendTo<T>(this T item, Action<T> change) where T : class => Then(item, change);
        public static T RunAdjustment<T>(this T item, Action<T> change) where T : class => Then(item, change);
        public static T AddState<T>(this T item, Action<T> change) where T : class => Then(item, change);
        public static T AddLayout<T>(this T item, Action<T> change) where T : class => Then(item, change);
        public static T Apply<T>(this T item, Action<T> change) where T : class => Then(item, change);
        public static T Set<T>(this T item, Action<T> change) where T : class => Then(item, change);
        public static T IfThenApply<T>(this T item, params Action<T>[] changes) where T : class
        {
            foreach (var change in changes) change(item);
            return item;
        }
        /// <summary>The form whose lambda hands the item back: RunAdjustment(Grid).RunAdjustment(cfg => { ...; return cfg; }).</summary>
        public static T RunAdjustment<T>(this T item, Func<T, T> change) where T : class => change(item);

        /// <summary>Gives a state or action another command: Save.SetCommand("SAVEFORX").</summary>
        public static T SetCommand<T>(this T item, string command) where T : ActionableConfiguration
        {
            item.Command = command;
            return item;
        }
        public static T WithCommand<T>(this T item, string command) where T : ActionableConfiguration => SetCommand(item, command);
        /// <summary>A state's command and the layout command it opens: WithCommand("FORX", "FORXFORM").</summary>
        public static StateConfiguration WithCommand(this StateConfiguration item, string command, string layout_command)
        {
            item.Command = command;
            item.LayoutCommand = layout_command;
            return item;
        }
    }
}
