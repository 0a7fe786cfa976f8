/*
 * Serves as the single HTTP endpoint for the admin client. ProcessRequest checks request
 * parameters in a fixed order and hands the first one present to a matching configuration object,
 * which writes its own result to the response. Most payloads arrive as serialized strings and are
 * deserialized with the framework serializer. Actions and reactions also have separately posted
 * parameters merged in, and actions get uploaded files. Security exceptions become dedicated
 * responses, while any other failure is unwrapped, logged and returned as a failure result.
 */
using System;

using System.Web;
using System.Web.SessionState;

using System.Reflection;

using Galsanex.Framework.jQuery;
using Galsanex.Common.Lib;

using Galsanex.Common.Admin.Views;


namespace Galsanex.Common.Admin.Handlers
{
    public class GalsanexFrameworkHandler : IHttpHandler
    {
        /// <summary>
        /// Request[...] searches the query string, form, cookies and server variables, and only the
        /// first matching branch runs, so a request carrying both view and action is handled as a
        /// view. If no recognised parameter is present, nothing is written and the response is
        /// empty.
        /// </summary>
        public void ProcessRequest(HttpContext context)
        {
            try
            {
                // The inner try catches the two security exceptions first, so they get their own
                // responses and are never logged or reported as failures by the outer catch.
                try
                {
                    // Built once up front, though the framework, servertime, version and captcha
                    // branches never use it.
                    FrameworkJavascriptSerializer serializer = JavascriptHelper.GetFrameworkJavascriptSerializer();

                    // The origin code is applied to the current context before dispatch, so
                    // whichever branch runs can rely on it. When the parameter is absent, null is
                    // passed.
                    var orgCode = context.Request["OriginCode"];
                    HttpContext.Current.SetOriginCode(orgCode);

                    if (context.Request["framework"] != null)
                    {
                        WriteFrameworkScripts(context.Response);
                    }
                    else if (context.Request["servertime"] != null)
                    {
                        WriteServerTime(context.Response);
                    }
                    else if (context.Request["view"] != null)
                    {
                        string viewRequestString = context.Request["view"];
                        var viewRequest = serializer.Deserialize<ViewRequestConfiguration>(viewRequestString);
                        ProcessViewRequest(viewRequest, context);
                    }
                    else if (context.Request["action"] != null)
                    {
                        var actionRequest = serializer.Deserialize<ActionRequestConfiguration>(context.Request["action"]);
                        if (context.Request["modifiers"] != null)
                        {
                            var modifiers = serializer.Deserialize<QueryModifierConfiguration>(context.Request["modifiers"]);
                            actionRequest.Modifiers = modifiers;
                        }
                        // Parameters posted outside the action payload are combined with any
                        // inside it through Override. An empty dictionary stands in when the
                        // payload had none, so Override always receives an object.
                        if (context.Request["parameters"] != null)
                        {
                            var parameters = serializer.Deserialize<ParameterDictionary>(context.Request["parameters"]);
                            var array_params = actionRequest.Parameters ?? new ParameterDictionary();
                            actionRequest.Parameters = parameters.Override(array_params);
                        }
                        // Only actions receive uploaded files; the reaction branch below is given
                        // none.
                        actionRequest.Files = context.Request.Files;

                        ProcessActionRequest(actionRequest, context);
                    }
                    else if (context.Request["reaction"] != null)
                    {
                        var reactionRequest = serializer.Deserialize<ReactionRequestConfiguration>(context.Request["reaction"]);
                        if (context.Request["parameters"] != null)
                        {
                            var parameters = serializer.Deserialize<ParameterDictionary>(context.Request["parameters"]);
                            var array_params = reactionRequest.Parameters ?? new ParameterDictionary();
                            reactionRequest.Parameters = parameters.Override(array_params);
                        }

                        ProcessReactionRequest(reactionRequest, context);
                    }
                    else if (context.Request["picklist"] != null)
                    {
                        var pickListRequest = serializer.Deserialize<PickListRequestConfiguration>(context.Request["picklist"]);
                        ProcessPickListRequest(pickListRequest, context);
                    }
                    else if (context.Request["transaction"] != null)
                    {
                        var transactionRequest = serializer.Deserialize<TransactionRequestConfiguration>(context.Request["transaction"]);
                        ProcessTransactionRequest(transactionRequest, context);
                    }
                    else if (context.Request["security"] != null)
                    {
                        var securityRequest = serializer.Deserialize<SecurityRequestConfiguration>(context.Request["security"]);
                        // Security, ticket and poll requests write directly and skip the null
                        // checks that the public Process methods apply.
                        securityRequest.WriteResultToResponse(context);
                    }
                    else if (context.Request["ticket"] != null)
                    {
                        var ticketRequest = serializer.Deserialize<TicketRequestConfiguration>(context.Request["ticket"]);
                        ticketRequest.WriteResultToResponse(context);
                    }
                    else if (context.Request["poll"] != null)
                    {
                        var pollConfig = serializer.Deserialize<PollingRequestConfiguration>(context.Request["poll"]);
                        pollConfig.WriteResultToResponse(context);
                    }
                    else if (context.Request["version"] != null)
                    {
                        // Version and captcha take no payload; only the presence of the parameter
                        // matters.
                        var versionConfig = new VersionRequestConfiguration();
                        versionConfig.WriteResultToResponse(context);
                    }
                    else if (context.Request["captcha"] != null)
                    {
                        var captchaConfig = new CaptchaRequestConfiguration();
                        captchaConfig.WriteResultToResponse(context);
                    }
                }
                catch (RequiresSecurity)
                {
                    SecurityRequestConfiguration.WriteRequiresSecurityResponse(context);
                }
                catch (AccessDenied deniedException)
                {
                    SecurityRequestConfiguration.WriteAccessDeniedResponse(deniedException, context);
                }
            }
            catch (Exception e)
            {
                /***********************************************************
                 *  Listed below is an way to view the exceptions for assemblies 
                 *  that could not be loaded to help troubleshoot why they are
                 *  not being loaded.
                 *  
                 *  This is done for the instance of the Exception class and not
                 *  the exception type.
                 ***********************************************************/
                if (e is TargetInvocationException) e = e.GetActualException();
                // Loader messages are joined, each followed by <br/>. For two loader errors "A"
                // and "B", the new message reads "Loader Exceptions:<br/> A<br/>B<br/>", and the
                // original is kept as the inner exception.
                if (e is ReflectionTypeLoadException)
                {
                    ReflectionTypeLoadException typeLoadException = e as ReflectionTypeLoadException;
                    if (typeLoadException.LoaderExceptions.Length > 0)
                    {
                        string loaderExceptionsString = "";
                        foreach (var loaderException in typeLoadException.LoaderExceptions)
                            loaderExceptionsString += string.Format("{0}<br/>", loaderException.Message);

                        e = new Exception("Loader Exceptions:<br/> " + loaderExceptionsString, e);
                    }
                }

                // The type name is read after any wrapping, so a loader failure rebuilt above is
                // reported as System.Exception. The final message has the form "FullTypeName::
                // message".
                Type exceptionType = e.GetType();
                e = new Exception(exceptionType.FullName + ":: " + e.Message, e);

                // The fully wrapped exception is both logged and sent back as the failure
                // response.
                SystemLogger.LogException(e);
                context.Response.Write(ResultConfiguration.GetFailureResponse(e));
            }
        }
        /// <summary>
        /// Returning false tells ASP.NET not to reuse this instance for other requests.
        /// </summary>
        public bool IsReusable
        {
            get
            {
                return false;
            }
        }

