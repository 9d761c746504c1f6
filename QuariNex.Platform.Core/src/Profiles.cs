/*
 * Profile values stored per system, machine, application and user, loaded and saved through a
 * profile manager.
 */
using System;
using System.Collections.Generic;

namespace QuariNex.Platform.Core
{
    /// <summary>
    /// There are no explicit values, so System is 0, Machine 1, Application 2 and User 3; any cast
    /// from a stored number to ProfileLevel depends on this order.
    /// </summary>
    public enum ProfileLevel
    {
        System,
        Machine,
        Application,
        User
    }

    /// <summary>
    /// UserId, ConfigurationId and GroupId are non-nullable ints, so a filter that doesn't set them
    /// carries 0, while the string members stay null.
    /// </summary>
    public class ProfileFilter
    {
        public string AppId { get; set; }
        public int UserId { get; set; }
        public string Name { get; set; }
        public int ConfigurationId { get; set; }
        public int GroupId { get; set; }
        public string Machine { get; set; }
    }

    public interface IProfileData
    {
        int ConfigurationId { get; set; }
        string Application { get; set; }
        string Machine { get; set; }
        int UserId { get; set; }
        string Name { get; set; }
        int GroupId { get; set; }
        /// <summary>
        /// Index and ValueType are shorts, and the IProfile.SetValue overload that takes a short
        /// valueType uses the same type as ValueType.
        /// </summary>
        short Index { get; set; }
        bool IsDirty { get; set; }
        string Value { get; set; }
        short ValueType { get; set; }
    }

    public interface IProfileConfigurationProvider
    {
        string Configuration { get; }
    }

    public interface IProfileManager
    {
        /// <summary>
        /// Profile has only a getter, so callers read and write values through the IProfile they
        /// get but can't swap it through this interface.
        /// </summary>
        IProfile Profile { get; }
        bool AutoAddEntry { get; set; }
        bool DictionaryOnlyLookup { get; set; }
        IProfileConfigurationProvider Configuration { get; set; }
        void ClearProfiles();
        /// <summary>
        /// LoadProfile selects by the ProfileFilter above and reports a bool, while SaveProfile and
        /// ClearProfiles take no filter of their own.
        /// </summary>
        bool LoadProfile(ProfileFilter filter);
        bool SaveProfile();
        IProfileData CreateProfileData();
        IEnumerable<IProfileData> GetProfileEnumerator();
        /// <summary>
        /// The string array comes back through the out parameter, separate from the int result.
        /// </summary>
        int GetAllUsers(out string[] users);
        string GetUserNameFromId(int userId);
        /// <summary>
        /// Only GetUserIdFromName returns a nullable int, so a name can resolve to no id, whereas
        /// ResolveGroupId always returns a plain int.
        /// </summary>
        int? GetUserIdFromName(string name);
        int ResolveGroupId(string groupName);
    }

