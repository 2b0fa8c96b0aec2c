/*
 * A serializable bag of migration settings kept in one Hashtable under fixed string keys. Typed
 * properties read a key and return null or Guid.Empty when it is absent, and write through
 * setParameterDirectly, which adds or replaces. SetParameter is the open entry point for arbitrary
 * names: names starting with c_xsltPrefix go, with the prefix removed and the value turned into a
 * string, into a nested XSLT table stored under its own key, while every other name goes straight
 * into m_Parameters. The Is...Exists properties differ from the getters by treating a stored null
 * as absent.
 */
using System;
using System.Collections;

namespace ForeignMigratorCore
{
    /// <summary>
    /// Describes the extra parameters needed to information data transfer from source to destination
    /// </summary>
    [Serializable]
    public class MigrationParameters
    {
        public const string c_xsltPrefix = "XSLT_";       
        private const string c_platformConfigKey = "7adb323e-fc36-4e6c-97e1-31872c7f28ba";
        private const string c_sessionKeyKey = "f9815fe4-3045-4f9f-bae8-4e993a1cf980";

        private const string c_allPlatformsConfigKey = "{D292A2AA-4F34-4dbc-8594-57282814C217}";
        private const string c_xsltSettingsKey = "{A7CE0B82-53AF-40a7-BDE3-D07EE7378142}";
        private const string c_backupIdKey = "{BEAFCD2B-C5BB-407b-8B6E-BDC9A288C163}";
        private const string c_sessionPathOnDestinationKey = "{6863BF8F-DF97-4815-A99B-728D1C55281A}";        

        /// <summary>
        /// Public, so entries can also be read or written here directly, bypassing the typed
        /// properties and the key checks.
        /// </summary>
        public Hashtable m_Parameters = new Hashtable();

        public bool IsSessionKeyExists
        {
            get { return isParameterExists(c_sessionKeyKey); }
        }

        public Guid SessionKey
        {
            // Returns Guid.Empty when unset; a non-Guid value stored under this key by other means
            // makes the cast throw InvalidCastException.
            get { return m_Parameters.ContainsKey(c_sessionKeyKey) ? (Guid)m_Parameters[c_sessionKeyKey] : Guid.Empty; }
            set { setParameterDirectly(c_sessionKeyKey, value); }
        }

        public string BackupId
        {
            get { return m_Parameters.ContainsKey(c_backupIdKey) ? (string)m_Parameters[c_backupIdKey] : null; }
            set { setParameterDirectly(c_backupIdKey, value); }
        }

        public bool IsSelectedPlatformConfigExists
        {
            get { return isParameterExists(c_platformConfigKey); }
        }

        /// <summary>
        /// Gets or sets the migration config name.
        /// </summary>
        public string SelectedPlatformConfig
        {
            get
            {
                return m_Parameters.ContainsKey(c_platformConfigKey) ?
                    (string)m_Parameters[c_platformConfigKey] : null;
            }

            set { setParameterDirectly(c_platformConfigKey, value); }
        }

        public string SessionPathOnDestination
        {
            get
            {
                return m_Parameters.ContainsKey(c_sessionPathOnDestinationKey) ?
                    (string)m_Parameters[c_sessionPathOnDestinationKey] : null;
            }

            set { setParameterDirectly(c_sessionPathOnDestinationKey, value); }
        }

        public bool IsAllPlatformsConfigExists
        {
            get { return isParameterExists(c_allPlatformsConfigKey); }
        }

        /// <summary>
        /// Gets or sets all migration platforms in config format.
        /// </summary>
        public Hashtable AllPlatformsConfig
        {
            get
            {
                return m_Parameters.ContainsKey(c_allPlatformsConfigKey) ?
                    (Hashtable)m_Parameters[c_allPlatformsConfigKey] : null;
            }

            set { setParameterDirectly(c_allPlatformsConfigKey, value); }
        }

        public bool IsXSLTSettingsExists
        {
            get { return isParameterExists(c_xsltSettingsKey); }
        }

        public Hashtable XSLTSettings
        {
            get
            {
                // The nested table is created and stored on first read, so after any read of this
                // property IsXSLTSettingsExists reports true even if nothing was added.
                if (!m_Parameters.ContainsKey(c_xsltSettingsKey))
                    m_Parameters.Add(c_xsltSettingsKey, new Hashtable());
                return (Hashtable)m_Parameters[c_xsltSettingsKey];
            }
        }

        public void SetParameter(string parameterName, object value)
        {
            if (string.IsNullOrEmpty(parameterName))
                throw new ArgumentException("parameterName");

            // Example: SetParameter("XSLT_mode", 5) stores the string "5" under key "mode" in
            // XSLTSettings, not in m_Parameters.
            if (parameterName.StartsWith(c_xsltPrefix))
            {
                string key = parameterName.Substring(c_xsltPrefix.Length);
                if (!XSLTSettings.ContainsKey(key))
                    XSLTSettings.Add(key, value.ToString());
                else
                    XSLTSettings[key] = value.ToString();
            }
            else
            {
                setParameterDirectly(parameterName, value);
            }
        }

        private void setParameterDirectly(string parameterName, object value)
        {
            if (parameterName == null || parameterName == string.Empty)
                throw new ArgumentException("parameterName");

            // Adds a new key or overwrites the existing value, so setting the same name twice
            // keeps only the last value.
            if (!m_Parameters.ContainsKey(parameterName))
                m_Parameters.Add(parameterName, value);
            else
                m_Parameters[parameterName] = value;
        }

        private bool isParameterExists(string key)
        {
            if (key == null || key == string.Empty)
                throw new ArgumentException("key");

            // A key that is present but holds null counts as missing here, while the matching
            // getters return null in both cases.
            return m_Parameters.ContainsKey(key) && m_Parameters[key] != null;
        }
    }
}
