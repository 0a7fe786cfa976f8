/*
 * Groups a donor profile and an address by id and as loaded records and table rows, together with
 * three lists of people: those in the profile, those at the address, and those missing from the
 * profile.
 */
using System;
using System.Collections.Generic;

namespace Galsanex.Platform.Application
{
    public class DonorProfileAndAddress
    {
        public string DonorProfileAddressID { get; set; }
        public string DonorProfileAddressTitle { get; set; }
        public Guid DonorProfileID { get; set; }
        public Guid AddressID { get; set; }

        public DonorProfile DonorProfile { get; set; }
        public Data.tw_DonorProfile DonorProfileTable { get; set; }
        public Address Address { get; set; }
        public Data.tw_Address AddressTable { get; set; }
        public List<Person.Full> PeopleInDonorProfile { get; set; }
        public List<Person.Full> PeopleAtAddress { get; set; }
        public List<Person.Full> PeopleMissingFromDonorProfile { get; set; }
    }
}
