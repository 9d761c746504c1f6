using System;
using System.Collections.Generic;
using QuariNex.Platform.Core;
using QuariNex.Platform.Common;

namespace QuariNex.Services.Platform.Common
{
    /// <summary>
    /// Base profile class. Encapsulates all profile functionalities specified in <see cref="IProfile"/>
    /// </summary>
    public abstract class ProfileBase : IProfile
    {
        /// <summary>
        /// Holds a refeneces of type <see cref="ProfileManagerBase"/>.
        /// </summary>
        protected ProfileManagerBase ProfileManager { get; private set; }

        /// <summary>
        /// Initializes a new instance of type <see cref="ProfileBase"/>.
        /// </summary>
        /// <param name="manager">The profile provider instance.</param>
        public ProfileBase(IProfileManager manager)
        {
            //So that we can enforce an implemetation of ProfileManagerBase
            ProfileManager = manager as ProfileManagerBase;
        }

        /// <summary>
        /// Should return the item id of the currently logged on user.
        /// </summary>
        /// <returns>A user item id.</returns>
        protected abstract int GetCurrentUserId();

        #region IProfile Members

        #region Get And/Or Set application wide Preferences

        #region System

        /// <summary>
        /// Gets a system wide value of type <code><![CDATA[<T>]]></code>.
        /// </summary>
        /// <typeparam name="T">A value type.</typeparam>
        /// <param name="key">The key of the profile item to get.</param>
        /// <returns>A value of type <code><![CDATA[<T>]]></code>.</returns>
        public T? GetSystemValue<T>(string key) where T : struct
        {
            return GetValue<T>(key, 0, null, null);
        }

        /// <summary>
        /// Gets a system wide value of type <code><![CDATA[<string>]]></code>.
        /// </summary>
        /// <param name="key">The key of the profile item to get.</param>
        /// <returns>A <code><![CDATA[string]]></code>.</returns>
        public string GetSystemValue(string key)
        {
            return GetValue(key, 0, null, null);
        }

        /// <summary>
        /// Gets a system wide value of type <code><![CDATA[<T>]]></code>.
        /// </summary>
        /// <typeparam name="T">A value type.</typeparam>
        /// <param name="key">The key of the profile item to get.</param>
        /// <param name="defaultValue">The value to return, if the profile item can not be found.</param>
        /// <returns>A value of type <code><![CDATA[<T>]]></code>.</returns>
        public T GetSystemValue<T>(string key, T defaultValue) where T : struct
        {
            return GetValue<T>(key, 0, null, null, defaultValue);
        }

        /// <summary>
        /// Gets a system wide value of type <code><![CDATA[<string>]]></code>.
        /// </summary>
        /// <param name="key">The key of the profile item to get.</param>
        /// <param name="defaultValue">The value to return, if the profile item can not be found.</param>
        /// <returns>A <code><![CDATA[string]]></code>.</returns>
        public string GetSystemValue(string key, string defaultValue)
        {
            return GetValue(key, 0, null, null, defaultValue);
        }
        #endregion

        #region Machine
        /// <summary>
        /// Gets a machine dependent value of type <code><![CDATA[<T>]]></code>.
        /// </summary>
        /// <typeparam name="T">A value type.</typeparam>
        /// <param name="machine">The machine name.</param>
        /// <param name="key">The key of the profile item to get.</param>
        /// <returns>A value of type <code><![CDATA[<T>]]></code>.</returns>
        public T? GetMachineValue<T>(string machine, string key) where T : struct
        {
            if (string.IsNullOrEmpty(machine))
            {
                throw new ArgumentException();
            }
            return GetValue<T>(key, 0, machine, null);
        }

        /// <summary>
        /// Gets a machine dependent value of type <code><![CDATA[<string>]]></code>.
        /// </summary>
        /// <param name="machine">The machine name.</param>
        /// <param name="key">The key of the profile item to get.</param>
        /// <returns>A <code><![CDATA[string]]></code>.</returns>
        public string GetMachineValue(string machine, string key)
        {
            if (string.IsNullOrEmpty(machine))
            {
                throw new ArgumentException();
            }
            return GetValue(key, 0, machine, null);
        }

        /// <summary>
        /// Gets a machine dependent value of type <code><![CDATA[<T>]]></code>.
        /// </summary>
        /// <typeparam name="T">A value type.</typeparam>
        /// <param name="machine">The machine name.</param>
        /// <param name="key">The key of the profile item to get.</param>
        /// <param name="defaultValue">The value to return, if the profile item can not be found.</param>
        /// <returns>A value of type <code><![CDATA[<T>]]></code>.</returns>
        public T GetMachineValue<T>(string machine, string key, T defaultValue) where T : struct
        {
            if (string.IsNullOrEmpty(machine))
            {
                throw new ArgumentException();
            }
            return GetValue<T>(key, 0, machine, null, defaultValue);
        }

        /// <summary>
        /// Gets a machine dependent value of type <code><![CDATA[<string>]]></code>.
        /// </summary>
        /// <param name="machine">The machine name.</param>
        /// <param name="key">The key of the profile item to get.</param>
        /// <param name="defaultValue">The value to return, if the profile item can not be found.</param>
        /// <returns>A <code><![CDATA[string]]></code>.</returns>
        public string GetMachineValue(string machine, string key, string defaultValue)
        {
            if (string.IsNullOrEmpty(machine))
            {
                throw new ArgumentException();
            }
            return GetValue(key, 0, machine, null, defaultValue);
        }
        #endregion

        #region Machine & Application

        /// <summary>
        /// Gets a machine and application dependent value of type <code><![CDATA[<T>]]></code>.
        /// </summary>
        /// <typeparam name="T">A value type.</typeparam>
        /// <param name="machine">The machine name.</param>
        /// <param name="appId">The application id.</param>
        /// <param name="key">The key of the profile item to get.</param>
        /// <returns>A value of type <code><![CDATA[<T>]]></code>.</returns>
        public T? GetMachineAppValue<T>(string machine, string appId, string key) where T : struct
        {
            if (string.IsNullOrEmpty(machine) || string.IsNullOrEmpty(appId))
            {
                throw new ArgumentException();
            }
            return GetValue<T>(key, 0, machine, appId);
        }

        /// <summary>
        /// Gets a machine and application dependent value of type <code><![CDATA[<string>]]></code>.
        /// </summary>
        /// <param name="machine">The machine name.</param>
        /// <param name="appId">The application id.</param>
        /// <param name="key">The key of the profile item to get.</param>
        /// <returns>A <code><![CDATA[string]]></code>.</returns>
        public string GetMachineAppValue(string machine, string appId, string key)
        {
            if (string.IsNullOrEmpty(machine) || string.IsNullOrEmpty(appId))
            {
                throw new ArgumentException();
            }
            return GetValue(key, 0, machine, appId);
        }

        /// <summary>
        /// Gets a machine and application dependent value of type <code><![CDATA[<T>]]></code>.
        /// </summary>
        /// <typeparam name="T">A value type.</typeparam>
        /// <param name="machine">The machine name.</param>
        /// <param name="appId">The application id.</param>
        /// <param name="key">The key of the profile item to get.</param>
        /// <param name="defaultValue">The value to return, if the profile item can not be found.</param>
        /// <returns>A value of type <code><![CDATA[<T>]]></code>.</returns>
        public T GetMachineAppValue<T>(string machine, string appId, string key, T defaultValue) where T : struct
        {
            if (string.IsNullOrEmpty(machine) || string.IsNullOrEmpty(appId))
            {
                throw new ArgumentException();
            }
            return GetValue<T>(key, 0, machine, appId, defaultValue);
        }

        /// <summary>
        /// Gets a machine and application dependent value of type <code><![CDATA[<string>]]></code>.
        /// </summary>
        /// <param name="machine">The machine name.</param>
        /// <param name="appId">The application id.</param>
        /// <param name="key">The key of the profile item to get.</param>
        /// <param name="defaultValue">The value to return, if the profile item can not be found.</param>
        /// <returns>A <code><![CDATA[string]]></code>.</returns>
        public string GetMachineAppValue(string machine, string appId, string key, string defaultValue)
        {
            if (string.IsNullOrEmpty(machine) || string.IsNullOrEmpty(appId))
            {
                throw new ArgumentException();
            }
            return GetValue(key, 0, machine, appId, defaultValue);
        }
        #endregion

        #region Application
        /// <summary>
        /// Gets an application dependent value of type <code><![CDATA[<T>]]></code>.
        /// </summary>
        /// <typeparam name="T">A value type.</typeparam>
        /// <param name="appId">The application id.</param>
        /// <param name="key">The key of the profile item to get.</param>
        /// <returns>A value of type <code><![CDATA[<T>]]></code>.</returns>
        public T? GetApplicationValue<T>(string appId, string key) where T : struct
        {
            if (string.IsNullOrEmpty(appId))
            {
                throw new ArgumentException();
            }
            return GetValue<T>(key, 0, null, appId);
        }

        /// <summary>
        /// Gets an application dependent value of type <code><![CDATA[<string>]]></code>.
        /// </summary>
        /// <param name="appId">The application id.</param>
        /// <param name="key">The key of the profile item to get.</param>
        /// <returns>A <code><![CDATA[string]]></code>.</returns>
        public string GetApplicationValue(string appId, string key)
        {
            if (string.IsNullOrEmpty(appId))
            {
                throw new ArgumentException();
            }
            return GetValue(key, 0, null, appId);
        }

