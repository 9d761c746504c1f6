/*
 * Gathers names, identifiers, settings keys and defaults shared across the navigator, plus one
 * native call. Most members are public static fields rather than constants, so other code can
 * overwrite them at run time; Utils.SetProductRegistryVersion does so for the registry key.
 */
using System.Configuration;
using System.Runtime.InteropServices;

namespace QuariNex.Services.Navigator.Wpf.Common
{
    using System;

    public class Constants
    {
        /// <summary>
        /// Default Title of Parent Project
        /// </summary>
        public static string DEFAULT_PARENTPROJECT_NAME = "CALBETO iTWO";

        public static string OPEN_ID = "open";
        public static string PROPERTIES_ID = "properties";
        public static string PRINT_ID = "print";

        public static string DELETE_ID = "delete";
        public static string COPY_ID = "57634";
        public static string PASTE_ID = "57637";

        /// <summary>
        /// Set the default url of NavigatorControl
        /// </summary>
        public static string DEFAULT_URL = ConfigurationManager.AppSettings["DefaultUrl"] ?? "iTWO:///";

        public const string AutoFittedColumns = "AutoFittedColumnsKey";
        public static double DEFAULT_NAVIGATOR_HEIGHT = 200;

        /// <summary>
        /// Width taken by a column's vertical scroll bar, subtracted from the item width.
        /// </summary>
        public const double VERTICALSCROLLBARWIDTH = 17;

        public static string CALBETO_VISUAL_ENV_LANG = "CALBETO_LANGUAGE";

        public static string NAVIGATOR_PROFILE_KEY = "NavigatorSettings";
        public static string DESKTOP_CONTEXT = "Act:///Desktop";
        /// <summary>
        /// Only a default: Utils.SetProductRegistryVersion rebuilds it from config.cfg, so read it
        /// after that call.
        /// </summary>
        public static string NAVIGATOR_REGISTRY_KEY = @"Software\CALBETO\iTWO\V3\Global\iTWO\Navigator";
        public static readonly Guid AppGuid = new Guid("{AD8227CA-600F-401d-BD69-D79128729D1A}");

        public const string ShowInTaskBarKey = "ShowInTaskBarKey";
        public const string DesktopSettingMonitor = "DesktopSetting/Monitor";
        public static string DesktopGridSize = "DesktopSetting/GridSize";

        public static string DEFAULT_PROJECT_PICTURE = "CALBETOProjectPic.png";

        /// <summary>
        /// With PreserveSig false, a failing HRESULT becomes an exception and the bool is the
        /// call's out value.
        /// </summary>
        [DllImport("dwmapi.dll", PreserveSig = false)]
        public static extern bool DwmIsCompositionEnabled();
    }
}
