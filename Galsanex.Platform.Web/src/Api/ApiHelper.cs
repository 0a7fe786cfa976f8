/*
 * Shared helpers for the API handlers: checking Basic credentials against the application's
 * accounts and an API role, reading a JSON POST body into a typed object, and writing a result as
 * JSON. On each handled failure these helpers set status 403 and write a plain-text message
 * themselves. They then return false or null so the calling handler can stop without writing more.
 */
using System;
using System.IO;
using System.Linq;
using System.Text;
using System.Web;
using Newtonsoft.Json;
using Galsanex.Platform.Application;
using Galsanex.Common.Lib.Validation;
using Newtonsoft.Json.Linq;

namespace Galsanex.Platform.Web.Api
{
    public class ApiHelper
    {


        // to be used by the API handlers to verify that a username and password is passed via basic authentication and is valid against our accounts.
        public static bool CheckSecurity(HttpContext Context, HttpResponse Response)
        {
            // The out value filled by the overload is the username, and it is discarded here;
            // callers that need the name call the three-argument overload.
            string password = "";
            return ApiHelper.CheckSecurity(Context, Response, out password);
        }

        // overloaded
        public static bool CheckSecurity(HttpContext Context, HttpResponse Response, out string Username)
        {
            // Cleared first so the caller sees an empty username on every early return.
            Username = "";
            string password = "";
            // get the users credentials from the request header.
            const string AuthHeader = "Authorization";
            var header = Context.Request.Headers[AuthHeader];
            if (header != null)
            {
                if (header.StartsWith("Basic "))
                {
                    // The text after the "Basic " prefix must be base64; otherwise
                    // FromBase64String throws a FormatException, which this method does not catch.
                    byte[] u = Convert.FromBase64String(header.Replace("Basic ", ""));

                    var value = Encoding.UTF8.GetString(u);

                    // Splitting on every colon means exactly one colon is allowed. "alice:secret"
                    // gives two parts and passes, "alice:se:cret" gives three and is refused, and
                    // "alice" gives one and is refused.
                    var split = value.Split(new[] { ':' });

                    if (split.Length == 2)
                    {
                        Username = split[0];
                        password = split[1];
                    }
                    else if (split.Length > 2)
                    {
                        Response.StatusCode = 403;
                        Response.Write("Username or Password may not contain a colon (':').");
                        return false;
                    }
                    else
                    {
                        Response.StatusCode = 403;
                        Response.Write("Username or Password not properly provided.");
                        return false;
                    }  
                }
                else
                {
                    Response.StatusCode = 403;
                    Response.Write("Username or Password not properly provided with basic authentication.");
                    return false;
                }

            }
            else
            {
                Response.StatusCode = 403;
                Response.Write("Authorization was not passed in via the headers.");
                return false;
            }

            // Only a well-formed header reaches this point, and the decoded pair is then checked
            // through WebSecurity.Login.
            ValidationResultCollection login = Galsanex.Platform.Application.WebSecurity.Login(Username, password);
            if (!login.WasSuccessful)
            {
                Response.StatusCode = 403;
                Response.Write("The login provided was incorrect.  Please provide a valid Username and Password.");
                return false;
            }

            // A valid login is not enough: the user must also hold the "JalmeVo API" role.
            if (!System.Web.Security.Roles.GetRolesForUser(Username).Contains("JalmeVo API"))
            {
                Response.StatusCode = 403;
                Response.Write("The user provided was able to login but did not have the proper role. Contact JalmeVo Support to have the user '" + Username + "' added to the 'JalmeVo API' role.");
                return false;
            }

            return true;
        }

        /// <summary>
        /// Reads the whole body and deserializes it with JavaScriptSerializer rather than Json.NET.
        /// A body of three characters or fewer counts as empty, so "{}" is refused. Any error,
        /// including a null result, is caught and answered with 403 plus the exception message, and
        /// the method then returns null, which callers must check.
        /// </summary>
        public static T DeserializePostBodyTo<T>(HttpContext context) where T : class
        {
            HttpResponse response = context.Response;
            // get the body of the post
            try
            {
                StreamReader s = new StreamReader(context.Request.InputStream);
                string json = s.ReadToEnd();

                if (json.Length > 3)
                {
                    var rc = new System.Web.Script.Serialization.JavaScriptSerializer();

                    T obj = rc.Deserialize<T>(json);

                    if (obj == null)
                        throw new InvalidCastException("The POST body was not in the proper format.");

                    return obj;
                }
                else
                    throw new InvalidCastException("The POST body was empty.");
            }
            catch(Exception ex)
            {
                response.StatusCode = 403;
                response.Write("The POST body was unable to be deserialized.  The body must be in JSON format. (" + ex.Message + ")");
            }

            return null;

        }



        /// <summary>
        /// Serializes with Json.NET and writes the text without setting ContentType, which each
        /// handler sets itself. A plain string such as "ALLGOOD" goes out as a quoted JSON string.
        /// </summary>
        public static void SendResults(HttpResponse response, Object result)
        {
        
            var serializeResult = JsonConvert.SerializeObject(result);
            response.Write(serializeResult);
        }



    }
}
