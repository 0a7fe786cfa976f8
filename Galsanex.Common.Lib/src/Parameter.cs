using System;
using System.Collections.Generic;
using Galsanex.Common.Lib.Application;
using Galsanex.Common.Lib.Helpers;
using System.Linq.Expressions;

namespace Galsanex.Common.Lib
{
    /// <summary>
    /// Describes a view method parameter.
    /// </summary>
    [AttributeUsage(AttributeTargets.Method, AllowMultiple=true)]
    
    public class Parameter : Attribute
    {
        /// <summary>
        /// Title comes from the property name; set Title after construction to override it.
        /// </summary>
        public Parameter(String PropertyName, String Type)
        {
            this.Key = PropertyName;
            Title = TextHelper.GetNicePropertyName(PropertyName);
            this.Type = Type;
        }
        public Parameter(String PropertyName, String Type, Type PickListType)
            : this(PropertyName, Type)
        {
            this.PickListType = PickListType;
        }
        /// <summary>
        /// The data for the parameter
        /// </summary>
        public String Type { get; set; }

        public String Title { get; set; }
        /// <summary>
        /// The Key or Property Name of the parameter
        /// </summary>
        public String Key { get; set; }
        /// <summary>
        /// An Optional picklist for the parameter
        /// </summary>
        public Type PickListType { get; set; }
        public List<ParameterPicklistItem> PickListItems { get; set; }
        public Object Value { get; set; }
        public Int32 Order { get; set; }

        /// <summary>
        /// Callback for dynamic pick list properties
        /// </summary>
        public string DynamicPickListPropertyName { get; set; }

        /// <summary>
        /// Parameters are required unless IsRequired is set to false.
        /// </summary>
        private bool _is_required = true;
        public bool IsRequired { get { return _is_required; } set { _is_required = value; } }
    }
    
    public class ParameterPicklistItem
    {
        public String Text { get; set; }
        public String Value { get; set; }
    }
}
