using System.ComponentModel;
using System.Resources;
using QuariNex.Services.Platform.Localization.Properties;

namespace QuariNex.Services.Platform.Client.Logic.BusinessProxies
{
    /// <summary>
    /// Validate Handler
    /// </summary>
    public delegate string ValidateHanlder(string key, string value);

    /// <summary>
    /// Enum for profile type
    /// </summary>
    [System.Flags]
    public enum EProfileType: short
    {
        /// <summary>
        /// Root
        /// </summary>
        Root = 0x0000,
        /// <summary>
        /// Active directory server setting
        /// </summary>
        ADS = 0x0001,
        /// <summary>
        /// Scheduler setting
        /// </summary>
        Scheduler = 0x0002,
        /// <summary>
        /// email server setting
        /// </summary>
        EmailServer = 0x0004,
        /// <summary>
        /// User mangement setting
        /// </summary>
        UserManagement = 0x0008,
        /// <summary>
        /// Application theme setting
        /// </summary>
        Desktop = 0x0010,
        /// <summary>
        /// i2 integration setting
        /// </summary>
        ITwoSyncrhonization = 0x0020,
        /// <summary>
        /// Navigator setting
        /// </summary>
        Navigator = 0x0040,
        /// <summary>
        /// Internal settings page asked for by the hidden admin menu entry
        /// </summary>
        Hidden = 0x0080,
        /// <summary>
        /// Settings of the client application
        /// </summary>
        ClientApp = Desktop | Navigator,
        /// <summary>
        /// Settings of the server window
        /// </summary>
        SvrWindow = ADS | Scheduler | EmailServer | UserManagement | ITwoSyncrhonization
    }

    /// <summary>
    /// Enum used to describe the Category
    /// </summary>
    public enum EProfileCategory
    {
        /// <summary>
        /// Server side settings persisted on the server
        /// </summary>
        ServerSide,
        /// <summary>
        /// Client side settings persisted in the profile
        /// </summary>
        ClientSide,
        /// <summary>
        /// Root settings, used for navigator tree root node
        /// </summary>
        Root = -1
        
    }
}
