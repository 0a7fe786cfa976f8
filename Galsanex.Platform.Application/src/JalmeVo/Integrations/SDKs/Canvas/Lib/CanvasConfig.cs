using System;

namespace JalmeVo.Integrations.SDKs.Canvas.Lib.Config
{
    /// <summary>
    /// Where the Canvas LMS answers (Domain: a host name, or a full address with its scheme) and
    /// the site's OAuth2 client registration there.
    /// </summary>
    public class CanvasConfig
    {
        public CanvasConfig(string domain, string clientId, string clientSecret, Uri redirectUri)
        {
            Domain = domain;
            ClientId = clientId;
            ClientSecret = clientSecret;
            RedirectUri = redirectUri;
        }

        public string Domain { get; private set; }
        public string ClientId { get; private set; }
        public string ClientSecret { get; private set; }
        public Uri RedirectUri { get; private set; }

        public string BaseUrl
        {
            get
            {
                var domain = (Domain ?? "").TrimEnd('/');
                return domain.Contains("://") ? domain : "https://" + domain;
            }
        }
    }
}