        /// <summary>
        /// Gets an application dependent value of type <code><![CDATA[<T>]]></code>.
        /// </summary>
        /// <typeparam name="T">A value type.</typeparam>
        /// <param name="appId">The application id.</param>
        /// <param name="key">The key of the profile item to get.</param>
        /// <param name="defaultValue">The value to return, if the profile item can not be found.</param>
        /// <returns>A value of type <code><![CDATA[<T>]]></code>.</returns>
        public T GetApplicationValue<T>(string appId, string key, T defaultValue) where T : struct
        {
            if (string.IsNullOrEmpty(appId))
            {
                throw new ArgumentException();
            }
            return GetValue<T>(key, 0, null, appId, defaultValue);
        }

        /// <summary>
        /// Gets an application dependent value of type <code><![CDATA[<string>]]></code>.
        /// </summary>
        /// <param name="appId">The application id.</param>
        /// <param name="key">The key of the profile item to get.</param>
        /// <param name="defaultValue">The value to return, if the profile item can not be found.</param>
        /// <returns>A <code><![CDATA[string]]></code>.</returns>
        public string GetApplicationValue(string appId, string key, string defaultValue)
        {
            if (string.IsNullOrEmpty(appId))
            {
                throw new ArgumentException();
            }
            return GetValue(key, 0, null, appId, defaultValue);
        }
        #endregion

        #endregion

        #region Get Or Set user specific preferences

        #region Logged On User

        /// <summary>
        /// Gets a user dependent value of type <code><![CDATA[<T>]]></code>.
        /// </summary>
        /// <typeparam name="T">A value type.</typeparam>
        /// <param name="key">The key of the profile item to get.</param>
        /// <returns>A value of type <code><![CDATA[<T>]]></code>.</returns>
        public T? GetUserValue<T>(string key) where T : struct
        {
            return GetUserValue<T>(GetCurrentUserId(), key);
        }

        /// <summary>
        /// Gets a user dependent value of type <code><![CDATA[<string>]]></code>.
        /// </summary>
        /// <param name="key">The key of the profile item to get.</param>
        /// <returns>A <code><![CDATA[string]]></code>.</returns>
        public string GetUserValue(string key)
        {
            return GetUserValue(GetCurrentUserId(), key);
        }

        /// <summary>
        /// Gets a user dependent value of type <code><![CDATA[<T>]]></code>.
        /// </summary>
        /// <typeparam name="T">A value type.</typeparam>
        /// <param name="key">The key of the profile item to get.</param>
        /// <param name="defaultValue">The value to return, if the profile item can not be found.</param>
        /// <returns>A value of type <code><![CDATA[<T>]]></code>.</returns>
        public T GetUserValue<T>(string key, T defaultValue) where T : struct
        {
            return GetUserValue<T>(GetCurrentUserId(), key, defaultValue);
        }

        /// <summary>
        /// Gets a user dependent value of type <code><![CDATA[<string>]]></code>.
        /// </summary>
        /// <param name="key">The key of the profile item to get.</param>
        /// <param name="defaultValue">The value to return, if the profile item can not be found.</param>
        /// <returns>A <code><![CDATA[string]]></code>.</returns>
        public string GetUserValue(string key, string defaultValue)
        {
            return GetUserValue(GetCurrentUserId(), key, defaultValue);
        }
        #endregion

        #region Any User

        /// <summary>
        /// Gets a user dependent value of type <code><![CDATA[<T>]]></code>.
        /// </summary>
        /// <typeparam name="T">A value type.</typeparam>
        /// <param name="userId">The user id.</param>
        /// <param name="key">The key of the profile item to get.</param>
        /// <returns>A value of type <code><![CDATA[<T>]]></code>.</returns>
        public T? GetUserValue<T>(int userId, string key) where T : struct
        {
            return GetValue<T>(key, userId, null, null);
        }

        /// <summary>
        /// Gets a user dependent value of type <code><![CDATA[<string>]]></code>.
        /// </summary>
        /// <param name="userId">The user id.</param>
        /// <param name="key">The key of the profile item to get.</param>
        /// <returns>A <code><![CDATA[string]]></code>.</returns>
        public string GetUserValue(int userId, string key)
        {
            return GetValue(key, userId, null, null);
        }

        /// <summary>
        /// Gets a user dependent value of type <code><![CDATA[<T>]]></code>.
        /// </summary>
        /// <typeparam name="T">A value type.</typeparam>
        /// <param name="userId">The user id.</param>
        /// <param name="key">The key of the profile item to get.</param>
        /// <param name="defaultValue">The value to return, if the profile item can not be found.</param>
        /// <returns>A value of type <code><![CDATA[<T>]]></code>.</returns>
        public T GetUserValue<T>(int userId, string key, T defaultValue) where T : struct
        {
            return GetValue<T>(key, userId, null, null, defaultValue);
        }

        /// <summary>
        /// Gets a user dependent value of type <code><![CDATA[<string>]]></code>.
        /// </summary>
        /// <param name="userId">The user id.</param>
        /// <param name="key">The key of the profile item to get.</param>
        /// <param name="defaultValue">The value to return, if the profile item can not be found.</param>
        /// <returns>A <code><![CDATA[string]]></code>.</returns>
        public string GetUserValue(int userId, string key, string defaultValue)
        {
            return GetValue(key, userId, null, null, defaultValue);
        }
        #endregion

        #endregion

        #region Get or set user/machine dependet preferences
        #region Logged On User

        /// <summary>
        /// Gets a user and machine dependent value of type <code><![CDATA[<T>]]></code>.
        /// </summary>
        /// <typeparam name="T">A value type.</typeparam>
        /// <param name="machine">The machine name.</param>
        /// <param name="key">The key of the profile item to get.</param>
        /// <returns>A value of type <code><![CDATA[<T>]]></code>.</returns>
        public T? GetUserMachineValue<T>(string machine, string key) where T : struct
        {
            return GetUserMachineValue<T>(GetCurrentUserId(), machine, key);
        }

        /// <summary>
        /// Gets a user and machine dependent value of type <code><![CDATA[<string>]]></code>.
        /// </summary>
        /// <param name="machine">The machine name.</param>
        /// <param name="key">The key of the profile item to get.</param>
        /// <returns>A <code><![CDATA[string]]></code>.</returns>
        public string GetUserMachineValue(string machine, string key)
        {
            return GetUserMachineValue(GetCurrentUserId(), machine, key);
        }

        /// <summary>
        /// Gets a user dependent value of type <code><![CDATA[<T>]]></code>.
        /// </summary>
        /// <typeparam name="T">A value type.</typeparam>
        /// <param name="machine">The machine name.</param>
        /// <param name="key">The key of the profile item to get.</param>
        /// <param name="defalutValue">The value to return, if the profile item can not be found.</param>
        /// <returns>A value of type <code><![CDATA[<T>]]></code>.</returns>
        public T GetUserMachineValue<T>(string machine, string key, T defalutValue) where T : struct
        {
            return GetUserMachineValue<T>(GetCurrentUserId(), machine, key, defalutValue);
        }

        /// <summary>
        /// Gets a user machine dependent value of type <code><![CDATA[<string>]]></code>.
        /// </summary>
        /// <param name="machine">The machine name.</param>
        /// <param name="key">The key of the profile item to get.</param>
        /// <param name="defalutValue">The value to return, if the profile item can not be found.</param>
        /// <returns>A <code><![CDATA[string]]></code>.</returns>
        public string GetUserMachineValue(string machine, string key, string defalutValue)
        {
            return GetUserMachineValue(GetCurrentUserId(), machine, key, defalutValue);
        }
        #endregion

        #region Any User

        /// <summary>
        /// Gets a user dependent value of type <code><![CDATA[<T>]]></code>.
        /// </summary>
        /// <typeparam name="T">A value type.</typeparam>
        /// <param name="userId">The user id.</param>
        /// <param name="machine">The machine name.</param>
        /// <param name="key">The key of the profile item to get.</param>
        /// <returns>A value of type <code><![CDATA[<T>]]></code>.</returns>
        public T? GetUserMachineValue<T>(int userId, string machine, string key) where T : struct
        {
            if (string.IsNullOrEmpty(machine))
            {
                throw new ArgumentException();
            }
            return GetValue<T>(key, userId, machine, null);
        }

        /// <summary>
        /// Gets a user and machine dependent value of type <code><![CDATA[<string>]]></code>.
        /// </summary>
        /// <param name="userId">The user id.</param>
        /// <param name="machine">The machine name.</param>
        /// <param name="key">The key of the profile item to get.</param>
        /// <returns>A <code><![CDATA[string]]></code>.</returns>
        public string GetUserMachineValue(int userId, string machine, string key)
        {
            if (string.IsNullOrEmpty(machine))
            {
                throw new ArgumentException();
            }
            return GetValue(key, userId, machine, null);
        }

        /// <summary>
        /// Gets a user and machine dependent value of type <code><![CDATA[<T>]]></code>.
        /// </summary>
        /// <typeparam name="T">A value type.</typeparam>
        /// <param name="userId">The user id.</param>
        /// <param name="machine">The machine name.</param>
        /// <param name="key">The key of the profile item to get.</param>
        /// <param name="defalutValue">The value to return, if the profile item can not be found.</param>
        /// <returns>A value of type <code><![CDATA[<T>]]></code>.</returns>
        public T GetUserMachineValue<T>(int userId, string machine, string key, T defalutValue) where T : struct
        {
            if (string.IsNullOrEmpty(machine))
            {
                throw new ArgumentException();
            }
            return GetValue<T>(key, userId, machine, null, defalutValue);
        }

