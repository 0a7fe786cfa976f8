namespace Galsanex.Common.Admin.Views
{
    /// <summary>
    /// Template pieces the views share in their nice-list and form templates.
    /// </summary>
    public static class TemplateLibrary
    {
        /// <summary>The default marker put after an item's title when the row's Default is true.</summary>
        public const string DefaultItemTemplateString = "{{#equal Default true}} <b style='font-size: 11px; color: #666'>(Default)</b>{{/equal}}";

        /// <summary>
        /// The also-used-by notice of a form: the other parents (the AlsoUsedBy data field) that
        /// share this item, shown only when there are any, with the default marker.
        /// </summary>
        public static string AlsoUsedByPersonIsDefault(string item_name)
        {
            return "{{#if AlsoUsedBy}}<div class=\"tw-also-used-by\">This " + item_name + " is also used by: {{#each AlsoUsedBy}}<span>{{ParentTitle}} ({{ParentSystemClassTitle}})</span> {{/each}}</div>{{/if}}" + DefaultItemTemplateString;
        }
    }
}
