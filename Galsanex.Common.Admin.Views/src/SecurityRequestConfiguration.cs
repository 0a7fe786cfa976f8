/*
 * Handles login, logout and "is authenticated" requests and writes the outcome as a JSON result
 * built from a ValidationResultCollection. Logout takes priority over IsAuthenticated, which takes
 * priority over a login attempt, so only one mode runs per request. An external security manager
 * is located by type name and used when present, unless an app setting equals "1". Otherwise
 * ASP.NET Membership and forms authentication are used, with an optional password check and
 * activity log found by reflection. Two static helpers write the JSON bodies for requests that
 * need a login (status 402) or were denied (status 403).
 */
using Galsanex.Common.Lib;
using Galsanex.Common.Lib.Validation;
using System;
using System.Collections.Generic;
using System.Web;
using System.Web.UI;
using System.Linq;

namespace Galsanex.Common.Admin.Views
{
    public class SecurityRequestConfiguration
    {
        #region Member Variables

        public String Username{ get; set; }
        public String Password { get; set; }
        /// <summary>
        /// Selects the logout branch, checked before IsAuthenticated and the login attempt.
        /// </summary>
        public Boolean Logout { get; set; }
        /// <summary>
        /// Selects a status check that reports success only if the current request's user is
        /// authenticated.
        /// </summary>
        public Boolean IsAuthenticated { get; set; }

        #endregion

        #region Methods

        /// <summary>
        /// Runs exactly one of logout, status check or login. Every path except the failed password
        /// check ends by writing resultCollection as JSON.
        /// </summary>
        public void WriteResultToResponse(HttpContext context)
        {
            ValidateParameter.EnsureObjectIsNotNull<SecurityRequestConfiguration>(context, "context", "WriteResultToResponse", true);
            // Starts as success; failures are added to it, so the response reports success only if
            // nothing failed.
            ValidationResultCollection resultCollection = Galsanex.Common.Lib.Validation.ValidationResultCollection.Success;
                        
            // Type.GetType returns null when the external assembly cannot be loaded, which makes
            // both login and logout fall back to forms authentication.
            Type sitefinitySecurityManager = Type.GetType("Telerik.Sitefinity.Security.SecurityManager, Telerik.Sitefinity");
            var okToUseSitefinityLogin = System.Configuration.ConfigurationManager.AppSettings["DontUseSitefinity5Login"] != "1";

            if (this.Logout)
            {
                if (sitefinitySecurityManager != null && okToUseSitefinityLogin)
                    this.doSitefintyFiveLogout();
                else
                {
                    // The name is read before SignOut so the activity log entry still names the
                    // user who is leaving.
                    var name = PermissionHelper.CurrentUserName;
                    System.Web.Security.FormsAuthentication.SignOut();
                    var myAppType = Type.GetType("Galsanex.Platform.Application.ActivityLog+App, Galsanex.Platform.Application");
                    if (myAppType != null)
                    {
                        var mi = myAppType.GetMethod("LogInsideValidHttpContext");
                        if (mi != null)
                        {
                            // The log result is not used; logout succeeds whatever the log call
                            // returns.
                            var r = mi.Invoke(null, new object[] { "Logout", string.Format("{{ \"Username\":\"{0}\" }}", name), null }) as ValidationResultCollection;
                        }
                    }
                }
            }
            else if (this.IsAuthenticated)
            {
                bool isLoggedIn = context.User.Identity.IsAuthenticated;
                resultCollection.AddResult(new ValidationResult() { ResultWarningLevel = isLoggedIn ? ValidationResult.ValidateResultWarningLevelEnum.Success : ValidationResult.ValidateResultWarningLevelEnum.Exception });
            }
            else
            {
                try
                {
                    // Both values are trimmed, and an empty result raises an exception that the
                    // catch below turns into a failure message.
                    string u = (this.Username ?? "").Trim();
                    string p = (this.Password ?? "").Trim();
                    if (string.IsNullOrEmpty(u))
                        throw new Exception("Please provide a username.");
                    if (string.IsNullOrEmpty(p))
                        throw new Exception("Please provide a password.");

                    bool okay = false;
                    if (sitefinitySecurityManager != null && okToUseSitefinityLogin)
                    {
                        okay = this.doSitefintyFiveAuthentication(u, p);
                    }
                    else
                    {
                        okay = System.Web.Security.Membership.ValidateUser(u, p);
                        if (okay)
                        {
                            var appType = Type.GetType("Galsanex.Platform.Application.WebSecurity, Galsanex.Platform.Application");
                            if (appType != null)
                            {
                                // An optional extra password check runs after membership
                                // validation. If it fails, its results are written straight away
                                // and no authentication cookie is set.
                                var mi = appType.GetMethod("GetInvalidPasswordResult");
                                if (mi != null)
                                {
                                    ValidationResultCollection vc = mi.Invoke(null, new object[] { u, p }) as ValidationResultCollection;
                                    resultCollection += vc;
                                    if (!resultCollection.WasSuccessful)
                                    {
                                        ResultConfiguration rcIP = new ResultConfiguration(resultCollection);
                                        rcIP.WriteJson(context.Response.Output);
                                        return;
                                    }
                                }
                            }
                            // The forms cookie is non-persistent (false), so it lasts only for the
                            // browser session.
                            System.Web.Security.FormsAuthentication.SetAuthCookie(u, false);

                            Galsanex.Common.Lib.Security.Cookies.SetLoginCookies(context);
                        }
                    }
                    if (!okay)
                    {
                        // The message goes on to say either that the account is locked out or that
                        // it will be locked after repeated failures, depending on the membership
                        // user's IsLockedOut flag.
                        string ddd = "Username and password were incorrect.  Please try again.";
                        System.Web.Security.MembershipUser users = System.Web.Security.Membership.GetUser(this.Username);
                        if (users != null && users.IsLockedOut)
                        {
                            ddd += "<br/>Your account has been locked out from too many failed logins.<br/>Please contact your school to unlock the account.";
                        }
                        else
                        {
                            ddd += "<br/>You account will be locked after 5 failed logins.<br/>Please retrieve your username and/or password above.";
                        }
                        throw new Exception(ddd);
                    } else
                    {
                        var myAppType = Type.GetType("Galsanex.Platform.Application.ActivityLog+App, Galsanex.Platform.Application");
                        if (myAppType != null)
                        {
                            var mi = myAppType.GetMethod("LogInsideValidHttpContext");
                            if (mi != null)
                            {
                                var r = mi.Invoke(null, new object[] { "Login", string.Format("{{ \"Username\":\"{0}\" }}", u), null }) as ValidationResultCollection;

                            }
                        }
                    }
                }
                catch (Exception e)
                {
                    // The exception is first passed through GetActualException, and only its
                    // Message reaches the client, as an exception result.
                    e = e.GetActualException();
                    resultCollection += Galsanex.Common.Lib.Validation.ValidationResultCollection.CreateException(e.Message);
                }
            }
            var result = new ResultConfiguration(resultCollection);
            result.WriteJson(context.Response.Output);
        }