        /// <summary>
        /// Gets a user and machine dependent profile item of type <code><![CDATA[<string>]]></code>.
        /// </summary>
        /// <param name="userId">The user id.</param>
        /// <param name="machine">The machine name.</param>
        /// <param name="key">The key of the profile item to get.</param>
        /// <param name="defalutValue">The value to return, if the profile item can not be found.</param>
        /// <returns>A <code><![CDATA[string]]></code>.</returns>
        public string GetUserMachineValue(int userId, string machine, string key, string defalutValue)
        {
            if (string.IsNullOrEmpty(machine))
            {
                throw new ArgumentException();
            }
            return GetValue(key, userId, machine, null, defalutValue);
        }

        #endregion
        #endregion

        #region Logged On User
        /// <summary>
        /// Gets a user and application dependent value of type <code><![CDATA[<T>]]></code>.
        /// </summary>
        /// <typeparam name="T">A value type.</typeparam>
        /// <param name="appId">The application id.</param>
        /// <param name="key">The key of the profile item to get.</param>
        /// <returns>A value of type <code><![CDATA[<T>]]></code>.</returns>
        public T? GetUserAppValue<T>(string appId, string key) where T : struct
        {
            return GetUserAppValue<T>(GetCurrentUserId(), appId, key);
        }

        /// <summary>
        /// Gets a user and application dependent value of type <code><![CDATA[<string>]]></code>.
        /// </summary>
        /// <param name="appId">The application id.</param>
        /// <param name="key">The key of the profile item to get.</param>
        /// <returns>A <code><![CDATA[string]]></code>.</returns>
        public string GetUserAppValue(string appId, string key)
        {
            return GetUserAppValue(GetCurrentUserId(), appId, key);
        }

        /// <summary>
        /// Gets a user and application dependent value of type <code><![CDATA[<T>]]></code>.
        /// </summary>
        /// <typeparam name="T">A value type.</typeparam>
        /// <param name="appId">The application id.</param>
        /// <param name="key">The key of the profile item to get.</param>
        /// <param name="defalutValue">The value to return, if the profile item can not be found.</param>
        /// <returns>A value of type <code><![CDATA[<T>]]></code>.</returns>
        public T GetUserAppValue<T>(string appId, string key, T defalutValue) where T : struct
        {
            return GetUserAppValue<T>(GetCurrentUserId(), appId, key, defalutValue);
        }

        /// <summary>
        /// Gets a user and application dependent value of type <code><![CDATA[<string>]]></code>.
        /// </summary>
        /// <param name="appId">The application id.</param>
        /// <param name="key">The key of the profile item to get.</param>
        /// <param name="defalutValue">The value to return, if the profile item can not be found.</param>
        /// <returns>A <code><![CDATA[string]]></code>.</returns>
        public string GetUserAppValue(string appId, string key, string defalutValue)
        {
            return GetUserAppValue(GetCurrentUserId(), appId, key, defalutValue);
        }
        #endregion

        #region Any User

        /// <summary>
        /// Gets a user and application dependent value of type <code><![CDATA[<T>]]></code>.
        /// </summary>
        /// <typeparam name="T">A value type.</typeparam>
        /// <param name="userId">The user id.</param>
        /// <param name="appId">The application id.</param>
        /// <param name="key">The key of the profile item to get.</param>
        /// <returns>A value of type <code><![CDATA[<T>]]></code>.</returns>
        public T? GetUserAppValue<T>(int userId, string appId, string key) where T : struct
        {
            if (string.IsNullOrEmpty(appId))
            {
                throw new ArgumentException();
            }
            return GetValue<T>(key, userId, null, appId);
        }

        /// <summary>
        /// Gets a user and application dependent value of type <code><![CDATA[<string>]]></code>.
        /// </summary>
        /// <param name="userId">The user id.</param>
        /// <param name="appId">The application id.</param>
        /// <param name="key">The key of the profile item to get.</param>
        /// <returns>A <code><![CDATA[string]]></code>.</returns>
        public string GetUserAppValue(int userId, string appId, string key)
        {
            if (string.IsNullOrEmpty(appId))
            {
                throw new ArgumentException();
            }
            return GetValue(key, userId, null, appId);
        }

        /// <summary>
        /// Gets a user and application dependent value of type <code><![CDATA[<T>]]></code>.
        /// </summary>
        /// <typeparam name="T">A value type.</typeparam>
        /// <param name="userId">The user id.</param>
        /// <param name="appId">The application id.</param>
        /// <param name="key">The key of the profile item to get.</param>
        /// <param name="defalutValue">The value to return, if the profile item can not be found.</param>
        /// <returns>A value of type <code><![CDATA[<T>]]></code>.</returns>
        public T GetUserAppValue<T>(int userId, string appId, string key, T defalutValue) where T : struct
        {
            if (string.IsNullOrEmpty(appId))
            {
                throw new ArgumentException();
            }
            return GetValue<T>(key, userId, null, appId, defalutValue);
        }

        /// <summary>
        /// Gets a user and application dependent value of type <code><![CDATA[<string>]]></code>.
        /// </summary>
        /// <param name="userId">The user id.</param>
        /// <param name="appId">The application id.</param>
        /// <param name="key">The key of the profile item to get.</param>
        /// <param name="defalutValue">The value to return, if the profile item can not be found.</param>
        /// <returns>A <code><![CDATA[string]]></code>.</returns>
        public string GetUserAppValue(int userId, string appId, string key, string defalutValue)
        {
            if (string.IsNullOrEmpty(appId))
            {
                throw new ArgumentException();
            }
            return GetValue(key, userId, null, appId, defalutValue);
        }
        #endregion

        #region Logged On User

        /// <summary>
        /// Gets a user, machine and application dependet value of type <code><![CDATA[<T>]]></code>.
        /// </summary>
        /// <typeparam name="T">A value type.</typeparam>
        /// <param name="machine">The machine name.</param>
        /// <param name="appId">The application id.</param>
        /// <param name="key">The key of the profile item to get.</param>
        /// <returns>A value of type <code><![CDATA[<T>]]></code>.</returns>
        public T? GetUserValue<T>(string machine, string appId, string key) where T : struct
        {
            return GetUserValue<T>(GetCurrentUserId(), machine, appId, key);
        }

        /// <summary>
        /// Gets a user, machine and application dependet value of type <code><![CDATA[<string>]]></code>.
        /// </summary>
        /// <param name="machine">The machine name.</param>
        /// <param name="appId">The application id.</param>
        /// <param name="key">The key of the profile item to get.</param>
        /// <returns>A <code><![CDATA[string]]></code>.</returns>
        public string GetUserValue(string machine, string appId, string key)
        {
            return GetUserValue(GetCurrentUserId(), machine, appId, key);
        }

        /// <summary>
        /// Gets a user, machine and application dependet value of type <code><![CDATA[<T>]]></code>.
        /// </summary>
        /// <typeparam name="T">A value type.</typeparam>
        /// <param name="machine">The machine name.</param>
        /// <param name="appId">The application id.</param>
        /// <param name="key">The key of the profile item to get.</param>
        /// <param name="defaultValue">The value to return, if the profile item can not be found.</param>
        /// <returns>A value of type <code><![CDATA[<T>]]></code>.</returns>
        public T GetUserValue<T>(string machine, string appId, string key, T defaultValue) where T : struct
        {
            return GetUserValue<T>(GetCurrentUserId(), machine, appId, key, defaultValue);
        }

        /// <summary>
        /// Gets a user, machine and application dependet value of type <code><![CDATA[<string>]]></code>.
        /// </summary>
        /// <param name="machine">The machine name.</param>
        /// <param name="appId">The application id.</param>
        /// <param name="key">The key of the profile item to get.</param>
        /// <param name="defaultValue">The value to return, if the profile item can not be found.</param>
        /// <returns>A <code><![CDATA[string]]></code>.</returns>
        public string GetUserValue(string machine, string appId, string key, string defaultValue)
        {
            return GetUserValue(GetCurrentUserId(), machine, appId, key, defaultValue);
        }
        #endregion

        #region Any User

        /// <summary>
        /// Gets a user, machine and application dependet value of type <code><![CDATA[<T>]]></code>.
        /// </summary>
        /// <typeparam name="T">A value type.</typeparam>
        /// <param name="userId">The user id.</param>
        /// <param name="machine">The machine name.</param>
        /// <param name="appId">The application id.</param>
        /// <param name="key">The key of the profile item to get.</param>
        /// <returns>A value of type <code><![CDATA[<T>]]></code>.</returns>
        public T? GetUserValue<T>(int userId, string machine, string appId, string key) where T : struct
        {
            return GetValue<T>(key, userId, machine, appId);
        }

        /// <summary>
        /// Gets a user, machine and application dependet value of type <code><![CDATA[<string>]]></code>.
        /// </summary>
        /// <param name="userId">The user id.</param>
        /// <param name="machine">The machine name.</param>
        /// <param name="appId">The application id.</param>
        /// <param name="key">The key of the profile item to get.</param>
        /// <returns>A <code><![CDATA[string]]></code>.</returns>
        public string GetUserValue(int userId, string machine, string appId, string key)
        {
            return GetValue(key, userId, machine, appId);
        }

