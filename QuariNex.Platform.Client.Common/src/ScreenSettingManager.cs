/*
 * Manages named screen layouts for one module. It loads them from .cfv XML files, saves and
 * deletes those files, applies a layout to the frame container, and records the last applied
 * setting per user and app in a profile. Files live at root\Screen\module\name.cfv, where the root
 * is the system or user configuration folder. The constructor must set the module and folders
 * before loading, because GetScreenSettings builds paths from them. The two collections are filled
 * only at construction, so later saves and deletes change the disk but not the lists.
 */
#region Using Directives

using System;
using System.Collections.ObjectModel;
using System.IO;
using System.Text;
using System.Xml;
using QuariNex.Platform.Client.Core;
using QuariNex.Platform.Common;
using QuariNex.Platform.Core;
using QuariNex.Platform.OperationalManagement;

#endregion

namespace QuariNex.Platform.Client.Common
{
    public class ScreenSettingManager
    {
        #region Constants

        /// <summary>
        /// Used both for listing files and, with the asterisk trimmed, as the extension GetFileName
        /// appends: "*.cfv" becomes ".cfv".
        /// </summary>
        private const string SettingFilePattern = "*.cfv";

        #endregion

        #region Fields

        /// <summary>
        /// Filled once by the constructor; Save and Delete do not add to or remove from these
        /// collections.
        /// </summary>
        private ObservableCollection<ScreenSetting> _userSettings; 
        private ObservableCollection<ScreenSetting> _systemSettings;
        /// <summary>
        /// Chosen by edition in InitializeProfileManager; GetLastSetting and ApplySetting rely on
        /// it being set.
        /// </summary>
        private IProfileManager _profileManager;
        #endregion

        #region Properties

        #region IFrameContainer FrameContainer {get;set;}
        /// <summary>
        /// IFrameContainer FrameContainer {get;set;}
        /// </summary>
        public IFrameContainer FrameContainer{ get; set; }

        #endregion

        #region ObservableCollection<ScreenSetting> UserSettings
        /// <summary>
        /// ObservableCollection<ScreenSetting> UserSettings {get;set;}
        /// </summary>
        public ObservableCollection<ScreenSetting> UserSettings
        {
            get { return _userSettings; }
        }
        #endregion

        #region ObservableCollection<ScreenSetting> SystemSettings
        /// <summary>
        /// ObservableCollection<ScreenSetting> SystemSettings {get;set;}
        /// </summary>
        public ObservableCollection<ScreenSetting> SystemSettings
        {
            get { return _systemSettings; }
        }
        #endregion
        #endregion

        #region Constructors

        /// <summary>
        /// Order matters: the module and folders must be set before the two GetScreenSettings
        /// calls, which build their paths from them.
        /// </summary>
        public ScreenSettingManager(IFrameContainer frame, string module)
        {
            FrameContainer = frame;
            _module = module;
            InitializeProfileManager();

            // GetExportedValueOrDefault returns null when nothing is exported, and the folders
            // then stay null.
            var configurationSetting = ClientEnvironment.Instance.CompositionContainer.GetExportedValueOrDefault<IConfigurationsItemProvider>();
            var configurations= (configurationSetting != null) ? configurationSetting.ConfigurationsItem : null;

            if (configurations != null)
            {
                _systemConfigurationFolder = configurations.SystemConfigsDirectory;
                _userConfigurationFolder = configurations.UserConfigsDirectory;
            }

            // With null folders, GetRootPath falls back to the relative path "Screen", so settings
            // resolve against the current working directory.
            _userSettings = GetScreenSettings(ScreenSettingType.User);
            _systemSettings = GetScreenSettings(ScreenSettingType.System);
        }

        #endregion

        #region Private Methods
        private FileInfo[] GetScreenSettingFiles(string filePath)
        {
            FileInfo[] fileInfos = null;
            // Returns null for an empty path or a missing directory; otherwise it returns only the
            // files matching the .cfv pattern.
            if (!String.IsNullOrEmpty(filePath) && Directory.Exists(filePath))
            {
                //Checks if the setting folder path exists then initial the collection
                var directoryInfo = new DirectoryInfo(filePath);
                fileInfos = directoryInfo.GetFiles(SettingFilePattern);
            }
            return fileInfos;
        }

