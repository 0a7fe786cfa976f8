/*
 * An exception carrying a validation message and an optional property code, keeping the message in
 * its own field rather than passing it to the base constructor.
 */
using System;

namespace Galsanex.Common.Lib
{
    public class ValidationException : Exception
    {
        string _message = null;
        public ValidationException() : base() { }
        public ValidationException(string message) : base()
        {
            _message = message;
        }

        public ValidationException(string propertycode, string message) : base()
        {
            this._message = message;
            this.PropertyCode = propertycode;
        }

        public string PropertyCode { get; set; }

        /// <summary>
        /// Returns null after the parameterless constructor, not the base default text.
        /// </summary>
        public override string Message
        {
            get { return _message; }

        }
    }
}