        /// <summary>
        /// Authenticates through the external security API entirely by reflection: get the user
        /// manager, validate the credentials, then call AuthenticateUser with the manager's
        /// provider name. Returns false if a type or method is missing or validation fails. An
        /// "UserAlreadyLoggedIn" status throws; any other status counts as success.
        /// </summary>
        private bool doSitefintyFiveAuthentication(string Username, string Password)
        {
            Type userManager = Type.GetType("Telerik.Sitefinity.Security.UserManager, Telerik.Sitefinity");
            if (userManager != null)
            {
                var manager = userManager.GetMethod("GetManager", new Type[] { }).Invoke(null, null);
                if (manager != null)
                {
                    bool? validateUser = manager.GetType().GetMethod("ValidateUser", new Type[] { typeof(string), typeof(string) }).Invoke(manager, new object[] { Username, Password }) as bool?;
                    if (validateUser == true)
                    {
                        Type securityManager = Type.GetType("Telerik.Sitefinity.Security.SecurityManager, Telerik.Sitefinity");
                        if (securityManager != null)
                        {
                            var mi = securityManager.GetMethod("AuthenticateUser", new Type[] { typeof(string), typeof(string), typeof(string), typeof(bool) });
                            if (mi != null)
                            {
                                // The provider name is read from the manager's Provider.Name
                                // property and passed as the first AuthenticateUser argument.
                                var prop = manager.GetType().GetProperty("Provider");
                                var prop2 = prop.GetValue(manager, null);
                                var prop3 = prop2.GetType().GetProperty("Name");
                                var Provider = prop3.GetValue(prop2, null) as string;


                                var ret = mi.Invoke(null, new object[] { Provider, Username, Password, false });
                                var str = ret.ToString();
                                if (str == "UserAlreadyLoggedIn")
                                {
                                    throw new Exception("Sorry, but your user is already logged-in somewhere else.  This is a Sitefinity issue, so you must browse to /Sitefinity and switch users.");
                                }
                                return true;
                            }
                        }
                    }
                }
            }
            return false;
        }
        /// <summary>
        /// Calls the external security manager's parameterless static Logout; if the type cannot be
        /// loaded, nothing happens.
        /// </summary>
        private void doSitefintyFiveLogout()
        {
            Type securityManager = Type.GetType("Telerik.Sitefinity.Security.SecurityManager, Telerik.Sitefinity");
            if (securityManager != null)
            {
                var mi = securityManager.GetMethod("Logout", new Type[] {  });
                mi.Invoke(null, null);
            }
        }
        #endregion