    public interface IProfile
    {
        /// <summary>
        /// Each lookup comes in four forms: T? for a struct type, string, and both again with a
        /// default; the default forms return bare T or string, so the nullable result appears only
        /// in the forms without a default.
        /// </summary>
        T? GetSystemValue<T>(string key) where T : struct;
        string GetSystemValue(string key);
        T GetSystemValue<T>(string key, T defaultValue) where T : struct;
        string GetSystemValue(string key, string defaultValue);
        T? GetMachineValue<T>(string machine, string key) where T : struct;
        string GetMachineValue(string machine, string key);
        T GetMachineValue<T>(string machine, string key, T defaultValue) where T : struct;
        string GetMachineValue(string machine, string key, string defaultValue);
        T? GetMachineAppValue<T>(string machine, string appId, string key) where T : struct;
        string GetMachineAppValue(string machine, string appId, string key);
        T GetMachineAppValue<T>(string machine, string appId, string key, T defaultValue) where T : struct;
        string GetMachineAppValue(string machine, string appId, string key, string defaultValue);
        T? GetApplicationValue<T>(string appId, string key) where T : struct;
        string GetApplicationValue(string appId, string key);
        T GetApplicationValue<T>(string appId, string key, T defaultValue) where T : struct;
        string GetApplicationValue(string appId, string key, string defaultValue);
        /// <summary>
        /// These user overloads take no userId parameter, while their counterparts below take one
        /// explicitly.
        /// </summary>
        T? GetUserValue<T>(string key) where T : struct;
        string GetUserValue(string key);
        T GetUserValue<T>(string key, T defaultValue) where T : struct;
        string GetUserValue(string key, string defaultValue);
        T? GetUserValue<T>(int userId, string key) where T : struct;
        string GetUserValue(int userId, string key);
        T GetUserValue<T>(int userId, string key, T defaultValue) where T : struct;
        string GetUserValue(int userId, string key, string defaultValue);
        T? GetUserMachineValue<T>(string machine, string key) where T : struct;
        string GetUserMachineValue(string machine, string key);
        /// <summary>
        /// The machine and appId variants below differ only in which scope strings they take, so
        /// GetUserMachineValue(machine, key) and GetUserAppValue(appId, key) have the same shape
        /// and must not be mixed up.
        /// </summary>
        T GetUserMachineValue<T>(string machine, string key, T defalutValue) where T : struct;
        string GetUserMachineValue(string machine, string key, string defalutValue);
        T? GetUserMachineValue<T>(int userId, string machine, string key) where T : struct;
        string GetUserMachineValue(int userId, string machine, string key);
        T GetUserMachineValue<T>(int userId, string machine, string key, T defalutValue) where T : struct;
        string GetUserMachineValue(int userId, string machine, string key, string defalutValue);
        T? GetUserAppValue<T>(string appId, string key) where T : struct;
        string GetUserAppValue(string appId, string key);
        T GetUserAppValue<T>(string appId, string key, T defalutValue) where T : struct;
        string GetUserAppValue(string appId, string key, string defalutValue);
        T? GetUserAppValue<T>(int userId, string appId, string key) where T : struct;
        string GetUserAppValue(int userId, string appId, string key);
        T GetUserAppValue<T>(int userId, string appId, string key, T defalutValue) where T : struct;
        string GetUserAppValue(int userId, string appId, string key, string defalutValue);
        /// <summary>
        /// This form takes machine and appId together, for example GetUserValue&lt;int&gt;("PC1",
        /// "App", "Width"), and further down the userId form takes GetUserValue&lt;int&gt;(42,
        /// "PC1", "App", "Width", 800).
        /// </summary>
        T? GetUserValue<T>(string machine, string appId, string key) where T : struct;
        string GetUserValue(string machine, string appId, string key);
        T GetUserValue<T>(string machine, string appId, string key, T defaultValue) where T : struct;
        string GetUserValue(string machine, string appId, string key, string defaultValue);
        T? GetUserValue<T>(int userId, string machine, string appId, string key) where T : struct;
        string GetUserValue(int userId, string machine, string appId, string key);
        T GetUserValue<T>(int userId, string machine, string appId, string key, T defaultValue) where T : struct;
        string GetUserValue(int userId, string machine, string appId, string key, string defaultValue);
        /// <summary>
        /// This GetValue family puts key first and then userId, machine and appId, while the group
        /// families below put userId, appId, machine and group first and key last; machine and
        /// appId are both strings, so swapping them still compiles.
        /// </summary>
        T? GetValue<T>(string key, int userId, string machine, string appId) where T : struct;
        string GetValue(string key, int userId, string machine, string appId);
        T GetValue<T>(string key, int userId, string machine, string appId, T defaultValue) where T : struct;
        string GetValue(string key, int userId, string machine, string appId, string defaultValue);
        /// <summary>
        /// The hierarchy array lets a caller name the levels to use, for example new[] {
        /// ProfileLevel.User, ProfileLevel.Application, ProfileLevel.System }.
        /// </summary>
        T? GetValue<T>(ProfileLevel[] hierarchie, string key, int userId, string machine, string appId) where T : struct;
        string GetValue(ProfileLevel[] hierarchy, string key, int userId, string machine, string appId);
        T GetValue<T>(ProfileLevel[] hierarchy, string key, int userId, string machine, string appId, T defaultValue) where T : struct;
        string GetValue(ProfileLevel[] hierarchy, string key, int userId, string machine, string appId, string defaultValue);
        T? GetValue<T>(ProfileLevel[] hierarchy, int userId, string appId, string machine, string group, string key) where T : struct;
        string GetValue(ProfileLevel[] hierarchy, int userId, string appId, string machine, string group, string key);
        T GetValue<T>(ProfileLevel[] hierarchy, int userId, string appId, string machine, string group, string key, T defaultValue) where T : struct;
        string GetValue(ProfileLevel[] hierarchy, int userId, string appId, string machine, string group, string key, string defaultValue);
        /// <summary>
        /// GetValueExpanded has only a string form with a default, and no T? or generic variant.
        /// </summary>
        string GetValueExpanded(ProfileLevel[] hierarchy, int userId, string appId, string machine, string group, string key, string defaultValue);
        /// <summary>
        /// GetArray returns all values of one key as T[] or string[], and SetArray below takes the
        /// same shapes.
        /// </summary>
        T[] GetArray<T>(ProfileLevel[] hierarchy, int userId, string appId, string machine, string group, string key) where T : struct;
        string[] GetArray(ProfileLevel[] hierarchy, int userId, string appId, string machine, string group, string key);
        /// <summary>
        /// The setters mirror the getters, with a generic struct form and a string form for each
        /// scope.
        /// </summary>
        void SetSystemValue<T>(string key, T value) where T : struct;
        void SetSystemValue(string key, string value);
        void SetMachineValue<T>(string machine, string key, T value) where T : struct;
        void SetMachineValue(string machine, string key, string value);
        void SetMachineValue<T>(string machine, string appId, string key, T value) where T : struct;
        void SetMachineValue(string machine, string appId, string key, string value);
        void SetApplicationValue<T>(string appId, string key, T value) where T : struct;
        void SetApplicationValue(string appId, string key, string value);
        void SetUserValue<T>(string key, T value) where T : struct;
        void SetUserValue(string key, string value);
        void SetUserValue<T>(int userId, string key, T value) where T : struct;
        void SetUserValue(int userId, string key, string value);
        void SetUserMachineValue<T>(string machine, string key, T value) where T : struct;
        void SetUserMachineValue(string machine, string key, string value);
        void SetUserAppValue<T>(string appId, string key, T value) where T : struct;
        void SetUserAppValue(string appId, string key, string value);
        void SetUserAppValue<T>(int userId, string appId, string key, T value) where T : struct;
        void SetUserAppValue(int userId, string appId, string key, string value);
        void SetUserValue<T>(string machine, string appId, string key, T value) where T : struct;
        void SetUserValue(string machine, string appId, string key, string value);
        void SetUserValue<T>(int userId, string machine, string appId, string key, T value) where T : struct;
        /// <summary>
        /// For the userId and machine case the string overload is listed before the generic one,
        /// unlike its neighbours, and both exist.
        /// </summary>
        void SetUserMachineValue(int userId, string machine, string key, string value);
        void SetUserMachineValue<T>(int userId, string machine, string key, T value) where T : struct;
        void SetUserValue(int userId, string machine, string appId, string key, string value);
        /// <summary>
        /// The group setters keep the getters' order of userId, appId, machine, group and key.
        /// </summary>
        void SetValue(int userId, string appId, string machine, string group, string key, string value);
        /// <summary>
        /// valueType has the same short type as IProfileData.ValueType.
        /// </summary>
        void SetValue(int userId, string appId, string machine, string group, string key, string value, short valueType);
        void SetValue<T>(int userId, string appId, string machine, string group, string key, T value) where T : struct;
        void SetArray(int userId, string appId, string machine, string group, string key, string[] values);
        void SetArray<T>(int userId, string appId, string machine, string group, string key, T[] values) where T : struct;
        /// <summary>
        /// The delete methods return void, so a caller can't learn from the call whether a value
        /// existed.
        /// </summary>
        void DeleteSystemValue(string key);
        /// <summary>
        /// DeleteMachineValue always takes an appId, while SetMachineValue has overloads both with
        /// and without one.
        /// </summary>
        void DeleteMachineValue(string machine, string appId, string key);
        void DeleteApplicationValue(string appId, string key);
        void DeleteUserValue(string key);
        void DeleteUserValue(string machine, string appId, string key);
        void DeleteUserValue(int userId, string key);
        void DeleteUserValue(int userId, string machine, string appId, string key);
        /// <summary>
        /// DeleteValue takes machine before appId, the reverse of SetValue's appId before machine;
        /// both are strings, so a swap compiles silently.
        /// </summary>
        void DeleteValue(int userId, string machine, string appId, string group, string key);
    }
}
