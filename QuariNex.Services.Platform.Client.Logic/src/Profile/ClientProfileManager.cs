/*
 * Client-side profile manager: ProfileManagerBase calls the overrides here to load, save and
 * resolve ids, and each of them reaches the platform service through Gateway, which is created
 * anew on every read. The constructor wires a ClientProfile bound to this manager and makes the
 * manager its own configuration provider, which reports a null configuration name. Group and
 * configuration names are resolved once per name and cached per instance. ClientProfileData tracks
 * edits through IsDirty, and Save clears that flag after it sends updates and deletes in one
 * request.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using QuariNex.Platform.Client.Common;
using QuariNex.Platform.Core;
using QuariNex.Services.Platform.Common;
using QuariNex.Services.Platform.ServiceDomain;
using IServiceGateway = QuariNex.Services.Platform.ServiceDomain.IServiceGateway;

namespace QuariNex.Services.Platform.Client.Logic
{
    /// <summary>
    /// Profile manager of the client: loads and saves the profile entries through the platform profile service.
    /// Registered in the Unity container "ProfileManager" of the program's configuration.
    /// </summary>
    public partial class ClientProfileManager : ProfileManagerBase, IProfileConfigurationProvider
    {
        /// <summary>
        /// These name-to-id caches are filled by Resolve and only ever added to, so an id looked up
        /// once keeps its value for the life of this instance.
        /// </summary>
        private readonly Dictionary<string, int> _groupIds = new Dictionary<string, int>();
        private readonly Dictionary<string, int> _configurationIds = new Dictionary<string, int>();

        public ClientProfileManager()
        {
            Profile = new ClientProfile(this);
            Configuration = this;
        }

        /// <summary>
        /// The client works in the default profile configuration.
        /// </summary>
        string IProfileConfigurationProvider.Configuration
        {
            get { return null; }
        }

        private static IServiceGateway Gateway
        {
            // CreateServiceGateway runs on each read, so every call below works with its own
            // gateway object.
            get { return ClientEnvironment.Instance.ServiceGatewayFactory.CreateServiceGateway<IServiceGateway>("Services.Platform"); }
        }

        public override IProfileData CreateProfileData()
        {
            return new ClientProfileData();
        }

        protected override IProfileData[] Load(ProfileFilter filter)
        {
            var response = Gateway.LoadProfile(new LoadProfileRequest
            {
                ConfigurationId = filter.ConfigurationId,
                UserId = filter.UserId,
                Application = filter.AppId,
                Machine = filter.Machine,
                NameFilter = filter.Name,
                GroupId = filter.GroupId
            });
            // Returns null rather than an empty array when the response carries no data.
            return response.ProfileDatas == null ? null : response.ProfileDatas.Select(data => (IProfileData)new ClientProfileData(data)).ToArray();
        }

        protected override int Save(IProfileData[] updateProfiles, IProfileData[] deleteProfiles)
        {
            // Both arrays must be non-null, since Select runs on each of them.
            Gateway.SaveProfile(new SaveProfileRequest
            {
                CreateUpdateProfiles = updateProfiles.Select(ClientProfileData.ToData).ToArray(),
                DeleteProfiles = deleteProfiles.Select(ClientProfileData.ToData).ToArray()
            });
            // Dirty flags are cleared only after SaveProfile returns, so they stay set if it
            // throws; the deleted entries keep their flags.
            foreach (var profile in updateProfiles)
            {
                profile.IsDirty = false;
            }
            // The count covers updated entries only: 3 updates and 2 deletes return 3.
            return updateProfiles.Length;
        }

        public override int ResolveGroupId(string groupName)
        {
            return Resolve(_groupIds, groupName, name => Gateway.ResolveProfileGroupId(new ResolveProfileGroupIdRequest { Name = name }).Data.Id);
        }

        protected override int ResolveConfigurationId(string configurationName)
        {
            return Resolve(_configurationIds, configurationName, name => Gateway.ResolveProfileConfigurationId(new ResolveProfileConfigurationIdRequest { Name = name }).Data.Id);
        }

        /// <summary>
        /// A null or empty name maps to 0 with no service call and no cache entry. Otherwise the
        /// first lookup of a name calls the service and stores the id, and later lookups of the
        /// same name read the dictionary.
        /// </summary>
        private static int Resolve(Dictionary<string, int> ids, string name, Func<string, int> resolve)
        {
            int id;
            if (string.IsNullOrEmpty(name))
            {
                return 0;
            }
            if (!ids.TryGetValue(name, out id))
            {
                id = resolve(name);
                ids[name] = id;
            }
            return id;
        }

        protected override string[] ResolveLoadAllUsers()
        {
            return Gateway.LoadAllUserNames(new DefaultRequest()).Name;
        }

        protected override string ResolveUserNameFromId(int userId)
        {
            return Gateway.LoadUserNameFromId(new LoadUserNameFromIdRequest { UserId = userId }).Name;
        }

        protected override int? ResolveUserIdFromName(string name)
        {
            // The response's UserId is returned as is, including null.
            return Gateway.LoadUserIdFromName(new LoadUserIdFromNameRequest { UserName = name }).UserId;
        }
    }

    /// <summary>
    /// Profile of the client; the current user is the one logged in.
    /// </summary>
    public class ClientProfile : ProfileBase
    {
        public ClientProfile(IProfileManager manager)
            : base(manager)
        {
        }

        protected override int GetCurrentUserId()
        {
            // The current user is read from the client environment's context on each call rather
            // than kept in the profile.
            return ClientEnvironment.Instance.Context.UserId;
        }
    }

    /// <summary>
    /// A profile entry on the client; changing its value marks it for saving.
    /// </summary>
    public class ClientProfileData : IProfileData
    {
        private string _value;

        public ClientProfileData()
        {
        }

        /// <summary>
        /// This sets _value directly instead of going through Value, so entries built from loaded
        /// data start with IsDirty false.
        /// </summary>
        public ClientProfileData(ProfileData data)
        {
            ConfigurationId = data.ConfigurationId;
            Application = data.Application;
            Machine = data.Machine;
            UserId = data.UserId;
            Name = data.Name;
            GroupId = data.GroupId;
            Index = data.Index;
            _value = data.Value;
            ValueType = data.ValueType;
        }

        public int ConfigurationId { get; set; }
        public string Application { get; set; }
        public string Machine { get; set; }
        public int UserId { get; set; }
        public string Name { get; set; }
        public int GroupId { get; set; }
        public short Index { get; set; }
        public short ValueType { get; set; }
        public bool IsDirty { get; set; }

        public string Value
        {
            get { return _value; }
            set
            {
                // Assigning an equal string leaves IsDirty unchanged, so only a real change marks
                // the entry for saving.
                if (_value != value)
                {
                    _value = value;
                    IsDirty = true;
                }
            }
        }

        /// <summary>
        /// Copies every field except IsDirty into the service's transfer type; Save uses it as a
        /// method group.
        /// </summary>
        internal static ProfileData ToData(IProfileData profile)
        {
            return new ProfileData
            {
                ConfigurationId = profile.ConfigurationId,
                Application = profile.Application,
                Machine = profile.Machine,
                UserId = profile.UserId,
                Name = profile.Name,
                GroupId = profile.GroupId,
                Index = profile.Index,
                Value = profile.Value,
                ValueType = profile.ValueType
            };
        }
    }
}
