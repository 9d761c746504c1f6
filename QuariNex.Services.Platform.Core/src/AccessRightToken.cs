/*
 * Holds one fixed access-right id per administration settings area, plus one for synchronization,
 * as static strings.
 */
using QuariNex.Platform.Core;

namespace QuariNex.Services.Platform.Core
{
    public class AccessRightToken
    {
        #region Admin
        /// <summary>
        /// Being static fields rather than constants, these are read at run time and can be
        /// reassigned by any code.
        /// </summary>
        public static string AdsSettingAccessRightId = "9b41243ee3164b82bd7298a9fcd0ef3c";
        public static string SchedulerSettingAccessRightId = "9060fbe165c34c6e88f4e25a9cf60680";
        public static string EmailSettingAccessRightId = "2eded1a34b7342e2a82e3b17f23e6875";
        public static string UMSettingAccessRightId = "c73d160c513741dfb1533279ee747eca";
        public static string DesktopSettingAccessRightId = "c067a35cc4f6491f89fb31d48ee6ceb8";
        public static string ITwoSynchronizationId = "24adc19dcb1e424bbec47de392c711f0";
        #endregion
    }
}
