// Stand-in for the application server: its whole state, kept in memory and seeded from the XML data file.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Linq;
using QuariNex.Services.Platform.ServiceDomain;

namespace QuariNex.AppServer
{
    public class User
    {
        public int Id;
        public string LogonName;
        public string DisplayName;
        public string Email;
        public string PasswordHash;
        public string Account;
    }

    public class Role
    {
        public int Id;
        public string Name;
        public Dictionary<string, int> Rights = new Dictionary<string, int>(StringComparer.OrdinalIgnoreCase);
    }

    public class Assignment
    {
        public int UserId;
        public int ClientId;
        public int RoleId;
    }

    public class Sequence
    {
        public int Id;
        public string Name;
        public string Context;
        public short Step;
        public long Last;
    }

    public class Session
    {
        public User User;
        public string Culture;
        public int ClientId;
        public int RoleId;
        public int PermissionClientId;
    }

    public class ServerState
    {
        public readonly List<User> Users = new List<User>();
        public readonly List<ClientData> Clients = new List<ClientData>();
        public readonly List<Role> Roles = new List<Role>();
        public readonly List<Assignment> Assignments = new List<Assignment>();
        public readonly Dictionary<int, ObjectPermissionData> ObjectPermissions = new Dictionary<int, ObjectPermissionData>();
        public readonly Dictionary<string, long> Tables = new Dictionary<string, long>(StringComparer.OrdinalIgnoreCase);
        public readonly List<Sequence> Sequences = new List<Sequence>();
        public readonly List<ReportConnectionData> ReportConnections = new List<ReportConnectionData>();
        public readonly List<ProcessStepData> ProcessSteps = new List<ProcessStepData>();
        public readonly List<ProcessStepLayoutData> Layouts = new List<ProcessStepLayoutData>();
        public readonly List<ProfileData> Profiles = new List<ProfileData>();
        public readonly Dictionary<string, int> ProfileGroups = new Dictionary<string, int>(StringComparer.OrdinalIgnoreCase);
        public readonly Dictionary<string, int> ProfileConfigurations = new Dictionary<string, int>(StringComparer.OrdinalIgnoreCase);
        public readonly Dictionary<Guid, Session> Sessions = new Dictionary<Guid, Session>();

