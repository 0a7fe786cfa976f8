using System;
using System.Net;
using System.Text;
using Newtonsoft.Json.Linq;

namespace JalmeVo.Integrations.SDKs.QuickBooksOnline.Lib
{
    /// <summary>
    /// Reads a list from the linked company through the QuickBooks Online query endpoint
    /// ({domain}/v3/company/{realm}/query). Gives null when the site is not linked or the service
    /// does not answer.
    /// </summary>
    internal static class QuickBooksOnlineQuery
    {
        public static JArray Select(string entity)
        {
            var realm = AuthHelper.RealmID;
            if (String.IsNullOrEmpty(realm) || String.IsNullOrEmpty(AuthHelper.domain))
                return null;

            var url = String.Format("{0}/v3/company/{1}/query?query={2}&minorversion=4",
                AuthHelper.domain.TrimEnd('/'), Uri.EscapeDataString(realm), Uri.EscapeDataString("select * from " + entity));
            try
            {
                using (var client = new WebClient())
                {
                    client.Encoding = Encoding.UTF8;
                    client.Headers[HttpRequestHeader.Accept] = "application/json";
                    if (AuthHelper.AccessToken != null)
                        client.Headers[HttpRequestHeader.Authorization] = "Bearer " + AuthHelper.AccessToken;
                    var answer = JObject.Parse(client.DownloadString(url));
                    return answer["QueryResponse"]?[entity] as JArray ?? new JArray();
                }
            }
            catch (WebException)
            {
                return null;
            }
        }
    }
}
