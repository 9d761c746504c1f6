/*
 * Layered application settings: a profile holds keys, a key holds values and the names of the
 * values it locks for its sub-profiles; SettingsManager keeps the loaded profiles of the process.
 */
using System.Collections.Generic;

namespace QuariNex.Platform.Core
{
    /// <summary>
    /// The explicit numbers matter, because GetFunctionProfileMode accepts only a stored 0 to 2 and
    /// turns anything else into NotSpecified, which is 3.
    /// </summary>
    public enum FunctionProfileMode
    {
        Off = 0,
        Optional = 1,
        Mandatory = 2,
        NotSpecified = 3
    }

    public interface ISettingsValue
    {
        string Value { get; set; }
        string ValueName { get; set; }
        string Type { get; set; }
        bool IsXmlValue { get; set; }
    }

    public interface ISettingsKey
    {
        string KeyName { get; set; }
        Dictionary<string, ISettingsValue> Values { get; set; }
        /// <summary>
        /// Locks names values of this key that sub-profiles can't override, and
        /// SettingsProfile.IsLockedForSubProfile reads this list on the parent.
        /// </summary>
        List<string> Locks { get; set; }
        bool IsXmlValue { get; set; }
        bool IsDataConfigValue { get; set; }
        ISettingsValue GetValue(string valueName);
    }

    public interface ISettingsProfile
    {
        string ProfileName { get; set; }
        Dictionary<string, KeyValuePair<string, string>> ProfileNames { get; set; }
        string Id { get; }
        ISettingsProfile Parent { get; set; }
        string Product { get; set; }
        string Desc { get; set; }
        string Description { get; }
        Dictionary<string, ISettingsKey> Keys { get; set; }
        bool LastProfilePart { get; set; }
        bool IsConfigData { get; set; }
        string ProfilePath { get; set; }
        string Path { get; }
        List<string> SubConfigs { get; set; }

        ISettingsValue GetValue(string keyName, string valueName);
        ISettingsValue GetValue(string keyName, string valueName, out bool isLocked, out bool fromParent);
        string GetExpandString(string keyName, string valueName);
        string GetExpandString(string keyName, string valueName, out bool isLocked, out bool fromParent);
        ISettingsKey GetKey(string keyName);
        string GetFilePath();
        void SetValue(string keyName, ISettingsValue value);
        void SetLock(string keyName, List<string> locks);
        void Save();
        void Delete(string keyName, string valueName);
        bool IsLockedForSubProfile(string keyName, string valueName);
        bool ChangeSubProfileName(string oldName, string newName);
        bool CheckSubProfileName(string name);
        bool HasSubProfiles();
        bool AddSubProfile(string name, string desc);
        void RemoveSubProfile(string name, bool delete);
        void RemoveSubProfiles(bool delete);
        FunctionProfileMode GetFunctionProfileMode(out bool isLocked, out bool fromParent);
        IEnumerable<ISettingsProfile> GetFunctionProfiles();
    }

    public class SettingsValue : ISettingsValue
    {
        public string Value { get; set; }
        public string ValueName { get; set; }
        public string Type { get; set; }
        public bool IsXmlValue { get; set; }
    }

    public class SettingsKey : ISettingsKey
    {
        public string KeyName { get; set; }
        public Dictionary<string, ISettingsValue> Values { get; set; }
        public List<string> Locks { get; set; }
        public bool IsXmlValue { get; set; }
        public bool IsDataConfigValue { get; set; }

        /// <summary>
        /// Returns null when Values or valueName is null, because Dictionary.TryGetValue throws on
        /// a null key, and also when the name is missing, since TryGetValue then sets value to
        /// null.
        /// </summary>
        public ISettingsValue GetValue(string valueName)
        {
            ISettingsValue value = null;
            if (Values != null && valueName != null)
            {
                Values.TryGetValue(valueName, out value);
            }
            return value;
        }
    }

