/*
 * Handles the return from Canvas OAuth2 sign-in. When the callback carries a code and a state
 * matching the Canvas.state cookie, it exchanges the code for tokens using settings from
 * AppSettings. It then stores the tokens and the signed-in user in the ASP.NET Cache under fixed
 * Canvas keys.
 */
using JalmeVo.Integrations.SDKs.Canvas.Lib.Auth;
using JalmeVo.Integrations.SDKs.Canvas.Lib.Config;
using JalmeVo.Integrations.SDKs.Canvas.Lib.Models;
using JalmeVo.Integrations.SDKs.Canvas.Lib.Request;
using JalmeVo.Integrations.SDKs.Canvas.Lib.Services;
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Configuration;
using JalmeVo.Integrations.SDKs.Canvas.Lib.Converter;

namespace Galsanex.Platform.Web.admin.auth
{
    public partial class Canvas : System.Web.UI.Page
    {
        protected void Page_Load(object sender, EventArgs e)
        {
            string code = Request.Params["code"];
            string state = Request.Params["state"];


            // Both a code and a non-empty state are required, and the state must equal the cookie
            // value set before sign-in. Otherwise no token exchange happens.
            if (code != null && !string.IsNullOrEmpty(state) && state == Request.Cookies["Canvas.state"]?.Value)
            {
                string redirectUri = ConfigurationManager.AppSettings["JalmeVo.Integrations.SDKs.Canvas.Lib.RedirectUri"];
                string clientId = ConfigurationManager.AppSettings["JalmeVo.Integrations.SDKs.Canvas.Lib.ClientID"];
                string clientSecret = ConfigurationManager.AppSettings["JalmeVo.Integrations.SDKs.Canvas.Lib.ClientSecret"];
                string domain = ConfigurationManager.AppSettings["JalmeVo.Integrations.SDKs.Canvas.Lib.Domain"];
                Uri AbsoluteRedirectUri = new Uri(redirectUri);

                RequestService requestService = new RequestService(new HttpRequestHandler());
                CanvasConfig config = new CanvasConfig(domain, clientId, clientSecret, AbsoluteRedirectUri);
                AuthRepository repo = new AuthRepository(config, requestService, new JsonConverter(), new OAuth2Session("", "", 0, "", null));


                // Trades the one-time authorization code for an OAuth2Session holding the access
                // token, refresh token, expiry and user.
                OAuth2Session tokens = repo.Authenticate(code);

                string accessToken = tokens.AccessToken;
                string refreshToken = tokens.RefreshToken;
                int expiresIn = tokens.ExpiresIn;
                User AuthUser = tokens.AuthUser;


                // The page Cache is application-wide, so these fixed keys are shared by every
                // request rather than kept per user.
                Cache["Canvas.AccessToken"] = accessToken;
                Cache["Canvas.RefreshToken"] = refreshToken;
                Cache["Canvas.ExpiresIn"] = expiresIn;
                Cache["Canvas.AuthUser"] = AuthUser;

            }



            // Runs on every load, whether or not tokens were fetched, and closes the popup window.
            Response.Write(@"<script type='text/javascript'>
                                window.returnValue = true;
                                window.close();
                                </script>");


        }
    }
}
