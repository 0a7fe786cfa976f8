using System;
using System.Collections.Generic;
using System.Linq;

namespace JalmeVo.Modules.People.Addresses
{
    /// <summary>A postal address as the donation reports list it.</summary>
    public class Basic
    {
        public string Greeting { get; set; }
        public string AddressLine1 { get; set; }
        public string AddressLine2 { get; set; }
        public string City { get; set; }
        public string Region { get; set; }
        public string PostalCode { get; set; }
        public string CountryCode { get; set; }

        /// <summary>The non-empty parts joined with ", ".</summary>
        public string ToSingleLine()
        {
            var parts = new List<string> { AddressLine1, AddressLine2, City, Region, PostalCode, CountryCode };
            return string.Join(", ", parts.Where(x => !string.IsNullOrEmpty(x)));
        }
    }
}

namespace JalmeVo.Modules.People.EmailAddresses
{
    /// <summary>An email address as the donation reports list it.</summary>
    public class Basic
    {
        public string EmailAddress { get; set; }
    }
}

namespace JalmeVo.Modules.People.PhoneNumbers
{
    /// <summary>A phone number as the donation reports list it.</summary>
    public class Basic
    {
        public string PhoneNumber { get; set; }
        public string Extension { get; set; }

        /// <summary>The number, then " x" and the extension when there is one.</summary>
        public string ToSingleLine()
        {
            return string.IsNullOrEmpty(Extension) ? PhoneNumber : PhoneNumber + " x" + Extension;
        }
    }
}

namespace JalmeVo.Modules.General
{
    /// <summary>A note on a donor or donor profile as the donation reports list it.</summary>
    public class NoteItem
    {
        public DateTime DateUtc { get; set; }
        public string NoteType { get; set; }
        public string NoteText { get; set; }
    }

    /// <summary>A metadata value (key, text and type) as the reports list it.</summary>
    public class MetaDataItem
    {
        public string Key { get; set; }
        public string TextValue { get; set; }
        public int Type { get; set; }
    }
}
