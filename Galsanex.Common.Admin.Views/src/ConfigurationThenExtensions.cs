using System;
using Galsanex.Common.Lib;
using System.Collections.Generic;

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
        public static T ChangeCommand<T>(this T item, string command) where T : ActionableConfiguration => SetCommand(item, command);
        /// <summary>A state's command and its layout command, the command plus "FORM": ChangeCommandAndLayoutCommand("FORX").</summary>
        public static StateConfiguration ChangeCommandAndLayoutCommand(this StateConfiguration item, string command) => WithCommand(item, command, command + "FORM");
        public static T WithMethod<T>(this T item, MethodConfiguration method) where T : ActionableConfiguration
        {
            item.Method = method;
            return item;
        }
        public static StateConfiguration WithOperatingOnTypeMatchPropertyName(this StateConfiguration item, string property_name)
        {
            item.OperatingOnTypeMatchPropertyName = property_name;
            return item;
        }
        /// <summary>Gives a state or action the label the lambda makes: SetLabel(x => x.TextAndIcon(null, "tw-icon-edit")).</summary>
        public static T SetLabel<T>(this T item, Func<LabelConfiguration, LabelConfiguration> label) where T : ActionableConfiguration
        {
            item.Label = label(item.Label ?? new LabelConfiguration());
            return item;
        }
        /// <summary>The instance form of LabelConfiguration.TextAndIcon, for SetLabel's lambda.</summary>
        public static LabelConfiguration TextAndIcon(this LabelConfiguration label, string text, string icon_class) => LabelConfiguration.TextAndIcon(text, icon_class);

        // Layout forms: each changes the layout in place and hands it on.
        public static LayoutConfiguration ChangeLayoutCommand(this LayoutConfiguration layout, string layout_command) => layout.WithLayoutCommand(layout_command);
        public static LayoutConfiguration ChangeBy(this LayoutConfiguration layout, Func<LayoutFieldConfiguration, bool> compare, Func<LayoutFieldConfiguration, LayoutFieldConfiguration> change)
        {
            layout.Items.ChangeBy(compare, change);
            return layout;
        }
        public static LayoutConfiguration ChangePropertyName(this LayoutConfiguration layout, Func<LayoutConfiguration, List<ToolbarItemConfiguration>> toolbar, string old_property_name, string new_property_name)
        {
            toolbar(layout)?.ChangePropertyName(old_property_name, new_property_name);
            return layout;
        }
        public static LayoutConfiguration RemoveBy<TItem>(this LayoutConfiguration layout, Func<LayoutConfiguration, List<TItem>> list, Func<TItem, bool> compare)
        {
            list(layout)?.RemoveBy(compare);
            return layout;
        }
        public static LayoutConfiguration ReplaceBy<TItem>(this LayoutConfiguration layout, Func<LayoutConfiguration, List<TItem>> list, Func<TItem, bool> compare, TItem replacement)
        {
            list(layout)?.ReplaceBy(compare, replacement);
            return layout;
        }
        public static LayoutConfiguration InsertFieldAt(this LayoutConfiguration layout, int at, LayoutFieldConfiguration field)
        {
            layout.Items.InsertAt(at, field);
            return layout;
        }
        public static LayoutConfiguration WithLabelText(this LayoutConfiguration layout, string text)
        {
            if (layout.Label == null) layout.Label = LabelConfiguration.TextOnly(text);
            else layout.Label.Text = text;
            return layout;
        }
        public static LayoutConfiguration ChangeLabel(this LayoutConfiguration layout, Action<LabelConfiguration> change)
        {
            if (layout.Label == null) layout.Label = new LabelConfiguration();
            change(layout.Label);
            return layout;
        }
        /// <summary>Makes ENTER fire the top toolbar item of this property name (and no other).</summary>
        public static LayoutConfiguration SetEnter(this LayoutConfiguration layout, string property_name)
        {
            layout.TopToolbar.SetEnter(property_name);
            return layout;
        }
        /// <summary>A state's command and the layout command it opens: WithCommand("FORX", "FORXFORM").</summary>
        public static StateConfiguration WithCommand(this StateConfiguration item, string command, string layout_command)
        {
            item.Command = command;
            item.LayoutCommand = layout_command;
            return item;
        }
    }
}
