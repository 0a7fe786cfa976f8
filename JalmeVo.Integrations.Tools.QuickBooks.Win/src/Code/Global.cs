/*
 * Holds the integration's process-wide state: a static holder exposes one shared instance each of
 * the JalmeVo and QuickBooks connection settings, the JalmeVo account mappings, the QBXML version,
 * an object-search component and a timer. The settings classes read their values from the
 * application's user Settings in Load and write them back in Save, which then reloads the shared
 * instance so later readers see the persisted values. Account mappings come from a POST to the
 * "integrationmappings" API and are looked up by external title afterwards, so Load must run
 * before any lookup. Problems are reported to the user through message boxes rather than
 * exceptions.
 */
using JalmeVo.Integrations.Tools.QuickBooks.Win.Code;
using JalmeVo.Integrations.Tools.QuickBooks.Win.Properties;
using Newtonsoft.Json;
using RestSharp;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Windows.Forms;
using Galsanex.Common.Lib.Validation;
using System.Timers;

namespace JalmeVo.Integrations.Tools.QuickBooks.Win.Code
{
    /// <summary>
    /// Static holder for shared instances; each setter swaps the whole object, so code that kept a
    /// reference to the earlier instance goes on using the old one.
    /// </summary>
    static class Global
    {
        private static BsSyncSettings _bsSyncSettings = new BsSyncSettings();
        public static BsSyncSettings bsSyncSettings
        {
            get
            {
                return _bsSyncSettings;
            }
            set
            {
                _bsSyncSettings = value;
            }
        }

        private static QbSyncSettings _qbSyncSettings = new QbSyncSettings();
        public static QbSyncSettings qbSyncSettings
        {
            get
            {
                return _qbSyncSettings;
            }
            set
            {
                _qbSyncSettings = value;
            }
        }

        private static BsAccountMappings _bsAccountMappings = new BsAccountMappings();
        public static BsAccountMappings bsAccountMappings
        {
            get
            {
                return _bsAccountMappings;
            }
            set
            {
                _bsAccountMappings = value;
            }
        }

        private static QbXmlVersion _qbXmlVersion = new QbXmlVersion();
        public static QbXmlVersion qbXmlVersion
        {
            get
            {
                return _qbXmlVersion;
            }
            set
            {
                _qbXmlVersion = value;
            }
        }

        /// <summary>
        /// Created once with a parameterless constructor when the class is first touched; no search
        /// settings are applied here.
        /// </summary>
        private static nsoftware.InQB.Objsearch _qbObjSearch = new nsoftware.InQB.Objsearch();
        public static nsoftware.InQB.Objsearch qbObjSearch
        {
            get
            {
                return _qbObjSearch;
            }
            set
            {
                _qbObjSearch = value;
            }
        }

        /// <summary>
        /// Created with default settings; nothing here sets its interval, attaches a handler or
        /// starts it.
        /// </summary>
        private static System.Timers.Timer _keepQbAliveTimer = new System.Timers.Timer();
        public static System.Timers.Timer keepQbAliveTimer
        {
            get
            {
                return _keepQbAliveTimer;
            }
            set
            {
                _keepQbAliveTimer = value;
            }
        }
    }

    /// <summary>
    /// Records which QBXML version to use; highestVersion stays null until Load runs.
    /// </summary>
    public class QbXmlVersion
    {
        public String highestVersion { get; set; }
        public void Load()
        {
            nsoftware.InQB.Account qbCheck = new nsoftware.InQB.Account();
            String configVersion = Helper.GetConfig(qbCheck, "GetHighestVersion");
            // A non-empty value from Helper.GetConfig for "GetHighestVersion" wins; only when that
            // returns null or "" is the component's own QBXMLVersion used.
            String version = (!String.IsNullOrEmpty(configVersion) ? configVersion : qbCheck.QBXMLVersion);

            highestVersion = version;
        }
    }

    /// <summary>
    /// Caches the JalmeVo mappings for the QUICKBOOKS_DESKTOP integration; accountMappings is null
    /// until a Load call gets an OK response.
    /// </summary>
    public class BsAccountMappings
    {
        public List<Helper.SyncItem> accountMappings { get; set; }

        /// <summary>
        /// Keeps the last request parameters, typed as Object so it can be handed straight to
        /// Helper.CallAPI.
        /// </summary>
        public Object ParameterClass { get; set; }
        