        /// <summary>
        /// Each public Process method checks both arguments for null before delegating. Views
        /// serialize themselves to the response, while the other requests write a result.
        /// </summary>
        public void ProcessViewRequest(ViewRequestConfiguration request, HttpContext context)
        {
            ValidateParameter.EnsureObjectIsNotNull<GalsanexFrameworkHandler>(request, "request", "ProcessViewRequest", true);
            ValidateParameter.EnsureObjectIsNotNull<GalsanexFrameworkHandler>(context, "context", "ProcessViewRequest", true);

            request.SerializeToResponse(context);
        }

        public void ProcessActionRequest(ActionRequestConfiguration request, HttpContext context)
        {
            ValidateParameter.EnsureObjectIsNotNull<GalsanexFrameworkHandler>(request, "request", "ProcessActionRequest", true);
            ValidateParameter.EnsureObjectIsNotNull<GalsanexFrameworkHandler>(context, "context", "ProcessActionRequest", true);

            request.WriteResultToResponse(context);
        }

        public void ProcessReactionRequest(ReactionRequestConfiguration request, HttpContext context)
        {
            ValidateParameter.EnsureObjectIsNotNull<GalsanexFrameworkHandler>(request, "request", "ProcessReactionRequest", true);
            ValidateParameter.EnsureObjectIsNotNull<GalsanexFrameworkHandler>(context, "context", "ProcessReactionRequest", true);

            request.WriteResultToResponse(context);
        }

