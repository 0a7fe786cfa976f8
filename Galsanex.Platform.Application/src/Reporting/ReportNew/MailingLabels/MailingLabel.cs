/*
 * One printed label; each report fills it from a profile's address and binds a list of them as its
 * data source.
 */
using System;

namespace Galsanex.Platform.Application.Reporting.ReportNew.MailingLabels
{
    public class MailingLabel
    {
      public string   Name          { get; set; }    
         /// <summary>
         /// The whole address block from AddressHelper.MakeAddressForReport, while Address1 to
         /// CountryCode keep the separate parts.
         /// </summary>
         public string   Address       { get; set; }
      public string Address1 { get; set; }
      public string Address2 { get; set; }
      public string City { get; set; }
      public string Region { get; set; }
      public string PostalCode { get; set; }
      public string CountryCode { get; set; }
      public string Firstname { get; set; }
      public string Lastname { get; set; }
      public string Greeting { get; set; }
      public string AddressSalutation { get; set; }
      public Guid? AddressID { get; set; }
    }
}
