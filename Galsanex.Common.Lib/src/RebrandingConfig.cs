using System.Configuration;

namespace Galsanex.Common.Lib
{
    /// <summary>
    /// The product's name, links and logos as this installation shows them, read from AppSettings
    /// ("Rebranding.*" keys) on every access.
    /// </summary>
    public static class RebrandingConfig
    {
        public static string SystemName { get { return Setting("SystemName"); } }
        public static string PaymentGatewayCompanyName { get { return Setting("PaymentGatewayCompanyName"); } }
        public static string MarketingUrl { get { return Setting("MarketingUrl"); } }
        public static string LogoDirectoryUrl { get { return Setting("LogoDirectoryUrl"); } }
        public static string SupportEmail { get { return Setting("SupportEmail"); } }
        public static string MetaAuthor { get { return Setting("MetaAuthor"); } }
        public static string MetaDescription { get { return Setting("MetaDescription"); } }
        public static string MetaKeywords { get { return Setting("MetaKeywords"); } }

        private static string Setting(string name)
        {
            return ConfigurationManager.AppSettings["Rebranding." + name];
        }
    }
}