        /// <summary>
        /// Gets a user, machine and application dependet value of type <code><![CDATA[<T>]]></code>.
        /// </summary>
        /// <typeparam name="T">A value type.</typeparam>
        /// <param name="userId">The user id.</param>
        /// <param name="machine">The machine name.</param>
        /// <param name="appId">The application id.</param>
        /// <param name="key">The key of the profile item to get.</param>
        /// <param name="defaultValue">The value to return, if the profile item can not be found.</param>
        /// <returns>A value of type <code><![CDATA[<T>]]></code>.</returns>
        public T GetUserValue<T>(int userId, string machine, string appId, string key, T defaultValue) where T : struct
        {
            return GetValue<T>(key, userId, machine, appId, defaultValue); 
        }

        /// <summary>
        /// Gets a user, machine and application dependet value of type <code><![CDATA[<string>]]></code>.
        /// </summary>
        /// <param name="userId">The user id.</param>
        /// <param name="machine">The machine name.</param>
        /// <param name="appId">The application id.</param>
        /// <param name="key">The key of the profile item to get.</param>
        /// <param name="defaultValue">The value to return, if the profile item can not be found.</param>
        /// <returns>A <code><![CDATA[string]]></code>.</returns>
        public string GetUserValue(int userId, string machine, string appId, string key, string defaultValue)
        {
            return GetValue(key, userId, machine, appId, defaultValue);
        }
        #endregion

        /// <summary>
        /// Retrieves a profile item value of type <code><![CDATA[<T>]]></code>.
        /// </summary>
        /// <typeparam name="T">A <see cref="ValueType">value type</see>.</typeparam>
        /// <param name="key">The key of the profile item to get.</param>
        /// <param name="userId">The item id of a user.</param>
        /// <param name="machine">The name of the machine to whom the profile item applies.</param>
        /// <param name="appId">The id of the application to whom the profile item applies.</param>
        /// <returns>A value of type <code><![CDATA[<T>]]></code>.</returns>
        public virtual T? GetValue<T>(string key, int userId, string machine, string appId) where T : struct
        {
            string v = GetValue(key, userId, machine, appId, null);
            return v != null ? (T?)QuariNex.Platform.Common.Convert.ToData<T>(v) : null;
        }

        /// <summary>
        /// Retrieves a profile item value of type <code><![CDATA[String]]></code>.
        /// </summary>
        /// <param name="key">The key of the profile item to get.</param>
        /// <param name="userId">The item id of a user.</param>
        /// <param name="machine">The name of the machine to whom the profile item applies.</param>
        /// <param name="appId">The id of the application to whom the profile item applies.</param>
        /// <returns>A <code><![CDATA[String]]></code>.</returns>
        public virtual string GetValue(string key, int userId, string machine, string appId)
        {       
            return GetValue(key, userId, machine, appId, null);
        }

        /// <summary>
        /// Retrieves a profile item value of type <code><![CDATA[<T>]]></code>.
        /// </summary>
        /// <typeparam name="T">A <see cref="ValueType">value type</see>.</typeparam>
        /// <param name="key">The key of the profile item to get.</param>
        /// <param name="userId">The item id of a user.</param>
        /// <param name="machine">The name of the machine to whom the profile item applies.</param>
        /// <param name="appId">The id of the application to whom the profile item applies.</param>
        /// <param name="defaultValue">The value to return, if the profile item can not be found.</param>
        /// <returns>A value of type <code><![CDATA[<T>]]></code>.</returns>
        public virtual T GetValue<T>(string key, int userId, string machine, string appId, T defaultValue) where T : struct
        {
            string v = GetValue(key, userId, machine, appId, null);
            return v != null ? QuariNex.Platform.Common.Convert.ToData<T>(v) : defaultValue;
        }

        /// <summary>
        /// Retrieves a profile item value of type <code><![CDATA[string]]></code>.
        /// </summary>
        /// <param name="key">The key of the profile item to get.</param>
        /// <param name="userId">The item id of a user.</param>
        /// <param name="machine">The name of the machine to whom the profile item applies.</param>
        /// <param name="appId">The id of the application to whom the profile item applies.</param>
        /// <param name="defaultValue">The value to return, if the profile item can not be found.</param>
        /// <returns>A <code><![CDATA[string]]></code>.</returns>
        public virtual string GetValue(string key, int userId, string machine, string appId, string defaultValue)
        {            
            IProfileData profileData = GetProfileData(userId, appId, machine, null, key, 0);

            if (profileData != null && !string.IsNullOrEmpty(profileData.Value))
            {
                return profileData.Value;
            }

            return defaultValue;
        }

        /// <summary>
        /// Retrieves a profile item value of type <code><![CDATA[<T>]]></code>.
        /// </summary>
        /// <typeparam name="T">A <see cref="ValueType">value type</see>.</typeparam>
        /// <param name="hierarchie">Specifies the hierarchie for profile item resolution.</param>
        /// <param name="key">The key of the profile item to get.</param>
        /// <param name="userId">The item id of a user.</param>
        /// <param name="machine">The name of the machine to whom the profile item applies.</param>
        /// <param name="appId">The id of the application to whom the profile item applies.</param>
        /// <returns>A value of type <code><![CDATA[<T>]]></code>.</returns>
        public virtual T? GetValue<T>(ProfileLevel[] hierarchie, string key, int userId, string machine, string appId) where T : struct
        {
            string v = GetValue(hierarchie, key, userId, machine, appId, null);
            return v != null ? (T?)QuariNex.Platform.Common.Convert.ToData<T>(v) : null;
        }

        /// <summary>
        /// Retrieves a profile item value of type <code><![CDATA[string]]></code>.
        /// </summary>
        /// <param name="hierarchy">Specifies the hierarchy for profile item resolution.</param>
        /// <param name="key">The key of the profile item to get.</param>
        /// <param name="userId">The item id of a user.</param>
        /// <param name="machine">The name of the machine to whom the profile item applies.</param>
        /// <param name="appId">The id of the application to whom the profile item applies.</param>
        /// <returns>A value of type <code><![CDATA[<T>]]></code>.</returns>
        public virtual string GetValue(ProfileLevel[] hierarchy, string key, int userId, string machine, string appId)
        {
            return GetValue(hierarchy, userId, appId, machine, null, key, string.Empty);
        }

        /// <summary>
        /// Retrieves a profile item value of type <code><![CDATA[<T>]]></code>.
        /// </summary>
        /// <typeparam name="T">A <see cref="ValueType">value type</see>.</typeparam>
        /// <param name="hierarchy">Specifies the hierarchy for profile item resolution.</param>
        /// <param name="key">The key of the profile item to get.</param>
        /// <param name="userId">The item id of a user.</param>
        /// <param name="machine">The name of the machine to whom the profile item applies.</param>
        /// <param name="appId">The id of the application to whom the profile item applies.</param>
        /// <param name="defaultValue">The value to return, if the profile item can not be found.</param>
        /// <returns>A value of type <code><![CDATA[<T>]]></code>.</returns>
        public virtual T GetValue<T>(ProfileLevel[] hierarchy, string key, int userId, string machine, string appId, T defaultValue) where T : struct
        {
            string v = GetValue(hierarchy, userId, appId, machine, null, key, null);
            return !string.IsNullOrEmpty(v) ? QuariNex.Platform.Common.Convert.ToData<T>(v) : defaultValue;
        }

        /// <summary>
        /// Retrieves a profile item value of type <code><![CDATA[string]]></code>.
        /// </summary>
        /// <param name="hierarchy">Specifies the hierarchy for profile item resolution.</param>
        /// <param name="key">The key of the profile item to get.</param>
        /// <param name="userId">The item id of a user.</param>
        /// <param name="machine">The name of the machine to whom the profile item applies.</param>
        /// <param name="appId">The id of the application to whom the profile item applies.</param>
        /// <param name="defaultValue">The value to return, if the profile item can not be found.</param>
        /// <returns>A value of type <code><![CDATA[<T>]]></code>.</returns>
        public virtual string GetValue(ProfileLevel[] hierarchy, string key, int userId, string machine, string appId, string defaultValue)
        {
            return GetValue(hierarchy, userId, appId, machine, null, key, defaultValue);
        }

        /// <summary>
        /// Retrieves a profile item value of type <code><![CDATA[<T>]]></code>.
        /// </summary>
        /// <typeparam name="T">A <see cref="ValueType">value type</see>.</typeparam>
        /// <param name="hierarchy">Specifies the hierarchy for profile item resolution.</param>
        /// <param name="userId">The item id of a user.</param>
        /// <param name="appId">The id of the application to whom the profile item applies.</param>
        /// <param name="machine">The name of the machine to whom the profile item applies.</param>
        /// <param name="group">The group name.</param>
        /// <param name="key">The key of the profile item to get.</param>
        /// <returns>A value of type <code><![CDATA[<T>]]></code>.</returns>
        public T? GetValue<T>(ProfileLevel[] hierarchy, int userId, string appId, string machine, string group, string key) where T : struct
        {
            string v = GetValue(hierarchy, userId, appId, machine, group, key, null);
            return v != null ? (T?)QuariNex.Platform.Common.Convert.ToData<T>(v) : null;
        }

