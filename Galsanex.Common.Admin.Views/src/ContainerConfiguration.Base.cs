/*
 * A layout field that groups child fields. The static factories build a container of one
 * ContainerType from a size and a child list. The fluent With methods each set one property on the
 * instance and return it, so calls chain after a factory. Type always reports Container, and
 * GetFormDataFields in CrudViewBase selects containers by that value before it walks their Items
 * to collect data fields.
 */
using System;
using System.Collections.Generic;
using System.Web;
using Newtonsoft.Json;

namespace Galsanex.Common.Admin.Views
{
    /// <summary>
    /// Layout field holding child fields, with factories for horizontal, accordion and plain
    /// containers.
    /// </summary>
    public class ContainerConfiguration : LayoutFieldConfiguration
    {
        public ContainerConfiguration() { }

        /// <summary>
        /// Each factory sets this: Horizontal, Accordion, or Container for SimpleContainer and
        /// CenterContainer. The default constructor leaves the enum's default value.
        /// </summary>
        public virtual ContainerType ContainerType
        {
            get;
            set;
        }

        /// <summary>
        /// The default constructor leaves this null. MarkFirstFocusField in CrudViewBase iterates
        /// it directly, so a container built without items throws there, while GetFormDataFields
        /// returns null for it.
        /// </summary>
        public virtual List<LayoutFieldConfiguration> Items
        {
            get;
            set;
        }

        public SizeConfiguration Size { get; set; }

        public int? LabelWidth { get; set; }

        public LabelAlign? LabelAlign { get; set; }

        public string CssClass { get; set; }

        public string GetItemsFromPropertyName { get; set; }

        public string MouseOverClass { get; set; }

        /// <summary>
        /// The given list is stored as is, not copied, so later changes to it show in the
        /// container.
        /// </summary>
        public static ContainerConfiguration Horizontal(SizeConfiguration size, List<LayoutFieldConfiguration> items)
        {
            return new ContainerConfiguration() { 
                Items = items, 
                ContainerType = ContainerType.Horizontal, 
                Size = size 
            };
        }

        /// <summary>
        /// A new list is built from first followed by rest, so Horizontal(size, a, b, c) holds [a,
        /// b, c] and the caller keeps no reference to that list.
        /// </summary>
        public static ContainerConfiguration Horizontal(SizeConfiguration size, LayoutFieldConfiguration first, params LayoutFieldConfiguration[] rest)
        {
            var items = new List<LayoutFieldConfiguration> { first };
            items.AddRange(rest);
            return Horizontal(size, items);
        }

        /// <summary>
        /// As in the list overload of Horizontal, the fields list is stored as given, not copied.
        /// </summary>
        public static ContainerConfiguration Accordion(SizeConfiguration size, List<LayoutFieldConfiguration> fields)
        {
            return new ContainerConfiguration()
            {
                Items = fields,
                ContainerType = ContainerType.Accordion,
                Size = size
            };
        }

        /// <summary>
        /// The params array is copied into a new list, so later changes to the array do not reach
        /// the container.
        /// </summary>
        public static ContainerConfiguration SimpleContainer(SizeConfiguration size, params LayoutFieldConfiguration[] items) => SimpleContainer(size, new List<LayoutFieldConfiguration>(items));

        public static ContainerConfiguration SimpleContainer(SizeConfiguration size, List<LayoutFieldConfiguration> items)
        {
            return new ContainerConfiguration()
            {
                Items = items,
                ContainerType = ContainerType.Container,
                Size = size
            };
        }

        /// <summary>
        /// A plain container with CssClass set to "tw-center".
        /// </summary>
        public static ContainerConfiguration CenterContainer(SizeConfiguration size, List<LayoutFieldConfiguration> fields)
        {
            // CenterContainer reuses SimpleContainer, so its ContainerType is Container. A later
            // WithCssClass call replaces "tw-center".
            var r = SimpleContainer(size, fields);

            r.CssClass = "tw-center";

            return r;
        }

        /// <summary>
        /// Sets the label on the given config and returns that same object, so config must not be
        /// null.
        /// </summary>
        public static ContainerConfiguration Fieldset(string label, FieldSetConfiguration config)
        {
            // Any label already on config is replaced. The same FieldSetConfiguration instance is
            // returned, typed as its ContainerConfiguration base.
            config.Label = new LabelConfiguration { Text = label };

            return config;
        }

        public ContainerConfiguration WithAutoFlex()
        {
            AutoFlex = true;

            return this;
        }

        /// <summary>
        /// Turns AutoFlex on and stores the modulo; the overload without an argument leaves
        /// AutoFlexModulo as it was.
        /// </summary>
        public ContainerConfiguration WithAutoFlex(int Modulo)
        {
            AutoFlex = true;
            AutoFlexModulo = Modulo;

            return this;
        }

        public ContainerConfiguration WithMouseOverClass(string CssClass)
        {
            MouseOverClass = CssClass;

            return this;
        }

        public ContainerConfiguration WithLabelAlignment(LabelAlign align)
        {
            LabelAlign = align;

            return this;
        }

        public ContainerConfiguration WithLabelWidth(int width)
        {
            LabelWidth = width;

            return this;
        }

        public ContainerConfiguration WithSize(SizeConfiguration size)
        {
            Size = size;

            return this;
        }

        /// <summary>
        /// The arguments are passed to DataAwareChangeConfiguration in a different order from this
        /// method's own parameters: property name, value, then type.
        /// </summary>
        public ContainerConfiguration WithDataAwareness(DataAwareChangeTypeEnum Type, string PropertyName, object Value) => WithDataAwareness(new DataAwareChangeConfiguration(PropertyName, Value, Type));

        public ContainerConfiguration WithDataAwareness(DataAwareChangeConfiguration aware)
        {
            DataAwareness = aware;

            return this;
        }

        public ContainerConfiguration WithCssClass(string CssClass)
        {
            // The parameter shadows the property, so the this. qualifier is what makes the
            // assignment reach the property.
            this.CssClass = CssClass;

            return this;
        }

        /// <summary>
        /// Nullable, so unset is kept apart from false.
        /// </summary>
        public bool? AutoFlex { get; set; }

        /// <summary>
        /// This is a plain int, so it is 0 until WithAutoFlex(int) sets it.
        /// </summary>
        public int AutoFlexModulo { get; set; }

        public DataAwareChangeConfiguration DataAwareness { get; set; }

        public int? Padding { get; set; }

        public bool HideLabels { get; set; }

        /// <summary>
        /// No fluent method turns HideLabels off again. Only the property setter can do that.
        /// </summary>
        public ContainerConfiguration WithHideLabels()
        {
            HideLabels = true;

            return this;
        }

        /// <summary>
        /// This is fixed rather than stored, so every container, including a FieldSetConfiguration
        /// returned by Fieldset, reports Container.
        /// </summary>
        public override LayoutFieldType Type
        {
            get { return LayoutFieldType.Container; }
        }
    }
}