        public void Load()
        {
            // Define and build parameter class
            Galsanex.Platform.Web.Api.GetIntegrationMappings.Parameters Parameters = new Galsanex.Platform.Web.Api.GetIntegrationMappings.Parameters();
            // An empty Search and a null ObjectID are sent, asking for the integration's mappings
            // without a filter.
            Parameters.IntegrationCode = "QUICKBOOKS_DESKTOP";
            Parameters.Search = "";
            Parameters.ObjectID = null;
            ParameterClass = Parameters;

            // CALL API
            var response = Helper.CallAPI("integrationmappings", Method.POST, "", null, ParameterClass, "", "");
            
            // IF STATUS IS ok
            if (response.StatusCode == HttpStatusCode.OK)
            {
                // DESERIALIZE STRING RESPONSE TO OBJECT
                List<Helper.SyncItem> mappings = JsonConvert.DeserializeObject<List<Helper.SyncItem>>(response.Content);
                // Entries with a null or empty MappingExternalTitle are dropped, since lookups
                // match on that title and could never reach them; on any non-OK status the
                // previous list, possibly null, is kept.
                accountMappings = (mappings.Where(x => !String.IsNullOrEmpty(x.MappingExternalTitle)).ToList());
            }
        }

        /// <summary>
        /// Returns the first mapping whose title matches exactly (case-sensitive), or null when
        /// none matches; if mappings were never loaded it also warns the user and returns null.
        /// </summary>
        public Helper.SyncItem GetMappingByName(String mappingName)
        {
            if (accountMappings != null)
            {
                Helper.SyncItem mapping = accountMappings.Where(x => x.MappingExternalTitle == mappingName).FirstOrDefault();

                return mapping;
            } else
            {
                MessageBox.Show("Unable to read Account Mappings from JalmeVo");
                return null;
            }
        }

        public String GetMappingValueByName(String mappingName)
        {
            if (accountMappings != null)
            {
                Helper.SyncItem mapping = accountMappings.Where(x => x.MappingExternalTitle == mappingName).FirstOrDefault();

                // The null-conditional gives null when no title matches, so callers get null for
                // "no such mapping" but "" when the list was never loaded.
                string mappingValue = mapping?.MappingExternalValue;

                return mappingValue;
            }
            else
            {
                MessageBox.Show("Unable to read Account Mappings from JalmeVo");
                return "";
            }
        }

    }

    /// <summary>
    /// JalmeVo connection settings, filled from Settings.Default by Load and written back only by a
    /// successful Save.
    /// </summary>
    public class BsSyncSettings
    {
        // Instance that Integration will be connecting to
        public String BsHost { get; set; }

        // Username and Password used to generate the Base64 Authorization key
        public String BsUsername { get; set; }
        public String BsPassword { get; set; }
        /// <summary>
        /// Stored value checked against Helper.GetAuthentication(BsUsername, BsPassword) on Save.
        /// </summary>
        public String BsAuthorization { get; set; }

        public Boolean BsVerified { get; set; }

        /// <summary>
        /// Load always resets this to false; nothing in this file sets it to true.
        /// </summary>
        public Boolean Unlocked { get; set; }

        public bool ShowDebug { get; set; }

