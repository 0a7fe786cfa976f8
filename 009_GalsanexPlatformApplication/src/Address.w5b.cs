namespace Galsanex.Platform.Application
{
    public partial class Address
    {
        public partial class Full
        {
            /// <summary>The title of the address's country (from its CountryCode), or null.</summary>
            public string CountryName
            {
                get
                {
                    if (string.IsNullOrEmpty(CountryCode)) return null;
                    var country = WorldCountry.GetByIsoCode(CountryCode);
                    return country == null ? null : country.Title;
                }
            }
        }
    }
}
