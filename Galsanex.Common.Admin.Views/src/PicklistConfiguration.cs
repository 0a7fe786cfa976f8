/*
 * Holds the settings for a picklist field, such as its item list, mode, finder setups for editing
 * and creating, and display options. WithItems fills the items and returns the same instance, so
 * it can be chained, and FieldType always reports Picklist.
 */
using System;
using System.Collections.Generic;
using Newtonsoft.Json;
using Galsanex.Common.Lib;

namespace Galsanex.Common.Admin.Views
{
    public class PicklistConfiguration : FieldConfiguration
    {
        public Type PicklistName { get; set; }
        /// <summary>
        /// Static is the mode until a caller assigns another value.
        /// </summary>
        private PicklistMode _mode = PicklistMode.Static;
        public PicklistMode Mode
        {
            get { return _mode; }
            set { _mode = value; }
        }
        public string JITDisplayPropertyName { get; set; }
        public string[] BaseParams { get; set; }
        public List<PickListItem> Items { get; set; }
        public string DynamicPropertyName { get; set; }
        public Type OperatingOnType { get; set; }
        public List<Type> OperatingOnTypes { get; set; }
        public string LaunchPropertyName { get; set; }
        public string EmptyText { get; set; }
        public FinderConfiguration FinderEdit { get; set; }
        public FinderConfiguration FinderNew { get; set; }
        public ParameterDictionary FinderNewAdditionalData { get; set; }
        public int ListWidth { get; set; }
        public bool DontUseFinder { get; set; }
        public bool AllowNew { get; set; }
        public string IgnoreOnRefresh { get; set; }
        /// <summary>
        /// Stores the caller's list reference itself, so later changes to that list show up in
        /// Items.
        /// </summary>
        public PicklistConfiguration WithItems(List<PickListItem> Items)
        {
            this.Items = Items;
            return this;
        }
        public override FieldType FieldType
        {
            get
            {
                return FieldType.Picklist;
            }
            // The assigned value is discarded, so the getter's Picklist result cannot be changed.
            set
            {
            }
        }
    }
}
