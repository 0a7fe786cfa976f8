/*
 * Reads Authorize.Net settings from appSettings and builds the library's gateways and API requests
 * from them. Most settings fall back to IsTestingSite, which treats hosts starting with
 * "testing-", localhost, or the absence of a current request as testing. ApiLogin, TransactionKey
 * and TestMode together feed every gateway factory and MerchantDetails. With the default
 * credentials, a production host with no login configured fails when a gateway is created, while a
 * missing transaction key surfaces as null. An optional flag switches the credentials to
 * AuthNetConfigJalmeVo, but test or live mode still comes from this class.
 */
using AuthorizeNet;
using AuthorizeNet.Api.Contracts.V1;
using AuthorizeNet.Api.Controllers;
using AuthorizeNet.Api.Controllers.Bases;
using System;
using System.Configuration;
using System.Web;
using Galsanex.Common.Lib.Helpers;

namespace Galsanex.Common.AuthNet.Lib
{
    public class AuthNetConfig
    {
        const string _API_KEY = "Galsanex.Common.AuthNet.Lib.ApiLogin";
        const string _SOLUTIONID_KEY = "Galsanex.Common.AuthNet.Lib.SolutionID";
        const string _TRANSACTION_KEY = "Galsanex.Common.AuthNet.Lib.TransactionKey";
        const string _TEST_MODE = "Galsanex.Common.AuthNet.Lib.TestMode";
        const string _Uncertains_are_errors = "Galsanex.Common.AuthNet.Lib.ReportUncertainOnNightlyEmailAsErrors";
        const string _AllowCreditCards = "Galsanex.Common.AuthNet.Lib.AllowCreditCards";
        const string _AllowEChecks = "Galsanex.Common.AuthNet.Lib.AllowEChecks";
        const string _AllowRecurBilling = "Galsanex.Common.AuthNet.Lib.AllowRecurBilling";
        const string _AVSLevel = "Galsanex.Common.AuthNet.Lib.AVSLevel";
        
        public static bool IsTestingSite
        {
            get
            {
                // Defaults to true, so code running outside a web request (no HttpContext) counts
                // as a testing site.
                var result = true;
                var cx = HttpContext.Current;
                if (cx != null)
                {
                    var req = cx.Request;
                    if (req != null)
                        result = req.Url.Host.StartsWith("testing-") || req.Url.Host.Equals("localhost");
                }
                return result;
            }
        }

        public static bool HasAuthorizeNET
        {
            get
            {
                try
                {
                    // ApiLogin throws on a production host without a configured login, and the
                    // catch turns that into false. TransactionKey returns null instead of
                    // throwing, which IsNullOrEmpty also rejects.
                    return !string.IsNullOrEmpty(ApiLogin) && !string.IsNullOrEmpty(TransactionKey);
                }
                catch (Exception)
                {
                    return false;
                }
                
            }
        }
        
        public static string ApiLogin 
        { 
            get 
            {
                string ApiLogin = ConfigurationManager.AppSettings[_API_KEY];
                if (string.IsNullOrEmpty(ApiLogin))
                {
                    // Only testing sites get the built-in sandbox login; elsewhere a missing
                    // setting is an error rather than a silent fallback.
                    if (IsTestingSite) //TEST LOGIN ID
                        ApiLogin = "YOUR_SANDBOX_API_LOGIN_ID";
                    else
                    {
                        ApiLogin = null;
                        throw new System.Exception("The Authorize.NET login (school) is unknown.  Please set it before running payments.");
                    }
                }
                return ApiLogin;
            } 
        }
        
        public static string SolutionID 
        { 
            get 
            {
                // Chosen by TestMode, not IsTestingSite, so a configured TestMode value also
                // switches the solution ID.
                return TestMode ? "YOUR_SANDBOX_SOLUTION_ID" : "YOUR_SOLUTION_ID";
            } 
        }

        public static string TransactionKey
        {
            get
            {
                try
                {
                    string TransactionKey = ConfigurationManager.AppSettings[_TRANSACTION_KEY];
                    if (string.IsNullOrEmpty(TransactionKey))
                    {
                        if (IsTestingSite) //TEST TRANSACTION KEY
                            TransactionKey = "YOUR_SANDBOX_TRANSACTION_KEY";
                        else
                        {
                            TransactionKey = null;
                            // This throw is caught just below, so on a production host without a
                            // key callers get null rather than an exception.
                            throw new System.Exception("The Authorize.NET transaction key is unknown.  Please set it before running payments.");
                        }
                    }
                    return TransactionKey;
                }
                catch
                {
                    return null;
                }
            }
        }

