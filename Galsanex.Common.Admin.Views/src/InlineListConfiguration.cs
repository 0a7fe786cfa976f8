/*
 * Configures an inline list layout item: the fields repeated for each entry and its header, footer
 * and empty templates. It also holds CSS class or style dictionaries for each item state:
 * alternate, hovered, selected, first, last, Nth, dirty, disabled, inserted and invalid. The With
 * and As methods set one value and return the same instance for chaining.
 */
using System;
using System.Collections.Generic;


using Newtonsoft.Json;


namespace Galsanex.Common.Admin.Views
{
    public class InlineListConfiguration : LayoutFieldConfiguration
    {
        public override LayoutFieldType Type => LayoutFieldType.List;

        public List<LayoutFieldConfiguration> Items { get; set; }
        public string HeaderTemplate { get; set; }
        public bool ShowHeaderWhenEmpty { get; set; }
        public string FooterTemplate { get; set; }
        public string EmptyTemplate { get; set; }

        /// <summary>
        /// Item size starts as auto height at anchor 98 and is serialized from this private field
        /// under defaultListItemSize.
        /// </summary>
        [JsonProperty(PropertyName = "defaultListItemSize")] private SizeConfiguration _defaultsize = new SizeConfiguration() { AutoHeight = true, Anchor = 98 };
        public SizeConfiguration Size { get => _defaultsize; set { _defaultsize = value; } }

        public string DoubleClickPropertyName { get; set; }

        public bool DontAttachDefaultStyles { get; set; }

        public string ListItemCssClass { get; set; }
        public Dictionary<string, string> ListItemStyles { get; set; }

        public string AlternateListItemCssClass { get; set; }
        public Dictionary<string, string> AlternateListItemStyles { get; set; }

        public string MouseOverListItemCssClass { get; set; }
        public Dictionary<string, string> MouseOverListItemStyles { get; set; }

        public string SelectedListItemCssClass { get; set; }
        public Dictionary<string, string> SelectedListItemStyles { get; set; }

        /// <summary>
        /// Count for the Nth-item class and styles; it is 0 unless set.
        /// </summary>
        public int NthListItemNumber { get; set; }
        public bool BreakOnNthListItem { get; set; }
        public string NthListItemCssClass { get; set; }
        public Dictionary<string, string> NthListItemStyles { get; set; }

        public string FirstListItemCssClass { get; set; }
        public Dictionary<string, string> FirstListItemStyles { get; set; }

        public string LastListItemCssClass { get; set; }
        public Dictionary<string, string> LastListItemStyles { get; set; }

        public string DirtyListItemCssClass { get; set; }
        public Dictionary<string, string> DirtyListItemStyles { get; set; }

        public string DisabledListItemCssClass { get; set; }
        public Dictionary<string, string> DisabledListItemStyles { get; set; }

        public string InsertedListItemCssClass { get; set; }
        public Dictionary<string, string> InsertedListItemStyles { get; set; }

        public string InvalidListItemCssClass { get; set; }
        public Dictionary<string, string> InvalidListItemStyles { get; set; }

        public string HeaderCssClass { get; set; }
        public Dictionary<string, string> HeaderStyles { get; set; }
        public string FooterCssClass { get; set; }
        public Dictionary<string, string> FooterStyles { get; set; }

        public bool Unstyled { get; set; }

        public string ShowTemplateUntilClicked { get; set; }

        /// <summary>
        /// Sets Unstyled and returns this list for chaining.
        /// </summary>
        public InlineListConfiguration AsUnstyled()
        {
            this.Unstyled = true;
            return this;
        }

        /// <summary>
        /// Stores the template in ShowTemplateUntilClicked.
        /// </summary>
        public InlineListConfiguration WithClickTemplate(string template)
        {
            this.ShowTemplateUntilClicked = template;
            return this;
        }
        
        /// <summary>
        /// Stores the name in DoubleClickPropertyName.
        /// </summary>
        public InlineListConfiguration WithDoubleClickProperty(string PropertyName)
        {
            this.DoubleClickPropertyName = PropertyName;
            return this;
        }
    }
}
