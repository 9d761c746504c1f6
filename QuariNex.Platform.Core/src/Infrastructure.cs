/*
 * Service gateways, plugins, sequences, locks, user groups and application data of the platform.
 */
using System;
using System.Collections.Generic;

namespace QuariNex.Platform.Core
{
    public interface IServiceGateway
    {
        Guid SessionID { get; set; }
    }

    public interface IPlugin
    {
        void ReleasePlugin();
    }

    public interface ISequenceGenerator
    {
        /// <summary>
        /// oStep is a short?, so a caller has to handle a null step before using it.
        /// </summary>
        long GetNext(string sequenceName, string context, int prefetch, out short? oStep, string sequencePK);
        IList<int> RebuildAll();
        bool RebuildSequence(string sequenceName, string context);
    }

    public interface ISequenceManager
    {
        /// <summary>
        /// T is constrained to struct, so these overloads return value types such as int or long,
        /// and never a reference type.
        /// </summary>
        T GetNext<T>(string sequenceName, int prefetch = 1, string sequencePK = null) where T : struct;
        T GetNext<T>(string sequenceName, params string[] keys) where T : struct;
        T GetNext<T>(string sequenceName, int prefetch, params string[] keys) where T : struct;
        IList<T> GetNextList<T>(string sequenceName, int prefetch = 1, string sequencePK = null) where T : struct;
        IList<T> GetNextList<T>(string sequenceName, int prefetch, params string[] keys) where T : struct;
        /// <summary>
        /// A call with only a name and an int binds to this prefetch overload and not to the params
        /// one, because C# prefers a method that applies without expanding a params array.
        /// </summary>
        int GetNext(string sequenceName, int prefetch = 1, string sequencePK = null);
        int GetNext(string sequenceName, params string[] keys);
        int GetNext(string sequenceName, int prefetch, params string[] keys);
        IList<int> GetNextList(string sequenceName, int prefetch = 1, string sequencePK = null);
        IList<int> GetNextList(string sequenceName, int prefetch, params string[] keys);
        IList<int> RebuildSequence();
        bool RebuildSequence(string sequenceName);
        bool RebuildSequence(string sequenceName, params string[] keys);
    }

    public interface ILockManager
    {
    }

    public interface IUserGroup
    {
        /// <summary>
        /// ID has only a getter, so a group's id can't be changed through this interface.
        /// </summary>
        int ID { get; }
    }

    public interface ILookUpUserGroups
    {
        IList<IUserGroup> GetAllUserGroups();
    }

    public interface IApplicationIdProvider
    {
        string ApplicationId { get; set; }
    }

    /// <summary>Holds the application id provider the profile helpers use.</summary>
    public static class ApplicationIdProviderFactory
    {
        /// <summary>
        /// DefaultProvider is static and null until some code assigns it, and every reader in the
        /// process sees the same instance.
        /// </summary>
        public static IApplicationIdProvider DefaultProvider { get; set; }
    }

    public interface IApplicationData
    {
    }

    public interface IUserAuthenticationData
    {
        string Name { get; set; }
        string DisplayName { get; set; }
        int UserId { get; set; }
        string PasswordHash { get; set; }
        string Email { get; set; }
    }

    public interface IProductConfigurationProvider
    {
        string ProductTitle { get; }
        string ProductVersion { get; }
        string CustomerName { get; }
        string ServiveNumber { get; }
    }
}