        public static bool TestMode
        {
            get
            {
                // An explicit TestMode setting overrides the host check. A value Convert.ToBoolean
                // cannot parse (anything but true or false, in any case) falls back to
                // IsTestingSite.
                var testMode = IsTestingSite;
                try
                {
                    string testModeConfig = ConfigurationManager.AppSettings[_TEST_MODE];
                    if (!string.IsNullOrEmpty(testModeConfig))
                    {
                        testMode = Convert.ToBoolean(testModeConfig);
                    }
                }
                catch
                {
                    return IsTestingSite;
                }
                return testMode;
            }
        }

        public static bool ReportUncertainOnNightlyEmailAsErrors
        {
            get
            {
                try
                {
                    var config = ConfigurationManager.AppSettings[_Uncertains_are_errors];
                    // Convert.ToBoolean returns false for a missing (null) setting, so this stays
                    // off unless set to true.
                    return Convert.ToBoolean(config);
                }
                catch
                {
                    return false;
                }
            }
        }

        public static bool AllowCreditCards
        {
            get
            {
                try
                {
                    var config = ConfigurationManager.AppSettings[_AllowCreditCards];
                    // A missing setting enables credit cards only on testing sites, and an
                    // unparsable value falls back the same way.
                    if (config == null) return IsTestingSite;
                    return Convert.ToBoolean(config);
                }
                catch
                {
                    return IsTestingSite;
                }
            }
        }

        public static bool AllowEChecks
        {
            get
            {
                try
                {
                    var config = ConfigurationManager.AppSettings[_AllowEChecks];
                    // Same rule as AllowCreditCards: a missing or unparsable value means enabled
                    // only on testing sites.
                    if (config == null) return IsTestingSite;
                    return Convert.ToBoolean(config);
                }
                catch
                {
                    return IsTestingSite;
                }
            }
        }

        public static bool AllowRecurBilling
        {
            get
            {
                try
                {
                    var config = ConfigurationManager.AppSettings[_AllowRecurBilling];
                    // Same fallback as the other Allow settings: missing or unparsable means
                    // IsTestingSite.
                    if (config == null) return IsTestingSite;
                    return Convert.ToBoolean(config);
                }
                catch
                {
                    return IsTestingSite;
                }
            }
        }

        public static string AVSLevel
        {
            get
            {
                try
                {
                    var level = ConfigurationManager.AppSettings[_AVSLevel];
                    // An empty or missing value falls back to zipcode; any other text is returned
                    // unchecked.
                    if (string.IsNullOrEmpty(level)) return "zipcode";
                    return level;
                }
                catch
                {
                    return "zipcode";
                }
            }
        }

        public static string BuildDate(int? Month, int? Year)
        {
            // Formats a two-digit month followed by a four-digit year, so month 3 and year 24 give
            // "030024". A null part formats as empty text.
            return string.Format("{0:00}{1:0000}", Month, Year);
        }

        public static AuthorizeNet.Gateway GetGateway(bool UseJalmeVoAuthnet = false)
        { 
            AuthorizeNet.Gateway gw = null;
            // The flag only swaps the credentials; TestMode still comes from this class in both
            // branches.
            if (UseJalmeVoAuthnet)
                gw = new AuthorizeNet.Gateway(AuthNetConfigJalmeVo.ApiLogin, AuthNetConfigJalmeVo.TransactionKey, AuthNetConfig.TestMode);
            else
                gw = new AuthorizeNet.Gateway(AuthNetConfig.ApiLogin, AuthNetConfig.TransactionKey, AuthNetConfig.TestMode);
            
            
            return gw;
        }

        public static AuthorizeNet.SubscriptionGateway GetSubscriptionGateway(bool UseJalmeVoAuthnet = false)
        {
            // The subscription, reporting and customer gateways take a ServiceMode, which is
            // mapped here from TestMode.
            ServiceMode mode = TestMode ? ServiceMode.Test :  ServiceMode.Live;
            AuthorizeNet.SubscriptionGateway sub = null;
            if (UseJalmeVoAuthnet)
                sub = new AuthorizeNet.SubscriptionGateway(AuthNetConfigJalmeVo.ApiLogin, AuthNetConfigJalmeVo.TransactionKey, mode);
            else
                sub = new AuthorizeNet.SubscriptionGateway(AuthNetConfig.ApiLogin, AuthNetConfig.TransactionKey, mode);
            
            return sub;
        }

