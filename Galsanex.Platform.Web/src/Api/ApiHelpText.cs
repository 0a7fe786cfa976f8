/*
 * Holds help metadata for API parameters: an attribute for annotating members and a node type for
 * building help output.
 */
using System;
using System.Collections.Generic;
using System.Web;

namespace Galsanex.Platform.Web.Api
{
    public class ApiHelpTextAttribute : Attribute
    {
        public string HelpText { get; set; }
        public bool IgnoreOnHelp { get; set; }
        public Type PickListType { get; set; }
    }

    public class ApiHelpText
    {
        public string Name { get; set; }
        public string HelpText { get; set; }
        public bool Required { get; set; }
        /// <summary>
        /// Child nodes of the same type, so help for nested members can form a tree.
        /// </summary>
        public List<ApiHelpText> Properties { get; set; }
    }
}
