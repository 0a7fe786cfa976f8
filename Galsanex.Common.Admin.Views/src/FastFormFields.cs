/*
 * Supplies list types whose Add overloads let grid columns and form fields be written as
 * collection initializers. FastColumnList collects name and width pairs and converts implicitly to
 * grid column configurations; its nested Of<T> takes property lambdas instead of names.
 * FastFormFields turns names into auto fields, titled item lists into fieldsets at anchor 95, and
 * bare item lists into horizontal rows.
 */
using System.Collections.Generic;


using Newtonsoft.Json;

namespace Galsanex.Common.Admin.Views
{
    public class FastColumnList : List<KeyValuePair<string,int>>
    {
        // A key column given by name alone is hidden (width 0); Add returns the list so adds can chain.
        public FastColumnList Add(string Key, int width = 0)
        {
            // Passing a pair reaches the inherited List.Add, since no overload declared here takes
            // a KeyValuePair.
            this.Add(new KeyValuePair<string, int>(Key, width));
            return this;
        }

        /// <summary>
        /// Turns the lambda into a name with Extension.PropertyName and adds it; unlike
        /// Of&lt;T&gt;, this overload has no default width.
        /// </summary>
        public FastColumnList Add<T>(System.Linq.Expressions.Expression<System.Func<T, object>> Property, int width) => Add(Galsanex.Common.Lib.Extension.PropertyName(Property), width);

        /// <summary>Reads the initializer's lambdas against T: new FastColumnList.Of{X.Full}() { { x => x.XID, 0 }, { x => x.Title } }; a column given no width takes the common 120.</summary>
        public class Of<T> : FastColumnList
        {
            /// <summary>
            /// T is fixed by the class, so initializer entries need no type argument, and width is
            /// 120 unless given.
            /// </summary>
            public FastColumnList Add(System.Linq.Expressions.Expression<System.Func<T, object>> Property, int width = 120) => Add(Galsanex.Common.Lib.Extension.PropertyName(Property), width);
        }

        /// <summary>
        /// Each pair becomes one Simple column, in the same order; an empty list gives an empty
        /// result. For example, ("ID", 0) and ("Title", 120) give two columns of widths 0 and 120.
        /// </summary>
        public static implicit operator List<GridColumnConfiguration>(FastColumnList Columns)
        {
            List<GridColumnConfiguration> result = new List<GridColumnConfiguration>();
            foreach(var col in Columns)
            {
                result.Add(GridColumnConfiguration.Simple(col.Key, col.Value));
            }
            return result;
        }
        

    }

    public class FastFormFields : List<LayoutFieldConfiguration>
    {
        /// <summary>
        /// Adds an auto field for the property with no size set.
        /// </summary>
        public void Add(string PropertyName)
        {
            this.Add(FieldConfiguration.Auto(PropertyName));
        }

        public void Add(string PropertyName, SizeConfiguration Size)
        {
            this.Add(FieldConfiguration.Auto(PropertyName).WithSize(Size));
        }

        public void Add(string Title, List<LayoutFieldConfiguration> Items)
        {
            // Puts the items in a fieldset labelled with the title at anchor 95; this fieldset is
            // not collapsible.
            this.Add(new FieldSetConfiguration() { Label = LabelConfiguration.TextOnly(Title), Items = Items, Size = SizeConfiguration.Anchor95 });
        }

        public void Add(string Title, List<LayoutFieldConfiguration> Items, bool Collapsed)
        {
            // Like the overload above, but collapsible, and collapsed at first when Collapsed is
            // true.
            this.Add(new FieldSetConfiguration() { Label = LabelConfiguration.TextOnly(Title), Items = Items, Size = SizeConfiguration.Anchor95, Collapsed=Collapsed, Collapsible=true });
        }

        public void Add(List<LayoutFieldConfiguration> Items)
        {
            // Lays the items out in one horizontal row at anchor 95.
            this.Add(ContainerConfiguration.Horizontal(SizeConfiguration.Anchor95, Items));
        }

    }
}