        public void Load()
        {
            // Load Settings
            BsHost = Settings.Default["BsHost"].ToString();
            BsUsername = Settings.Default["BsUsername"].ToString();
            // Password and authorization are stored in their protected form and passed through
            // Helper.UnprotectSetting here, the counterpart of Helper.ProtectSetting in Save.
            BsPassword = Helper.UnprotectSetting(Settings.Default["BsPassword"].ToString());
            BsAuthorization = Helper.UnprotectSetting(Settings.Default["BsAuthorization"].ToString());
            Unlocked = false;

            try
            {
                // A missing value counts as unverified; a value that Boolean.Parse rejects
                // (anything other than "True" or "False", case-insensitive) is shown to the user
                // and also leaves BsVerified false.
                Object isVerifiedObject = Settings.Default["BsVerified"];
                if (isVerifiedObject == null)
                {
                    BsVerified = false;
                }
                else
                {
                    BsVerified = Boolean.Parse(isVerifiedObject.ToString());
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
                BsVerified = false;
            }
            
        }

        /// <summary>
        /// Persists the settings only when IsValid is true and the stored authorization already
        /// matches the one built from the current username and password.
        /// </summary>
        public void Save(Boolean IsValid)
        {
            String authorization = Helper.GetAuthentication(BsUsername, BsPassword);

            Boolean continueOn = true;
            // If the stored authorization doesn't match the given credentials, offer to update it.
            if (authorization != BsAuthorization)
            {
                DialogResult dialogResult = MessageBox.Show("The Authorization sent is is not valid. Would you like to update it with a valid version?", "Invalid Authorization. Update it?", MessageBoxButtons.YesNo);
                if (dialogResult == DialogResult.Yes)
                {
                    BsAuthorization = authorization;
                }
                // A mismatch blocks this save even if the user accepts the update, so accepting
                // only corrects BsAuthorization in memory and a second Save call is needed to
                // persist it.
                continueOn = false;
            }

            if (IsValid && continueOn)
            {
                Settings.Default["BsHost"] = BsHost;                
                Settings.Default["BsUsername"] = BsUsername;
                Settings.Default["BsPassword"] = Helper.ProtectSetting(BsPassword);
                Settings.Default["BsAuthorization"] = Helper.ProtectSetting(BsAuthorization);
                // Written as a Boolean, which Load later reads back through ToString and
                // Boolean.Parse.
                Settings.Default["BsVerified"] = IsValid;

                Settings.Default.Save();
                // Reloads the shared instance from the just-saved Settings, which also resets
                // Unlocked to false on it.
                Global.bsSyncSettings.Load();
            }
            else
            {
                MessageBox.Show("Settings were NOT saved.", "Setting Not Saved", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        public void Display()
        {
            String message = String.Format("SETTINGS:\r\n\r\nHost: {0}\r\nUsername: {1}\r\nPassword: {2}\r\nAuthorization: {3}\r\nVerified: {4}", BsHost, BsUsername, BsPassword, BsAuthorization, BsVerified);
            MessageBox.Show(message, "Here are the settings for the given instance:");
        }
    }

    /// <summary>
    /// QuickBooks connection settings, loaded from and saved to Settings.Default like the JalmeVo
    /// settings but with no authorization check.
    /// </summary>
    public class QbSyncSettings
    {
        // Instance that Integration will be connecting to
        public String QbHost { get; set; }
        public String QbUsername { get; set; }
        public String QbPassword { get; set; }
        public String QbFilePath { get; set; }
        public Boolean QbVerified { get; set; }

        public void Load()
        {
            // Load Settings
            QbHost = Settings.Default["QbHost"].ToString();
            QbUsername = Settings.Default["QbUsername"].ToString();
            QbPassword = Helper.UnprotectSetting(Settings.Default["QbPassword"].ToString());
            // The null-conditional lets a missing QbFilePath setting load as null rather than
            // throw.
            String qbPath = Settings.Default["QbFilePath"]?.ToString();
            if(!String.IsNullOrEmpty(qbPath))
            {
                // A path that Helper.CheckQbFile rejects only triggers a warning; it is still
                // assigned below so the user can see and correct it.
                if(!Helper.CheckQbFile(qbPath))
                {
                    MessageBox.Show("Unable to locate the QuickBooks file on disk:\r\n" + qbPath);
                }
            }
            QbFilePath = qbPath;
            

            try
            {
                // Same rule as for BsVerified: missing means false, and an unparseable value is
                // reported and treated as false.
                Object isVerifiedObject = Settings.Default["QbVerified"];
                if (isVerifiedObject == null)
                {
                    QbVerified = false;
                }
                else
                {
                    QbVerified = Boolean.Parse(isVerifiedObject.ToString());
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
                QbVerified = false;
            }
        }

        /// <summary>
        /// Writes all fields only when IsValid is true; otherwise nothing is stored and the user is
        /// told so.
        /// </summary>
        public void Save(Boolean IsValid)
        {
            if (IsValid)
            {
                Settings.Default["QbHost"] = QbHost;
                Settings.Default["QbUsername"] = QbUsername;
                Settings.Default["QbPassword"] = Helper.ProtectSetting(QbPassword);
                Settings.Default["QbFilePath"] = QbFilePath;
                Settings.Default["QbVerified"] = IsValid;

                Settings.Default.Save();
                // Refreshes the shared instance, which re-runs the file-on-disk check on the saved
                // path.
                Global.qbSyncSettings.Load();
            }
            else
            {
                MessageBox.Show("Settings were NOT saved.", "Setting Not Saved", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        public void Display()
        {
            String message = String.Format("SETTINGS:\r\n\r\nHost: {0}\r\nQbUsername: {1}\r\nQbPassword: {2}\r\nQbVerified: {3}", QbHost, QbUsername, QbPassword, QbVerified);
            MessageBox.Show(message, "Here are the settings for the given instance:");
        }
    }

    /// <summary>
    /// Plain property shape for deserializing a response that carries validation results, a success
    /// flag, a message, a parent ID and an untyped Data payload.
    /// </summary>
    public class DeserializableVRC
    {
        public List<ValidationResult> ExceptionsWarningsAndFatals { get; set; }
        public bool WasSuccessful { get; set; }
        public String Message { get; set; }
        public String ParentID { get; set; }
        public object Data { get; set; }
    }
}
