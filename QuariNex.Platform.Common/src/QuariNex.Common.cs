/*
 * Reads the newest installed .NET Framework entry from the registry, and builds layered settings
 * profiles from XML files into the static SettingsManager.Profiles dictionary. LoadAppProfile
 * resolves a backslash-separated profile URL and reads the config file path from the registry. If
 * SettingsManager.DataConfigId is set, it parses that data config before anything else. ReadConfig
 * then loads the root file and recurses down one subconfig directory per URL part, registering
 * each level, and loads a user profile at the last level. GetProfile turns each XML file into a
 * SettingsProfile through ReadElement, ReadKey and ReadValue. SearchInstalledDataConfigs
 * separately lists every file in the DataConfig folder with its per-language names.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using QuariNex.Platform.Core;
using System.Xml;
using System.IO;
using Antlr.Runtime;
using Antlr.Runtime.Tree;
using Microsoft.Win32;
using System.Security;
using System.Linq;
using System.Globalization;
using System.Windows;

namespace QuariNex.Platform.Common
{
    /// <summary>
    /// Static helpers that look up the newest .NET Framework entry under the NDP setup key in
    /// HKEY_LOCAL_MACHINE and copy its registry values into a DotNetVersionInfo.
    /// </summary>
    public class DotNetFrameworkHelper
    {
        /// <summary>
        /// Filled in by SetDotNetInfo from one registry key. Fields it never reached keep their
        /// defaults: zero, false or null.
        /// </summary>
        public struct DotNetVersionInfo
        {
            /// <summary>
            /// Parsed from at most the first three characters of Version, so "4.8.03761" gives
            /// "4.8", which is 4.8.
            /// </summary>
            public double FrameworkVersion;
            /// <summary>
            /// Taken from the "SP" registry value, or 0 when that value is absent.
            /// </summary>
            public int ServicePack;
            public bool IsInstalled;
            public string InstallPath;
            public string Version;
            /// <summary>
            /// String form of the "TargetVersion" registry value, or "0" when that value is absent.
            /// </summary>
            public string TargetVersion;
            public EDotNetFrameworkEdition Edition;
        }
        /// <summary>
        /// None is used for versions below 4.0, whose values are read straight from the version key
        /// rather than from a Full or Client subkey.
        /// </summary>
        public enum EDotNetFrameworkEdition
        {
            None,
            Client,
            Full
        }

        /// <summary>
        /// Returns the data for the last qualifying NDP subkey. Any exception in the lookup is
        /// caught, so a failed lookup returns the initial result with FrameworkVersion 0.0 and
        /// ServicePack 0.
        /// </summary>
        public static DotNetFrameworkHelper.DotNetVersionInfo GetLatestDOTNETVersion()
        {
            DotNetFrameworkHelper.DotNetVersionInfo result = new DotNetFrameworkHelper.DotNetVersionInfo
            {
                FrameworkVersion = 0.0,
                ServicePack = 0
            };

            // Everything below runs inside one try block. A missing NDP key, an empty list or an
            // unparsable name therefore ends the lookup without reaching the caller.
            try
            {
                List<string> list;
                using (RegistryKey installed_versions = Registry.LocalMachine.OpenSubKey("SOFTWARE\\Microsoft\\NET Framework Setup\\NDP", false))
                {
                    list = installed_versions.GetSubKeyNames().ToList();
                }
                int i;
                // Walks backwards so that RemoveAt(i) only shifts entries that have already been
                // checked.
                for (i = list.Count-1; i >= 0; i--)
                {
                    using (RegistryKey rk = Registry.LocalMachine.OpenSubKey("SOFTWARE\\Microsoft\\NET Framework Setup\\NDP\\" + list[i], false))
                    {
                        // Subkeys that have a default (unnamed) value are dropped. Only subkeys
                        // without one stay as version candidates.
                        object value = rk.GetValue("", null);
                        if (value != null)
                        {
                            list.RemoveAt(i);
                        }
                    }
                }
                // The last remaining name is taken as the latest version. When no candidate is
                // left, indexing with Count - 1 throws, and the catch below handles it.
                string key = list[list.Count - 1];
                string versionText = key.Remove(0, 1);
                double version = System.Convert.ToDouble(versionText, CultureInfo.InvariantCulture);


                // From 4.0 on, the values live under a Full or Client subkey. Full is preferred
                // when its Install value converts to true.
                if (version >= 4.0)
                {
                    RegistryKey rk = Registry.LocalMachine.OpenSubKey(string.Format("SOFTWARE\\Microsoft\\NET Framework Setup\\NDP\\{0}\\Full", key), false);
                    if (rk != null && System.Convert.ToBoolean(rk.GetValue("Install", false)))
                    {
                        
                            SetDotNetInfo(ref result, rk, DotNetFrameworkHelper.EDotNetFrameworkEdition.Full);
                       
                    }
                    else
                    {
                        // Client fallback. If this subkey is missing too, rk is null and
                        // SetDotNetInfo leaves result untouched.
                        rk = Registry.LocalMachine.OpenSubKey(string.Format("SOFTWARE\\Microsoft\\NET Framework Setup\\NDP\\{0}\\Client", key), false);
                        SetDotNetInfo(ref result, rk, DotNetFrameworkHelper.EDotNetFrameworkEdition.Client);
                    }
                }
                else
                {
                    // Below 4.0, the values sit directly on the version key itself.
                    RegistryKey rk = Registry.LocalMachine.OpenSubKey("SOFTWARE\\Microsoft\\NET Framework Setup\\NDP\\" + key, false);
            
                    SetDotNetInfo(ref result, rk, DotNetFrameworkHelper.EDotNetFrameworkEdition.None);
                }
            }
            catch (Exception ex)
            {
                string errorMessage = "Error occured:" + ex.Message;
                // A SecurityException gets extra text naming the registry key that could not be
                // read. The message is kept only in this local variable.
                if (ex is SecurityException)
                {
                    errorMessage += "\n Unable to find .NET Framework version. \n The user does not have the permissions required to access the registry key:\nHKEY_LOCAL_MACHINE\\SOFTWARE\\Microsoft\\NET Framework Setup\\NDP";
                }
            }
            return result;
        }


        /// <summary>
        /// Copies the Version, InstallPath, Install, SP and TargetVersion values of key into info
        /// and returns true only if every conversion succeeded. A null key returns false with info
        /// unchanged. A failure partway keeps the fields that were already assigned.
        /// </summary>
        private static bool SetDotNetInfo(ref DotNetFrameworkHelper.DotNetVersionInfo info, RegistryKey key, DotNetFrameworkHelper.EDotNetFrameworkEdition edition)
        {
            bool result = false;
            if (key != null)
            {
                try
                {
                    // A missing "Version" value yields "0", which becomes FrameworkVersion 0.0.
                    string version = key.GetValue("Version", "0").ToString();
                    string frameworkVersionText = version;
                    // Strings shorter than three characters, e.g. "4", are parsed whole.
                    if (frameworkVersionText.Length >= 3)
                    {
                        frameworkVersionText = frameworkVersionText.Substring(0, 3);
                    }
                    info.FrameworkVersion = System.Convert.ToDouble(frameworkVersionText, CultureInfo.InvariantCulture);
                    info.Version = version;
                    info.InstallPath = key.GetValue("InstallPath", "").ToString();
                    // Convert.ToBoolean accepts the registry's integer form, so a DWORD of 1 gives
                    // true.
                    info.IsInstalled = System.Convert.ToBoolean(key.GetValue("Install", false));
                    info.ServicePack = System.Convert.ToInt32(key.GetValue("SP", 0));
                    info.TargetVersion = key.GetValue("TargetVersion", 0).ToString();
                    info.Edition = edition;
                    result = true;
                }
                catch
                {
                }
            }
            return result;
        }
    }

    /// <summary>
    /// Plain property bag implementing IUserAuthenticationData. No value is checked or derived.
    /// </summary>
    public class UserAuthenticationData : IUserAuthenticationData
    {
        #region IUserAuthenticationData Members

        public string Name
        {
            get;
            set;
        }

        public string DisplayName
        {
            get;
            set;
        }

        public int UserId
        {
            get;
            set;
        }

        public string PasswordHash
        {
            get;
            set;
        }

        public string Email
        {
            get;
            set;
        }

        #endregion
    }

    /// <summary>
    /// Loads settings profiles from XML files and the registry into SettingsManager.Profiles.
    /// Instance state carries between calls: ReadDataConfig sets DataConfigFile, which ReadConfig
    /// later uses as a fallback search base. _profileNames and _product serve only
    /// SearchInstalledDataConfigs.
    /// </summary>
    public class SettingsParser
    {
        /// <summary>
        /// Path of the root config file. LoadAppProfile always recomputes it. ReadiTWOConfig
        /// consults the registry only while it is null.
        /// </summary>
        public string configFilePath
        {
            get;
            set;
        }

        /// <summary>
        /// Full path of the data config XML found by GetDataConfigFilePath. It can be empty, or
        /// left from an earlier search.
        /// </summary>
        public string DataConfigFile
        {
            get;
            set;
        }

        /// <summary>
        /// Loads the full profile chain for url and returns the entry registered under the
        /// UserProfile name, or null. For "Global\\Site\\Dept", the first part names the root file
        /// from the registry, and ReadConfig then descends into Site and Dept. Null is also
        /// returned when no config path can be found in the registry.
        /// </summary>
        public ISettingsProfile LoadAppProfile(string url)
        {
            Trace.WriteLine(String.Format("LoadAppProfile with URL: {0}", url));
            //load ProfileConfigFile
            if (String.IsNullOrEmpty(url))
            {
                // An empty url falls back to the ITWO_PROFILE environment variable, then to
                // "Global". A single part leaves nothing to descend into after the root.
                url = Environment.GetEnvironmentVariable(("ITWO_PROFILE"));
                if (String.IsNullOrEmpty(url))
                {
                    url = "Global";
                }
                Trace.WriteLine(String.Format("LoadAppProfile with globalname as URL: {0}", url));
            }

            // Split always returns at least one element, so the RemoveAt(0) further down cannot
            // fail.
            String[] profileParts = url.Split(new char[] { '\\' });
            List<String> profilePartList = new List<string>();
            foreach (String profilePart in profileParts)
            {
                profilePartList.Add(profilePart);
            }
            // Registry key of the form Software\CALBETO\<product name>\<product version>, built
            // the same way in every method of this class that reads ConfigFile.
            string regPath = SettingsConstants.RegistryPartPath + SettingsManager.ProductName + @"\" + SettingsManager.ProductVersion;

            // Environment variables inside the stored path, such as %ProgramData%, are expanded
            // before use.
            var lCurrentPath = SettingsManager.GetRegValue("HKEY_LOCAL_MACHINE", regPath, SettingsConstants.ConfigFile);
            if (!String.IsNullOrEmpty(lCurrentPath))
            {
                configFilePath = Environment.ExpandEnvironmentVariables(lCurrentPath);
            }
            else
            { 
                configFilePath = String.Empty;
            }
            if (string.IsNullOrEmpty(configFilePath))
            {
                // Second attempt through Registry.GetValue with the full HKEY_LOCAL_MACHINE key
                // name. This returns null when the key does not exist, which leaves configFilePath
                // null and makes the method return null.
                object lLocalConfig = Microsoft.Win32.Registry.GetValue((SettingsConstants.HKEY_LOCAL_MACHINE + '\\' + regPath), SettingsConstants.ConfigFile, "");
                configFilePath = lLocalConfig == null ? null : Environment.ExpandEnvironmentVariables(lLocalConfig.ToString());
            }

            Trace.WriteLine(string.Format("Path of iTWOConfig.xml: {0}", configFilePath));

            if (string.IsNullOrEmpty(configFilePath))
            {
                return null;
            }

            //read DataConfig.xml if there is one
            if (!String.IsNullOrEmpty(SettingsManager.DataConfigId))
            {
                ReadDataConfig();

            }

            //cut the first level off, because it won't be needed anymore
            profilePartList.RemoveAt(0);

            ReadConfig(configFilePath, null, profilePartList);

            //load UserConfigFile and override values
            if (SettingsManager.Profiles.ContainsKey(SettingsConstants.UserProfile))
            {
                return SettingsManager.Profiles[SettingsConstants.UserProfile];
            }

            return null;
        }

        /// <summary>
        /// generates a profile from the filePath. if there is a parent it will call it recursively to get the right subprofile
        /// </summary>
        /// <param name="filePath"></param>
        /// <param name="parent"></param>
        /// <param name="url"></param>
        public void ReadConfig(string filePath, SettingsProfile parent, List<String> url)
        {
            SettingsProfile profile;
            // GetProfile names the root GlobalName and a child after the directory that holds its
            // file.
            GetProfile(filePath, parent, out profile);

            //merging the iTWOConfig in to the client config
            if (parent == null && !string.IsNullOrEmpty(SettingsManager.DataConfigId))
            {
                // Runs before registration, so the registered root already carries the data
                // config's keys and subconfig list.
                MergeiTWOConfig(profile);
            }

            //adding the profile to the static SettingsManager
            if (SettingsManager.Profiles.ContainsKey(profile.ProfileName))
            {
                SettingsManager.Profiles.Remove(profile.ProfileName);
            }
            SettingsManager.Profiles.Add(profile.ProfileName, profile);

            //search for Special Key Manager
            if (parent == null)
            {
                ReadSpecialKeyManagerValues(profile);
            }

            // A root without subconfigs is itself the last level, so the user part is loaded from
            // it directly.
            if (parent == null && profile.SubConfigs.Count == 0)
            {
                LoadUserProfilePart(profile);
                return;
            }
            //the root config is always the client, because the client must have subconfigs
            //the subconfig to use as parameter is now saved in "url" too
            if (profile.SubConfigs.Count != 0)
            {
                //test if subconfig is in the profile
                if (url.Count > 0 && profile.SubConfigs.Contains(url[0]))
                {
                    string[] searchdirs;
                    string profilePath = profile.ProfilePath;
                    // With an active data config, the search base is the directory of the file
                    // named by that data config's ConfigFile element, not the directory of the
                    // root file.
                    if (!string.IsNullOrEmpty(SettingsManager.DataConfigId) && SettingsManager.Profiles[SettingsManager.DataConfigId] != null)
                    {
                        profilePath = SettingsManager.Profiles[SettingsManager.DataConfigId].Path;
                    }
                    string path = Directory.GetParent(profilePath).FullName;
                    if (parent == null)
                    {
                        // Root level: look in <base>\Profiles\<url[0]>, taking the first match of
                        // each GetDirectories call.
                        searchdirs = Directory.GetDirectories(path, SettingsConstants.Profile);
                        searchdirs = Directory.GetDirectories(searchdirs[0], url[0]);
                        // If the subconfig is not under that base, the search is repeated under
                        // the directory holding DataConfigFile.
                        if (searchdirs.Length == 0)
                        {
                            path = Directory.GetParent(DataConfigFile).FullName;
                            searchdirs = Directory.GetDirectories(path, SettingsConstants.Profile);
                            searchdirs = Directory.GetDirectories(searchdirs[0], url[0]);
                        }
                    }
                    else
                    {
                        // Deeper levels look for a subdirectory named url[0] right next to the
                        // parent level's file.
                        path = Path.GetDirectoryName(profile.ProfilePath);
                        searchdirs = Directory.GetDirectories(path, url[0]);
                    }
                    // Consumed before recursing, so the child level sees the next URL part at
                    // index 0.
                    url.RemoveAt(0);
                    // CALBETOProfileConfig starts with a backslash, so e.g. "...\Profiles\Site"
                    // becomes "...\Profiles\Site\CALBETOProfileConfig.xml".
                    ReadConfig(searchdirs[0] + SettingsConstants.CALBETOProfileConfig, profile, url);
                    return;
                }
            }
            else if (profile.SubConfigs.Count == 0)//the user part has no subconfigs
            {
                LoadUserProfilePart(profile);
            }
        }

        /// <summary>
        /// Loads the UserProfile xml-file or the profile from registry
        /// </summary>
        /// <param name="profile"></param>
        private void LoadUserProfilePart(SettingsProfile profile)
        {
            string userName = Environment.UserName;
            if (profile.SubConfigs.Count == 0)
            {


                bool found = true;

                // Both out results go into the same local variable. Only the returned value is
                // used.
                ISettingsValue useReg = profile.GetValue(SettingsConstants.UserProfile, SettingsConstants.UseRegistry, out found, out found);
                if (useReg != null && useReg.Value.Equals("FALSE"))
                {
                    // An empty Path means <directory of this profile>\Users\<Windows user
                    // name>.xml. Otherwise the file is <Path>\<user name>.xml.
                    string path = profile.GetValue(SettingsConstants.UserProfile, SettingsConstants.Path, out found, out found).Value;
                    if (String.IsNullOrEmpty(path))
                    {
                        try
                        {
                            // A missing user file is ignored and leaves no user profile. A
                            // DirectoryNotFoundException is passed on to the caller.
                            DirectoryInfo pDir = Directory.GetParent(profile.ProfilePath);

                            String[] searchdirs = Directory.GetDirectories(pDir.FullName, "Users");
                            SettingsProfile userProfile;
                            GetProfile(searchdirs[0] + "\\" + userName + ".xml", profile, out userProfile);

                            // The profile is named after the Windows user, while its dictionary
                            // key stays the UserProfile constant.
                            userProfile.ProfileName = userName;
                            if (!SettingsManager.Profiles.ContainsKey(SettingsConstants.UserProfile))
                            {
                                SettingsManager.Profiles.Add(SettingsConstants.UserProfile, userProfile);
                            }
                        }
                        catch (FileNotFoundException)
                        { }
                        catch (DirectoryNotFoundException fnf)
                        {
                            throw fnf;
                        }
                    }
                    else
                    {//custom UserProfile path

                        try
                        {
                            SettingsProfile userProfile;

                            GetProfile(path + "\\" + userName + ".xml", profile, out userProfile);
                            userProfile.ProfileName = userName;
                            if (!SettingsManager.Profiles.ContainsKey(SettingsConstants.UserProfile))
                            {
                                SettingsManager.Profiles.Add(SettingsConstants.UserProfile, userProfile);
                            }
                        }
                        catch (FileNotFoundException)
                        { }
                    }
                }
                else
                {//Get the userprofile settings from registry
                    LoadUserProfilePartFromRegistry(profile, userName);
                }
            }
        }

        /// <summary>
        /// Registers a SettingsUserProfile built around profile under the UserProfile name, unless
        /// an entry with that name already exists.
        /// </summary>
        private void LoadUserProfilePartFromRegistry(SettingsProfile profile, String userName)
        {
            SettingsUserProfile userProfile = new SettingsUserProfile(profile);
            if (!SettingsManager.Profiles.ContainsKey(SettingsConstants.UserProfile))
            {
                SettingsManager.Profiles.Add(SettingsConstants.UserProfile, userProfile);
            }
        }

        /// <summary>
        /// parses an xmlfile to a SettingsProfile
        /// </summary>
        /// <param name="filePath"></param>
        /// <returns></returns>
        public void GetProfile(string filePath, SettingsProfile parent, out SettingsProfile profile)
        {
            profile = new SettingsProfile();
            profile.Keys = new Dictionary<string, ISettingsKey>();
            profile.SubConfigs = new List<string>();
            profile.ProfilePath = filePath;

            TextReader reader = null;
            XmlReader xmlReader = null;
            try
            {
                XmlReaderSettings settings = new XmlReaderSettings();
                // Processing instructions such as <?xml-stylesheet?> are skipped instead of being
                // returned as nodes.
                settings.IgnoreProcessingInstructions = true;

                reader = new StreamReader(filePath);

                xmlReader = XmlReader.Create(reader, settings);

                // Non-element nodes are stepped over one at a time. Each element goes to
                // ReadElement, which always moves the reader forward, so the loop reaches EOF.
                while (!(xmlReader.EOF))
                {
                    //start reading if at the start of an element
                    if (xmlReader.NodeType == XmlNodeType.Element)
                    {
                        ReadElement(xmlReader, profile);
                    }
                    else
                    {
                        xmlReader.Read();
                    }
                }

                //set a flag if this profile has no subconfigs, so the userconfigfile must now be search for
                if (profile.SubConfigs.Count == 0)
                {
                    profile.LastProfilePart = true;
                }

                profile.Parent = parent;
                

                // A child is named after its directory:
                // "...\Profiles\Site\CALBETOProfileConfig.xml" gives "Site".
                if (parent != null)
                {
                    profile.ProfileName = Directory.GetParent(filePath).Name;
                }
                else
                {
                    //is this profile the global one?
                    profile.ProfileName = SettingsManager.GlobalName;
                }

                xmlReader.Close();
                reader.Close();


                //read the other file, should it reference it

                if (!string.IsNullOrEmpty(profile.Path))
                {
                    // The settings object from the first pass is reused, so processing
                    // instructions are ignored here as well.
                    reader = new StreamReader(profile.Path);

                    xmlReader = XmlReader.Create(reader, settings);

                    while (!(xmlReader.EOF))
                    {
                        //start reading if at the start of an element
                        if (xmlReader.NodeType == XmlNodeType.Element)
                        {
                            ReadElement(xmlReader, profile);
                        }
                        else
                        {
                            xmlReader.Read();
                        }
                    }

                    //set a flag if this profile has no subconfigs, so the userconfigfile must now be search for
                    if (profile.SubConfigs.Count == 0)
                    {
                        profile.LastProfilePart = true;
                    }

                    profile.Parent = parent;

                    if (parent != null)
                    {
                        profile.ProfileName = Directory.GetParent(filePath).Name;
                    }
                    else
                    {
                        //is this profile the global one?
                        profile.ProfileName = SettingsManager.GlobalName;
                    }

                    xmlReader.Close();
                    reader.Close();
                }

            }
            catch (XmlException xmlEx)
            {
                throw xmlEx;
            }
            catch (FileNotFoundException fnf)
            {
                throw fnf;
            }
            finally
            {
                if (xmlReader != null) xmlReader.Close();
                if (reader != null) reader.Close();
            }
        }

        /// <summary>
        /// Gets the Path of the DataConfig.xml by comparing the path of the iTWOConfig.xml and the configname of the registry entry
        /// </summary>
        public void ReadDataConfig()
        {
            GetDataConfigFilePath();

            if (!String.IsNullOrEmpty(DataConfigFile))
            {
                try
                {
                    ParseDataConfig(DataConfigFile, null);

                }
                catch (Exception)
                {
                    Trace.WriteLine(String.Format("Failed to Load Data Configuration {0}", DataConfigFile));
                    SettingsManager.DataConfigId = null;
                }
            }
            else
            {
                SettingsManager.DataConfigId = null;
            }
        }

        /// <summary>
        /// Looks for &lt;directory of the registry config
        /// file&gt;\DataConfig\&lt;DataConfigId&gt;.xml and stores the first match in
        /// DataConfigFile.
        /// </summary>
        public void GetDataConfigFilePath()
        {
            string regConfigPath;
            // Starts as one empty string. With no DataConfig directory, Length is 1, so
            // DataConfigFile becomes "", which ReadDataConfig treats as not found.
            string[] searchfiles = {""};

            string regPath = SettingsConstants.RegistryPartPath + SettingsManager.ProductName + @"\" + SettingsManager.ProductVersion;

            regConfigPath = SettingsManager.GetRegValue("HKEY_LOCAL_MACHINE", regPath, SettingsConstants.ConfigFile);

            String[] searchdirs = Directory.GetDirectories(Directory.GetParent(Environment.ExpandEnvironmentVariables(regConfigPath)).FullName, SettingsConstants.DataConfig);

            // If the directory exists but the file does not, GetFiles returns an empty array and
            // DataConfigFile keeps its earlier value.
            if (searchdirs.Length > 0) { searchfiles = Directory.GetFiles(searchdirs[0], SettingsManager.DataConfigId + ".xml"); }

            if (searchfiles.Length > 0)
            {
                DataConfigFile = searchfiles[0];
            }
        }

        /// <summary>
        /// Parses the data config as a root file, then renames it to DataConfigId and flags it as
        /// config data. When a profile with that name is already registered, the earlier one stays.
        /// </summary>
        private void ParseDataConfig(string filePath, SettingsProfile parent)
        {
            //Generate a Profile
            SettingsProfile profile;
            GetProfile(filePath, parent, out profile);
            profile.IsConfigData = true;
            profile.ProfileName = SettingsManager.DataConfigId;

            if (!SettingsManager.Profiles.ContainsKey(profile.ProfileName))
            {
                SettingsManager.Profiles.Add(profile.ProfileName, profile);
            }


        }

        /// <summary>
        /// Gets the iTWOConfig file path from the registry
        /// </summary>
        public SettingsProfile ReadiTWOConfig()
        {
            //Get the path from registry if not already stored
            if (configFilePath == null)
            {
                // The registry is only read while the stored path is null, so a path left by
                // LoadAppProfile is reused.
                configFilePath = SettingsManager.GetRegValue("HKEY_LOCAL_MACHINE", SettingsConstants.RegistryPartPath + SettingsManager.ProductName + @"\" + SettingsManager.ProductVersion, SettingsConstants.ConfigFile);
            }

            if (String.IsNullOrEmpty(configFilePath))
            {
                // Convert.ToString turns a null result into an empty string.
                configFilePath = System.Convert.ToString(Microsoft.Win32.Registry.GetValue((SettingsConstants.HKEY_LOCAL_MACHINE + '\\' + SettingsConstants.RegistryPartPath + SettingsManager.ProductName + @"\" + SettingsManager.ProductVersion), SettingsConstants.ConfigFile, ""));
            }

            SettingsProfile profile;
            GetProfile(configFilePath, null, out profile);

            profile.ProfileName = SettingsManager.GlobalName;

            return profile;
        }

        /// <summary>
        /// Overrides profile values with registry data. The SpecialKeyManager key holds a Count and
        /// numbered entries: Count "2" means values Key0, Type0, Value0 and Key1, Type1, Value1.
        /// For each i, the registry subkey &lt;regPath&gt;&lt;Key i&gt; and value name &lt;Value
        /// i&gt; are read. A non-empty result replaces the profile's value of the same key and
        /// name.
        /// </summary>
        private void ReadSpecialKeyManagerValues(SettingsProfile profile)
        {
            try
            {
                System.Diagnostics.Trace.WriteLine(String.Format("SettingsParser - profile {0} ", profile));
                // The trailing backslash lets each Key<i> value be appended as a subkey name.
                string regPath = SettingsConstants.RegistryPartPath + SettingsManager.ProductName + @"\" + SettingsManager.ProductVersion + @"\";
                System.Diagnostics.Trace.WriteLine(String.Format("SettingsParser - RegistryPath {0} ", regPath));

                if (profile != null)
                {
                    System.Diagnostics.Trace.WriteLine(String.Format("SettingsParser - ProfileName {0} ", profile.ProfileName));
                    ISettingsKey keySKM = profile.GetKey("SpecialKeyManager");

                    if (keySKM != null)
                    {
                        System.Diagnostics.Trace.WriteLine(String.Format("SettingsParser - SpecialKeyManager Key {0} ", keySKM.KeyName));
                        ISettingsValue countSKM = keySKM.GetValue(SettingsConstants.Count);
                        System.Diagnostics.Trace.WriteLine(String.Format("SettingsParser - ISettingsValue CountValue {0} ", countSKM));
                        if (countSKM != null)
                        {
                            System.Diagnostics.Trace.WriteLine(String.Format("SettingsParser - ISettingsValue CountValue {0} ", countSKM.Value));

                            // Count is parsed on every pass. A non-numeric Count throws a
                            // FormatException, which the NullReferenceException handler below does
                            // not catch.
                            for (int i = 0; i < Int32.Parse(countSKM.Value); i++)
                            {
                                ISettingsValue keyNameSKM = keySKM.GetValue(SettingsConstants.Key + i);
                                ISettingsValue typeNameSKM = keySKM.GetValue(SettingsConstants.ValueType + i);
                                ISettingsValue valueNameSKM = keySKM.GetValue(SettingsConstants.Value + i);
                                System.Diagnostics.Trace.WriteLine(String.Format("SettingsParser - keySKM {0}, typeSKM {1}, valueSKM {2} ", keySKM.GetValue(SettingsConstants.Key + i), keySKM.GetValue(SettingsConstants.ValueType + i), keySKM.GetValue(SettingsConstants.Value + i)));

                                // The registry is only queried when both the key name and the
                                // value name entries exist. The Type<i> entry is only written to
                                // the trace.
                                String retValueRegistry = (keyNameSKM != null && valueNameSKM != null) ? SettingsManager.GetRegValue("HKEY_LOCAL_MACHINE", regPath + keyNameSKM.Value, valueNameSKM.Value) : null;
                                System.Diagnostics.Trace.WriteLine(String.Format("SettingsParser - retValueRegistry {0} ", retValueRegistry));

                                if (!string.IsNullOrEmpty(retValueRegistry) && keyNameSKM != null && valueNameSKM != null)
                                {
                                    // If the profile lacks this key or value, the
                                    // NullReferenceException that follows ends the loop. It is
                                    // only traced.
                                    ISettingsKey itwoConfigKey = profile.GetKey(keyNameSKM.Value);

                                    ISettingsValue itwoConfigValue = itwoConfigKey.GetValue(valueNameSKM.Value);
                                    itwoConfigValue.Value = retValueRegistry;
                                    // IsXmlValue false marks the value as coming from the registry
                                    // rather than from the XML file.
                                    itwoConfigValue.IsXmlValue = false;
                                    System.Diagnostics.Trace.WriteLine(String.Format("SettingsParser - itwoConfigKey {0}, itwoConfigValue {1} ", itwoConfigKey.KeyName, itwoConfigValue.ValueName));
                                }

                            }
                        }
                    }
                }
            }
            catch (NullReferenceException ex)
            {
                System.Diagnostics.Trace.WriteLine(ex.Message);
                if (ex.InnerException != null)
                {
                    System.Diagnostics.Trace.WriteLine(ex.InnerException.Message);
                }
            }
        }





        /// <summary>
        /// reads an XML element and adds them to a SettingsProfile
        /// </summary>
        /// <param name="xmlReader"></param>
        /// <param name="profile"></param>
        private void ReadElement(XmlReader xmlReader, SettingsProfile profile)
        {
            // Checked before the switch. The content becomes profile.Path, which makes GetProfile
            // parse that file as well.
            if (xmlReader.Name.Equals(SettingsConstants.ConfigFile))
            {
                var value = xmlReader.ReadElementContentAsString();
                profile.Path = value;
                return;
            }
            switch (xmlReader.Name)
            {
                case SettingsConstants.CalbetoAppConfig:
                    // Steps into the root element so that its children are dispatched
                    // individually.
                    xmlReader.Read();
                    break;

                // Stored whether or not it matches SettingsManager.ProductName. A mismatch only
                // ends this call early, and the reader is already past the element in both cases.
                case SettingsConstants.Product:
                    if (xmlReader.IsStartElement())
                    {
                        profile.Product = xmlReader.ReadElementContentAsString();
                        if (profile.Product != SettingsManager.ProductName)
                        {
                            return;
                        }
                    }
                    else xmlReader.Read();
                    break;
                case SettingsConstants.Desc:
                    if (xmlReader.IsStartElement()) { profile.Desc = xmlReader.ReadElementContentAsString(); }
                    else xmlReader.Read();
                    break;

                case SettingsConstants.SubConfig:
                    if (xmlReader.IsStartElement())
                    {
                        // With a level separator, only the second segment is kept: "Global\\Site"
                        // gives "Site", and "A\\B\\C" gives "B".
                        var text = xmlReader.ReadElementContentAsString();
                        //if it contains a level separator, take the part behind it
                        if (text.Contains("\\"))
                        {
                            var name = text.Split(new char[] { '\\' });
                            profile.SubConfigs.Add(name[1]);
                        }
                        else
                        {
                            profile.SubConfigs.Add(text);
                        }
                    }
                    else xmlReader.Read();
                    break;
                case SettingsConstants.Key:
                    // ReadSubtree confines ReadKey to this Key element. When the subtree is done,
                    // the outer reader rests on the Key end tag, which the next loop step skips.
                    if (xmlReader.IsStartElement()) { ReadKey(xmlReader.ReadSubtree(), profile); }
                    else xmlReader.Read();
                    break;
                default:
                    xmlReader.Read();
                    break;
            }
        }


        /// <summary>
        /// Collects KeyName, Value entries and Lock texts from one Key subtree and adds the key
        /// with Dictionary.Add. A missing KeyName therefore throws ArgumentNullException, and a
        /// repeated one throws ArgumentException. Neither is caught by GetProfile.
        /// </summary>
        private void ReadKey(XmlReader xmlReader, SettingsProfile profile)
        {
            SettingsKey key = new SettingsKey();
            key.Values = new Dictionary<string, ISettingsValue>();
            key.Locks = new List<string>();

            while (xmlReader.Read())
            {

                var name = xmlReader.Name;

                switch (name)
                {
                    case SettingsConstants.KeyName:
                        if (xmlReader.IsStartElement())
                        {
                            var value = xmlReader.ReadElementContentAsString();
                            key.KeyName = value;
                        }

                        break;
                    case SettingsConstants.Value:
                        if (xmlReader.IsStartElement()) { ReadValue(xmlReader.ReadSubtree(), key); }
                        break;
                    case SettingsConstants.Lock:
                        // Each Lock element adds its text, so Locks keeps the file's order and any
                        // duplicates.
                        key.Locks.Add(xmlReader.ReadElementContentAsString());
                        break;
                    default:
                        break;
                }

            }
            key.IsXmlValue = true;
            profile.Keys.Add(key.KeyName, key);
        }

        /// <summary>
        /// Builds one value from ValueName and Content. It is stored through the indexer, so a
        /// later value with the same name in this key replaces the earlier one. A missing ValueName
        /// makes the indexer throw on the null key.
        /// </summary>
        private void ReadValue(XmlReader xmlReader, SettingsKey key)
        {
            SettingsValue value = new SettingsValue();

            while (xmlReader.Read())
            {
                switch (xmlReader.Name)
                {
                    case SettingsConstants.ValueName:
                        if (xmlReader.IsStartElement())
                        {
                            value.ValueName = xmlReader.ReadElementContentAsString();
                        }
                        break;
                    case SettingsConstants.Content:
                        if (xmlReader.IsStartElement())
                        {
                            // The type comes from the first attribute of Content, whatever its
                            // name. A Content element without attributes makes GetAttribute(0)
                            // throw ArgumentOutOfRangeException.
                            value.Type = xmlReader.GetAttribute(0);
                            value.Value = xmlReader.ReadElementContentAsString();
                        }
                  
                        break;
                    default:
                        break;
                }

            }
            value.IsXmlValue = true;
            key.Values[value.ValueName] = value;
        }

        /// <summary>
        /// Requires SettingsManager.Profiles to hold the data config under DataConfigId. Its
        /// subconfig list replaces the profile's list. Values of same-named keys are overwritten or
        /// added. Keys found only in the data config are added as the very same objects, so both
        /// profiles share them.
        /// </summary>
        public void MergeiTWOConfig(SettingsProfile profile)
        {
            //overrides the subconfig list of the profile with the one of the iTWOConfig.xml
            profile.SubConfigs.Clear();

            // Duplicates in the data config's list are added only once.
            foreach (string subconfig in SettingsManager.Profiles[SettingsManager.DataConfigId].SubConfigs)
            {
                if (!profile.SubConfigs.Contains(subconfig))
                {
                    profile.SubConfigs.Add(subconfig);
                }
            }

            //merge the profiles
            foreach (KeyValuePair<string, ISettingsKey> key in SettingsManager.Profiles[SettingsManager.DataConfigId].Keys)
            {
                if (profile.Keys.ContainsKey(key.Key))
                {
                    // The casts need the concrete SettingsKey type, which ReadKey always creates.
                    SettingsKey localKey = profile.Keys[key.Key] as SettingsKey;
                    SettingsKey iTWOConfigKey = key.Value as SettingsKey;

                    foreach (KeyValuePair<string, ISettingsValue> value in iTWOConfigKey.Values)
                    {
                        if (localKey.Values.ContainsKey(value.Key))
                        {

                            // The flag is set on the data config's key object. For same-named keys
                            // only that key's values are copied over, not the key itself.
                            key.Value.IsDataConfigValue = true;
                            localKey.Values[value.Key] = value.Value;

                        }
                        else
                        {

                            key.Value.IsDataConfigValue = true;
                            localKey.Values.Add(value.Key, value.Value);
                        }
                    }


                }
                else
                {
                    key.Value.IsDataConfigValue = true;
                    profile.Keys.Add(key.Key, key.Value);
                }
            }

            //replace profile config path
            profile.ProfilePath = SettingsManager.Profiles[SettingsManager.DataConfigId].Path;


        }

        /// <summary>
        /// Parses every file in &lt;directory of the registry config file&gt;\DataConfig as a root
        /// profile. A file is listed in SettingsManager.InstalledDataConfigs only if its ConfigFile
        /// element names an existing file. Per-language names are read from that referenced file. A
        /// file that fails to parse is traced and skipped.
        /// </summary>
        public void SearchInstalledDataConfigs()
        {
            string regConfigPath;
            string[] searchfiles = {""};

            string regPath = SettingsConstants.RegistryPartPath + SettingsManager.ProductName + @"\" + SettingsManager.ProductVersion;

            regConfigPath = SettingsManager.GetRegValue("HKEY_LOCAL_MACHINE", regPath, SettingsConstants.ConfigFile);

            // Without a registry config path, searchdirs stays null and nothing is searched.
            string clientConfigFile = string.IsNullOrEmpty(regConfigPath) ? string.Empty : Environment.ExpandEnvironmentVariables(regConfigPath);
            var searchdirs = string.IsNullOrEmpty(clientConfigFile) ? null : Directory.GetDirectories(Directory.GetParent(clientConfigFile).FullName, SettingsConstants.DataConfig);

            if (searchdirs != null && searchdirs.Length > 0)
            {
                searchfiles = Directory.GetFiles(searchdirs[0]);

                if (searchfiles.Length > 0)
                {
                    SettingsProfile profile;

                    foreach (String profileConfig in searchfiles)
                    {
                        //Add Code to prevent crashing of load profiles if a dataConfig
                        //contains some wrong definitions
                        try
                        {
                            GetProfile(profileConfig, null, out profile);

                            // Takes the file name after the last backslash, then drops a trailing
                            // ".xml" in any case: "...\DataConfig\Demo.XML" gives "Demo". A path
                            // without a backslash is used whole, since -1 + 1 = 0.
                            string profileName = profile.ProfilePath.Substring(profile.ProfilePath.LastIndexOf('\\') + 1);

                            if (profileName.EndsWith(".xml", StringComparison.OrdinalIgnoreCase))
                            {
                                profileName = profileName.Substring(0, profileName.Length - 4);
                            }

                            profile.ProfileName = profileName;
                            // A fresh dictionary for each file, so one file's language names never
                            // carry over to the next.
                            _profileNames = new Dictionary<string, KeyValuePair<string, string>>();
                            if (File.Exists(profile.Path))
                            {
                                GetProfileNames(profile.Path);
                                profile.ProfileNames = _profileNames;
                                profile.IsConfigData = true;
                                SettingsManager.InstalledDataConfigs.Add(profile);
                            }

                        }
                        catch (Exception)
                        {
                            Trace.WriteLine(String.Format("Failed to Load Data Configuration {0}", profileConfig));
                        }

                    }
                }
            }
        }

        /// <summary>
        /// Fills _profileNames, keyed by language, with (name, description) pairs from the Name and
        /// Desc elements of path. If none were found, one entry is added under the current UI
        /// culture name, e.g. "en-US", holding the last Product text and an empty description.
        /// _product is not reset, so a file without Product reuses the previous file's value.
        /// </summary>
        private void GetProfileNames(string path)
        {
            TextReader reader = null;
            XmlReader xmlReader = null;
            try
            {
                XmlReaderSettings settings = new XmlReaderSettings
                {
                    IgnoreProcessingInstructions = true
                };

                reader = new StreamReader(path);

                xmlReader = XmlReader.Create(reader, settings);

                while (!(xmlReader.EOF))
                {
                    //start reading if at the start of an element
                    if (xmlReader.NodeType == XmlNodeType.Element)
                    {
                        // ReadName always moves the reader forward, so this loop ends at EOF just
                        // like the one in GetProfile.
                        ReadName(xmlReader);
                    }
                    else
                    {
                        xmlReader.Read();
                    }
                }


                xmlReader.Close();
                reader.Close();
                if (_profileNames.Count == 0)
                {
                    _profileNames.Add(CultureInfo.CurrentUICulture.ToString(), new KeyValuePair<string, string>(_product, string.Empty));
                }
            }
            catch (XmlException xmlEx)
            {
                throw xmlEx;
            }
            catch (FileNotFoundException fnf)
            {
                throw fnf;
            }
            finally
            {
                if (xmlReader != null) xmlReader.Close();
                if (reader != null) reader.Close();
            }
        }

        /// <summary>
        /// For each language, the first Name with a Language attribute wins, and later Names for it
        /// are skipped. A Desc attaches only to a language whose Name came earlier. The pair is
        /// rebuilt with Remove and Add, because a KeyValuePair cannot be changed in place.
        /// </summary>
        private void ReadName(XmlReader xmlReader)
        {
            switch (xmlReader.Name)
            {
                case SettingsConstants.Product:
                    // Called without a start-element check. The text replaces any Product read
                    // before it.
                    _product = xmlReader.ReadElementContentAsString();

                    break;
                case "Name":
                    if (xmlReader.IsStartElement())
                    {
                        var lang = xmlReader.GetAttribute("Language");
                        if (!string.IsNullOrEmpty(lang) && !_profileNames.ContainsKey(lang))
                        {
                            var name = new KeyValuePair<string, string>(xmlReader.ReadElementContentAsString(), string.Empty);
                            _profileNames.Add(lang, name);
                        }
                        else xmlReader.Read();
                    }
                    else xmlReader.Read();
                    break;
                case "Desc":
                    if (xmlReader.IsStartElement())
                    {
                        var lang = xmlReader.GetAttribute("Language");
                        if (_profileNames != null)
                        {
                            if (!string.IsNullOrEmpty(lang) && _profileNames.ContainsKey(lang))
                            {
                                var pn = _profileNames[lang];
                                var name = new KeyValuePair<string, string>(pn.Key, xmlReader.ReadElementContentAsString());
                                _profileNames.Remove(lang);
                                _profileNames.Add(lang, name);
                            }
                            else { xmlReader.Read(); }
                        }
                        else { xmlReader.Read(); }
                    }
                    else xmlReader.Read();
                    break;
                default:
                    // Reads one node only, so elements nested inside unlisted elements are still
                    // visited.
                    xmlReader.Read();
                    break;
            }
        }


        //private members

        private Dictionary<string, KeyValuePair<string, string>> _profileNames = new Dictionary<string, KeyValuePair<string, string>>();

        /// <summary>
        /// Last Product text seen by ReadName. It is used as the fallback name when a file yields
        /// no language entries.
        /// </summary>
        private string _product = String.Empty;


       
    }

    /// <summary>
    /// Helper class of internal constants. .
    /// </summary>

    public class SettingsConstants
    {
        #region XML File Constants


        /// <summary>String Constant for indicate which product</summary>
        public const String Product = "Product";
        /// <summary>String Constant for indicate a description</summary>
        public const String Desc = "Desc";
        /// <summary>String Constant for indicate the application config</summary>
        public const String CalbetoAppConfig = "CALBETOAppConfig";
        /// <summary>String Constant for indicate the subconfig</summary>
        public const String SubConfig = "SubConfig";
        /// <summary>String Constant for indicate a key</summary>
        public const String Key = "Key";
        /// <summary>String Constant for indicate the key name</summary>
        public const String KeyName = "KeyName";
        /// <summary>String Constant for indicate a value</summary>
        public const String Value = "Value";
        /// <summary>String Constant for indicate the value name</summary>
        public const String ValueName = "ValueName";
        /// <summary>String Constant for indicate the language</summary>
        public const String Language = "Language";
        /// <summary>String Constant for indicate the value type</summary>
        public const String ValueType = "Type";
        /// <summary>String Constant for indicate the content</summary>
        public const String Content = "Content";
        /// <summary>String Constant for indicate the lock</summary>
        public const String Lock = "Lock";
        /// <summary>String Constant for indicate the ProfileConfigFilename</summary>
        public const String CALBETOProfileConfig = "\\CALBETOProfileConfig.xml";
        /// <summary>String Constant for indicate the Itwo40 ConfigFilename</summary>
        public const String iTWOConfig = "iTWOConfig.xml";
        /// <summary>String Constant for indicate the dataconfig</summary>
        public const String DataConfig = "DataConfig";


        #endregion XML File Constants
        #region Registry Constants

        /// <summary>
        /// Raw registry root-key handle values, held as IntPtr. They are static fields because an
        /// IntPtr cannot be declared const.
        /// </summary>
        public static IntPtr HKEY_LOCAL_MACHINE_IntPtr = new IntPtr(-2147483646);
        public static IntPtr HKEY_CURRENT_USER_IntPtr = new IntPtr(-2147483647);
        /// <summary>
        /// String Constant for indicate the HKEY_CURRENT_USER path
        /// </summary>
        public const String HKEY_CURRENT_USER = "HKEY_CURRENT_USER";

        /// <summary>
        /// String Constant for indicate the HKEY_LOCAL_MACHINE path
        /// </summary>
        public const String HKEY_LOCAL_MACHINE = "HKEY_LOCAL_MACHINE";
        /// <summary>
        /// String Constant for indicate the registry path where the settings file is located. The following keys are used under this path:
        /// * [HKEY_LOCAL_MACHINE]/Software/CALBETO/{product name}/{product version}/ConfigFile
        /// </summary>
        public const String RegistryPartPath = "Software\\CALBETO\\";
        /// <summary> String Constant for indicate the name of the xml-file containing the settings
        /// </summary>
        public const String ConfigFile = "ConfigFile";
        /// <summary>String Constant for indicate profile
        /// </summary>
        public const String Profile = "Profiles";
        /// <summary>
        /// String Constant for the path of a userprofile
        /// </summary>
        public const String UserProfile = "UserProfile";
        /// <summary>String Constant for the UseRegistry setting of a userprofile
        /// </summary>
        public const String UseRegistry = "UseRegistry";
        /// <summary>String Constant for indicate a path
        /// </summary>
        public const String Path = "Path";
        /// <summary>String Constant for indicate a count
        /// </summary>
        public const String Count = "Count";

        #endregion Registry Constants
        #region Other Constants
        /// <summary>String Constant for a replacement for the path on the xmlparser</summary>
        public const String ConfigDir = @"$$ConfigDir\$$";

        #endregion Other Constants

        public const string FunctionProfiles = "FunctionProfiles";
        public const string Mode = "Mode";

        /// <summary>
        /// Verbatim literal, so the value holds a single backslash between FunctionProfiles and
        /// List.
        /// </summary>
        public const string FunctionProfilesList = @"FunctionProfiles\List";
        public const string CALBETOFunctionProfile = "CALBETOFunctionProfile";
        public const string Name = "Name";
    }

    /// <summary>
    /// Property holder that pairs a grammar token with free description text.
    /// </summary>
    public class GrammarTokenAdditionalInfo : IGrammarTokenAdditionalInfo
    {
        #region IGrammarTokenAdditionalInfo Members

        public IGrammarToken Entry
        {
            get;
            set;
        }

        public string Description
        {
            get;
            set;
        }

        #endregion
    }

    /// <summary>
    /// Sealed GrammarToken that additionally carries the exception and message of a syntax error.
    /// The copying constructor takes Key, TokenType, Line, CharPositionLine and Text from the given
    /// token, which must not be null. Members it does not copy keep their defaults.
    /// </summary>
    public sealed class GrammarSyntaxErrorToken : GrammarToken
    {
        #region Public Members

        /// <summary>
        /// Leaves every property at its default, so callers can set them one by one.
        /// </summary>
        public GrammarSyntaxErrorToken() { }

        public GrammarSyntaxErrorToken(IGrammarToken token)
        {
            this.Key = token.Key;
            this.TokenType = token.TokenType;
            this.Line = token.Line;
            this.CharPositionLine = token.CharPositionLine;
            this.Text = token.Text;
        }

        #endregion Public Members

        #region Public Properties

        /// <summary>
        /// The exception behind the error, if the creator supplies one.
        /// </summary>
        public Exception Exception { get; set; }

        public string Message { get; set; }

        #endregion Public Properties
    }
}