        /// <summary>
        /// Retrieves a profile item value of type <code><![CDATA[T]]></code>.
        /// </summary>
        /// <param name="hierarchy">Specifies the hierarchy for profile item resolution.</param>
        /// <param name="userId">The item id of a user.</param>
        /// <param name="appId">The id of the application to whom the profile item applies.</param>
        /// <param name="machine">The name of the machine to whom the profile item applies.</param>
        /// <param name="group">The group name.</param>
        /// <param name="key">The key of the profile item to get.</param>
        /// <returns>A value of type <code><![CDATA[<T>]]></code>.</returns>
        public string GetValue(ProfileLevel[] hierarchy, int userId, string appId, string machine, string group, string key)
        {
            return GetValue(hierarchy, userId, appId, machine, group, key, null);
        }

        /// <summary>
        /// Retrieves a profile item value of type <code><![CDATA[T]]></code>.
        /// </summary>
        /// <typeparam name="T">A <see cref="ValueType">value type</see>.</typeparam>
        /// <param name="hierarchy">Specifies the hierarchy for profile item resolution.</param>
        /// <param name="userId">The item id of a user.</param>
        /// <param name="appId">The id of the application to whom the profile item applies.</param>
        /// <param name="machine">The name of the machine to whom the profile item applies.</param>
        /// <param name="group">The group name.</param>
        /// <param name="key">The key of the profile item to get.</param>
        /// <param name="defaultValue">The value to return, if the profile item can not be found.</param>
        /// <returns>A value of type <code><![CDATA[<T>]]></code>.</returns>
        public T GetValue<T>(ProfileLevel[] hierarchy, int userId, string appId, string machine, string group, string key, T defaultValue) where T : struct
        {
            string v = GetValue(hierarchy, userId, appId, machine, group, key, null);
            return !string.IsNullOrEmpty(v) ? QuariNex.Platform.Common.Convert.ToData<T>(v) : defaultValue;
        }

        /// <summary>
        /// Retrieves a profile item value of type <code><![CDATA[T]]></code>.
        /// </summary>
        /// <param name="hierarchy">Specifies the hierarchy for profile item resolution.</param>
        /// <param name="userId">The item id of a user.</param>
        /// <param name="appId">The id of the application to whom the profile item applies.</param>
        /// <param name="machine">The name of the machine to whom the profile item applies.</param>
        /// <param name="group">The group name.</param>
        /// <param name="key">The key of the profile item to get.</param>
        /// <param name="defaultValue">The value to return, if the profile item can not be found.</param>
        /// <returns>A value of type <code><![CDATA[<T>]]></code>.</returns>
        public string GetValue(ProfileLevel[] hierarchy, int userId, string appId, string machine, string group, string key, string defaultValue)
        {
            IProfileData profileData = GetProfileData(hierarchy, userId, appId, machine, group, key, 0);

            return profileData == null ? defaultValue : profileData.Value;
        }

        /// <summary>
        /// Retrieves an expanded profile item value of type <code><![CDATA[string]]></code>.
        /// </summary>
        /// <param name="hierarchy">Specifies the hierarchy for profile item resolution.</param>
        /// <param name="userId">The item id of a user.</param>
        /// <param name="appId">The id of the application to whom the profile item applies.</param>
        /// <param name="machine">The name of the machine to whom the profile item applies.</param>
        /// <param name="group">The group name.</param>
        /// <param name="key">The key of the profile item to get.</param>
        /// <param name="defaultValue">The value to return, if the profile item can not be found.</param>
        /// <returns>A <code><![CDATA[string]]></code>.</returns>
        public string GetValueExpanded(ProfileLevel[] hierarchy, int userId, string appId, string machine, string group, string key, string defaultValue)
        {
            IProfileData profileData = GetProfileData(hierarchy, userId, appId, machine, group, key, 0);

            string value = defaultValue;
            if (profileData != null)
            {
                value = Environment.ExpandEnvironmentVariables(profileData.Value);
            }

            return value;
        }        
        
        /// <summary>
        /// Retrieves an array of profile item values of type <code><![CDATA[T]]></code>.
        /// </summary>
        /// <typeparam name="T">A <see cref="ValueType">value type</see>.</typeparam>
        /// <param name="hierarchy">Specifies the hierarchy for profile item resolution.</param>
        /// <param name="userId">The item id of a user.</param>
        /// <param name="appId">The id of the application to whom the profile item applies.</param>
        /// <param name="machine">The name of the machine to whom the profile item applies.</param>
        /// <param name="group">The group name.</param>
        /// <param name="key">The key of the profile item to get.</param>
        /// <returns>An array of value of type <code><![CDATA[<T>]]></code>.</returns>        
        public T[] GetArray<T>(ProfileLevel[] hierarchy, int userId, string appId, string machine, string group, string key) where T : struct
        {
            List<T> values = new List<T>();

            IProfileData profileData = GetProfileData(hierarchy, userId, appId, machine, group, key, 0);
            if (profileData != null)
            {
                values.Add(!string.IsNullOrEmpty(profileData.Value) ? QuariNex.Platform.Common.Convert.ToData<T>(profileData.Value) : default(T));

                short index = 1;
                while (profileData != null)
                {
                    profileData = GetProfileData(hierarchy, userId, appId, machine, group, key, index);
                    if (profileData != null)
                    {
                        values.Add(!string.IsNullOrEmpty(profileData.Value) ? QuariNex.Platform.Common.Convert.ToData<T>(profileData.Value) : default(T));
                    }
                    index++;
                }
            }

            return values.ToArray();
        }  
      
        /// <summary>
        /// Retrieves an array of profile item values of type <code><![CDATA[string]]></code>.
        /// </summary>
        /// <param name="hierarchy">Specifies the hierarchy for profile item resolution.</param>
        /// <param name="userId">The item id of a user.</param>
        /// <param name="appId">The id of the application to whom the profile item applies.</param>
        /// <param name="machine">The name of the machine to whom the profile item applies.</param>
        /// <param name="group">The group name.</param>
        /// <param name="key">The key of the profile item to get.</param>
        /// <returns>An array of value of type <code><![CDATA[string]]></code>.</returns>    
        public string[] GetArray(ProfileLevel[] hierarchy, int userId, string appId, string machine, string group, string key)
        {
            List<string> values = new List<string>();

            IProfileData profileData = GetProfileData(hierarchy, userId, appId, machine, group, key, 0);
            if (profileData != null)
            {
                values.Add(profileData.Value);

                short index = 1;
                while (profileData != null)
                {
                    profileData = GetProfileData(hierarchy, userId, appId, machine, group, key, index);
                    if (profileData != null)
                    {
                        values.Add(profileData.Value);
                    }
                    index++;
                } 
            }
            
            return values.ToArray();
        }
        
        /// <summary>
        /// Retrieves a <see cref="IProfileData"/> instance from a in-memory cache or profile store, applying a profile hierarchie.
        /// </summary>
        /// <param name="hierarchy">Specifies the hierarchie for resolution.</param>
        /// <param name="userId">The item id of a user.</param>
        /// <param name="appId">The application identifier.</param>
        /// <param name="machine">The machine name.</param>
        /// <param name="group">The group name.</param>
        /// <param name="key">The profile name.</param>
        /// <param name="index">The index for array values.</param>
        /// <returns>A instance of type <see cref="IProfileData"/>.</returns>
        protected IProfileData GetProfileData(ProfileLevel[] hierarchy, int userId, string appId, string machine, string group, string key, short index)
        {
            IProfileData profile = null;
            if (userId == 0)
            {
                userId = GetCurrentUserId();
            }

            for (int i = 0; profile == null && i < hierarchy.Length; i++)
            {
                switch (hierarchy[i])
                {
                    case ProfileLevel.System:
                        profile = GetProfileData(0, null, null, group, key, index);
                        break;
                    case ProfileLevel.Machine:
                        if (!string.IsNullOrEmpty(machine))
                        {
                            if (!string.IsNullOrEmpty(appId))
                            {
                                profile = GetProfileData(0, appId, machine, group, key, index);
                            }
                            else
                            {
                                profile = GetProfileData(0, null, machine, group, key, index);
                            }
                        }
                        break;
                    case ProfileLevel.Application:
                        if (!string.IsNullOrEmpty(appId))
                        {
                            profile = GetProfileData(0, appId, null, group, key, index);
                        }
                        break;
                    case ProfileLevel.User:
                        if (userId != 0)
                        {
                            if (!string.IsNullOrEmpty(machine) && !string.IsNullOrEmpty(appId))
                            {
                                profile = GetProfileData(userId, appId, machine, group, key, index);
                            }
                            else if (!string.IsNullOrEmpty(machine))
                            {
                                profile = GetProfileData(userId, null, machine, group, key, index);
                            }
                            else if (!string.IsNullOrEmpty(appId))
                            {
                                profile = GetProfileData(userId, appId, null, group, key, index);
                            }
                            else
                            {
                                profile = GetProfileData(userId, null, null, group, key, index);
                            }
                        }
                        break;
                }
            }

            return profile;
        }

