namespace Galsanex.Common.AuthNet.Lib
{
    /// <summary>
    /// avsLevel  Enter one of the following values:  
    /// address - Address Only. Fail AVS check on fail address check - score 5 or below.
    /// addressZip - Address & Zip Only. Fail AVS check on fail address & zip check - score 15 or below. 
    /// addressZipCountry - Address, Zip, & Country. Fail AVS check on fail address & zip checks - score 25 or below. 
    /// addressZipStrict - Address & Zip Only with Strict Checking. Fail AVS check on fail address & zip checks - score 50 or below.
    /// zipcode - Zip Only. Fail AVS check on fail zip check - score 5 or below. 
    /// </summary>
    public class AVSInfo
    {
        public string AVSLevel { get; set; }
        public string BillingAddressLine1 { get; set; }
        public string BillingCity { get; set; }
        public string BillingRegion { get; set; }
        public string BillingCountryCode { get; set; }
        public string BillingPostalCode { get; set; }
    }
}
