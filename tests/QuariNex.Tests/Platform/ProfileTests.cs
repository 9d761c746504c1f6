using System.Collections.Generic;
using System.Linq;
using QuariNex.Platform.Common;
using QuariNex.Platform.Core;
using QuariNex.Services.Platform.Common;
using Xunit;

namespace QuariNex.Tests.Platform
{
    public class ProfileTests
    {
        private class MemoryProfileData : IProfileData
        {
            public int ConfigurationId { get; set; }
            public string Application { get; set; }
            public string Machine { get; set; }
            public int UserId { get; set; }
            public string Name { get; set; }
            public int GroupId { get; set; }
            public short Index { get; set; }
            public bool IsDirty { get; set; }
            public string Value { get; set; }
            public short ValueType { get; set; }
        }

        /// <summary>A profile store in memory, answering the loads exactly as filtered.</summary>
        private class MemoryProfileManager : ProfileManagerBase, IProfileConfigurationProvider
        {
            public readonly List<IProfileData> Store = new List<IProfileData>();

            public MemoryProfileManager()
            {
                Profile = new MemoryProfile(this);
                Configuration = this;
            }

            string IProfileConfigurationProvider.Configuration { get { return "Default"; } }

            public override IProfileData CreateProfileData() { return new MemoryProfileData(); }

            public override int ResolveGroupId(string groupName) { return 0; }

            protected override IProfileData[] Load(ProfileFilter f)
            {
                return Store.Where(p => p.Name == f.Name && p.UserId == f.UserId && p.Application == f.AppId && p.Machine == f.Machine).ToArray();
            }

            protected override int Save(IProfileData[] updateProfiles, IProfileData[] deleteProfiles) { return updateProfiles.Length; }
            protected override int ResolveConfigurationId(string configurationName) { return 0; }
            protected override string[] ResolveLoadAllUsers() { return null; }
            protected override string ResolveUserNameFromId(int userId) { return null; }
            protected override int? ResolveUserIdFromName(string name) { return null; }
        }

        private class MemoryProfile : ProfileBase
        {
            public MemoryProfile(IProfileManager manager) : base(manager) { }
            protected override int GetCurrentUserId() { return 7; }
        }

        [Fact]
        public void ValueComesFromTheFirstLevelOfTheHierarchyThatHoldsIt()
        {
            var manager = new MemoryProfileManager();
            manager.Store.Add(new MemoryProfileData { Name = "Color", Value = "grey" });
            manager.Store.Add(new MemoryProfileData { Name = "Color", UserId = 7, Application = "app", Value = "blue" });
            manager.Store.Add(new MemoryProfileData { Name = "Size", Value = "12" });
            IProfile profile = manager.Profile;
            var userFirst = new[] { ProfileLevel.User, ProfileLevel.System };

            Assert.Equal("blue", profile.GetValue(userFirst, 0, "app", null, null, "Color"));
            Assert.Equal("grey", profile.GetValue(userFirst, 0, "other", null, null, "Color"));
            Assert.Equal("grey", profile.GetValue(new[] { ProfileLevel.System, ProfileLevel.User }, 0, "app", null, null, "Color"));
            Assert.Equal(12, profile.GetValue<int>(userFirst, 0, "app", null, null, "Size"));
            Assert.Equal("none", profile.GetValue(userFirst, 0, "app", null, null, "Missing", "none"));
        }

        [Fact]
        public void UserProfileTakesRegistryValuesUnlessTheParentLocksThem()
        {
            SettingsManager.ProductName = "QuariNexTests";
            SettingsManager.ProductVersion = "1.0";
            var parent = new SettingsProfile { Keys = new Dictionary<string, ISettingsKey>() };
            parent.SetValue("Display", new SettingsValue { ValueName = "Color", Value = "red" });
            parent.SetValue("Display", new SettingsValue { ValueName = "Size", Value = "10" });
            parent.SetLock("Display", new List<string> { "Size" });
            var user = new SettingsUserProfile(parent);
            user.SetValue("Display", new SettingsValue { ValueName = "Color", Value = "blue", Type = "String" });
            user.SetValue("Display", new SettingsValue { ValueName = "Size", Value = "12", Type = "String" });
            try
            {
                bool locked, fromParent;
                Assert.Equal("blue", user.GetValue("Display", "Color", out locked, out fromParent).Value);
                Assert.False(locked);
                Assert.Equal("10", user.GetValue("Display", "Size", out locked, out fromParent).Value);
                Assert.True(locked);
                Assert.Equal("red", parent.GetValue("Display", "Color").Value);
            }
            finally
            {
                user.Delete("Display", null);
            }
        }
    }
}
