/*
 * Supplies the fixed strings that administration code uses as application ids, configuration keys
 * and type labels, plus two enums for access-right state and type. Most configuration keys are
 * slash-separated paths whose first segment names a settings area, such as scheduler, email, user
 * management, desktop or synchronization, and each area has an IsActive key. Callers pass these
 * strings as lookup keys, so a key's text, not its field name, is what must match stored settings.
 */
namespace QuariNex.Services.Platform.Core
{
    /// <summary>
    /// Constants of the Core Services project
    /// </summary>
    public static class Constants
    {
        #region Admin

        #region application

        /// <summary>
        /// ApplicationId of the Navigator
        /// </summary>
        public const string NavigatorApplicationId = "ad8227ca600f401dbd69d79128729d1a";

        #endregion

        #region DesktopSettingShowInTaskBarKey

        /// <summary>
        /// Key name for the ShowInTaskBarKey
        /// </summary>
        public const string DesktopSettingShowInTaskBarKey = "ShowInTaskBarKey";
        #endregion

        /// <summary>
        /// Unlike the key above, this one is a path, and as a compile-time constant its text is
        /// copied into every assembly that uses it, so changing it means rebuilding those
        /// assemblies.
        /// </summary>
        public const string DesktopSettingMonitor = "DesktopSetting/Monitor";

        #region DesktopApplicationId

        /// <summary>
        /// ApplicationId of the Dekstop
        /// </summary>
        public const string DeskTopApplicationId = "ad8227ca600f401dbd69d79128729d1a";

        #endregion

        #region General

        /// <summary>
        /// From here on the values are static fields rather than constants: other assemblies read
        /// them at run time, and any code may reassign them.
        /// </summary>
        public static string AutoFittedColumnsKey = "AutoFittedColumnsKey";
        /// <summary>
        /// The two search-path keys have no section prefix and use an underscore instead of a
        /// slash, unlike the IsActive key below.
        /// </summary>
        public static string AdsSettingGroupPath = "ActiveDirectorySearchPath_Group";
        public static string AdsSettingUserPath = "ActiveDirectorySearchPath_User";
        public static string AdsSettingIsActive = "ActiveDirectorySetting/IsActive";

        /// <summary>
        /// The scheduler keys cover on/off, poll interval, parallel job count and batch process
        /// priority; the value types are left to whoever reads them.
        /// </summary>
        public static string SchedulerSettingIsActive = "SchedulerSetting/IsActive";
        public static string SchedulerSettingTimerInterval = "SchedulerSetting/PollTimerInterval";
        public static string SchedulerSettingParallelJobNumber = "SchedulerSetting/ParallelJobNumber";
        public static string SchedulerSettingBatchProcessPriority = "SchedulerSetting/PriorityOfBatchProcess";

        /// <summary>
        /// The email section prefix is the plural EmailSettings, unlike the singular Setting used
        /// by the other sections, and any stored entry must use this exact text.
        /// </summary>
        public static string EmailSettingIsActive = "EmailSettings/IsActive";
        public static string EmailSettingServerName = "EmailSettings/ServerName";
        public static string EmailSettingPort = "EmailSettings/Port";
        public static string EmailSettingUserName = "EmailSettings/UserName";
        public static string EmailSettingPassword = "EmailSettings/Password";
        public static string EmailSettingUseSSL = "EmailSettings/UseSSL";
        public static string EmailSettingSendFromEmail = "EmailSettings/SendFromEmail";
        public static string EmailSettingSMTPTimeOut = "EmailSettings/SMTPTimeOut";

        public static string NavigatorSettingIsActive = "NavigatorSetting/IsActive";

        public static string UMSettingIsActive = "UserManagementSetting/IsActive";
        public static string UMSettingPasswordLength = "UserManagementSetting/LengthOfPassword";
        public static string UMSettingStrongPassword = "UserManagementSetting/StrongPassword";
        public static string UMSettingPasswordExpiration = "UserManagementSetting/PasswordExpiration";
        public static string UMSettingCreateNotExistingUser = "UserManagementSetting/CreateNotExistingUser";
        public static string UMSettingAssignedUserGroup = "UserManagementSetting/AssignedUserGroup";
        public static string UMSettingRegistrationEmailContent = "UserManagementSetting/RegistrationEmailContent";

        public static string DesktopSettingIsActive = "DesktopSetting/IsActive";
        public static string DesktopGridSize = "DesktopSetting/GridSize";
        public static string DesktopSettingNumberOfMessages = "DesktopSetting/NumberOfMessages";
        /// <summary>
        /// The key text spells NumberofDocuments with a lowercase o, which differs from the field
        /// name.
        /// </summary>
        public static string DesktopSettingNumberOfDocuments = "DesktopSetting/NumberofDocuments";
        public static string DesktopSettingTimerInterval = "DesktopSetting/PollTimerInterval";

        public static string ITwoSynchronizationSettingIsActive = "ITwoSynchronizationSetting/IsActive";
        public static string ITwoSynchronizationSettingSchedulerUserAccount = "ITwoSynchronizationSetting/SchedulerUserAccount";
        /// <summary>
        /// Two keys in this group use the iTwo spelling inside the path, while the rest use ITwo.
        /// </summary>
        public static string ITwoSynchronizationSettingExporterPath = "ITwoSynchronizationSetting/iTwoExporterProgramPath";
        public static string ITwoSynchronizationSettingProfileName = "ITwoSynchronizationSetting/ProfileName";
        public static string ITwoSynchronizationSettingFunctionProfileName = "ITwoSynchronizationSetting/FunctionProfileName";
        public static string ITwoSynchronizationSettingExportTimeout = "ITwoSynchronizationSetting/iTwoExportProgramTimeout";

        /// <summary>
        /// Defines the access object right state hint: None, New, Modified, Deleted.
        /// </summary>
        public enum AccessObjectRightStateHint : byte
        {
            /// <summary>
            /// None.
            /// </summary>
            None = 0x0,

            /// <summary>
            /// New.
            /// </summary>
            New = 0x1,

            /// <summary>
            /// Modified.
            /// </summary>
            Modified = 0x2,

            /// <summary>
            /// Deleted.
            /// </summary>
            Deleted = None
        }

        /// <summary>
        /// Defines the type of an access right.
        /// </summary>
        public enum EAccessRightType
        {
            /// <summary>
            /// Defines no access right.
            /// </summary>
            NoRight = 0x00,

            /// <summary>
            /// Defines inherited type access right.
            /// </summary>
            Inherited = 0x01,

            /// <summary>
            /// Defines externally inherited type access right.
            /// </summary>
            External = 0x02,

            /// <summary>
            /// Defines own access right.
            /// </summary>
            Own = 0x03,

            /// <summary>
            /// Defines a full access right (an externally created entry).
            /// </summary>
            FullRight = 0x04
        }

        /// <summary>
        /// Plain text labels that tell a group entry apart from a user entry.
        /// </summary>
        public static string TypeGroup = "Group";
        public static string TypeUser = "User";

        #endregion

        #endregion
    }
}
