/*
 * Extends PaymentTypeCheck with PaymentTitle, a data field shown under the name Payment. Its
 * constructors copy values in from another object or from an argument array through
 * ApplicationCommon.Apply.
 */
using Galsanex.Common.Admin.Views;
using Galsanex.Common.Lib.Application;
using Galsanex.Common.Lib;
using Galsanex.Common.Lib.Validation;
using Galsanex.Platform.Application.Data;

namespace Galsanex.Platform.Application
{
    public partial class PaymentTypeCheck
    {
        /// <summary>
		/// A full representation of the PaymentTypeCheck object.
		/// </summary>
        [System.Xml.Serialization.XmlTypeAttribute("PaymentTypeCheckFull", Namespace = "https://schemas.example/schemas/PaymentTypeCheckFull")]
        public partial class Full : PaymentTypeCheck, IExtend<PaymentTypeCheck, PaymentTypeCheck.Full>
		{
		    public Full()
        	{
            }

            /// <summary>
            /// Fills this instance from the given object's values; the object-array overload does
            /// the same from positional arguments.
            /// </summary>
            public Full(object obj)
            {
                ApplicationCommon.Apply(this, obj);
            }

            public Full(object[] args)
            {
                ApplicationCommon.Apply(this, args);
            }

			[DataField(), NiceName("Payment")]
			public string PaymentTitle { get; set; }
        }
    }
}