        /// <summary>
        /// Retrieves a <see cref="IProfileData"/> instance from a in-memory cache or profile store.
        /// </summary>
        /// <param name="userId">The item id of a user.</param>
        /// <param name="appId">The application identifier.</param>
        /// <param name="machine">The machine name.</param>
        /// <param name="group">The group name.</param>
        /// <param name="key">The profile name.</param>
        /// <param name="index">The index for array values.</param>
        /// <returns>A instance of type <see cref="IProfileData"/>.</returns>
        // userId=0 and machine,appId,group is empty or null --> system wide profile.
        // userid != 0 && group is empty or null -- > user wide
        // user || machine || app -- > user/machine/app
        protected IProfileData GetProfileData(int userId, string appId, string machine, string group, string key, short index)
        {
            IProfileData result = null;
            if (string.IsNullOrEmpty(key))
            {
                throw new ArgumentException();
            }

            int groupId = ProfileManager.ResolveGroupId(group);
            string token = ProfileManager.MakeToken(ProfileManager.ResolveConfigurationId(ProfileManager.Configuration.Configuration),
                appId, machine, userId, key, groupId, index);

            if (ProfileManager.Profiles.ContainsKey(token))
            {
                result = ProfileManager.Profiles[token];
            }
            else if (!ProfileManager.DeleteProfiles.ContainsKey(token) && !ProfileManager.DictionaryOnlyLookup && index == 0)
            {
                IProfileData[] profileData = ProfileManager.Load(
                    new ProfileFilter()
                    {
                        UserId = userId,
                        Machine = string.IsNullOrEmpty(machine) ? null : machine,
                        AppId = string.IsNullOrEmpty(appId) ? null : appId,
                        Name = key,
                        ConfigurationId = ProfileManager.ResolveConfigurationId(ProfileManager.Configuration.Configuration),
                        GroupId = groupId
                    }
                );
                if (profileData != null && profileData.Length != 0)
                {
                    if (profileData.Length == 1)
                    {
                        if (ProfileManager.AutoAddEntry)
                        {
                            ProfileManager.Profiles.Add(token, profileData[0]);
                        }
                        result = profileData[0];
                    }
                    else
                    {
                        //Workaround because token made by provider may not match the one made on client
                        foreach (IProfileData pd in profileData)
                        {
                            string t = ProfileManager.MakeToken(pd);
                            if (ProfileManager.AutoAddEntry && !ProfileManager.Profiles.ContainsKey(t))
                            {
                                ProfileManager.Profiles.Add(t, pd);
                            }
                            if (t == token)
                            {
                                result = pd;
                            }
                        }
                    }
                }
                else if (ProfileManager.AutoAddEntry)
                {
                    ProfileManager.Profiles.Add(token, null);
                }
            }

            return result;
        }

        #endregion

        #region Set Profile Values
        #region Application wide
        /// <summary>
        /// Sets an application wide profile values of type <code><![CDATA[T]]></code> . 
        /// </summary>
        /// <typeparam name="T">A <see cref="ValueType">value type</see>.</typeparam>
        /// <param name="key">The key of the profile item to set.</param>
        /// <param name="value">The value to set.</param>
        public void SetSystemValue<T>(string key, T value) where T : struct
        {
            SetValue(0, null, null, null, key, value);
        }

        /// <summary>
        /// Sets an application wide profile values of type <code><![CDATA[string]]></code> . 
        /// </summary>
        /// <param name="key">The key of the profile item to set.</param>
        /// <param name="value">The value to set.</param>
        public void SetSystemValue(string key, string value)
        {
            SetValue(0, null, null, null, key, value);
        }

        /// <summary>
        /// Sets an application wide profile values of type <code><![CDATA[T]]></code> . 
        /// </summary>
        /// <typeparam name="T">A <see cref="ValueType">value type</see>.</typeparam>
        /// <param name="machine">The machine name to whom the profile item applies.</param>
        /// <param name="key">The key of the profile item to set.</param>
        /// <param name="value">The value to set.</param>
        public void SetMachineValue<T>(string machine, string key, T value) where T : struct
        {
            if (string.IsNullOrEmpty(machine))
            {
                throw new ArgumentException();
            }
            SetValue(0, null, machine, null, key, value);
        }

        /// <summary>
        /// Sets an application wide profile values of type <code><![CDATA[string]]></code> . 
        /// </summary>
        /// <param name="machine">The machine name to whom the profile item applies.</param>
        /// <param name="key">The key of the profile item to set.</param>
        /// <param name="value">The value to set.</param>
        public void SetMachineValue(string machine, string key, string value)
        {
            if (string.IsNullOrEmpty(machine))
            {
                throw new ArgumentException();
            }
            SetValue(0, null, machine, null, key, value);
        }

        /// <summary>
        /// Sets an application wide profile values of type <code><![CDATA[T]]></code> . 
        /// </summary>
        /// <typeparam name="T">A value <see cref="ValueType">value type</see>.</typeparam>
        /// <param name="machine">The machine name to whom the profile item applies.</param>
        /// <param name="appId">The id of the application to whom the profile item applies.</param>
        /// <param name="key">The key of the profile item to set.</param>
        /// <param name="value">The value to set.</param>
        public void SetMachineValue<T>(string machine, string appId, string key, T value) where T : struct
        {
            if (string.IsNullOrEmpty(machine))
            {
                throw new ArgumentException();
            }
            SetValue(0, appId, machine, null, key, value);
        }

        /// <summary>
        /// Sets an application wide profile values of type <code><![CDATA[string]]></code> . 
        /// </summary>
        /// <param name="machine">The machine name to whom the profile item applies.</param>
        /// <param name="appId">The id of the application to whom the profile item applies.</param>
        /// <param name="key">The key of the profile item to set.</param>
        /// <param name="value">The value to set.</param>
        public void SetMachineValue(string machine, string appId, string key, string value)
        {
            if (string.IsNullOrEmpty(machine))
            {
                throw new ArgumentException();
            }
            SetValue(0, appId, machine, null, key, value);
        }

        /// <summary>
        /// Sets an application wide profile values of type <code><![CDATA[T]]></code> . 
        /// </summary>
        /// <typeparam name="T">A value <see cref="ValueType">value type</see>.</typeparam>
        /// <param name="appId">The id of the application to whom the profile item applies.</param>
        /// <param name="key">The key of the profile item to set.</param>
        /// <param name="value">The value to set.</param>
        public void SetApplicationValue<T>(string appId, string key, T value) where T : struct
        {
            if (string.IsNullOrEmpty(appId))
            {
                throw new ArgumentException();
            }
            SetValue(0, appId, null, null, key, value);
        }

        /// <summary>
        /// Sets an application wide profile values of type <code><![CDATA[string]]></code> . 
        /// </summary>
        /// <param name="appId">The id of the application to whom the profile item applies.</param>
        /// <param name="key">The key of the profile item to set.</param>
        /// <param name="value">The value to set.</param>
        public void SetApplicationValue(string appId, string key, string value)
        {
            if (string.IsNullOrEmpty(appId))
            {
                throw new ArgumentException();
            }
            SetValue(0, appId, null, null, key, value);
        }
        #endregion

        #region Logged On User
        /// <summary>
        /// Sets a user specific profile values of type <code><![CDATA[T]]></code> . 
        /// </summary>
        /// <typeparam name="T">A value <see cref="ValueType">value type</see>.</typeparam>
        /// <param name="key">The key of the profile item to set.</param>
        /// <param name="value">The value to set.</param>
        public void SetUserValue<T>(string key, T value) where T : struct
        {
            SetValue(GetCurrentUserId(), null, null, null, key, value);
        }

        /// <summary>
        /// Sets a user specific profile values of type <code><![CDATA[string]]></code> . 
        /// </summary>
        /// <param name="key">The key of the profile item to set.</param>
        /// <param name="value">The value to set.</param>
        public void SetUserValue(string key, string value)
        {
            SetValue(GetCurrentUserId(), null, null, null, key, value);
        }

        #endregion

        #region Any User
        /// <summary>
        /// Sets a user specific profile values of type <code><![CDATA[T]]></code> . 
        /// </summary>
        /// <typeparam name="T">A value <see cref="ValueType">value type</see>.</typeparam>
        /// <param name="userId">An item id of a user.</param>
        /// <param name="key">The key of the profile item to set.</param>
        /// <param name="value">The value to set.</param>
        public void SetUserValue<T>(int userId, string key, T value) where T : struct
        {
            SetValue(userId, null, null, null, key, value);
        }

        /// <summary>
        /// Sets a user specific profile values of type <code><![CDATA[string]]></code> . 
        /// </summary>
        /// <param name="userId">An item id of a user.</param>
        /// <param name="key">The key of the profile item to set.</param>
        /// <param name="value">The value to set.</param>
        public void SetUserValue(int userId, string key, string value)
        {
            SetValue(userId, null, null, null, key, value);
        }

        /// <summary>
        /// Sets a user and machine specific profile values of type <code><![CDATA[T]]></code> . 
        /// </summary>
        /// <typeparam name="T">A value <see cref="ValueType">value type</see>.</typeparam>
        /// <param name="machine">The machine name to whom the profile item applies.</param>
        /// <param name="key">The key of the profile item to set.</param>
        /// <param name="value">The value to set.</param>
        public void SetUserMachineValue<T>(string machine, string key, T value) where T : struct
        {
            if (string.IsNullOrEmpty(machine))
            {
                throw new ArgumentException();
            }
            SetValue(GetCurrentUserId(), null, machine, null, key, value);
        }

