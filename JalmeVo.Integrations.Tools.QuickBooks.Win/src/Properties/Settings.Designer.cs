// The tool's user settings (read and written through Settings.Default["Name"] by Code/Global.cs), in the
// form Visual Studio generates from Settings.settings: one user-scoped setting each, empty by default.
namespace JalmeVo.Integrations.Tools.QuickBooks.Win.Properties {
    
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    internal sealed partial class Settings : global::System.Configuration.ApplicationSettingsBase {
        
        private static Settings defaultInstance = ((Settings)(global::System.Configuration.ApplicationSettingsBase.Synchronized(new Settings())));
        
        public static Settings Default {
            get {
                return defaultInstance;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("")]
        public string BsHost {
            get { return ((string)(this["BsHost"])); }
            set { this["BsHost"] = value; }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("")]
        public string BsUsername {
            get { return ((string)(this["BsUsername"])); }
            set { this["BsUsername"] = value; }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("")]
        public string BsPassword {
            get { return ((string)(this["BsPassword"])); }
            set { this["BsPassword"] = value; }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("")]
        public string BsAuthorization {
            get { return ((string)(this["BsAuthorization"])); }
            set { this["BsAuthorization"] = value; }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("False")]
        public bool BsVerified {
            get { return ((bool)(this["BsVerified"])); }
            set { this["BsVerified"] = value; }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("")]
        public string QbHost {
            get { return ((string)(this["QbHost"])); }
            set { this["QbHost"] = value; }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("")]
        public string QbUsername {
            get { return ((string)(this["QbUsername"])); }
            set { this["QbUsername"] = value; }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("")]
        public string QbPassword {
            get { return ((string)(this["QbPassword"])); }
            set { this["QbPassword"] = value; }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("")]
        public string QbFilePath {
            get { return ((string)(this["QbFilePath"])); }
            set { this["QbFilePath"] = value; }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("False")]
        public bool QbVerified {
            get { return ((bool)(this["QbVerified"])); }
            set { this["QbVerified"] = value; }
        }
    }
}
