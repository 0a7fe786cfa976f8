// Stand-in for the OAuth2 sign-in client library (not served): a plain stand-in that lets the code run.
using System;
using System.Collections.Generic;
using System.Configuration;
using System.Linq;
using OAuth2.Client;

namespace OAuth2
{
    /// <summary>
    /// The sign-in providers the site offers. Their names come from the appSetting "OAuth2.Clients"
    /// (comma separated, e.g. "Google,Facebook"); each sends the user back to "OAuth2.RedirectUri".
    /// </summary>
    public class AuthorizationRoot
    {
        public IEnumerable<IClient> Clients
        {
            get
            {
                var names = ConfigurationManager.AppSettings["OAuth2.Clients"] ?? "";
                var redirectUri = ConfigurationManager.AppSettings["OAuth2.RedirectUri"];
                return names.Split(new[] { ',' }, StringSplitOptions.RemoveEmptyEntries)
                    .Select(n => (IClient)new StandInClient(n.Trim(), redirectUri)).ToList();
            }
        }
    }
}