        public static ServerState Load(string dataFile)
        {
            var state = new ServerState();
            var root = XDocument.Load(dataFile).Root;
            foreach (var e in root.Elements("user"))
            {
                string account = Text(e, "account");
                state.Users.Add(new User
                {
                    Id = Int(e, "id"),
                    LogonName = Text(e, "logonName"),
                    DisplayName = Text(e, "displayName"),
                    Email = Text(e, "email"),
                    PasswordHash = Text(e, "passwordHash"),
                    // "." stands for the account this server runs under (client and stand-in share this machine)
                    Account = account == "." ? Environment.UserName : account
                });
            }
            foreach (var e in root.Elements("client"))
            {
                state.Clients.Add(new ClientData
                {
                    Id = Int(e, "id"),
                    ParentId = NullableInt(e, "parentId"),
                    Name = Text(e, "name"),
                    Description = Text(e, "description"),
                    IsHidden = Bool(e, "hidden"),
                    IsDisabled = Bool(e, "disabled")
                });
            }
            foreach (var e in root.Elements("role"))
            {
                var role = new Role { Id = Int(e, "id"), Name = Text(e, "name") };
                foreach (var p in e.Elements("permission"))
                {
                    role.Rights[Text(p, "descriptor")] = Int(p, "right");
                }
                state.Roles.Add(role);
            }
            foreach (var e in root.Elements("assignment"))
            {
                state.Assignments.Add(new Assignment { UserId = Int(e, "user"), ClientId = Int(e, "client"), RoleId = Int(e, "role") });
            }
            foreach (var e in root.Elements("objectPermission"))
            {
                state.ObjectPermissions[Int(e, "objectId")] = new ObjectPermissionData
                {
                    ObjectId = Int(e, "objectId"),
                    ParentId = NullableInt(e, "parentId"),
                    Version = Int(e, "version"),
                    Roles = e.Elements("role").Select(r => new PermissionRoleData
                    {
                        RoleId = Int(r, "id"),
                        Version = Int(r, "version"),
                        UserIds = Ints(r, "users"),
                        GroupIds = Ints(r, "groups"),
                        Permissions = r.Elements("permission")
                            .Select(p => new PermissionData { Descriptor = Text(p, "descriptor"), Right = Int(p, "right") }).ToArray()
                    }).ToArray()
                };
            }
            foreach (var e in root.Elements("table"))
            {
                state.Tables[Text(e, "name")] = Int(e, "maxKey");
            }
            foreach (var e in root.Elements("sequence"))
            {
                var sequence = new Sequence { Id = Int(e, "id"), Name = Text(e, "name"), Context = Text(e, "context") ?? string.Empty, Step = (short)Int(e, "step") };
                long maxKey;
                sequence.Last = state.Tables.TryGetValue(sequence.Name, out maxKey) ? maxKey : 0;
                state.Sequences.Add(sequence);
            }
            foreach (var e in root.Elements("reportConnection"))
            {
                state.ReportConnections.Add(new ReportConnectionData
                {
                    Id = Int(e, "id"),
                    Name = Text(e, "name"),
                    Type = (short)Int(e, "type"),
                    Username = Text(e, "username"),
                    Password = Text(e, "password"),
                    Database = Text(e, "database"),
                    Instance = Text(e, "instance"),
                    Version = Int(e, "version")
                });
            }
            foreach (var e in root.Elements("processStep"))
            {
                state.ProcessSteps.Add(new ProcessStepData
                {
                    ID = Int(e, "id"),
                    ModuleID = Int(e, "moduleId"),
                    Description = Text(e, "description"),
                    Sorting = Int(e, "sorting"),
                    Version = Int(e, "version"),
                    InsertedAt = DateTime.UtcNow,
                    InsertedBy = Int(e, "insertedBy")
                });
            }
            foreach (var e in root.Elements("layout"))
            {
                var version = new VersionInfoData { InsertedAt = DateTime.UtcNow, InsertedBy = Int(e, "insertedBy"), Version = Int(e, "version") };
                state.Layouts.Add(new ProcessStepLayoutData
                {
                    ID = Int(e, "id"),
                    ProcessStepId = Int(e, "processStepId"),
                    UserId = NullableInt(e, "userId"),
                    Description = Text(e, "description"),
                    Sorting = Int(e, "sorting"),
                    VersionInfoData = version,
                    Data = new BlobData
                    {
                        ID = Int(e, "id"),
                        Data = Convert.FromBase64String(Text(e, "data") ?? string.Empty),
                        VersionInfoData = version,
                        ModificationInfoData = new ModificationInfoData()
                    }
                });
            }
            foreach (var e in root.Elements("profileGroup"))
            {
                state.ProfileGroups[Text(e, "name")] = Int(e, "id");
            }
            foreach (var e in root.Elements("profileConfiguration"))
            {
                state.ProfileConfigurations[Text(e, "name")] = Int(e, "id");
            }
            foreach (var e in root.Elements("profile"))
            {
                state.Profiles.Add(new ProfileData
                {
                    ConfigurationId = Int(e, "configurationId"),
                    UserId = Int(e, "userId"),
                    Application = Text(e, "application"),
                    Machine = Text(e, "machine"),
                    GroupId = Int(e, "groupId"),
                    Name = Text(e, "name"),
                    Index = (short)Int(e, "index"),
                    Value = Text(e, "value"),
                    ValueType = (short)Int(e, "valueType")
                });
            }
            return state;
        }

        private static string Text(XElement e, string name)
        {
            var a = e.Attribute(name);
            return a == null ? null : a.Value;
        }

        private static int Int(XElement e, string name)
        {
            return NullableInt(e, name) ?? 0;
        }

        private static int? NullableInt(XElement e, string name)
        {
            string text = Text(e, name);
            return string.IsNullOrEmpty(text) ? (int?)null : int.Parse(text);
        }

        private static bool Bool(XElement e, string name)
        {
            return Text(e, name) == "true";
        }

        private static int[] Ints(XElement e, string name)
        {
            return (Text(e, name) ?? string.Empty).Split(new[] { ',' }, StringSplitOptions.RemoveEmptyEntries).Select(int.Parse).ToArray();
        }
    }
}
