using QuariNex.Platform.Client.Common;
using QuariNex.Platform.Core;
using QuariNex.Platform.OperationalManagement;

namespace QuariNex.Services.Platform.Client.Logic.Models
{
    public class ProfileModel : QuariNex.Platform.Client.Logic.ModelBase
    {
        #region globa vars
        private readonly IProfileManager _profileManager = ProfileFactory.CreateProfileManager();
        #endregion

        #region methods

        /// <summary>
        /// Loads the user app profile.
        /// </summary>
        /// <param name="appId">The app id.</param>
        /// <returns></returns>
        public bool LoadUserAppProfile(string appId)
        {
            return _profileManager.LoadProfile(new ProfileFilter { AppId = appId, UserId = ClientEnvironment.Instance.Context.UserId });
        }

        /// <summary>
        /// Gets the value.
        /// </summary>
        /// <param name="key">The key.</param>
        /// <returns></returns>
        public string GetUserValue(string key)
        {
            return _profileManager.Profile.GetUserValue(ClientEnvironment.Instance.Context.UserId, key);
        }

        /// <summary>
        /// Gets the user app.
        /// </summary>
        /// <param name="appId">The app id.</param>
        /// <param name="key">The key.</param>
        /// <returns></returns>
        public string GetUserAppValue(string appId, string key)
        {
            return _profileManager.Profile.GetUserAppValue(ClientEnvironment.Instance.Context.UserId, appId, key);            
        }

        /// <summary>
        /// Gets the user app value.
        /// </summary>
        /// <param name="appId">The app id.</param>
        /// <param name="key">The key.</param>
        /// <param name="defaultValue">The default value.</param>
        /// <returns></returns>
        public string GetUserAppValue(string appId, string key, string defaultValue)
        {
            return _profileManager.Profile.GetUserAppValue(ClientEnvironment.Instance.Context.UserId, appId, key, defaultValue);
        }

        /// <summary>
        /// Gets the value.
        /// </summary>
        /// <param name="key">The key.</param>
        /// <param name="defaultValue">The default value.</param>
        /// <returns></returns>
        public string GetUserValue(string key, string defaultValue)
        {
            return _profileManager.Profile.GetUserValue(ClientEnvironment.Instance.Context.UserId, key, defaultValue);
        }

        /// <summary>
        /// Gets the system value.
        /// </summary>
        /// <param name="key">The key.</param>
        /// <returns></returns>
        public string GetSystemValue(string key)
        {
            return _profileManager.Profile.GetSystemValue(key);
        }

        /// <summary>
        /// Gets the system value.
        /// </summary>
        /// <param name="key">The key.</param>
        /// <param name="defaultValue">The default value.</param>
        /// <returns></returns>
        public string GetSystemValue(string key, string defaultValue)
        {
            return _profileManager.Profile.GetSystemValue(key, defaultValue);
        }

        /// <summary>
        /// Sets the value.
        /// </summary>
        /// <param name="key">The key.</param>
        /// <param name="value">The value.</param>
        public void SetUserValue(string key, string value)
        {
            _profileManager.Profile.SetUserValue(ClientEnvironment.Instance.Context.UserId, key, value);
        }

        /// <summary>
        /// Sets the user app value.
        /// </summary>
        /// <param name="appId">The app id.</param>
        /// <param name="key">The key.</param>
        /// <param name="value">The value.</param>
        public void SetUserAppValue(string appId, string key, string value)
        {            
            _profileManager.Profile.SetUserAppValue(ClientEnvironment.Instance.Context.UserId, appId, key, value);
        }

        /// <summary>
        /// Sets the value.
        /// </summary>
        /// <param name="key">The key.</param>
        /// <param name="value">The value.</param>
        public void SetSystemValue(string key, string value)
        {
            _profileManager.Profile.SetSystemValue(key, value);
        }

        /// <summary>
        /// Saves the profile.
        /// </summary>
        /// <returns></returns>
        public bool SaveProfile()
        {
            return _profileManager.SaveProfile();
        }

        /// <summary>
        /// Deletes the user value.
        /// </summary>
        public void DeleteUserValue(string key)
        {
            _profileManager.Profile.DeleteUserValue(ClientEnvironment.Instance.Context.UserId, key);
        }

        /// <summary>
        /// Deletes the user application value.
        /// </summary>
        /// <param name="appId">The application id.</param>
        /// <param name="key">The key.</param>
        public void DeleteUserAppValue(string appId, string key)
        {
            _profileManager.Profile.DeleteUserValue(ClientEnvironment.Instance.Context.UserId, null, appId, key);
        }
        #endregion
    }
}
