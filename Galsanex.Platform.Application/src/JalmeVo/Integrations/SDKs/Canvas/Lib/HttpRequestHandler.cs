/*
 * Sends one HTTP request with an optional Bearer token and JSON body, and returns the answer body
 * read as UTF-8 text.
 */
using System;
using System.IO;
using System.Net;
using System.Text;

namespace JalmeVo.Integrations.SDKs.Canvas.Lib.Request
{
    /// <summary>
    /// Sends one HTTP request and gives back the answer's body. An error answer is thrown as an
    /// exception carrying the body Canvas sent (its error text).
    /// </summary>
    public class HttpRequestHandler
    {
        public string Send(string method, string url, string accessToken, string jsonBody)
        {
            var request = (HttpWebRequest)WebRequest.Create(url);
            request.Method = method;
            request.Accept = "application/json";
            // An empty or null token sends no Authorization header.
            if (!String.IsNullOrEmpty(accessToken))
                request.Headers[HttpRequestHeader.Authorization] = "Bearer " + accessToken;
            // Only a non-null body sets the content type and writes bytes. ContentLength is the
            // UTF-8 byte count, not the character count.
            if (jsonBody != null)
            {
                var bytes = Encoding.UTF8.GetBytes(jsonBody);
                request.ContentType = "application/json";
                request.ContentLength = bytes.Length;
                using (var stream = request.GetRequestStream())
                    stream.Write(bytes, 0, bytes.Length);
            }
            try
            {
                using (var response = request.GetResponse())
                using (var reader = new StreamReader(response.GetResponseStream(), Encoding.UTF8))
                    return reader.ReadToEnd();
            }
            catch (WebException ex) when (ex.Response != null)
            {
                using (var reader = new StreamReader(ex.Response.GetResponseStream(), Encoding.UTF8))
                    throw new Exception(reader.ReadToEnd(), ex);
            }
        }
    }
}
