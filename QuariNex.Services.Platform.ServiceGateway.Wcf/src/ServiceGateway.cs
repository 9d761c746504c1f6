/*
 * Forwards every platform service operation over WCF. Each public method wraps its request in a
 * lambda and hands it to Call. Call looks up the channel factory for the contract interface,
 * builds and caches one on first use, and runs the lambda on a channel made just for that call.
 * The factory cache is the only state shared between calls and is guarded by a lock. Every
 * factory's endpoint gets a SessionHeaderBehavior built with this gateway instance, which is also
 * where the SessionID property lives.
 */
using System;
using System.Collections.Generic;
using System.Configuration;
using System.ServiceModel;
using QuariNex.Services.Platform.ServiceDomain;

namespace QuariNex.Services.Platform.ServiceGateway.Wcf
{
    /// <summary>
    /// WCF gateway of the platform services; the server address comes from the appSetting "ApplicationServerAddress",
    /// each contract answers at "Services.Platform/{contract name}" below it.
    /// </summary>
    public class ServiceGateway : IServiceGateway
    {
        /// <summary>
        /// Holds one factory per contract interface, keyed by typeof(TContract). Entries are added
        /// only inside Call while the dictionary itself is locked, and none is ever removed, so a
        /// factory stays for the lifetime of the gateway.
        /// </summary>
        private readonly Dictionary<Type, ChannelFactory> _factories = new Dictionary<Type, ChannelFactory>();

        /// <summary>
        /// The gateway passes itself to the header behavior of every endpoint it builds, so the
        /// instance that carries this value is the one each factory's behavior holds.
        /// </summary>
        public Guid SessionID { get; set; }

        #region IPermissionContract

        /// <summary>
        /// Like every operation below, passes the request unchanged to the contract member of the
        /// same name through Call. There is no catch, so communication errors and service faults
        /// reach the caller as exceptions.
        /// </summary>
        public LoadPermissionsResponse LoadPermissions(LoadPermissionsRequest request)
        {
            return Call<IPermissionContract, LoadPermissionsResponse>(c => c.LoadPermissions(request));
        }

        public SaveObjectPermissionsResponse SaveObjectPermissions(SaveObjectPermissionsRequest request)
        {
            return Call<IPermissionContract, SaveObjectPermissionsResponse>(c => c.SaveObjectPermissions(request));
        }

        public LoadObjectPermissionsResponse LoadObjectPermissions(LoadObjectPermissionsRequest request)
        {
            return Call<IPermissionContract, LoadObjectPermissionsResponse>(c => c.LoadObjectPermissions(request));
        }

        #endregion

        #region IClientContract

        public LoadClientsResponse LoadClients(LoadClientsRequest request)
        {
            return Call<IClientContract, LoadClientsResponse>(c => c.LoadClients(request));
        }

        public LoadClientAssignedRolesResponse LoadClientAssignedRoles(LoadClientAssignedRolesRequest request)
        {
            return Call<IClientContract, LoadClientAssignedRolesResponse>(c => c.LoadClientAssignedRoles(request));
        }

        public LoadClientAssignedUsersResponse LoadClientAssignedUsers(LoadClientAssignedUsersRequest request)
        {
            return Call<IClientContract, LoadClientAssignedUsersResponse>(c => c.LoadClientAssignedUsers(request));
        }

        #endregion

        #region ISequenceContract

        public RebuildSequenceResponse RebuildSequence(RebuildSequenceRequest request)
        {
            return Call<ISequenceContract, RebuildSequenceResponse>(c => c.RebuildSequence(request));
        }

        public GetNextSequenceResponse GetNextSequence(GetNextSequenceRequest request)
        {
            return Call<ISequenceContract, GetNextSequenceResponse>(c => c.GetNextSequence(request));
        }

        public RebuildAllResponse RebuildAll(DefaultRequest request)
        {
            return Call<ISequenceContract, RebuildAllResponse>(c => c.RebuildAll(request));
        }

        #endregion

        #region IReportConnectionContract

        public LoadReportConnectionsResponse LoadReportConnections(DefaultRequest request)
        {
            return Call<IReportConnectionContract, LoadReportConnectionsResponse>(c => c.LoadReportConnections(request));
        }

        #endregion

        #region ScreenSettingsContract

        public GetProcessStepsResponse GetProcessStepsByModuleId(GetProcessStepsRequest request)
        {
            return Call<ScreenSettingsContract, GetProcessStepsResponse>(c => c.GetProcessStepsByModuleId(request));
        }

        public UpdateProcessStepsResponse UpdateProcessSteps(UpdateProcessStepsRequest request)
        {
            return Call<ScreenSettingsContract, UpdateProcessStepsResponse>(c => c.UpdateProcessSteps(request));
        }