    /// <summary>
    /// A profile read from an XML file; a value missing here, or locked by the parent, comes from the parent.
    /// </summary>
    public class SettingsProfile : ISettingsProfile
    {
        public string ProfileName { get; set; }
        public Dictionary<string, KeyValuePair<string, string>> ProfileNames { get; set; }
        /// <summary>
        /// Id and Description only mirror ProfileName and Desc, so setting those two changes what
        /// these return.
        /// </summary>
        public string Id { get { return ProfileName; } }
        public ISettingsProfile Parent { get; set; }
        public string Product { get; set; }
        public string Desc { get; set; }
        public string Description { get { return Desc; } }
        public Dictionary<string, ISettingsKey> Keys { get; set; }
        public bool LastProfilePart { get; set; }
        public bool IsConfigData { get; set; }
        public string ProfilePath { get; set; }
        /// <summary>The file the profile's ConfigFile element names.</summary>
        public string Path { get; set; }
        public List<string> SubConfigs { get; set; }

        public ISettingsValue GetValue(string keyName, string valueName)
        {
            bool isLocked, fromParent;
            return GetValue(keyName, valueName, out isLocked, out fromParent);
        }

        /// <summary>
        /// Example: the parent's key "Db" holds Server = "A" and Locks ["Server"], and the child's
        /// key "Db" holds Server = "B"; the child returns "A" with isLocked and fromParent both
        /// true, and without the lock it returns "B" with fromParent false.
        /// </summary>
        public ISettingsValue GetValue(string keyName, string valueName, out bool isLocked, out bool fromParent)
        {
            isLocked = false;
            fromParent = false;
            ISettingsValue value = null;
            if (Parent != null)
            {
                bool ignored;
                // The parent is asked first, so the whole chain of parents is searched; the
                // parent's own lock flags land in the same discarded variable, so isLocked here
                // only reports a lock set by the direct parent.
                value = Parent.GetValue(keyName, valueName, out ignored, out ignored);
                fromParent = value != null;
                // Under a lock the parent's result is returned as it stands, even when it is null,
                // and this profile's own value is never consulted.
                if (IsLockedForSubProfile(keyName, valueName))
                {
                    isLocked = true;
                    return value;
                }
            }
            ISettingsKey key = GetKey(keyName);
            ISettingsValue own = key == null ? null : key.GetValue(valueName);
            // A value of this profile's own replaces the inherited one and clears fromParent, so
            // fromParent stays true only when the value came from a parent alone.
            if (own != null)
            {
                fromParent = false;
                value = own;
            }
            // a copy, so a sub-profile that fills in its own value leaves this profile's value as it is
            return value == null ? null : new SettingsValue { Value = value.Value, ValueName = value.ValueName, Type = value.Type, IsXmlValue = value.IsXmlValue };
        }

        public string GetExpandString(string keyName, string valueName)
        {
            bool isLocked, fromParent;
            return GetExpandString(keyName, valueName, out isLocked, out fromParent);
        }

        public string GetExpandString(string keyName, string valueName, out bool isLocked, out bool fromParent)
        {
            ISettingsValue value = GetValue(keyName, valueName, out isLocked, out fromParent);
            // ExpandEnvironmentVariables replaces each %NAME% with that variable's value and
            // leaves unknown names as typed, so "%TEMP%\cache" becomes the temp folder path
            // followed by \cache; a missing value or null text gives "" rather than null.
            return value != null && value.Value != null ? System.Environment.ExpandEnvironmentVariables(value.Value) : "";
        }

        public ISettingsKey GetKey(string keyName)
        {
            ISettingsKey key = null;
            // The null checks make a missing Keys or a null keyName give null instead of an
            // exception from the dictionary.
            if (Keys != null && keyName != null)
            {
                Keys.TryGetValue(keyName, out key);
            }
            return key;
        }

        public string GetFilePath()
        {
            // This returns ProfilePath, not Path, which holds a separate file name.
            return ProfilePath;
        }

        public void SetValue(string keyName, ISettingsValue value)
        {
            // Keys must not be null and value.ValueName must not be null, or the indexers throw.
            ISettingsKey key = GetKey(keyName);
            if (key == null)
            {
                key = new SettingsKey { KeyName = keyName, Values = new Dictionary<string, ISettingsValue>(), Locks = new List<string>() };
                // A missing key is created with empty Values and Locks, so later SetLock and
                // Delete calls find it.
                Keys[keyName] = key;
            }
            // The given object itself is stored, so later changes by the caller show here;
            // GetValue hands out copies, so a changed value has to come back through SetValue to
            // take effect.
            key.Values[value.ValueName] = value;
        }

        public void SetLock(string keyName, List<string> locks)
        {
            ISettingsKey key = GetKey(keyName);
            if (key != null)
            {
                // The list replaces the old one outright, and for a missing key nothing happens,
                // so a lock needs its key to exist first, for example through SetValue.
                key.Locks = locks;
            }
        }

