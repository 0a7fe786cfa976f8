using AuthorizeNet;

namespace Galsanex.Common.AuthNet.Lib
{
    /// <summary>
    /// Billing details sent with a payment: the payer's name, billing address, contacts and the
    /// invoice number(s).
    /// </summary>
    public class TransactionData
    {
        public string FirstName { get; set; }
        public string LastName { get; set; }
        public string AddressLine1And2 { get; set; }
        public string City { get; set; }
        public string Region { get; set; }
        public string PostalCode { get; set; }
        public string Country { get; set; }
        public string PhoneNumber { get; set; }
        public string EmailAddress { get; set; }
        public string InvoiceNumber { get; set; }

        /// <summary>
        /// Sets the billing address and the name on it; the two address lines are sent as one.
        /// </summary>
        public void ApplyAddress(string Address1, string Address2, string City, string Region, string PostalCode, string Country, string FirstName, string LastName)
        {
            this.AddressLine1And2 = string.IsNullOrEmpty(Address2) ? Address1 : Address1 + " " + Address2;
            this.City = City;
            this.Region = Region;
            this.PostalCode = PostalCode;
            this.Country = Country;
            this.FirstName = FirstName;
            this.LastName = LastName;
        }

        /// <summary>
        /// The billing address in the gateway's form, for customer payment profiles.
        /// </summary>
        public Address AsAuthNetAddress()
        {
            return new Address
            {
                First = FirstName,
                Last = LastName,
                Street = AddressLine1And2,
                City = City,
                State = Region,
                Zip = PostalCode,
                Country = Country,
            };
        }
    }
}