        /// <summary>
        /// Sets a user and machine specific profile values of type <code><![CDATA[string]]></code> . 
        /// </summary>
        /// <param name="machine">The machine name to whom the profile item applies.</param>
        /// <param name="key">The key of the profile item to set.</param>
        /// <param name="value">The value to set.</param>
        public void SetUserMachineValue(string machine, string key, string value)
        {
            if (string.IsNullOrEmpty(machine))
            {
                throw new ArgumentException();
            }
            SetValue(GetCurrentUserId(), null, machine, null, key, value);
        }
        #endregion

        #region Logged On User
        /// <summary>
        /// Sets a user and application specific profile values of type <code><![CDATA[T]]></code> . 
        /// </summary>
        /// <typeparam name="T">A value <see cref="ValueType">value type</see>.</typeparam>
        /// <param name="appId">The id of the application to whom the profile item applies.</param>
        /// <param name="key">The key of the profile item to set.</param>
        /// <param name="value">The value to set.</param>
        public void SetUserAppValue<T>(string appId, string key, T value) where T : struct
        {
            SetUserAppValue<T>(GetCurrentUserId(), appId, key, value);
        }

        /// <summary>
        /// Sets a user and application specific profile values of type <code><![CDATA[string]]></code> . 
        /// </summary>
        /// <param name="appId">The id of the application to whom the profile item applies.</param>
        /// <param name="key">The key of the profile item to set.</param>
        /// <param name="value">The value to set.</param>
        public void SetUserAppValue(string appId, string key, string value)
        {
            SetUserAppValue(GetCurrentUserId(), appId, key, value);
        }

        #endregion

        #region Any User
        /// <summary>
        /// Sets a user and application specific profile values of type <code><![CDATA[T]]></code> . 
        /// </summary>
        /// <typeparam name="T">A value <see cref="ValueType">value type</see>.</typeparam>
        /// <param name="userId">An item id of a user.</param>
        /// <param name="appId">The id of the application to whom the profile item applies.</param>
        /// <param name="key">The key of the profile item to set.</param>
        /// <param name="value">The value to set.</param>
        public void SetUserAppValue<T>(int userId, string appId, string key, T value) where T : struct
        {
            if (string.IsNullOrEmpty(appId))
            {
                throw new ArgumentException();
            }
            SetValue(userId, appId, null, null, key, value);
        }

        /// <summary>
        /// Sets a user and application specific profile values of type <code><![CDATA[string]]></code> . 
        /// </summary>
        /// <param name="userId">An item id of a user.</param>
        /// <param name="appId">The id of the application to whom the profile item applies.</param>
        /// <param name="key">The key of the profile item to set.</param>
        /// <param name="value">The value to set.</param>
        public void SetUserAppValue(int userId, string appId, string key, string value)
        {
            if (string.IsNullOrEmpty(appId))
            {
                throw new ArgumentException();
            }
            SetValue(userId, appId, null, null, key, value);
        }
        #endregion

        #region Logged On User
        /// <summary>
        /// Sets a user, machine and application specific profile values of type <code><![CDATA[T]]></code> . 
        /// </summary>
        /// <typeparam name="T">A value <see cref="ValueType">value type</see>.</typeparam>
        /// <param name="machine">The machine name to whom the profile item applies.</param>
        /// <param name="appId">The id of the application to whom the profile item applies.</param>
        /// <param name="key">The key of the profile item to set.</param>
        /// <param name="value">The value to set.</param>
        public void SetUserValue<T>(string machine, string appId, string key, T value) where T : struct
        {
            SetUserValue<T>(GetCurrentUserId(), machine, appId, key, value);
        }

        /// <summary>
        /// Sets a user, machine and application specific profile values of type <code><![CDATA[string]]></code> . 
        /// </summary>
        /// <param name="machine">The machine name to whom the profile item applies.</param>
        /// <param name="appId">The id of the application to whom the profile item applies.</param>
        /// <param name="key">The key of the profile item to set.</param>
        /// <param name="value">The value to set.</param>
        public void SetUserValue(string machine, string appId, string key, string value)
        {
            SetUserValue(GetCurrentUserId(), machine, appId, key, value);
        }
        #endregion

        #region Any User
        /// <summary>
        /// Sets a user, machine and application specific profile values of type <code><![CDATA[T]]></code> . 
        /// </summary>
        /// <typeparam name="T">A value <see cref="ValueType">value type</see>.</typeparam>
        /// <param name="userId">An item id of a user.</param>
        /// <param name="machine">The machine name to whom the profile item applies.</param>
        /// <param name="appId">The id of the application to whom the profile item applies.</param>
        /// <param name="key">The key of the profile item to set.</param>
        /// <param name="value">The value to set.</param>
        public void SetUserValue<T>(int userId, string machine, string appId, string key, T value) where T : struct
        {
            SetValue(userId, appId, machine, null, key, value);
        }

        /// <summary>
        /// Sets a user and machine specific profile values of type <code><![CDATA[string]]></code> . 
        /// </summary>
        /// <param name="userId">An item id of a user.</param>
        /// <param name="machine">The machine name to whom the profile item applies.</param>
        /// <param name="key">The key of the profile item to set.</param>
        /// <param name="value">The value to set.</param>
        public void SetUserMachineValue(int userId, string machine, string key, string value)
        {
            if (string.IsNullOrEmpty(machine))
            {
                throw new ArgumentException();
            }
            SetValue(userId, null, machine, null, key, value);
        }

        /// <summary>
        /// Sets a user and machine specific profile values of type <code><![CDATA[T]]></code> . 
        /// </summary>
        /// <typeparam name="T">A value <see cref="ValueType">value type</see>.</typeparam>
        /// <param name="userId">An item id of a user.</param>
        /// <param name="machine">The machine name to whom the profile item applies.</param>
        /// <param name="key">The key of the profile item to set.</param>
        /// <param name="value">The value to set.</param>
        public void SetUserMachineValue<T>(int userId, string machine, string key, T value) where T : struct
        {
            if (string.IsNullOrEmpty(machine))
            {
                throw new ArgumentException();
            }
            SetValue(userId, null, machine, null, key, value);
        }

        /// <summary>
        /// Sets a user, machine and application specific profile values of type <code><![CDATA[string]]></code> . 
        /// </summary>
        /// <param name="userId">An item id of a user.</param>
        /// <param name="machine">The machine name to whom the profile item applies.</param>
        /// <param name="appId">The id of the application to whom the profile item applies.</param>
        /// <param name="key">The key of the profile item to set.</param>
        /// <param name="value">The value to set.</param>
        public void SetUserValue(int userId, string machine, string appId, string key, string value)
        {
            SetValue(userId, appId, machine, null, key, value);
        }

        /// <summary>
        /// Sets a profile item value of type <code><![CDATA[string]]></code> . 
        /// </summary>
        /// <param name="userId">An item id of a user.</param>
        /// <param name="appId">The id of the application to whom the profile item applies.</param>
        /// <param name="machine">The machine name to whom the profile item applies.</param>
        /// <param name="group">The group name.</param>
        /// <param name="key">The key of the profile item to set.</param>
        /// <param name="value">The value to set.</param>
        public void SetValue(int userId, string appId, string machine, string group, string key, string value)
        {
            SetValue(userId, appId, machine, group, key, 0, value, 0);
        }

        /// <summary>
        /// Sets a profile item value of type <code><![CDATA[string]]></code> and a specific value type. 
        /// </summary>
        /// <param name="userId">An item id of a user.</param>
        /// <param name="appId">The id of the application to whom the profile item applies.</param>
        /// <param name="machine">The machine name to whom the profile item applies.</param>
        /// <param name="group">The group name.</param>
        /// <param name="key">The key of the profile item to set.</param>
        /// <param name="value">The value to set.</param>
        /// <param name="valueType">The value type used for serialization if not a system type.</param>
        public void SetValue(int userId, string appId, string machine, string group, string key, string value, short valueType)
        {
            SetValue(userId, appId, machine, group, key, 0, value, valueType);
        }

        /// <summary>
        /// Sets a profile item value of type <code><![CDATA[T]]></code> . 
        /// </summary>
        /// <typeparam name="T">A value type.</typeparam>
        /// <param name="userId">An item id of a user.</param>
        /// <param name="appId">The id of the application to whom the profile item applies.</param>
        /// <param name="machine">The machine name to whom the profile item applies.</param>
        /// <param name="group">The group name.</param>
        /// <param name="key">The key of the profile item to set.</param>
        /// <param name="value">The value to set.</param>
        public void SetValue<T>(int userId, string appId, string machine, string group, string key, T value) where T : struct
        {
            string data = QuariNex.Platform.Common.Convert.ToString(value);
            SetValue(userId, appId, machine, group, key, 0, data, 0);
        }

        /// <summary>
        /// Sets an array of profile item values of type <code><![CDATA[string]]></code> . 
        /// </summary>
        /// <param name="userId">An item id of a user.</param>
        /// <param name="appId">The id of the application to whom the profile item applies.</param>
        /// <param name="machine">The machine name to whom the profile item applies.</param>
        /// <param name="group">The group name.</param>
        /// <param name="key">The key of the profile item to set.</param>
        /// <param name="values">An array of string values.</param>
        /// <remarks>If <paramref name="values"/> is empty all existing data are cleared.</remarks>
        public void SetArray(int userId, string appId, string machine, string group, string key, string[] values)
        {
            DeleteArrayFrom(userId, appId, machine, group, key, (short)values.Length);
            if (values.Length == 0)
            {
                DeleteValue(userId, machine, appId, group, key);
            }
            for (short i = 0; i < values.Length; i++)
            {
                SetValue(userId, appId, machine, group, key, i, values[i], 0);
            }
        }

