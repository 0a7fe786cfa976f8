/*
 * Describes one data field: its property name, primitive type, extra attribute dictionary and an
 * IsInsecure flag.
 */
using System;
using System.Web;
using Newtonsoft.Json;

namespace Galsanex.Common.Admin.Views
{
    public class DataFieldConfiguration
    {
        public string PropertyName { get; set; }

        public PrimitiveType Type { get; set; }

        public Lib.ParameterDictionary Attributes { get; set; }

        public bool IsInsecure { get; set; }
    }
}