        public GetProcessStepLayoutsResponse GetProcessStepLayout(GetProcessStepLayoutsRequest request)
        {
            return Call<ScreenSettingsContract, GetProcessStepLayoutsResponse>(c => c.GetProcessStepLayout(request));
        }

        public UpdateProcessStepLayoutsResponse UpdateProcessStepLayouts(UpdateProcessStepLayoutRequest request)
        {
            return Call<ScreenSettingsContract, UpdateProcessStepLayoutsResponse>(c => c.UpdateProcessStepLayouts(request));
        }

        #endregion

        #region IProfileContract

        public LoadProfileResponse LoadProfile(LoadProfileRequest request)
        {
            return Call<IProfileContract, LoadProfileResponse>(c => c.LoadProfile(request));
        }

        public DefaultResponse SaveProfile(SaveProfileRequest request)
        {
            return Call<IProfileContract, DefaultResponse>(c => c.SaveProfile(request));
        }

        public ResolveProfileGroupIdResponse ResolveProfileGroupId(ResolveProfileGroupIdRequest request)
        {
            return Call<IProfileContract, ResolveProfileGroupIdResponse>(c => c.ResolveProfileGroupId(request));
        }

        public ResolveProfileConfigurationIdResponse ResolveProfileConfigurationId(ResolveProfileConfigurationIdRequest request)
        {
            return Call<IProfileContract, ResolveProfileConfigurationIdResponse>(c => c.ResolveProfileConfigurationId(request));
        }

        public ProfileOperationResponse ExecuteProfileOperation(ProfileOperationRequest request)
        {
            return Call<IProfileContract, ProfileOperationResponse>(c => c.ExecuteProfileOperation(request));
        }

        public LoadAllUserNamesResponse LoadAllUserNames(DefaultRequest request)
        {
            return Call<IProfileContract, LoadAllUserNamesResponse>(c => c.LoadAllUserNames(request));
        }

        public LoadUserNameFromIdResponse LoadUserNameFromId(LoadUserNameFromIdRequest request)
        {
            return Call<IProfileContract, LoadUserNameFromIdResponse>(c => c.LoadUserNameFromId(request));
        }

        public LoadUserIdFromNameResponse LoadUserIdFromName(LoadUserIdFromNameRequest request)
        {
            return Call<IProfileContract, LoadUserIdFromNameResponse>(c => c.LoadUserIdFromName(request));
        }

        #endregion

        /// <summary>
        /// Example: the first LoadProfile call creates and stores the IProfileContract factory, and
        /// later LoadProfile or SaveProfile calls reuse it. Each call still creates, uses and
        /// closes its own channel.
        /// </summary>
        private TResult Call<TContract, TResult>(Func<TContract, TResult> operation)
        {
            ChannelFactory factory;
            // Lookup and insert sit under one lock, so two threads that both call a contract for
            // the first time cannot each build and store their own factory. The config read and
            // the factory construction also run while the lock is held.
            lock (_factories)
            {
                if (!_factories.TryGetValue(typeof(TContract), out factory))
                {
                    // The relative part is resolved against the setting with Uri(Uri, string),
                    // which drops whatever follows the base path's last slash. The base therefore
                    // needs a trailing slash to keep its final segment. A missing setting makes
                    // new Uri receive null and throw before any factory is stored.
                    var address = new Uri(new Uri(ConfigurationManager.AppSettings["ApplicationServerAddress"]), "Services.Platform/" + typeof(TContract).Name);
                    // The binding is a BasicHttpBinding with default settings and no further
                    // configuration.
                    factory = new ChannelFactory<TContract>(new BasicHttpBinding(), new EndpointAddress(address));
                    // The behavior is added once per factory, so every channel later made from
                    // this factory carries it.
                    factory.Endpoint.Behaviors.Add(new QuariNex.Services.Login.ServiceGateway.Wcf.SessionHeaderBehavior(this, false));
                    _factories[typeof(TContract)] = factory;
                }
            }

            // The cast holds because only a ChannelFactory<TContract> is ever stored under
            // typeof(TContract).
            var channel = ((ChannelFactory<TContract>)factory).CreateChannel();
            // Channels made by a WCF ChannelFactory also implement ICommunicationObject, which is
            // what gives access to State and Close.
            var communicationObject = (ICommunicationObject)channel;
            try
            {
                // The channel opens on its first operation, so if operation throws before using
                // it, the channel is never in the Opened state.
                return operation(channel);
            }
            finally
            {
                // a faulted channel is left as it is: aborting it would dispose the factory's shared channel (Mono)
                if (communicationObject.State == CommunicationState.Opened)
                {
                    // A channel that never opened is also skipped, so Close runs only after a call
                    // that got as far as opening it.
                    communicationObject.Close();
                }
            }
        }
    }
}
