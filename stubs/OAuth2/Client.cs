// Stand-in for the OAuth2 sign-in client library (not served): a plain stand-in that lets the code run.
using System;
using System.Collections.Specialized;
using System.Web;
using OAuth2.Models;

namespace OAuth2.Client
{
    public interface IClient
    {
        string Name { get; }
        string GetLoginLinkUri(string state = null);
        UserInfo GetUserInfo(NameValueCollection parameters);
    }

    /// <summary>
    /// No sign-in provider can be reached from here: the login link leads straight back to the
    /// redirect address with the state, and no user is ever confirmed.
    /// </summary>
    public class StandInClient : IClient
    {
        private readonly string redirectUri;

        public StandInClient(string name, string redirectUri)
        {
            Name = name;
            this.redirectUri = redirectUri;
        }

        public string Name { get; private set; }

        public string GetLoginLinkUri(string state = null)
        {
            var uri = redirectUri ?? "";
            return uri + (uri.Contains("?") ? "&" : "?") + "state=" + HttpUtility.UrlEncode(state ?? "");
        }

        public UserInfo GetUserInfo(NameValueCollection parameters)
        {
            throw new InvalidOperationException("The " + Name + " sign-in provider is not available.");
        }
    }
}

namespace OAuth2.Models
{
    public class UserInfo
    {
        public string Id { get; set; }
        public string FirstName { get; set; }
        public string LastName { get; set; }
        public string Email { get; set; }
    }
}