        public void ProcessPickListRequest(PickListRequestConfiguration request, HttpContext context)
        {
            ValidateParameter.EnsureObjectIsNotNull<GalsanexFrameworkHandler>(request, "request", "ProcessPickListRequest", true);
            ValidateParameter.EnsureObjectIsNotNull<GalsanexFrameworkHandler>(context, "context", "ProcessPickListRequest", true);

            request.WriteResultToResponse(context);
        }

        public void ProcessTransactionRequest(TransactionRequestConfiguration request, HttpContext context)
        {
            ValidateParameter.EnsureObjectIsNotNull<GalsanexFrameworkHandler>(request, "request", "ProcessTransactionRequest", true);
            ValidateParameter.EnsureObjectIsNotNull<GalsanexFrameworkHandler>(context, "context", "ProcessTransactionRequest", true);

            request.WriteResultToResponse(context);
        }

        private void WriteFrameworkScripts(HttpResponse response)
        {
            // The scripts go straight to the response's text writer.
            ScriptLoader.WriteScripts(response.Output);
        }

        /// <summary>
        /// If reading the client time zone throws, the server's local zone is used instead, so both
        /// offsets match and Difference is 0.
        /// </summary>
        private void WriteServerTime(HttpResponse response)
        {
            TimeZoneInfo client_timezone = TimeZoneInfo.Local;
            try { client_timezone = ClientSettings.TimeZone; } catch { }

            string systemName = RebrandingConfig.SystemName;
            string logoDirectoryUrl = RebrandingConfig.LogoDirectoryUrl;

            // Offsets are packed as hours*100+minutes, and both parts carry the sign: UTC+05:30
            // gives 530 and UTC-03:30 gives -330. With a server at -500 and a client at 530,
            // Difference is -1030.
            int offsetClient = client_timezone.GetUtcOffset(DateTime.Now).Hours * 100 + client_timezone.GetUtcOffset(DateTime.Now).Minutes;
            int offsetServer = TimeZoneInfo.Local.GetUtcOffset(DateTime.Now).Hours * 100 + TimeZoneInfo.Local.GetUtcOffset(DateTime.Now).Minutes;
            int difference = offsetServer - offsetClient;

            // Doubled braces are string.Format escapes that emit literal braces, so the output is
            // a JSON object.
            response.Write(string.Format(@"{{ ""ClientUTCOffset"": {0}, ""ServerUTCOffset"": {1}, ""Difference"": {2}, ""ClientTimeZoneDescription"": ""{3}"", ""SystemName"": ""{4}"", ""LogoDirectoryUrl"": ""{5}"" }}",
                                                offsetClient, offsetServer, difference, client_timezone.StandardName, systemName, logoDirectoryUrl));
        }

        /// <summary>
        /// Uses the same offset calculation as WriteServerTime, but writes a JavaScript assignment
        /// to $tw.serverTime and leaves out the system name and logo URL.
        /// </summary>
        private void WriteGoodServerTime(HttpResponse response)
        {
            TimeZoneInfo client_timezone = TimeZoneInfo.Local;
            try { client_timezone = ClientSettings.TimeZone; } catch { }

            int offsetClient = client_timezone.GetUtcOffset(DateTime.Now).Hours * 100 + client_timezone.GetUtcOffset(DateTime.Now).Minutes;
            int offsetServer = TimeZoneInfo.Local.GetUtcOffset(DateTime.Now).Hours * 100 + TimeZoneInfo.Local.GetUtcOffset(DateTime.Now).Minutes;
            int difference = offsetServer - offsetClient;

            response.Write(string.Format(@"$tw.serverTime = {{ ""ClientUTCOffset"": {0}, ""ServerUTCOffset"": {1}, ""Difference"": {2}, ""ClientTimeZoneDescription"": ""{3}"" }}",
                                                offsetClient, offsetServer, difference, client_timezone.StandardName));
        }

    }
}
