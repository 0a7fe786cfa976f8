/*
 * Defines the metadata field type codes and maps each display label to its code. GetItems turns
 * that map into pick list items, with the label as text and the code as value. IsNonInputType
 * tells which codes mark layout-only entries, namely headers, information boxes and row starts and
 * ends, that take no input.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web;
using Galsanex.Common.Lib;
using Galsanex.Common.Admin.Views;
using Galsanex.Platform.Application.Data;

namespace Galsanex.Platform.Application
{
    public class MetaDataTypePickList : PickList
    {
        /// <summary>
        /// These strings are the values that the items carry, so code that tests a field's type
        /// should compare against these constants.
        /// </summary>
        public const string BOOLEAN = "bool";
        public const string STRING = "string";
        public const string STRING_RADIO = "string_radio";
        public const string INTEGER = "int";
        public const string DECIMAL = "decimal";
        public const string DATETIME = "datetime";
        public const string DATE = "date";
        public const string TIME = "time";
        public const string HTML = "html";
        public const string HTML_SIMPLE = "html_simple";
        public const string HTML_INTERMEDIATE = "html_intermediate";
        public const string HTML_ADVANCED = "html_advanced";
        public const string MONEY = "money";
        public const string MULTILINE = "multi";
        public const string REFLECTIVE = "reflective";
        public const string DROPDOWN = "dropdown";
        public const string HEADER = "header";
        public const string INFORMATION = "information";
        public const string BEGINHORIZONTAL = "begin_horizontal";
        public const string ENDHORIZONTAL = "end_horizontal";
        public const string DISCOUNTCODE = "discount_code";
        public const string URL = "url";

        /// <summary>
        /// Holds the header, information and row begin and end codes; Contains searches with
        /// ordinal, case-sensitive string equality.
        /// </summary>
        private static readonly List<string> _non_input_types = new List<string> { HEADER, INFORMATION, BEGINHORIZONTAL, ENDHORIZONTAL};

        /// <summary>
        /// Keys are the labels shown to users and must be unique; values are type codes. A new
        /// entry here appears in GetItems with no other change.
        /// </summary>
        public static readonly Dictionary<string, string> MetaDataTypeDictionary = new Dictionary<string, string>()
        {
            { "Checkbox", BOOLEAN },
            { "Textbox", STRING },
            { "Multiline Textbox", MULTILINE },
            { "Self-building List", REFLECTIVE },
            { "Drop-Down List", DROPDOWN },
            { "Radio Button List", STRING_RADIO },
            { "Whole Number Input Box", INTEGER },
            { "Decimal Input Box", DECIMAL },
            { "Money Input Box", MONEY },
            { "Date and Time Input Box", DATETIME },
            { "Date Input Box", DATE },
            { "Time Input Box", TIME },
            { "Html Textbox (Super Simple)", HTML },
            { "Html Textbox (Simple)", HTML_SIMPLE },
            { "Html Textbox (Intermediate)", HTML_INTERMEDIATE },
            { "Html Textbox (Advanced)", HTML_ADVANCED },
            { "Header", HEADER },
            { "Information Box", INFORMATION },
            { "Start Row", BEGINHORIZONTAL },
            { "End Row", ENDHORIZONTAL },
            { "Discount Code", DISCOUNTCODE },
            { "Url", URL }
        };

        public override List<PickListItem> GetItems(object key)
        {
            // Item order follows the dictionary's enumeration order, which is not guaranteed by
            // Dictionary even though it is filled only by additions.
            var ret = MetaDataTypeDictionary.Keys.Select(x => new PickListItem(x, MetaDataTypeDictionary[x])).ToList();
            return ret;
        }

        /// <summary>
        /// Returns false for null or for any code not in the list, so "header" gives true and
        /// "Header" gives false.
        /// </summary>
        public static bool IsNonInputType(string MetaDataType)
        {
            return _non_input_types.Contains(MetaDataType);
        }
    }
}
