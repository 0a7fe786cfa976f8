using System;
using System.Collections.Generic;
using System.Linq;
using Galsanex.Common.Lib;

namespace Galsanex.Common.Admin.Views
{
    /// <summary>The icon a state's button shows (NewForX, EditForX states).</summary>
    public enum ButtonIconType
    {
        New,
        Edit
    }

    /// <summary>
    /// The "-ing" forms the views write for the steps of ConfigurationThenExtensions and of
    /// Extensions: each changes the state, action, layout or grid in place and hands it on, e.g.
    /// RunAdjustment(GridForm).WithLayoutCommand("FORXFORM").ChangingChildrenBy(...).
    /// </summary>
    public static class ConfigurationFluentExtensions
    {
        // States and actions
        /// <summary>A state or action whose method is this lambda: New.WithMethod(p => ...).</summary>
        public static T WithMethod<T>(this T item, Func<ParameterDictionary, object> lambda) where T : ActionableConfiguration
            => item.WithMethod(MethodConfiguration.LambdaMethod(lambda));
        /// <summary>A state or action whose method is this static method: Grid.WithMethod(App.GetByXID).</summary>
        public static T WithMethod<T>(this T item, Delegate method) where T : ActionableConfiguration
            => item.WithMethod(MethodConfiguration.MethodInvoke(method.Method));
        /// <summary>A grid state matched to its parent by this property: ForX.OperatingOn("XID").</summary>
        public static StateConfiguration OperatingOn(this StateConfiguration item, string property_name)
            => item.WithOperatingOnTypeMatchPropertyName(property_name);
        /// <summary>The button of the state shows this icon and no text, as NewForX/EditForX states do.</summary>
        public static StateConfiguration WithButtonIcon(this StateConfiguration item, ButtonIconType icon)
        {
            item.Label = LabelConfiguration.TextAndIcon(null, icon == ButtonIconType.New ? "tw-icon-addnew" : "tw-icon-edit");
            return item;
        }
        /// <summary>An action's button text: DeleteForX.WithText("Remove").</summary>
        public static ActionConfiguration WithText(this ActionConfiguration item, string text) => item.WithLabel(text);

        // Layouts
        /// <summary>Changes the layout's items that match: ChangingChildrenBy(a => a is GridConfiguration, a => ...).</summary>
        public static LayoutConfiguration ChangingChildrenBy(this LayoutConfiguration layout, Func<LayoutFieldConfiguration, bool> compare, Func<LayoutFieldConfiguration, LayoutFieldConfiguration> change)
            => layout.ChangeBy(compare, change);
        public static LayoutConfiguration ChangingTopToolbarPropertyName(this LayoutConfiguration layout, string old_property_name, string new_property_name)
            => layout.ChangePropertyName(l => l.TopToolbar, old_property_name, new_property_name);
        public static LayoutConfiguration RemovingField(this LayoutConfiguration layout, string property_name) => layout.WithRemoveField(property_name);
        public static LayoutConfiguration WithLabel(this LayoutConfiguration layout, string text) => layout.WithLabelText(text);
        public static LayoutConfiguration InsertingItemAt(this LayoutConfiguration layout, int at, LayoutFieldConfiguration field) => layout.InsertFieldAt(at, field);
        public static LayoutConfiguration ReplacingItemBy(this LayoutConfiguration layout, Func<LayoutFieldConfiguration, bool> compare, LayoutFieldConfiguration replacement)
        {
            layout.Items.ReplaceBy(compare, replacement);
            return layout;
        }
        public static LayoutConfiguration SettingEnterTo(this LayoutConfiguration layout, string property_name) => layout.SetEnter(property_name);
        /// <summary>
        /// A grid layout shown under a parent: the bottom toolbar item (e.g. "Tree") goes, so the
        /// pager is what the bottom toolbar holds beside the button (e.g. "FilterTree").
        /// </summary>
        public static LayoutConfiguration InsertPagerOnButton(this LayoutConfiguration layout, string button_property_name, string property_name_to_remove)
        {
            layout.BottomToolbar?.RemoveBy(property_name_to_remove);
            return layout;
        }
        /// <summary>The form carries the title property as data, so the title shown links up to it.</summary>
        public static LayoutConfiguration LinkingUpTitle(this LayoutConfiguration layout, string title_property_name, string data_field)
        {
            if (layout.DataFields == null) layout.DataFields = new List<string>();
            layout.DataFields.AddingUnique(data_field);
            return layout;
        }

        // Grids (inside ChangingChildrenBy)
        public static GridConfiguration RemovingColumn(this GridConfiguration grid, string property_name)
        {
            grid.ColumnSetup.RemoveBy(property_name);
            return grid;
        }
        /// <summary>The context menu item of this property name is changed into the remove item the lambda makes of it.</summary>
        public static GridConfiguration RemovingContextMenu(this GridConfiguration grid, string property_name, Action<ContextMenuConfiguration> change)
        {
            grid.ContextMenu?.ChangeBy(x => x.PropertyName == property_name, x => { change(x); return x; });
            return grid;
        }
        public static GridConfiguration WithDoubleClick(this GridConfiguration grid, string property_name)
        {
            grid.DoubleClickPropertyName = property_name;
            return grid;
        }
        public static GridConfiguration InsertingContextMenuAfter(this GridConfiguration grid, string property_name, ContextMenuConfiguration item)
        {
            grid.ContextMenu?.InsertAfter(x => x.PropertyName == property_name, item);
            return grid;
        }
        public static GridConfiguration ChangingContextMenu(this GridConfiguration grid, Func<ContextMenuConfiguration, bool> compare, Func<ContextMenuConfiguration, ContextMenuConfiguration> change)
        {
            grid.ContextMenu?.ChangeBy(compare, change);
            return grid;
        }
        public static ContextMenuConfiguration WithTitle(this ContextMenuConfiguration item, string title)
        {
            item.Title = title;
            return item;
        }

        /// <summary>Adds each value the list doesn't hold yet: fields.AddingUnique("Created", "Modified").</summary>
        public static List<string> AddingUnique(this List<string> list, params string[] values)
        {
            foreach (var value in values)
                if (!list.Contains(value)) list.Add(value);
            return list;
        }
    }
}