        private ObservableCollection<ScreenSetting> GetScreenSettings(ScreenSettingType settingType)
        {
            // For example, user folder "Cfg" and module "Sales" give "Cfg\Screen\Sales".
            string path = Path.Combine(GetRootPath(settingType), _module);
            if (!Directory.Exists(path))
            {
                // Creating the folder here means a first run finds an empty list instead of a
                // missing directory, and Save later has a target.
                Directory.CreateDirectory(path);
            }
            FileInfo[] fileArray = GetScreenSettingFiles(path);

            if (fileArray == null) return null;

            // Each file is parsed, and null results are dropped, so unreadable or invalid files
            // are skipped without error.
            var screenSettingArray = Array.FindAll(Array.ConvertAll(fileArray, ConvertXmlToData), s => s != null);
            return new ObservableCollection<ScreenSetting>(screenSettingArray);
        }

        private ScreenSetting ConvertXmlToData(FileInfo file)
        {
            var doc = new XmlDocument();
            // With no resolver, loading does not fetch external resources such as DTDs referenced
            // by the file.
            doc.XmlResolver = null;
            try
            {
                doc.Load(file.FullName);
                // The as cast gives null if the deserialized object is not a ScreenSetting, and
                // any exception also yields null.
                return Helper.DeserializeObject(doc.InnerXml, typeof(ScreenSetting)) as ScreenSetting;
            }
            catch
            {
                return null;
            }
        }
        private string GetRootPath(ScreenSettingType settingType)
        {
            // A value matched by neither case leaves the root empty, so the path becomes just the
            // module folder.
            string path = string.Empty;
            switch (settingType)
            {
                case ScreenSettingType.System:
// ReSharper disable StringLiteralTypo
                    path = Path.Combine(_systemConfigurationFolder ?? string.Empty, "Screen");
// ReSharper restore StringLiteralTypo
                    break;
                case ScreenSettingType.User:
// ReSharper disable StringLiteralTypo
                    path = Path.Combine(_userConfigurationFolder ?? string.Empty, "Screen");
// ReSharper restore StringLiteralTypo
                    break;
            }
            return path;
        }

        private void InitializeProfileManager()
        {
            // The client edition uses the client profile manager; every other edition uses the
            // server one.
            if (ClientEnvironment.Instance.Edition == EditionTypes.Client)
            {
                _profileManager = ProfileFactory.CreateProfileManager(ProfileManagerType.Client);
            }
            else
            {
                _profileManager = ProfileFactory.CreateProfileManager(ProfileManagerType.Server);
            }
        }
        #endregion

        #region Public Methods

        public ScreenSetting GetLastSetting(string appId, string lastScreenSetting)
        {
            var profileString = string.Empty;
            // The profile is reloaded on every call, filtered by the current user, the app and the
            // setting key, before the value is read.
            _profileManager.LoadProfile(new ProfileFilter() {UserId = ClientEnvironment.Instance.Context.UserId, AppId = appId, Name = lastScreenSetting});
            profileString = _profileManager.Profile.GetUserAppValue(appId, lastScreenSetting);
            // A missing or empty stored value means no last setting and returns null.
            if (string.IsNullOrEmpty(profileString)) return null;
            // The direct cast throws InvalidCastException if the stored text deserializes to
            // another type.
            return (ScreenSetting)Helper.DeserializeObject(profileString, typeof (ScreenSetting));
        }

        public ScreenSetting GetCurrentSetting()
        {
            // Only Layout is filled, so Name and Type must be set before this object can be saved.
            return new ScreenSetting {Layout = FrameContainer.SaveLayout()};
        }

