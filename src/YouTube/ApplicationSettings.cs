/*
 * Typed access to four user-scoped appearance settings (theme source, theme display name, font
 * size and accent color), stored through the .NET settings system. Each property reads and writes
 * the base indexer under a key from StringConstants. When no stored value exists, the string in
 * DefaultSettingValue is converted to the property's type. Default returns one shared,
 * synchronized instance.
 */
namespace YouTube {
    
    
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.VisualStudio.Editors.SettingsDesigner.SettingsSingleFileGenerator", "12.0.0" +
        ".0")]
    internal sealed class ApplicationSettings : global::System.Configuration.ApplicationSettingsBase {
        public ApplicationSettings() {
        }
        /// <summary>
        /// Created during type initialization and wrapped by Synchronized, so all callers share one
        /// thread-synchronized settings object.
        /// </summary>
        private static ApplicationSettings defaultInstance = ((ApplicationSettings)(global::System.Configuration.ApplicationSettingsBase.Synchronized(new ApplicationSettings())));
        
        public static ApplicationSettings Default {
            get {
                return defaultInstance;
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("/FirstFloor.ModernUI;component/Assets/ModernUI.Light.xaml")]
        public System.Uri SelectedThemeSource {
            get {
                // The indexer returns object, and the cast to Uri expects the settings system to
                // have already converted the stored or default text. The key must match a defined
                // setting name, or the indexer throws.
                return ((System.Uri)(this[App.StringConstants.Get(18175)]));
            }
            set {
                this[App.StringConstants.Get(18175)] = value;
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("light")]
        public string SelectedThemeDisplayName {
            get {
                return ((string)(this[App.StringConstants.Get(18214)]));
            }
            set {
                this[App.StringConstants.Get(18214)] = value;
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("large")]
        public string SelectedFontSize {
            get {
                // Get and set use the same StringConstants key, so changing one without the other
                // would read and write different settings.
                return ((string)(this[App.StringConstants.Get(2668)]));
            }
            set {
                this[App.StringConstants.Get(2668)] = value;
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("#FF1BA1E2")]
        public System.Windows.Media.Color SelectedAccentColor {
            get {
                // Unboxes the stored value as a Color struct; the default hex text is turned into
                // a Color by the settings system's converter.
                return ((System.Windows.Media.Color)(this[App.StringConstants.Get(2701)]));
            }
            set {
                // Boxes the Color value before storing it through the indexer.
                this[App.StringConstants.Get(2701)] = ((object)(value));
            }
        }
    }
}
