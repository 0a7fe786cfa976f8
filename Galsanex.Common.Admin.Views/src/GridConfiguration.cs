/*
 * Describes grid layouts. GridColumnConfiguration holds one column's property, width, type, launch
 * settings, label and data-aware changes. GridConfiguration holds the column list and grid
 * behaviours such as double-click, bulk checks, context menu and empty template. Each Button
 * overload starts from the matching Simple factory and then switches the type to Button. The With
 * methods change an existing column and return it for chaining.
 */
using System;
using System.Collections.Generic;
using System.Web;
using Newtonsoft.Json;

namespace Galsanex.Common.Admin.Views
{
    public class GridColumnConfiguration
    {
        public string PropertyName { get; set; }

        public int Width { get; set; }

        public GridColumnType Type { get; set; }

        public LaunchConfiguration Launch { get; set; }

        public SizeConfiguration LaunchSize { get; set; }

        public LabelConfiguration Label { get; set; }

        public DataAwareChangeConfiguration DataAwareChanges { get; set; }

        /// <summary>
        /// Builds a value column with no label, so Label stays null until WithTitle or a titled
        /// overload sets it.
        /// </summary>
        public static GridColumnConfiguration Simple(string property_name, int width)
        {
            return new GridColumnConfiguration() { PropertyName = property_name, Width = width, Type = GridColumnType.Value };
        }

        /// <summary>
        /// The title becomes the Text of a new LabelConfiguration; no other label setting is filled
        /// in.
        /// </summary>
        public static GridColumnConfiguration Simple(string property_name, int width, string title)
        {
            return new GridColumnConfiguration() { PropertyName = property_name, Width = width, Label = new LabelConfiguration() { Text = title }, Type = GridColumnType.Value };
        }

        // Callers give key columns width 0 and leave the width out on shown ones: those take the common 120.
        public static GridColumnConfiguration Simple(string property_name, int? columnWidth = null) => Simple(property_name, columnWidth ?? 120);

        /// <summary>
        /// Gets the name through Extension.PropertyName from a lambda such as x =&gt; x.Name, then
        /// builds a value column with the given width.
        /// </summary>
        public static GridColumnConfiguration Simple<T>(System.Linq.Expressions.Expression<Func<T, object>> property, int width) => Simple(Galsanex.Common.Lib.Extension.PropertyName(property), width);

        

        /// <summary>
        /// Reusing Simple keeps property name, width and label set the same way as value columns;
        /// only Type is overwritten afterwards.
        /// </summary>
        public static GridColumnConfiguration Button(string property_name, int width)
        {
            var r = Simple(property_name, width);

            r.Type = GridColumnType.Button;

            return r;
        }

        public static GridColumnConfiguration Button(string property_name, int width, string title)
        {
            var r = Simple(property_name, width, title);

            r.Type = GridColumnType.Button;

            return r;
        }

        /// <summary>
        /// Sets Launch only; LaunchSize stays null unless the overload taking both is used.
        /// </summary>
        public static GridColumnConfiguration Button(string property_name, int width, string title, LaunchConfiguration launch)
        {
            var r = Simple(property_name, width, title);
            r.Type = GridColumnType.Button;
            r.Launch = launch;

            return r;
        }

        /// <summary>
        /// Sets LaunchSize only; Launch stays null.
        /// </summary>
        public static GridColumnConfiguration Button(string property_name, int width, string title, SizeConfiguration size)
        {
            var r = Simple(property_name, width, title);
            r.Type = GridColumnType.Button;
            r.LaunchSize = size;

            return r;
        }

        public static GridColumnConfiguration Button(string property_name, int width, string title, LaunchConfiguration launch, SizeConfiguration size)
        {
            var r = Simple(property_name, width, title);
            r.Type = GridColumnType.Button;
            r.Launch = launch;
            r.LaunchSize = size;

            return r;
        }

        /// <summary>
        /// Overwrites the width on this column and returns it, so it can follow a factory call.
        /// </summary>
        public GridColumnConfiguration WithWidth(int width)
        {
            Width = width;

            return this;
        }

        public GridColumnConfiguration WithDataAwareChanges(DataAwareChangeConfiguration changes)
        {
            DataAwareChanges = changes;

            return this;
        }

        /// <summary>
        /// Creates a label only when none exists; otherwise only Text is replaced and the label's
        /// other settings stay. For example, Simple("Name", 120).WithTitle("Full name") creates a
        /// label, while a column built with a title keeps its label object and gets the new text.
        /// </summary>
        public GridColumnConfiguration WithTitle(string Title)
        {
            if (Label == null)
                Label = new LabelConfiguration();

            Label.Text = Title;

            return this;
        }
    }

    /// <summary>
    /// A grid field whose Type is always Grid. ColumnSetup and the other lists stay null until
    /// assigned.
    /// </summary>
    public class GridConfiguration : LayoutFieldConfiguration
    {
        public string DoubleClickPropertyName { get; set; }

        public bool SendModifiersWithDoubleClick { get; set; }

        public List<GridColumnConfiguration> ColumnSetup { get; set; }

        public SizeConfiguration Size { get; set; }


        
        public bool AutoColumns { get; set; }

        public bool DontAllowSelectAll { get; set; }

        public bool BulkActionsStartChecked { get; set; }

        public string IncludeBulkCheckAsPropertyName { get; set; }

        public List<ContextMenuConfiguration> ContextMenu { get; set; }

        public string EmptyTemplate { get; set; }

        public bool HideCheckmarks { get; set; }

        public override LayoutFieldType Type
        {
            get { return LayoutFieldType.Grid; }
        }
    }
}
