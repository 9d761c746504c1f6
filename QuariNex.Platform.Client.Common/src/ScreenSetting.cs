/*
 * Plain data classes for screen layout settings. ScreenSetting is the object ScreenSettingManager
 * serializes to .cfv files and to the user profile. CALBETODisplayDesignSetting holds display
 * preferences: a ribbon skin theme and on/off flags for window and module behaviour.
 */
using Microsoft.Windows.Controls.Ribbon;

namespace QuariNex.Platform.Client.Common
{
    /// <summary>
    /// Type selects the system or user root folder. Name becomes the file name, with .cfv appended
    /// when missing, and must be non-null to save or delete. Layout is handed to the frame
    /// container unchanged.
    /// </summary>
    public class ScreenSetting
    {
        #region Properties
        #region ScreenSettingType Type {get;set;}
        /// <summary>
        /// ScreenSettingType Type {get;set;}
        /// </summary>
        public ScreenSettingType Type { get; set; }
        #endregion

        #region string Name { get; set; }
        /// <summary>
        /// string Name {get;set;}
        /// </summary>
        public string Name { get; set; }
        #endregion

        #region string Description {get;set;}
        /// <summary>
        /// string Description {get;set;}
        /// </summary>
        public string Description { get; set; }
        #endregion

        #region string Layout {get;set;}
        /// <summary>
        /// string Layout {get;set;}
        /// </summary>
        public string Layout { get; set; }
        #endregion
        #endregion
    }

    /// <summary>
    /// Display preferences with no logic; every flag defaults to false until it is set.
    /// </summary>
    public class CALBETODisplayDesignSetting
    {
        #region Constructors

        #endregion Constructors

        #region Properties

        #region PopularApplicationSkins Theme {get;set;}
        public PopularApplicationSkins Theme { get; set; }
        #endregion

        #region bool RemoveDeactiveFunction {get;set;}
        public bool RemoveDeactiveFunction { get; set; }
        #endregion

        #region bool FixDockingWindow {get;set;}
        public bool FixDockingWindow { get; set; }
        #endregion

        #region bool StatusBar {get;set;}
        public bool StatusBar { get; set; }
        #endregion

        #region bool DocumentbarOpened {get;set;}
        public bool DocumentbarOpened { get; set; }
        #endregion

        #region bool OpenWindowInFullScreenMode {get;set;}
        public bool OpenWindowInFullScreenMode { get; set; }
        #endregion

        #region bool SaveWhileClosingModule {get;set;}
        public bool SaveWhileClosingModule { get; set; }
        #endregion

        #region bool ConsiderValidationInViewSelection {get;set;}
        public bool ConsiderValidationInViewSelection { get; set; }
        #endregion

        #endregion Properties
    }
}
