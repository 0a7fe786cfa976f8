/*
 * Attribute recording property names in the order given; GetPropertyOrder returns that same array,
 * null if null was passed.
 */
using System;

namespace Galsanex.Common.Admin.Views
{
    public class GenerateOrderAttribute : Attribute
    {
        private string[] _property_names = null;
        public GenerateOrderAttribute(params string[] PropertyNames)
        {
            _property_names = PropertyNames;
        }

        public string[] GetPropertyOrder()
        {
            return _property_names;
        }
    }
}
