using JalmeVo.Integrations.SDKs.Canvas.Lib.Request;

namespace JalmeVo.Integrations.SDKs.Canvas.Lib.Services
{
    /// <summary>Sends the Canvas REST calls (paths under the configured domain) through its handler.</summary>
    public class RequestService
    {
        private readonly HttpRequestHandler handler;

        public RequestService(HttpRequestHandler handler)
        {
            this.handler = handler;
        }

        public string Send(string method, string url, string accessToken, string jsonBody = null)
        {
            return handler.Send(method, url, accessToken, jsonBody);
        }
    }
}
