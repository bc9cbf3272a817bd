namespace TeltaNia.PasswordManager.WindowsClient.Common.Properties {
    
    /// <summary>
    /// The library's application settings. The backend's OpenService URL defaults to the loopback
    /// backend; at run time WindowsClientHelper points it at the selected server.
    /// </summary>
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.VisualStudio.Editors.SettingsDesigner.SettingsSingleFileGenerator", "17.0.0.0")]
    internal sealed partial class Settings : global::System.Configuration.ApplicationSettingsBase {
        
        private static Settings defaultInstance = ((Settings)(global::System.Configuration.ApplicationSettingsBase.Synchronized(new Settings())));
        
        public static Settings Default {
            get {
                return defaultInstance;
            }
        }
        
        [global::System.Configuration.ApplicationScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.SpecialSettingAttribute(global::System.Configuration.SpecialSetting.WebServiceUrl)]
        [global::System.Configuration.DefaultSettingValueAttribute("http://127.0.0.1:18080/OpenService.asmx")]
        public string TeltaNia_PasswordManager_WindowsClient_Common_OpenService_OpenService {
            get {
                return ((string)(this["TeltaNia_PasswordManager_WindowsClient_Common_OpenService_OpenService"]));
            }
        }
    }
}
