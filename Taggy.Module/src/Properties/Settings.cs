/*
 * Typed access to two application-scoped settings, the database user and password, read from the
 * application's configuration file. When the file has no entry, the value in each property's
 * default attribute is used.
 */
namespace Taggy.Module.Properties {
    
    
    internal sealed partial class Settings : global::System.Configuration.ApplicationSettingsBase {
        
        /// <summary>
        /// A single shared instance, wrapped by Synchronized so reads from different threads are
        /// serialised.
        /// </summary>
        private static Settings defaultInstance = ((Settings)(global::System.Configuration.ApplicationSettingsBase.Synchronized(new Settings())));
        
        public static Settings Default {
            get {
                return defaultInstance;
            }
        }
        
        /// <summary>
        /// Application scope makes the setting read-only at run time, which is why the property has
        /// no setter.
        /// </summary>
        [global::System.Configuration.ApplicationScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("SYSDBA")]
        public string Utente_Database {
            get {
                return ((string)(this["Utente_Database"]));
            }
        }
        
        [global::System.Configuration.ApplicationScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("masterkey")]
        public string Password_Database {
            get {
                return ((string)(this["Password_Database"]));
            }
        }
    }
}