        public void Save()
        {
        }

        public void Delete(string keyName, string valueName)
        {
            ISettingsKey key = GetKey(keyName);
            if (key == null)
            {
                return;
            }
            // A null valueName removes the whole key together with its values and locks, while a
            // name removes one value and keeps the key's locks.
            if (valueName == null)
            {
                Keys.Remove(keyName);
            }
            else
            {
                key.Values.Remove(valueName);
            }
        }

        /// <summary>True if the parent's key lists the value as locked.</summary>
        public bool IsLockedForSubProfile(string keyName, string valueName)
        {
            ISettingsKey key;
            // Only the direct parent's key is checked; a profile's own Locks don't affect its own
            // lookups and bind only its children. When a parent exists, keyName must not be null,
            // because TryGetValue throws on a null key.
            return Parent != null && Parent.Keys != null && Parent.Keys.TryGetValue(keyName, out key)
                && key.Locks != null && key.Locks.Contains(valueName);
        }

        public bool ChangeSubProfileName(string oldName, string newName)
        {
            return false;
        }

        public bool CheckSubProfileName(string name)
        {
            // List.Contains compares with default string equality, so the check is exact and
            // case-sensitive.
            return SubConfigs != null && SubConfigs.Contains(name);
        }

        public bool HasSubProfiles()
        {
            return SubConfigs != null && SubConfigs.Count > 0;
        }

        public bool AddSubProfile(string name, string desc)
        {
            return false;
        }

        public void RemoveSubProfile(string name, bool delete)
        {
        }

        public void RemoveSubProfiles(bool delete)
        {
        }

        public FunctionProfileMode GetFunctionProfileMode(out bool isLocked, out bool fromParent)
        {
            // For example, "1" gives Optional, while "3", "-1", "abc" or a missing value all give
            // NotSpecified; int.TryParse returns false on null text, and the lock and parent flags
            // come from GetValue.
            ISettingsValue value = GetValue("FunctionProfiles", "Mode", out isLocked, out fromParent);
            int mode;
            if (value == null || !int.TryParse(value.Value, out mode) || mode > (int)FunctionProfileMode.Mandatory || mode < (int)FunctionProfileMode.Off)
            {
                return FunctionProfileMode.NotSpecified;
            }
            return (FunctionProfileMode)mode;
        }

        public IEnumerable<ISettingsProfile> GetFunctionProfiles()
        {
            return new List<ISettingsProfile>();
        }
    }

    /// <summary>
    /// The settings profiles of the running product, keyed by profile name.
    /// </summary>
    public static class SettingsManager
    {
        /// <summary>
        /// Both collections are static and shared by the whole process; the fields are readonly but
        /// their contents are not, and the Profiles and InstalledDataConfigs properties hand out
        /// these same instances.
        /// </summary>
        private static readonly Dictionary<string, ISettingsProfile> _profiles = new Dictionary<string, ISettingsProfile>();
        private static readonly List<ISettingsProfile> _installedDataConfigs = new List<ISettingsProfile>();

        static SettingsManager()
        {
            // The static constructor runs before the first member access, so GlobalName starts as
            // "Global" until a caller sets another name.
            GlobalName = "Global";
        }

        public static string ProductName { get; set; }
        public static string ProductVersion { get; set; }
        public static string GlobalName { get; set; }
        public static string DataConfigId { get; set; }

        public static Dictionary<string, ISettingsProfile> Profiles
        {
            get { return _profiles; }
        }

        public static List<ISettingsProfile> InstalledDataConfigs
        {
            get { return _installedDataConfigs; }
        }

        /// <summary>
        /// Reads a registry value, e.g. GetRegValue("HKEY_LOCAL_MACHINE", @"Software\X", "ConfigFile"); null if absent.
        /// </summary>
        public static string GetRegValue(string hive, string path, string name)
        {
            // Registry.GetValue returns the given null default when the value name is missing and
            // null when the key doesn't exist, and it throws ArgumentException if the path doesn't
            // start with a valid root name.
            object value = Microsoft.Win32.Registry.GetValue(hive + "\\" + path, name, null);
            // ToString returns REG_SZ text as it is and a DWORD as decimal digits, but a
            // multi-string or binary value yields the type name, such as "System.String[]".
            return value == null ? null : value.ToString();
        }
    }
}