        public static AuthorizeNet.ReportingGateway GetReportingGateway(bool UseJalmeVoAuthnet = false)
        {
            ServiceMode mode = TestMode ? ServiceMode.Test : ServiceMode.Live;
            AuthorizeNet.ReportingGateway rg = null;
            if (UseJalmeVoAuthnet)
                rg = new AuthorizeNet.ReportingGateway(AuthNetConfigJalmeVo.ApiLogin, AuthNetConfigJalmeVo.TransactionKey, mode);
            else
                rg = new AuthorizeNet.ReportingGateway(AuthNetConfig.ApiLogin, AuthNetConfig.TransactionKey, mode);
                
            
            return rg;
        }

        public static AuthorizeNet.CustomerGateway GetCustomerGateway(bool UseJalmeVoAuthnet = false)
        {
            ServiceMode mode = TestMode ? ServiceMode.Test : ServiceMode.Live;
            AuthorizeNet.CustomerGateway cg = null;
            if (UseJalmeVoAuthnet)
            {
                cg = new AuthorizeNet.CustomerGateway(AuthNetConfigJalmeVo.ApiLogin, AuthNetConfigJalmeVo.TransactionKey, mode);
            }
            else
                cg = new AuthorizeNet.CustomerGateway(AuthNetConfig.ApiLogin, AuthNetConfig.TransactionKey, mode);
            
            return cg;
        }

        public static string DerivePropertyName(string error)
        {
            // Parses messages shaped like "Error processing request: CODE - ... Schema.xsd:TOKEN'
            // element". For "Error processing request: E00003 - x Schema.xsd:cardNumber' element",
            // the code is E00003 and the token is cardNumber. The result is the token, reworded by
            // TextHelper, followed by " is not valid.".
            string codePreamble = "Error processing request: ";
            int codeStartIndex = error.IndexOf(codePreamble);
            int codeEndIndex = error.IndexOf(" - ");
            // Null means the text lacks that shape. It is also returned when a closing marker
            // appears before its preamble.
            if (codeStartIndex < 0 || codeEndIndex < 0) return null;
            codeStartIndex += codePreamble.Length;
            if (codeEndIndex < codeStartIndex) return null;
            string errorCode = error.Substring(codeStartIndex, codeEndIndex - codeStartIndex);

            string invalidTokenPreamble = "Schema.xsd:";
            int tokenStartIndex = error.IndexOf(invalidTokenPreamble);
            int tokenEndIndex = error.IndexOf("' element");
            if (tokenStartIndex < 0 || tokenEndIndex < 0) return null;
            tokenStartIndex += invalidTokenPreamble.Length;
            if (tokenEndIndex < tokenStartIndex) return null;
            string invalidToken = error.Substring(tokenStartIndex, tokenEndIndex - tokenStartIndex);

            if (string.IsNullOrEmpty(errorCode) || string.IsNullOrEmpty(invalidToken)) return null;

            // Codes other than E00003 and E00016 return an empty string, not null, so callers can
            // tell a parsed but unrecognized error from an unparsable one.
            string message = "";
            string propertyName = TextHelper.ToCapitalizeWords(TextHelper.GetNicePropertyName(invalidToken));
            if (errorCode == "E00003" || errorCode == "E00016")
            {
                message = string.Format("{0} is not valid.", propertyName);
            }

            return message;
        }

        public static getMerchantDetailsResponse MerchantDetails()
        {
            // RunEnvironment and MerchantAuthentication are static on ApiOperationBase, so they
            // must be set before Execute. They are shared with any other request that goes through
            // that base.
            if (TestMode)
                ApiOperationBase<ANetApiRequest, ANetApiResponse>.RunEnvironment = AuthorizeNet.Environment.SANDBOX;
            else
                ApiOperationBase<ANetApiRequest, ANetApiResponse>.RunEnvironment = AuthorizeNet.Environment.PRODUCTION;
            
            // ApiLogin may throw here on a production host without a login, while a null
            // TransactionKey is passed through as is.
            ApiOperationBase<ANetApiRequest, ANetApiResponse>.MerchantAuthentication = new merchantAuthenticationType()
            {
                name = AuthNetConfig.ApiLogin,
                ItemElementName = ItemChoiceType.transactionKey,
                Item = AuthNetConfig.TransactionKey
            };


            getMerchantDetailsRequest request = new getMerchantDetailsRequest();
            getMerchantDetailsController controller = new getMerchantDetailsController(request);

            controller.Execute();

            // Execute has already sent the request; this returns the response as the library
            // parsed it, without checking its result code.
            return controller.GetApiResponse();
        }
    }
}
