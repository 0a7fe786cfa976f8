using System;
using JalmeVo.Integrations.SDKs.Canvas.Lib.Config;
using JalmeVo.Integrations.SDKs.Canvas.Lib.Converter;
using JalmeVo.Integrations.SDKs.Canvas.Lib.Models;
using JalmeVo.Integrations.SDKs.Canvas.Lib.Services;

namespace JalmeVo.Integrations.SDKs.Canvas.Lib.Auth
{
    /// <summary>
    /// The site's connection to Canvas: its configuration, the way requests are sent and the
    /// signed-in session whose access token they carry.
    /// </summary>
    public class AuthRepository
    {
        public AuthRepository(CanvasConfig config, RequestService requestService, JsonConverter converter, OAuth2Session session)
        {
            Config = config;
            RequestService = requestService;
            Converter = converter;
            Session = session;
        }

        public CanvasConfig Config { get; private set; }
        public RequestService RequestService { get; private set; }
        public JsonConverter Converter { get; private set; }
        public OAuth2Session Session { get; set; }

        /// <summary>Trades the code Canvas sent back for tokens (Canvas's /login/oauth2/token); the session they make.</summary>
        public OAuth2Session Authenticate(string code)
        {
            var json = RequestService.Send("POST", Config.BaseUrl + "/login/oauth2/token", null, Converter.Serialize(new
            {
                GrantType = "authorization_code", ClientId = Config.ClientId, ClientSecret = Config.ClientSecret,
                RedirectUri = Config.RedirectUri == null ? null : Config.RedirectUri.ToString(), Code = code
            }));
            var answer = Newtonsoft.Json.Linq.JObject.Parse(json);
            Session = new OAuth2Session((string)answer["access_token"], (string)answer["refresh_token"], (int?)answer["expires_in"] ?? 0,
                (string)answer["token_type"], answer["user"] == null ? null : Converter.Deserialize<User>(answer["user"].ToString()));
            return Session;
        }

        /// <summary>Sends one REST call under the configured domain with the session's token; the answer read as T.</summary>
        public T Call<T>(string method, string path, object body = null)
        {
            var json = RequestService.Send(method, Config.BaseUrl + path, Session == null ? null : Session.AccessToken,
                body == null ? null : Converter.Serialize(body));
            return String.IsNullOrEmpty(json) ? default(T) : Converter.Deserialize<T>(json);
        }
    }
}