        #region Static Methods

        /// <summary>
        /// Writes the JSON body telling the client that a login is required. OriginCode comes from
        /// the requested view, and the sign-up and single-sign-on flags come from client settings.
        /// </summary>
        public static void WriteRequiresSecurityResponse(HttpContext context)
        {
            ValidateParameter.EnsureObjectIsNotNull<SecurityRequestConfiguration>(context, "context", "WriteResultToResponse", true);

            var serializer = JavascriptHelper.GetFrameworkJavascriptSerializer();
            var viewString = context.Request["view"];
            string origincode = null;
            if(!string.IsNullOrEmpty(viewString))
            {
                // The "view" request value is JSON whose "View" entry is an assembly-qualified
                // type name; the view is created only to read its OriginCode.
                var obj = serializer.Deserialize<Dictionary<string, object>>(viewString);
                if(obj != null)
                {
                    var viewName = Convert.ToString(obj["View"]);
                    var viewType = Type.GetType(viewName);
                    // Only concrete ViewConfiguration subclasses are created, and
                    // Activator.CreateInstance needs a parameterless constructor.
                    if (viewType != null && !viewType.IsAbstract && typeof(ViewConfiguration).IsAssignableFrom(viewType))
                    {
                        var view = Activator.CreateInstance(viewType) as ViewConfiguration;
                        if (view != null)
                            origincode = view.OriginCode;
                    }
                }
            }


            // Each setting is read through a static GetMyValueEasy method found by name; any
            // failure, including a missing type, leaves the flag false.
            var allowaccountsignup = false;
            try
            {
                var typePerson = Type.GetType("Galsanex.Platform.Application.Person,Galsanex.Platform.Application");
                if (typePerson != null)
                {
                    var typeSetting = Type.GetType("Galsanex.Platform.Application.ClientSettings.AllowAnonymousUserSignup,Galsanex.Platform.Application");
                    if (typeSetting != null)
                    {
                        var getMethod = typeSetting.GetMethod("GetMyValueEasy");
                        if (getMethod != null)
                        {
                            allowaccountsignup = (bool)getMethod.Invoke(null,null);
                        }
                    }
                }
                
            }
            catch
            {

            }

            var disablesso4all = false;
            try
            {
                var typePerson = Type.GetType("Galsanex.Platform.Application.Person,Galsanex.Platform.Application");
                if (typePerson != null)
                {
                    var typeSetting = Type.GetType("Galsanex.Platform.Application.ClientSettings.DisableSSOFromAccountOptionsForAll,Galsanex.Platform.Application");
                    if (typeSetting != null)
                    {
                        var getMethod = typeSetting.GetMethod("GetMyValueEasy");
                        if (getMethod != null)
                        {
                            disablesso4all = (bool)getMethod.Invoke(null, null);
                        }
                    }
                }

            }
            catch
            {

            }

            string result = serializer.Serialize(new
            {
                Success = false,
                Login = true,
                Security = true,
                OriginCode = origincode,
                AllowSignUp = allowaccountsignup,
                DisableSSO = disablesso4all
            });
            // TrySkipIisCustomErrors keeps IIS from replacing this JSON body with its own error
            // page for the 402 status.
            context.Response.StatusCode = 402;
            context.Response.TrySkipIisCustomErrors = true;
            context.Response.Write(result);
        }

        /// <summary>
        /// Writes a 403 JSON body naming the denied permissionable object and its permission code;
        /// Login is false because logging in again would not help.
        /// </summary>
        public static void WriteAccessDeniedResponse(AccessDenied exception, HttpContext context)
        {
            ValidateParameter.EnsureObjectIsNotNull<SecurityRequestConfiguration>(context, "context", "WriteResultToResponse", true);

            var serializer = JavascriptHelper.GetFrameworkJavascriptSerializer();
            string result = serializer.Serialize(new
            {
                Success = false,
                Login = false,
                Security = true,
                ObjectName = exception.PermissionableName,
                ObjectCode = exception.PermissionCode
            });
            context.Response.StatusCode = 403;
            context.Response.Write(result);
        }
        #endregion
    }
}
