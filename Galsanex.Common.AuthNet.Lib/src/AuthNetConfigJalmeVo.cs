/*
 * Supplies the credentials and switches for the JalmeVo merchant account, which Actions and
 * TransactionReportingActions use when their UseJalmeVoAuthnet flag is set. No value is cached,
 * and every getter falls back instead of failing. The login and transaction key fall back to fixed
 * strings chosen by AuthNetConfig.IsTestingSite, while SolutionID follows AuthNetConfig.TestMode
 * alone. The Allow flags default to true, the uncertain-report flag to false and AVSLevel to
 * "zipcode"; HasJalmeVoAuthorizeNET tells whether the account itself is configured.
 */
using System;
using System.Configuration;


namespace Galsanex.Common.AuthNet.Lib
{
	/// <summary>
	/// Settings for the central (JalmeVo) merchant account, read on every access from appSettings.
	/// </summary>
	public class AuthNetConfigJalmeVo
	{
        /// <summary>
        /// These are the appSettings key names each getter looks up.
        /// </summary>
        private const string _API_KEY = "Galsanex.Common.AuthNet.Lib.JalmeVo.ApiLogin";
        private const string _SOLUTIONID_KEY = "Galsanex.Common.AuthNet.Lib.JalmeVo.SolutionID";
        private const string _TRANSACTION_KEY = "Galsanex.Common.AuthNet.Lib.JalmeVo.TransactionKey";

        private const string _Uncertains_are_errors = "Galsanex.Common.AuthNet.Lib.JalmeVo.ReportUncertainOnNightlyEmailAsErrors";

        private const string _AllowCreditCards = "Galsanex.Common.AuthNet.Lib.JalmeVo.AllowCreditCards";
        private const string _AllowEChecks = "Galsanex.Common.AuthNet.Lib.JalmeVo.AllowEChecks";
        private const string _AllowRecurBilling = "Galsanex.Common.AuthNet.Lib.JalmeVo.AllowRecurBilling";

        private const string _AVSLevel = "Galsanex.Common.AuthNet.Lib.JalmeVo.AVSLevel";

        /// <summary>
        /// Determines whether the current client has been configured for using JalmeVo Authorize.NET, too.
        /// </summary>
        public static bool HasJalmeVoAuthorizeNET
        {
            // Reads the raw settings rather than ApiLogin and TransactionKey, which fall back to
            // placeholder values when nothing is configured.
            get
            {
                try
                {
                    // Both settings must be non-empty; a login without a key, or a key without a
                    // login, counts as not configured.
                    var is_defined = !string.IsNullOrEmpty(ConfigurationManager.AppSettings[_API_KEY]) && !string.IsNullOrEmpty(ConfigurationManager.AppSettings[_TRANSACTION_KEY]);

                    return is_defined;
                }
                catch (Exception)
                {
                    return false;
                }
            }
        }

        /// <summary>
        /// Gets the API login.
        /// </summary>
        /// <value>The API login.</value>
        public static string ApiLogin
        {
            get
            {
                //  For testing sites, the sandbox api login is returned when none is configured.
                var apiLogin = ConfigurationManager.AppSettings[_API_KEY];

                // An empty login falls back by AuthNetConfig.IsTestingSite, not TestMode, so a
                // testing site gets the sandbox string whatever TestMode says.
                if (string.IsNullOrEmpty(apiLogin))
                {
                    apiLogin = !AuthNetConfig.IsTestingSite ? "YOUR_API_LOGIN_ID" : "YOUR_SANDBOX_API_LOGIN_ID";
                }

                return apiLogin;
            }
        }

        public static string SolutionID
        {
            get
            {
                // Configuration is not consulted: the sandbox value is returned when
                // AuthNetConfig.TestMode is on and the other value otherwise.
                return AuthNetConfig.TestMode ? "YOUR_SANDBOX_SOLUTION_ID" : "YOUR_SOLUTION_ID";
            }
        }


        public static string TransactionKey
        {
            get
            {
                try
                {
                    //Get the transaction key from the .config file, but of course we'll override that for testing
                    //sites so that our sandbox account key is used  inside the createTransactionRequest.
                    string val = ConfigurationManager.AppSettings[_TRANSACTION_KEY];

                    if (string.IsNullOrEmpty(val))
                    {
                        val = !AuthNetConfig.IsTestingSite ? "YOUR_TRANSACTION_KEY" : "YOUR_SANDBOX_TRANSACTION_KEY";
                    }
                    

                    return val;
                }
                catch
                {
                    // Any failure while reading the key returns null rather than one of the
                    // fallback strings.
                    return null;
                }
            }
        }

        public static bool ReportUncertainOnNightlyEmailAsErrors
        {
            get
            {
                try
                {
                    var val = ConfigurationManager.AppSettings[_Uncertains_are_errors];
                    // Convert.ToBoolean returns false for a null setting and accepts "true" or
                    // "false" in any case. It throws on other text such as "yes", which the catch
                    // also turns into false.
                    var result = Convert.ToBoolean(val);

                    return result;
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
                    var val = ConfigurationManager.AppSettings[_AllowCreditCards];
                    // An absent setting means allowed and "false" disables it. Unparsable text
                    // such as "no" or "" throws and is caught, so it leaves the option allowed.
                    // AllowEChecks and AllowRecurBilling follow the same rule.
                    if (val == null)
                        return true;

                    return Convert.ToBoolean(val);
                }
                catch
                {
                    return true;
                }
            }
        }

        public static bool AllowEChecks
        {
            get
            {
                try
                {
                    var val = ConfigurationManager.AppSettings[_AllowEChecks];

                    if (val == null)
                        return true;

                    return Convert.ToBoolean(val);
                }
                catch
                {
                    return true;
                }
            }
        }
        
        public static bool AllowRecurBilling
        {
            get
            {
                try
                {
                    var val = ConfigurationManager.AppSettings[_AllowRecurBilling];

                    if (val == null)
                        return true;

                    return Convert.ToBoolean(val);
                }
                catch
                {
                    return true;
                }
            }
        }


        public static string AVSLevel
        {
            get
            {
                try
                {
                    var val = ConfigurationManager.AppSettings[_AVSLevel];

                    // A null or empty setting gives "zipcode"; any other text is returned as it
                    // is.
                    if (string.IsNullOrEmpty(val))
                        return "zipcode";

                    return val;
                }
                catch
                {
                    return "zipcode";
                }
            }
        }
    }
}
