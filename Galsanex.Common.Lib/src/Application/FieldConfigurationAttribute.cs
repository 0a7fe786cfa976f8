using System;
using Galsanex.Common.Lib.Validation;

namespace Galsanex.Common.Lib.Application
{

    /// <summary>
    /// An abstract class representing attributes that can be applied to properties that denote it has special field specific handling
    /// </summary>
	public abstract class FieldConfigurationAttribute:Attribute
	{
        /// <summary>
        /// Hidden from script serialization so the per-instance TypeId does not end up in JSON
        /// output.
        /// </summary>
        [System.Web.Script.Serialization.ScriptIgnore]
        public override object TypeId
        {
            get
            {
                return base.TypeId;
            }
        }

        /// <summary>
        /// Returns null by default, meaning the attribute adds no rule path unless a subclass
        /// overrides this.
        /// </summary>
        public virtual RulePath CreateRulePathFrom(string propertyname, object appliesto)
        {
            return null;
        }
	}
}
