// Stand-in for the application server: answers every operation of the login and platform contracts from its
// in-memory state and the request; failures go back as FaultException<ServiceLayerException>.
using System;
using System.Collections.Generic;
using System.Linq;
using System.ServiceModel;
using QuariNex.Platform.OperationalManagement;
using QuariNex.Services.Login.ServiceDomain;
using QuariNex.Services.Platform.ServiceDomain;
using LoginDefaultRequest = QuariNex.Services.Login.ServiceDomain.DefaultRequest;
using LoginDefaultResponse = QuariNex.Services.Login.ServiceDomain.DefaultResponse;
using PlatformDefaultRequest = QuariNex.Services.Platform.ServiceDomain.DefaultRequest;
using PlatformDefaultResponse = QuariNex.Services.Platform.ServiceDomain.DefaultResponse;

namespace QuariNex.AppServer
{
    [ServiceBehavior(InstanceContextMode = InstanceContextMode.Single, ConcurrencyMode = ConcurrencyMode.Single)]
    public class AppServerService : ILoginContract, IPermissionContract, IClientContract, ISequenceContract,
        IReportConnectionContract, ScreenSettingsContract, IProfileContract
    {
        private const string HeaderNamespace = "http://www.vendor.example/Services";

        private readonly ServerState _state;

        public AppServerService(ServerState state)
        {
            _state = state;
        }

        #region Request context

        private static FaultException<ServiceLayerException> Fault(string format, params object[] args)
        {
            string message = string.Format(format, args);
            return new FaultException<ServiceLayerException>(new ServiceLayerException(message), message);
        }

        private static T Header<T>(string name)
        {
            var headers = OperationContext.Current.IncomingMessageHeaders;
            int index = headers.FindHeader(name, HeaderNamespace);
            return index < 0 ? default(T) : headers.GetHeader<T>(index);
        }

        private Guid SessionId
        {
            get { return Header<Guid>("SessionId"); }
        }

        private Session CurrentSession
        {
            get
            {
                Session session;
                if (!_state.Sessions.TryGetValue(SessionId, out session))
                {
                    throw Fault("Session {0} is not logged in.", SessionId);
                }
                return session;
            }
        }

        private User Authenticate(LoginRequest request)
        {
            if (request.Name == null)
            {
                string account = Header<string>("Account");
                var accountUser = _state.Users.FirstOrDefault(u => u.Account != null && string.Equals(u.Account, account, StringComparison.OrdinalIgnoreCase));
                if (accountUser == null)
                {
                    throw Fault("The account '{0}' is not a user of the application server.", account);
                }
                return accountUser;
            }

            var user = _state.Users.FirstOrDefault(u => string.Equals(u.LogonName, request.Name, StringComparison.OrdinalIgnoreCase));
            if (user == null || (user.PasswordHash ?? string.Empty) != (request.PasswordHash ?? string.Empty))
            {
                throw Fault("Unknown user name or wrong password.");
            }
            return user;
        }

        #endregion

        #region ILoginContract

        public LoginResponse Login(LoginRequest request)
        {
            var user = Authenticate(request);
            var sessionId = Guid.NewGuid();
            _state.Sessions[sessionId] = new Session { User = user, Culture = request.Culture };
            return new LoginResponse { SessionId = sessionId, UserId = user.Id, Email = user.Email, DisplayName = user.DisplayName };
        }

        public LoginDefaultResponse Configure(ConfigureRequest request)
        {
            var session = CurrentSession;
            if (!_state.Assignments.Any(a => a.UserId == session.User.Id && a.ClientId == request.ClientId && a.RoleId == request.PermissionRoleId))
            {
                throw Fault("Role {0} of client {1} is not assigned to user {2}.", request.PermissionRoleId, request.ClientId, session.User.LogonName);
            }
            session.ClientId = request.ClientId;
            session.RoleId = request.PermissionRoleId;
            session.PermissionClientId = request.PermissionClientId;
            return new LoginDefaultResponse();
        }

        public LoginDefaultResponse Logout(LoginDefaultRequest request)
        {
            if (!_state.Sessions.Remove(SessionId))
            {
                throw Fault("Session {0} is not logged in.", SessionId);
            }
            return new LoginDefaultResponse();
        }

        public QueryApplicationServerUserResponse QueryApplicationServerUser(LoginDefaultRequest request)
        {
            return new QueryApplicationServerUserResponse { UserPrincipalName = CurrentSession.User.LogonName };
        }

        public TestResponse Test(TestRequest request)
        {
            return new TestResponse { Content = request.Content };
        }

        public LoginDefaultResponse KeepAlive(LoginDefaultRequest request)
        {
            var session = CurrentSession;
            return new LoginDefaultResponse();
        }

        public LoginDefaultResponse Reconnect(LoginRequest request)
        {
            var user = Authenticate(request);
            Session session;
            if (!_state.Sessions.TryGetValue(SessionId, out session) || session.User != user)
            {
                _state.Sessions[SessionId] = new Session { User = user, Culture = request.Culture };
            }
            return new LoginDefaultResponse();
        }

        #endregion

        #region IPermissionContract

        public LoadPermissionsResponse LoadPermissions(LoadPermissionsRequest request)
        {
            var session = CurrentSession;
            var role = _state.Roles.FirstOrDefault(r => r.Id == session.RoleId);
            ObjectPermissionData objectPermission = null;
            if (request.AccessObjectId != 0)
            {
                _state.ObjectPermissions.TryGetValue(request.AccessObjectId, out objectPermission);
            }

            var permissions = new List<PermissionData>();
            foreach (string descriptor in request.Descriptors ?? new string[0])
            {
                int right = 0;
                if (objectPermission != null)
                {
                    var objectRole = objectPermission.Roles.FirstOrDefault(r => r.RoleId == session.RoleId);
                    var objectRight = objectRole == null ? null : objectRole.Permissions.FirstOrDefault(p => string.Equals(p.Descriptor, descriptor, StringComparison.OrdinalIgnoreCase));
                    right = objectRight == null ? 0 : objectRight.Right;
                }
                else if (role != null)
                {
                    role.Rights.TryGetValue(descriptor, out right);
                }
                permissions.Add(new PermissionData { Descriptor = descriptor, Right = right });
            }
            return new LoadPermissionsResponse { Permissions = permissions.ToArray() };
        }

        public SaveObjectPermissionsResponse SaveObjectPermissions(SaveObjectPermissionsRequest request)
        {
            var session = CurrentSession;
            var saved = new List<ObjectPermissionData>();
            // Operation follows AccessObjectRightStateHint: 0 none, 1 new, 2 modified
            foreach (var operation in request.Operations ?? new ObjectPermissionData[0])
            {
                ObjectPermissionData stored;
                bool exists = _state.ObjectPermissions.TryGetValue(operation.ObjectId, out stored);
                switch (operation.Operation)
                {
                    case 1:
                        if (exists)
                        {
                            throw Fault("Permissions of object {0} exist already.", operation.ObjectId);
                        }
                        operation.Version = 1;
                        break;
                    case 2:
                        if (!exists)
                        {
                            throw Fault("Object {0} has no permissions to modify.", operation.ObjectId);
                        }
                        if (stored.Version != operation.Version)
                        {
                            throw Fault("Permissions of object {0} were changed by another user (version {1}, sent {2}).", operation.ObjectId, stored.Version, operation.Version);
                        }
                        operation.Version = stored.Version + 1;
                        break;
                    default:
                        if (exists)
                        {
                            saved.Add(stored);
                        }
                        continue;
                }
                operation.Operation = 0;
                foreach (var role in operation.Roles ?? new PermissionRoleData[0])
                {
                    role.Operation = 0;
                    role.Version = operation.Version;
                }
                _state.ObjectPermissions[operation.ObjectId] = operation;
                saved.Add(operation);
            }
            return new SaveObjectPermissionsResponse { Permissions = saved.ToArray() };
        }

        public LoadObjectPermissionsResponse LoadObjectPermissions(LoadObjectPermissionsRequest request)
        {
            var session = CurrentSession;
            var found = (request.ObjectIds ?? new int[0]).Where(id => _state.ObjectPermissions.ContainsKey(id)).Select(id => _state.ObjectPermissions[id]);
            return new LoadObjectPermissionsResponse { Permissions = found.ToArray() };
        }

        #endregion

        #region IClientContract

        public LoadClientsResponse LoadClients(LoadClientsRequest request)
        {
            var session = CurrentSession;
            return new LoadClientsResponse { Clients = _state.Clients.Where(c => request.IncludeHidden || !c.IsHidden).ToArray() };
        }

        public LoadClientAssignedRolesResponse LoadClientAssignedRoles(LoadClientAssignedRolesRequest request)
        {
            var session = CurrentSession;
            var roles = from a in _state.Assignments
                        where a.UserId == request.UserId && (request.ClientId == 0 || a.ClientId == request.ClientId)
                        join r in _state.Roles on a.RoleId equals r.Id
                        select new ClientRoleData { UserId = a.UserId, ClientId = a.ClientId, RoleId = r.Id, RoleName = r.Name };
            return new LoadClientAssignedRolesResponse { Roles = roles.ToArray() };
        }

        public LoadClientAssignedUsersResponse LoadClientAssignedUsers(LoadClientAssignedUsersRequest request)
        {
            var session = CurrentSession;
            var users = from u in _state.Users
                        where _state.Assignments.Any(a => a.UserId == u.Id && a.ClientId == request.ClientId)
                        select new ClientUserData { ClientId = request.ClientId, UserId = u.Id, UserLogonName = u.LogonName };
            return new LoadClientAssignedUsersResponse { Users = users.ToArray() };
        }

        #endregion

        #region ISequenceContract

        private Sequence FindSequence(string name, string context)
        {
            return _state.Sequences.FirstOrDefault(s => string.Equals(s.Name, name, StringComparison.OrdinalIgnoreCase) && s.Context == (context ?? string.Empty));
        }

        private bool Rebuild(Sequence sequence)
        {
            long maxKey;
            if (!_state.Tables.TryGetValue(sequence.Name, out maxKey))
            {
                return false;
            }
            sequence.Last = maxKey;
            return true;
        }

        public RebuildSequenceResponse RebuildSequence(RebuildSequenceRequest request)
        {
            var session = CurrentSession;
            var sequence = FindSequence(request.SequenceName, request.SequenceKeys);
            return new RebuildSequenceResponse { RebuildSuccessful = sequence != null && Rebuild(sequence) };
        }

        public GetNextSequenceResponse GetNextSequence(GetNextSequenceRequest request)
        {
            var session = CurrentSession;
            if (string.IsNullOrEmpty(request.SequenceName) || request.Prefetch < 1)
            {
                throw Fault("Sequence name and a prefetch of at least 1 are required (got '{0}', {1}).", request.SequenceName, request.Prefetch);
            }
            var sequence = FindSequence(request.SequenceName, request.SequenceKeys);
            if (sequence == null)
            {
                sequence = new Sequence { Id = _state.Sequences.Select(s => s.Id).DefaultIfEmpty().Max() + 1, Name = request.SequenceName, Context = request.SequenceKeys ?? string.Empty, Step = 1 };
                Rebuild(sequence);
                _state.Sequences.Add(sequence);
            }
            sequence.Last += (long)request.Prefetch * sequence.Step;
            return new GetNextSequenceResponse
            {
                Sequence = new SequenceDescriptorData { SequenceName = sequence.Name, Context = request.SequenceKeys, NextVal = sequence.Last, Step = sequence.Step }
            };
        }

        public RebuildAllResponse RebuildAll(PlatformDefaultRequest request)
        {
            var session = CurrentSession;
            return new RebuildAllResponse { ErrorIds = _state.Sequences.Where(s => !Rebuild(s)).Select(s => s.Id).ToArray() };
        }

        #endregion

        #region IReportConnectionContract

        public LoadReportConnectionsResponse LoadReportConnections(PlatformDefaultRequest request)
        {
            var session = CurrentSession;
            return new LoadReportConnectionsResponse { Values = _state.ReportConnections.ToArray() };
        }

        #endregion

        #region ScreenSettingsContract

        public GetProcessStepsResponse GetProcessStepsByModuleId(GetProcessStepsRequest request)
        {
            var session = CurrentSession;
            return new GetProcessStepsResponse { ProcessStepDataList = _state.ProcessSteps.Where(p => p.ModuleID == request.ModuleID).OrderBy(p => p.Sorting).ToArray() };
        }

        public UpdateProcessStepsResponse UpdateProcessSteps(UpdateProcessStepsRequest request)
        {
            var session = CurrentSession;
            var result = new List<ProcessStepData>();
            foreach (var item in request.ProcessStepDataList ?? new ProcessStepData[0])
            {
                var stored = _state.ProcessSteps.FirstOrDefault(p => p.ID == item.ID);
                if (item.IsNew && item.IsDelete)
                {
                    continue;
                }
                if (item.IsNew)
                {
                    item.ID = _state.ProcessSteps.Select(p => p.ID).DefaultIfEmpty().Max() + 1;
                    item.Version = 1;
                    item.InsertedAt = DateTime.UtcNow;
                    item.InsertedBy = session.User.Id;
                    _state.ProcessSteps.Add(item);
                }
                else if (stored == null || stored.Version != item.Version)
                {
                    throw Fault("Process step {0} was changed or deleted by another user.", item.ID);
                }
                else if (item.IsDelete)
                {
                    _state.ProcessSteps.Remove(stored);
                    _state.Layouts.RemoveAll(l => l.ProcessStepId == stored.ID);
                    continue;
                }
                else if (item.IsDirty)
                {
                    item.Version = stored.Version + 1;
                    item.UpdatedAt = DateTime.UtcNow;
                    item.UpdatedBy = session.User.Id;
                    _state.ProcessSteps[_state.ProcessSteps.IndexOf(stored)] = item;
                }
                item.IsNew = item.IsDirty = false;
                result.Add(item);
            }
            return new UpdateProcessStepsResponse { ProcessStepDataList = result.ToArray() };
        }

        public GetProcessStepLayoutsResponse GetProcessStepLayout(GetProcessStepLayoutsRequest request)
        {
            var session = CurrentSession;
            var layouts = _state.Layouts.Where(l => l.ProcessStepId == request.ProcessStepId && (l.UserId == null || l.UserId == request.UserId));
            return new GetProcessStepLayoutsResponse { ProcessStepLayoutDataList = layouts.OrderBy(l => l.Sorting).ToArray() };
        }

        public UpdateProcessStepLayoutsResponse UpdateProcessStepLayouts(UpdateProcessStepLayoutRequest request)
        {
            var session = CurrentSession;
            var item = request.ProcessStepLayoutData;
            var stored = _state.Layouts.FirstOrDefault(l => l.ID == item.ID);
            if (!_state.ProcessSteps.Any(p => p.ID == item.ProcessStepId))
            {
                throw Fault("Process step {0} does not exist.", item.ProcessStepId);
            }
            if (item.IsNew)
            {
                item.ID = _state.Layouts.Select(l => l.ID).DefaultIfEmpty().Max() + 1;
                item.VersionInfoData = new VersionInfoData { InsertedAt = DateTime.UtcNow, InsertedBy = session.User.Id, Version = 1 };
                _state.Layouts.Add(item);
            }
            else if (stored == null || item.VersionInfoData == null || stored.VersionInfoData.Version != item.VersionInfoData.Version)
            {
                throw Fault("Layout {0} was changed or deleted by another user.", item.ID);
            }
            else if (item.IsDelete)
            {
                _state.Layouts.Remove(stored);
                return new UpdateProcessStepLayoutsResponse { ProcessStepLayoutDataList = null };
            }
            else
            {
                item.VersionInfoData.Version = stored.VersionInfoData.Version + 1;
                item.VersionInfoData.UpdatedAt = DateTime.UtcNow;
                item.VersionInfoData.UpdatedBy = session.User.Id;
                _state.Layouts[_state.Layouts.IndexOf(stored)] = item;
            }
            item.IsNew = item.IsDirty = false;
            if (item.Data != null)
            {
                item.Data.ID = item.ID;
                item.Data.VersionInfoData = item.VersionInfoData;
                item.Data.ModificationInfoData = new ModificationInfoData();
            }
            return new UpdateProcessStepLayoutsResponse { ProcessStepLayoutDataList = new[] { item } };
        }

        #endregion

        #region IProfileContract

        private static bool SameScope(string a, string b)
        {
            return string.Equals(string.IsNullOrEmpty(a) ? null : a, string.IsNullOrEmpty(b) ? null : b, StringComparison.OrdinalIgnoreCase);
        }

        private static bool SameEntry(ProfileData a, ProfileData b)
        {
            return a.ConfigurationId == b.ConfigurationId && a.UserId == b.UserId && a.GroupId == b.GroupId && a.Index == b.Index
                && SameScope(a.Application, b.Application) && SameScope(a.Machine, b.Machine) && string.Equals(a.Name, b.Name, StringComparison.OrdinalIgnoreCase);
        }

        public LoadProfileResponse LoadProfile(LoadProfileRequest request)
        {
            var session = CurrentSession;
            Func<string, bool> nameMatches = name => request.NameFilter == null
                || (request.NameFilterWithLike
                    ? System.Text.RegularExpressions.Regex.IsMatch(name, "^" + System.Text.RegularExpressions.Regex.Escape(request.NameFilter).Replace("%", ".*") + "$", System.Text.RegularExpressions.RegexOptions.IgnoreCase)
                    : string.Equals(name, request.NameFilter, StringComparison.OrdinalIgnoreCase));
            var profiles = _state.Profiles.Where(p => p.ConfigurationId == request.ConfigurationId && p.UserId == request.UserId && p.GroupId == request.GroupId
                && SameScope(p.Application, request.Application) && SameScope(p.Machine, request.Machine) && nameMatches(p.Name));
            return new LoadProfileResponse { ProfileDatas = profiles.ToArray() };
        }

        public PlatformDefaultResponse SaveProfile(SaveProfileRequest request)
        {
            var session = CurrentSession;
            foreach (var delete in request.DeleteProfiles ?? new ProfileData[0])
            {
                _state.Profiles.RemoveAll(p => SameEntry(p, delete));
            }
            foreach (var update in request.CreateUpdateProfiles ?? new ProfileData[0])
            {
                if (string.IsNullOrEmpty(update.Name))
                {
                    throw Fault("A profile entry needs a name.");
                }
                _state.Profiles.RemoveAll(p => SameEntry(p, update));
                _state.Profiles.Add(update);
            }
            return new PlatformDefaultResponse();
        }

        private static int Resolve(Dictionary<string, int> names, string name)
        {
            int id;
            if (!names.TryGetValue(name, out id))
            {
                id = names.Values.DefaultIfEmpty().Max() + 1;
                names[name] = id;
            }
            return id;
        }

        public ResolveProfileGroupIdResponse ResolveProfileGroupId(ResolveProfileGroupIdRequest request)
        {
            var session = CurrentSession;
            return new ResolveProfileGroupIdResponse { Data = new ProfileGroupData { Id = Resolve(_state.ProfileGroups, request.Name), Name = request.Name } };
        }

        public ResolveProfileConfigurationIdResponse ResolveProfileConfigurationId(ResolveProfileConfigurationIdRequest request)
        {
            var session = CurrentSession;
            return new ResolveProfileConfigurationIdResponse { Data = new ProfileConfigurationData { Id = Resolve(_state.ProfileConfigurations, request.Name), Name = request.Name } };
        }

        public ProfileOperationResponse ExecuteProfileOperation(ProfileOperationRequest request)
        {
            var session = CurrentSession;
            // operations of the client's profile administration (ClientProfileManager): 1 load, 2 delete;
            // a load lists the configurations, users, applications or entries where the filter holds "*"
            var result = new List<ProfileOperationData>();
            int count = 0;
            foreach (var filter in request.Data ?? new ProfileOperationData[0])
            {
                var entry = new ProfileData { ConfigurationId = Id(filter.Configuration), UserId = Id(filter.User), GroupId = Id(filter.Group), Application = filter.Application, Machine = filter.Machine, Name = filter.Name, Index = filter.Index };
                if (filter.Operation == 2)
                {
                    count += _state.Profiles.RemoveAll(p => SameEntry(p, entry));
                    continue;
                }
                if (filter.Operation != 1)
                {
                    throw Fault("Profile operation {0} is not known to this server.", filter.Operation);
                }
                IEnumerable<ProfileData> found = _state.Profiles;
                if (Value(filter.Configuration) == "*")
                {
                    found = found.GroupBy(p => p.ConfigurationId).Select(g => new ProfileData { ConfigurationId = g.Key });
                }
                else if (Value(filter.User) == "*")
                {
                    found = found.Where(p => p.ConfigurationId == entry.ConfigurationId).GroupBy(p => p.UserId).Select(g => new ProfileData { ConfigurationId = entry.ConfigurationId, UserId = g.Key });
                }
                else if (filter.Application == "*")
                {
                    found = found.Where(p => p.ConfigurationId == entry.ConfigurationId && p.UserId == entry.UserId).GroupBy(p => string.IsNullOrEmpty(p.Application) ? null : p.Application.ToLowerInvariant())
                        .Select(g => new ProfileData { ConfigurationId = entry.ConfigurationId, UserId = entry.UserId, Application = g.Key });
                }
                else
                {
                    found = found.Where(p => p.ConfigurationId == entry.ConfigurationId && p.UserId == entry.UserId && SameScope(p.Application, entry.Application)
                        && (filter.Name == "*" || (SameScope(p.Machine, entry.Machine) && string.Equals(p.Name, entry.Name, StringComparison.OrdinalIgnoreCase))));
                }
                foreach (var p in found.ToList())
                {
                    var user = _state.Users.FirstOrDefault(u => u.Id == p.UserId);
                    result.Add(new ProfileOperationData
                    {
                        Operation = filter.Operation,
                        Configuration = new ObjectDescriptorData { Id = p.ConfigurationId, Value = _state.ProfileConfigurations.Where(c => c.Value == p.ConfigurationId).Select(c => c.Key).FirstOrDefault() },
                        User = new ObjectDescriptorData { Id = p.UserId, Value = user == null ? null : user.LogonName },
                        Group = new ObjectDescriptorData { Id = p.GroupId, Value = _state.ProfileGroups.Where(c => c.Value == p.GroupId).Select(c => c.Key).FirstOrDefault() },
                        Application = p.Application, Machine = p.Machine, Name = p.Name, Index = p.Index, Value = p.Value, ValueType = p.ValueType
                    });
                }
            }
            return new ProfileOperationResponse { Data = result.ToArray(), Result = count + result.Count };
        }

        private static int Id(ObjectDescriptorData data)
        {
            return data == null ? 0 : data.Id;
        }

        private static string Value(ObjectDescriptorData data)
        {
            return data == null ? null : data.Value;
        }

        public LoadAllUserNamesResponse LoadAllUserNames(PlatformDefaultRequest request)
        {
            var session = CurrentSession;
            return new LoadAllUserNamesResponse { Name = _state.Users.Select(u => u.LogonName).ToArray() };
        }

        public LoadUserNameFromIdResponse LoadUserNameFromId(LoadUserNameFromIdRequest request)
        {
            var session = CurrentSession;
            var user = _state.Users.FirstOrDefault(u => u.Id == request.UserId);
            return new LoadUserNameFromIdResponse { Name = user == null ? null : user.LogonName };
        }

        public LoadUserIdFromNameResponse LoadUserIdFromName(LoadUserIdFromNameRequest request)
        {
            var session = CurrentSession;
            var user = _state.Users.FirstOrDefault(u => string.Equals(u.LogonName, request.UserName, StringComparison.OrdinalIgnoreCase));
            return new LoadUserIdFromNameResponse { UserId = user == null ? (int?)null : user.Id };
        }

        #endregion
    }
}
