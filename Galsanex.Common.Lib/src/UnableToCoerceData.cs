/*
 * Exception thrown by CoerceData.Coerce when a value cannot be converted. It keeps the property
 * name, source and target types, and value, and formats them into Message on each read.
 */
using System;

namespace Galsanex.Common.Lib
{
    public class UnableToCoerceData : Exception
    {
        public Type FromType { get; set; }
        public Type ToType { get; set; }
        public string PropertyName { get; set; }
        public object Value { get; set; }
        public UnableToCoerceData(string property_name,Type from_type, Type to_type, object value)
        {
            PropertyName = property_name;
            FromType = from_type;
            ToType = to_type;
            Value = value;
        }
        public override string Message
        {
            get
            {
                // Types print as their full names, and a null value prints as empty.
                return String.Format("Could not coerce data for {0}.  From {1} to {2}.  The value was {3}", PropertyName, FromType, ToType, Value);
            }
        }
    }
}
