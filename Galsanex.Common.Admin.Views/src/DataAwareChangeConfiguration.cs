/*
 * Holds one data-aware change rule: a property name, a value for it, the kind of change, and two
 * optional template strings.
 */
using Newtonsoft.Json;
using System;
using Galsanex.Common.Lib.Application;

namespace Galsanex.Common.Admin.Views
{
    public class DataAwareChangeConfiguration
    {
        public DataAwareChangeConfiguration() { }
        /// <summary>
        /// Type defaults to Show when it is omitted. The two templates can be set only through
        /// their properties.
        /// </summary>
        public DataAwareChangeConfiguration(string PropertyName, object Value, DataAwareChangeTypeEnum Type = DataAwareChangeTypeEnum.Show)
        {
            this.PropertyName = PropertyName;
            this.Value = Value;
            this.Type = Type;
        }

        public string PropertyName { get; set; }
        public object Value { get; set; }
        public DataAwareChangeTypeEnum Type { get; set; }
        public string TitleTemplate { get; set; }
        public string ReplaceWithTemplate { get; set; }
    }

}