        /// <summary>
        /// Sets an array of profile item values of type <code><![CDATA[T]]></code> . 
        /// </summary>
        /// <typeparam name="T">A value type.</typeparam>
        /// <param name="userId">An item id of a user.</param>
        /// <param name="appId">The id of the application to whom the profile item applies.</param>
        /// <param name="machine">The machine name to whom the profile item applies.</param>
        /// <param name="group">The group name.</param>
        /// <param name="key">The key of the profile item to set.</param>
        /// <param name="values">An array of values.</param>
        /// <remarks>If <paramref name="values"/> is empty all existing data are cleared.</remarks>
        public void SetArray<T>(int userId, string appId, string machine, string group, string key, T[] values) where T : struct
        {
            DeleteArrayFrom(userId, appId, machine, group, key, (short)values.Length);
            if (values.Length == 0)
            {
                DeleteValue(userId, machine, appId, group, key);
            }

            for (short i = 0; i < values.Length; i++)
            {
                string data = QuariNex.Platform.Common.Convert.ToString(values[i]);
                SetValue(userId, appId, machine, group, key, i, data, 0);
            }
        }

        private void DeleteArrayFrom(int userId, string appId, string machine, string group, string key, short start)
        {
            if (string.IsNullOrEmpty(key) || !SecurityCheck(userId, machine, appId))
            {
                return;
            }

            GetProfileData(userId, appId, machine, group, key, 0);
            int groupId = ProfileManager.ResolveGroupId(group);
            for (short i = start; i < short.MaxValue; i++)
            {
                string token = ProfileManager.MakeToken(ProfileManager.ResolveConfigurationId(ProfileManager.Configuration.Configuration),
                    appId, machine, userId, key, groupId, i);
                IProfileData profile;
                if (!ProfileManager.Profiles.TryGetValue(token, out profile) || profile == null)
                {
                    break;
                }
                ProfileManager.Profiles.Remove(token);
                ProfileManager.DeleteProfiles.Add(token, profile);
            }
        }

        private void SetValue(int userId, string appId, string machine, string group, string key, short index, string value, short valueType)
        {
            if (string.IsNullOrEmpty(key))
            {
                throw new ArgumentException();
            }

            if (SecurityCheck(userId, machine, appId))
            {
                IProfileData profile = null;
                int groupId = ProfileManager.ResolveGroupId(group);
                string token = ProfileManager.MakeToken(ProfileManager.ResolveConfigurationId(ProfileManager.Configuration.Configuration),
                    appId, machine, userId, key, groupId, index);

                if (ProfileManager.Profiles.TryGetValue(token, out profile) && profile != null)
                {
                    profile.Value = value;
                }
                else if (ProfileManager.DeleteProfiles.TryGetValue(token, out profile))
                {
                    ProfileManager.DeleteProfiles.Remove(token);
                    ProfileManager.Profiles.Add(token, profile);
                    profile.Value = value;
                }
                else
                {
                    profile = ProfileManager.CreateProfileData();
                    profile.UserId = userId;
                    profile.ConfigurationId = ProfileManager.ResolveConfigurationId(ProfileManager.Configuration.Configuration);
                    profile.Machine = string.IsNullOrEmpty(machine) ? null : machine;
                    profile.Application = string.IsNullOrEmpty(appId) ? null : appId;
                    profile.GroupId = groupId;
                    profile.Name = key;
                    profile.Index = index;
                    profile.Value = value;
                    profile.ValueType = valueType;
                    profile.IsDirty = true;

                    ProfileManager.Profiles[token] = profile;
                }
            }
        }
        #endregion
        #endregion

        #region Delete values
        /// <summary>
        /// Deletes a profile item by <paramref name="key"/> from application wide settings.
        /// </summary>
        /// <param name="key">The key of the profile item to delete.</param>
        public void DeleteSystemValue(string key)
        {
            DeleteValue(0, null, null, null, key);
        }

        /// <summary>
        /// Deletes a profile item by <paramref name="key"/> from application wide settings.
        /// </summary>
        /// <param name="machine">The machine name to whom the profile item applies.</param>
        /// <param name="appId">The id of the application to whom the profile item applies.</param>
        /// <param name="key">The key of the profile item to delete.</param>
        public void DeleteMachineValue(string machine, string appId, string key)
        {
            if (string.IsNullOrEmpty(machine))
            {
                throw new ArgumentException();
            }
            DeleteValue(0, machine, appId, null, key);
        }

        /// <summary>
        /// Deletes a profile item by <paramref name="key"/> from application wide settings.
        /// </summary>
        /// <param name="appId">The id of the application to whom the profile item applies.</param>
        /// <param name="key">The key of the profile item to delete.</param>
        public void DeleteApplicationValue(string appId, string key)
        {
            if (string.IsNullOrEmpty(appId))
            {
                throw new ArgumentException();
            }
            DeleteValue(0, null, appId, null, key);
        }

        /// <summary>
        /// Deletes a user profile item by <paramref name="key"/> from the logged on user profile settings.
        /// </summary>
        /// <param name="key">The key of the profile item to delete.</param>
        public void DeleteUserValue(string key)
        {
            DeleteValue(GetCurrentUserId(), null, null, null, key);
        }

        /// <summary>
        /// Deletes a user profile item by <paramref name="key"/> from the logged on user profile settings.
        /// </summary>
        /// <param name="machine">The machine name to whom the profile item applies.</param>
        /// <param name="appId">The id of the application to whom the profile item applies.</param>
        /// <param name="key">The key of the profile item to delete.</param>
        public void DeleteUserValue(string machine, string appId, string key)
        {
            DeleteValue(GetCurrentUserId(), machine, appId, null, key);
        }

        /// <summary>
        /// Deletes a user profile item by <paramref name="key"/> from a user profile settings.
        /// </summary>
        /// <param name="userId">The item id of a user.</param>
        /// <param name="key">The key of the profile item to delete.</param>
        public void DeleteUserValue(int userId, string key)
        {
            DeleteValue(userId, null, null, null, key);
        }

        /// <summary>
        /// Deletes a user profile item by <paramref name="key"/> from a user profile settings.
        /// </summary>
        /// <param name="userId">The item id of a user.</param>
        /// <param name="machine">The name of the machine to whom the profile item applies.</param>
        /// <param name="appId">The id of the application to whom the profile item applies.</param>
        /// <param name="key">The key of the profile item to delete.</param>
        public void DeleteUserValue(int userId, string machine, string appId, string key)
        {
            DeleteValue(userId, machine, appId, null, key);
        }

        /// <summary>
        /// Deletes a profile item by <paramref name="key"/> or by <paramref name="group"/> .
        /// </summary>
        /// <param name="userId">The item id of a user.</param>
        /// <param name="machine">The machine name to whom the profile item applies.</param>
        /// <param name="appId">The id of the application to whom the profile item applies.</param>
        /// <param name="group">The group name.</param>
        /// <param name="key">The key of the profile item to delete.</param>
        public void DeleteValue(int userId, string machine, string appId, string group, string key)
        {
            if (SecurityCheck(userId, machine, appId))
            {
                string token = ProfileManager.MakeToken(
                        ProfileManager.ResolveConfigurationId(ProfileManager.Configuration.Configuration),
                        appId, machine, userId, key,
                        ProfileManager.ResolveGroupId(group), 0);
                if (!string.IsNullOrEmpty(key))
                {
                    IProfileData profile;
                    if (ProfileManager.Profiles.TryGetValue(token, out profile) && profile != null)
                    {
                        ProfileManager.Profiles.Remove(token);
                        ProfileManager.DeleteProfiles.Add(token, profile);
                    }
                }
                else
                {
                    IList<KeyValuePair<string, IProfileData>> deleteTokens = new List<KeyValuePair<string, IProfileData>>();
                    foreach (KeyValuePair<string, IProfileData> profile in ProfileManager.Profiles)
                    {
                        if (profile.Value != null && MatchesFilter(profile.Key, token))
                        {
                            deleteTokens.Add(profile);
                        }
                    }
                    foreach (KeyValuePair<string, IProfileData> profile in deleteTokens)
                    {
                        ((ICollection<KeyValuePair<string, IProfileData>>)ProfileManager.Profiles).Remove(profile);
                        ((ICollection<KeyValuePair<string, IProfileData>>)ProfileManager.DeleteProfiles).Add(profile);
                    }
                }
            }
        }
        #endregion

        #region actions
        /// <summary>
        /// Invokes a security check.
        /// </summary>
        /// <param name="userId">The item id of a user.</param>
        /// <param name="machine">The machine name to whom the profile item applies.</param>
        /// <param name="appId">The id of the application to whom the profile item applies.</param>
        /// <returns>If true the actions is allowed, otherwise false.</returns>
        protected virtual bool SecurityCheck(int userId, string machine, string appId)
        {
            return true;
        }

        private bool MatchesFilter(string key, string token)
        {
            bool result = true;
            
            string[] tPart = token.Split('/');
            string[] kPart = key.Split('/');
            for (int i = 0; i < tPart.Length && i < kPart.Length && result != false; i++)
            {
                if (!string.IsNullOrEmpty(tPart[i]))
                {
                    result = string.Compare(tPart[i], kPart[i]) == 0;
                }
            }

            return result;
        }
        #endregion
    }
}
