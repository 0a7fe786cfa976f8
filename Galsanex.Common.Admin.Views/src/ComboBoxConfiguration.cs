/*
 * Configures a combo box field whose choices come from the Data dictionary; selection is forced
 * unless turned off.
 */
using System.Collections.Generic;


using Newtonsoft.Json;


namespace Galsanex.Common.Admin.Views
{
    public class ComboBoxConfiguration : FieldConfiguration
    {
        public ComboBoxConfiguration()
        {
            this.FieldType = FieldType.ComboBox;
        }

        /// <summary>
        /// ForceSelection starts as true.
        /// </summary>
        private bool _force = true;
        public bool ForceSelection {get{return _force;} set { _force = value; }}

        public Dictionary<string, string> Data { get; set; }
        
    }
}
