/*
 * Declares one part of a partial class, holding only an empty public constructor.
 */
using System.Transactions;


namespace Galsanex.Platform.Application
{
    public partial class DonationWidget
    {

        public DonationWidget()
        {
        }


    }
}
