/*
 * Describes one context menu entry as serialized to JSON. It holds the view, state and layout
 * commands the entry opens, its title and icon, and URL parameters or a URL template. It also sets
 * file download mode and lists child entries, so entries form a submenu tree.
 */
using System;
using System.Collections.Generic;


using Newtonsoft.Json;

namespace Galsanex.Common.Admin.Views
{
    public class ContextMenuConfiguration
    {
        [JsonProperty(PropertyName="propertyName")]public string PropertyName { get; set; }
        
        [JsonProperty(PropertyName="viewName")]public Type ViewName { get; set; }
        [JsonProperty(PropertyName="command")]public string StateCommand { get; set; }
        [JsonProperty(PropertyName = "layoutCommand")] public string LayoutCommand { get; set; }
        [JsonProperty(PropertyName="title")]public string Title { get; set; }
        /// <summary>
        /// Written under the urlParameters key.
        /// </summary>
        [JsonProperty(PropertyName="urlParameters")]public Galsanex.Common.Lib.ParameterMap Map { get; set; }

        [JsonProperty(PropertyName = "iconCls")]public string IconClass { get; set; }

        [JsonProperty(PropertyName="isFileDownload")]public bool IsFileDownload { get; set; }

        [JsonProperty(PropertyName="urlTemplate")]public string UrlTemplate { get; set; }

        /// <summary>
        /// Each child may have its own Children, so a menu can nest to any depth.
        /// </summary>
        [JsonProperty(PropertyName="children")]public List<ContextMenuConfiguration> Children { get; set; }

        [JsonProperty(PropertyName="dataAware")]public DataAwareChangeConfiguration DataAwareness { get; set; }
        
    }
}
