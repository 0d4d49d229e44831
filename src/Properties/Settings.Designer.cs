namespace eCTDTool.Properties {
    
    
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.VisualStudio.Editors.SettingsDesigner.SettingsSingleFileGenerator", "12.0.0.0")]
    internal sealed partial class Settings : global::System.Configuration.ApplicationSettingsBase {
        private static global::eCTDTool.Properties.Settings defaultInstance = ((global::eCTDTool.Properties.Settings)(global::System.Configuration.ApplicationSettingsBase.Synchronized(new global::eCTDTool.Properties.Settings())));
        
        public static global::eCTDTool.Properties.Settings Default {
            get {
                return defaultInstance;
            }
        }
        
        [global::System.Configuration.ApplicationScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("")]
        public string DocumentPoolPath {
            get {
                return ((string)(this["DocumentPoolPath"]));
            }
        }
    }
}
