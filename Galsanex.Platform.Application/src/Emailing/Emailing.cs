/*
 * Reads outgoing-mail settings from the application's AppSettings. EmailOverride picks a recipient
 * address for the current environment, using the name returned by EnvironmentsConfig. The static
 * properties return the SMTP server, port, user name, password and sender address. Every accessor
 * reads configuration again on each call, so nothing is cached and the next read sees changed
 * settings. A required setting that is missing or empty raises EmailConfigException, and its
 * message names the setting key. Callers therefore meet configuration errors where the value is
 * first used.
 */
using System;
using System.Linq;

namespace Galsanex.Platform.Application.Emailing
{
    /// <summary>
    /// All members are static, so the class is used without an instance and holds no state of its
    /// own.
    /// </summary>
    public class EmailConfig
    {
        /// <summary>
        /// These constants are the AppSettings keys each accessor looks up. The literal keys
        /// repeated in the exception messages must be kept in step with them by hand.
        /// </summary>
        private const string _QAEMAILADDRESSTO = "Galsanex.Platform.Application.Objects.Environments.QAEmailAddressTo";
        private const string _DEVEMAILADDRESSTO = "Galsanex.Platform.Application.Objects.Environments.DevEmailAddressTo";
        private const string _TESTINGEMAILADDRESSTO = "Galsanex.Platform.Application.Objects.Environments.TestingEmailAddressTo";
        private const string _SERVER = "Galsanex.SMTPServer";
        private const string _PORT = "Galsanex.SMTPPort";
        private const string _USERNAME = "Galsanex.SMTPUsername";
        private const string _PASSWORD = "Galsanex.SMTPPassword";
        private const string _FROM = "Galsanex.Platform.Application.Objects.Environments.OverrideEmailAddressFrom";

        /// <summary>
        /// Returns the address that replaces real recipients outside production, or null when no
        /// replacement applies. Production, an empty name and any unrecognized name all give null.
        /// The comparisons use == and are case-sensitive, so "dev" falls through to null while
        /// "Dev" reads the Dev key. The three recognized environments each require their key, and
        /// throw if it is empty rather than silently sending to real recipients.
        /// </summary>
        public static string EmailOverride()
        {
            string Environment = Environments.EnvironmentsConfig.Environment;
            // EnvironmentsConfig already maps an empty setting to "Production". This check only
            // covers a null or empty result reaching here.
            if (string.IsNullOrEmpty(Environment) || Environment == "Production")
            {
                return null;
            }
            else if (Environment == "Dev")
            {
                string DevEmailAddress = System.Configuration.ConfigurationManager.AppSettings[_DEVEMAILADDRESSTO];
                if (string.IsNullOrEmpty(DevEmailAddress)) throw new EmailConfigException("The DevEmailAddress is not set!  Please set it in AppSettings before continuing.  (Galsanex.Platform.Application.Objects.Environments.DevEmailAddressTo)");
                return DevEmailAddress;
            }
            else if (Environment == "QA")
            {
                string QAEmailAddress = System.Configuration.ConfigurationManager.AppSettings[_QAEMAILADDRESSTO];
                if (string.IsNullOrEmpty(QAEmailAddress)) throw new EmailConfigException("The QAEmailAddress is not set!  Please set it in AppSettings before continuing.  (Galsanex.Platform.Application.Objects.Environments.QAEmailAddressTo)");
                return QAEmailAddress;
            }
            else if (Environment == "Testing")
            {
                string TestEmailAddress = System.Configuration.ConfigurationManager.AppSettings[_TESTINGEMAILADDRESSTO];
                if (string.IsNullOrEmpty(TestEmailAddress)) throw new EmailConfigException("The TestingEmailAddressTo is not set!  Please set it in AppSettings before continuing.  (Galsanex.Platform.Application.Objects.Environments.TestingEmailAddressTo)");
                return TestEmailAddress;
            }
            else return null;
        }

        /// <summary>
        /// Re-read on each get; an empty or absent value throws instead of returning null.
        /// </summary>
        public static string Server
        {
            get
            {
                string Server = System.Configuration.ConfigurationManager.AppSettings[_SERVER];
                if (string.IsNullOrEmpty(Server)) throw new EmailConfigException("The SMTPServer is not set!  Please set it in AppSettings before continuing.  (Galsanex.SMTPServer)");
                return Server;
            }
        }

        /// <summary>
        /// A missing value throws, but a value that is present and not numeric returns null without
        /// an exception. For example, "25" gives 25, while "abc" gives null. Callers must handle
        /// null separately from the throwing case.
        /// </summary>
        public static int? Port
        {
            get
            {
                string p = System.Configuration.ConfigurationManager.AppSettings[_PORT];
                if (string.IsNullOrEmpty(p)) throw new EmailConfigException("The SMTPPort is not set!  Please set it in AppSettings before continuing.  (Galsanex.SMTPPort)");
                int attemptPort = 0;
                if (int.TryParse(p, out attemptPort))
                {
                    return attemptPort;
                }
                return null;
            }
        }

        /// <summary>
        /// Username, Password and From follow the same pattern as Server: read on each get, and
        /// throw when missing or empty.
        /// </summary>
        public static string Username
        {
            get
            {
                string uname = System.Configuration.ConfigurationManager.AppSettings[_USERNAME];
                if (string.IsNullOrEmpty(uname)) throw new EmailConfigException("The SMTPUsername is not set!  Please set it in AppSettings before continuing.  (Galsanex.SMTPUsername)");
                return uname;
            }
        }

        public static string Password
        {
            get
            {
                string pass = System.Configuration.ConfigurationManager.AppSettings[_PASSWORD];
                if (string.IsNullOrEmpty(pass)) throw new EmailConfigException("The SMTPPassword is not set!  Please set it in AppSettings before continuing.  (Galsanex.SMTPPassword)");
                return pass;
            }
        }

        public static string From
        {
            get
            {
                string from = System.Configuration.ConfigurationManager.AppSettings[_FROM];
                if (string.IsNullOrEmpty(from)) throw new EmailConfigException("The OverrideEmailAddressFrom is not set!  Please set it in AppSettings before continuing.  (Galsanex.Platform.Application.Objects.Environments.OverrideEmailAddressFrom)");
                return from;
            }
        }

    }


    /// <summary>
    /// Used for every missing-setting failure in EmailConfig. Catching this type separates
    /// configuration problems from other errors.
    /// </summary>
    public class EmailConfigException : Exception
    {
        public EmailConfigException(string message) : base(message) { }
    }

}