        /// <summary>
        /// Apply a ScreenSetting
        /// This function should only change the current showing layout to the layout of the setting.
        /// It shouldn't change selected ScreenSetting
        /// </summary>
        /// <param name="screenSetting">Setting need to be show on the screen</param>
        public void ApplySetting(ScreenSetting screenSetting)
        {
            FrameContainer.SetLayout(screenSetting.Layout);
        }
        public void ApplySetting(ScreenSetting screenSetting, string appId, string lastScreenSetting)
        {
            ApplySetting(screenSetting);
            // The layout is applied first, then the whole setting is serialized under this user,
            // app and key, and the profile is persisted on every call.
            _profileManager.Profile.SetUserAppValue(ClientEnvironment.Instance.Context.UserId, appId, lastScreenSetting,Helper.SerializeObject(screenSetting));
            _profileManager.SaveProfile();
        }
        /// <summary>
        /// Save a ScreenSetting to the data store.
        /// </summary>
        /// <param name="screenSetting">ScreenSetting object need to be saved</param>
        public bool Save(ScreenSetting screenSetting)
        {
            // Save and Delete build the same folder, so a setting saved with a given Type and Name
            // can be deleted with them.
            var path = Path.Combine(GetRootPath(screenSetting.Type), _module);

            var streamSerialize = Helper.SerializeObject(screenSetting);
            // XmlDocument rejects whitespace before an XML declaration, so untrimmed output with
            // one would make SaveFile return false.
            streamSerialize = streamSerialize.Trim();
            return SaveFile(streamSerialize, path, GetFileName(screenSetting));
        }
        /// <summary>
        /// File name of a setting: its name with the extension the settings are listed by
        /// </summary>
        private static string GetFileName(ScreenSetting screenSetting)
        {
            var extension = SettingFilePattern.TrimStart('*');
            // Name "Wide" becomes "Wide.cfv", while "Wide.cfv" stays as it is; a null Name throws
            // here, outside any try.
            return screenSetting.Name.EndsWith(extension) ? screenSetting.Name : screenSetting.Name + extension;
        }

        /// <summary>
        /// Save a screen layout to file
        /// </summary>
        /// <param name="fileStream">file content</param>
        /// <param name="filePath">File Location</param>
        /// <param name="fileName">File name</param>
        private bool SaveFile(string fileStream, string filePath, string fileName)
        {
            try
            {
                var docBuf = Encoding.UTF8.GetBytes(fileStream);
                var memoryStream = new MemoryStream(docBuf);
                memoryStream.Flush();
                memoryStream.Position = 0;
                var doc = new XmlDocument();
                doc.XmlResolver = null;
                // Parsing the text as XML first means malformed content fails here and returns
                // false before anything is written.
                doc.Load(memoryStream);
                if (!Directory.Exists(filePath))
                {
                    Directory.CreateDirectory(filePath);
                }

                // XmlDocument.Save overwrites an existing file with the same name.
                doc.Save(Path.Combine(filePath, fileName));
                memoryStream.Close();
                return true;
            }
            catch (Exception )
            {
                // Any failure, whether parsing, directory creation or writing, returns false with
                // no detail.
                return false;
            }
        }
        /// <summary>
        /// Delete a ScreenSetting on the data store
        /// </summary>
        /// <param name="screenSetting">ScreenSetting need to be deleted</param>
        public bool Delete(ScreenSetting screenSetting)
        {
            try
            {
                var filepath = Path.Combine(GetRootPath(screenSetting.Type), _module, GetFileName(screenSetting));
                // File.Delete does not throw for a missing file, so deleting an absent setting
                // still returns true; other failures return false.
                File.Delete(filepath);

                return true;
            }
            catch
            {
                return false;
            }
        }

        /// <summary>
        /// Reset the current layout of FrameContainer to the screenSetting layout
        /// This function change nothing in ScreenSetting object
        /// </summary>
        /// <param name="screenSetting">Setting need to be reset</param>
        public void Reset(ScreenSetting screenSetting)
        {
            // Does the same as the single-argument ApplySetting and leaves the profile unchanged.
            FrameContainer.SetLayout(screenSetting.Layout);
        }

        #endregion

        /// <summary>
        /// Both folders stay null when no configuration provider is exported.
        /// </summary>
        private string _systemConfigurationFolder;
        private string _userConfigurationFolder;

        /// <summary>
        /// The module name is the subfolder under each Screen root.
        /// </summary>
        private string _module;
    }
}
