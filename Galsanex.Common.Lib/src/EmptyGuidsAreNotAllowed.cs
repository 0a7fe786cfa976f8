/*
 * Exception naming the type and property on which an empty GUID was found; Message is built on
 * each read from the two names passed in, as "Type.Property".
 */
using System;

namespace Galsanex.Common.Lib
{
    public class EmptyGuidsAreNotAllowed : Exception
    {
        private string _property_name = null;
        private string _type = null;
        public EmptyGuidsAreNotAllowed(string type_name, string property_name)
        {
            this._property_name = property_name;
            this._type = type_name;
        }
        public override string Message
        {
            get
            {
                return String.Format("An Empty GUID was encountered on {0}.{1}", _type, _property_name);
            }
        }
    }
}
