/*
 * This is the administration part of ClientProfileManager. Each filter becomes a
 * ProfileOperationData tagged with an operation code and is sent through the Gateway property the
 * other part defines. Load sends one load operation and wraps each returned record as a
 * ClientProfileDataEx, which carries names as well as ids. Delete batches every filter into a
 * single request and returns the response's Result. ClientProfileDataEx rebuilds the id fields
 * through ClientProfileData's ProfileData constructor and then adds the descriptor names.
 */
using System.Collections.Generic;
using System.Linq;
using QuariNex.Services.Platform.Core;
using QuariNex.Services.Platform.ServiceDomain;

namespace QuariNex.Services.Platform.Client.Logic
{
    /// <summary>
    /// Administration of the stored profiles (ProfileManagerMainViewPresenter): loads and deletes them through
    /// the profile service's ExecuteProfileOperation; a filter field holding "*" lists the configurations,
    /// users, applications or entries below the fields set before it.
    /// </summary>
    public partial class ClientProfileManager : IProfileAdministration
    {
        /// <summary>
        /// These codes go into each request item's Operation field to choose between load and
        /// delete.
        /// </summary>
        private const int LoadOperation = 1;
        private const int DeleteOperation = 2;

        public IEnumerable<IProfileDataEx> Load(IProfileDataEx filter)
        {
            var response = Gateway.ExecuteProfileOperation(new ProfileOperationRequest { Data = new[] { ToOperation(LoadOperation, filter) } });
            // A null Data array yields an empty list, not null, and ToList fixes the result as a
            // snapshot.
            return (response.Data ?? new ProfileOperationData[0]).Select(data => (IProfileDataEx)new ClientProfileDataEx(data)).ToList();
        }

        public int Delete(IProfileDataEx filter)
        {
            return Delete(new[] { filter });
        }

        public int Delete(IProfileDataEx[] filter)
        {
            // The whole array goes in one request, and the returned number is the response's
            // Result as is.
            return Gateway.ExecuteProfileOperation(new ProfileOperationRequest { Data = filter.Select(f => ToOperation(DeleteOperation, f)).ToArray() }).Result;
        }

        /// <summary>
        /// This is an explicit implementation, so it is reached only through IProfileAdministration
        /// and does not clash with the public CreateProfileData that returns a plain
        /// ClientProfileData.
        /// </summary>
        IProfileDataEx IProfileAdministration.CreateProfileData()
        {
            return new ClientProfileDataEx();
        }

        private static ProfileOperationData ToOperation(int operation, IProfileDataEx profile)
        {
            // Configuration, group and user each travel as a descriptor holding both the id and
            // the name taken from the profile.
            return new ProfileOperationData
            {
                Operation = operation,
                Configuration = new ObjectDescriptorData { Id = profile.ConfigurationId, Value = profile.ConfigurationName },
                Group = new ObjectDescriptorData { Id = profile.GroupId, Value = profile.GroupName },
                User = new ObjectDescriptorData { Id = profile.UserId, Value = profile.UserName },
                Application = profile.Application,
                Machine = profile.Machine,
                Name = profile.Name,
                Index = profile.Index,
                Value = profile.Value,
                ValueType = profile.ValueType
            };
        }
    }

    /// <summary>
    /// A profile entry with the names of its configuration, group and user.
    /// </summary>
    public class ClientProfileDataEx : ClientProfileData, IProfileDataEx
    {
        public ClientProfileDataEx()
        {
        }

        /// <summary>
        /// data.Configuration, Group and User are all dereferenced, so each must be non-null in the
        /// response.
        /// </summary>
        public ClientProfileDataEx(ProfileOperationData data)
            : base(new ProfileData { ConfigurationId = data.Configuration.Id, UserId = data.User.Id, GroupId = data.Group.Id, Application = data.Application, Machine = data.Machine, Name = data.Name, Index = data.Index, Value = data.Value, ValueType = data.ValueType })
        {
            ConfigurationName = data.Configuration.Value;
            GroupName = data.Group.Value;
            UserName = data.User.Value;
        }

        public string ConfigurationName { get; set; }
        public string GroupName { get; set; }
        public string UserName { get; set; }
    }
}
