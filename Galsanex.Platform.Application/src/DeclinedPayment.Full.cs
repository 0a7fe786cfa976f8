using System;
using Galsanex.Common.Lib;
using Galsanex.Common.Lib.Application;
using Galsanex.Common.Admin.Views;
using Galsanex.Platform.Application.Data;

namespace Galsanex.Platform.Application
{
    public partial class DeclinedPayment
    {
        /// <summary>
        /// A declined payment with the title of what it paid for and, from GetUnresolvedDeclines,
        /// the record and view an admin opens to resolve it.
        /// </summary>
        public class Full : DeclinedPayment, IExtend<DeclinedPayment, Full>
        {
            public Full() { }
            public Full(object obj) { ApplicationCommon.Apply(this, obj); }
            public Full(object[] args) { ApplicationCommon.Apply(this, args); }

            [DataField]
            [NiceName("Parent")]
            public string ParentTitle { get; set; }

            /// <summary>The class and key of the record the decline is resolved on.</summary>
            public int? ThingSystemClassID { get; set; }
            public Guid? ThingID { get; set; }

            public Guid PrimaryKeyID { get; set; }
            public Guid DonationID { get; set; }
            public string EditCommand { get; set; }
            public string EditViewName { get; set; }

            /// <summary>The number of the invoice the declined payment was for.</summary>
            public string InvoiceNumber { get; set; }
        }

        /// <summary>
        /// A decline and the decline row that joins it to its parent, edited as one.
        /// </summary>
        public class Composite : Full, IComposite<DeclinedPayment, DeclinedPayment>
        {
            public Composite() { }

            public Composite(DeclinedPayment obj, DeclinedPayment join)
            {
                ApplicationCommon.Apply(this, obj, join);
                this.Target = obj;
                this.Join = join;
            }

            public DeclinedPayment Target { get; set; }
            public DeclinedPayment Join { get; set; }
        }
    }
}
