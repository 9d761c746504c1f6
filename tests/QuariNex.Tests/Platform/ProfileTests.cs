/*
 * Checks profile values and settings storage. After logging in to the application server, IProfile
 * values are read through an ordered array of ProfileLevel values: the first level holding the key
 * wins, and user values apply only to the application name they were set for. Array values are
 * replaced as a whole. SettingsUserProfile reads its own values over a parent SettingsProfile
 * unless the parent locks a value name, and it lists function profiles from files named in a
 * counted list. The settings tests remove the keys they wrote in finally blocks, so the next run
 * starts without them.
 */
using System.Collections.Generic;
using System.Linq;
using QuariNex.Platform.Common;
using QuariNex.Platform.Core;
using QuariNex.Platform.OperationalManagement;
using QuariNex.Services.Platform.Common;
using QuariNex.Tests.Services;
using Xunit;

namespace QuariNex.Tests.Platform
{
    [Collection("AppServer")]
    public class ProfileTests
    {
        [Fact]
        public void ValueComesFromTheFirstLevelOfTheHierarchyThatHoldsIt()
        {
            // Client 1 and role 2 are passed on to the configure command by
            // AppServerFixture.Login.
            AppServerFixture.Login("planner", "planner", 1, 2);
            IProfile profile = ProfileFactory.CreateProfileManager().Profile;
            profile.SetSystemValue("Test/Color", "grey");
            profile.SetUserValue(null, "app", "Test/Color", "blue");
            profile.SetSystemValue("Test/Size", "12");
            var userFirst = new[] { ProfileLevel.User, ProfileLevel.System };

            // User level first: the user value set for "app" wins, giving blue.
            Assert.Equal("blue", profile.GetValue(userFirst, 0, "app", null, null, "Test/Color"));
            // No user value exists for "other", so the lookup falls through to System and gives
            // grey.
            Assert.Equal("grey", profile.GetValue(userFirst, 0, "other", null, null, "Test/Color"));
            // System level first: grey wins even though a user value exists for "app".
            Assert.Equal("grey", profile.GetValue(new[] { ProfileLevel.System, ProfileLevel.User }, 0, "app", null, null, "Test/Color"));
            // The typed overload converts the stored "12" to the int 12.
            Assert.Equal(12, profile.GetValue<int>(userFirst, 0, "app", null, null, "Test/Size"));
            // The last argument is returned when no level holds the key.
            Assert.Equal("none", profile.GetValue(userFirst, 0, "app", null, null, "Test/Missing", "none"));
        }

        [Fact]
        public void SettingAShorterArrayDropsTheTrailingValues()
        {
            AppServerFixture.Login("planner", "planner", 1, 2);
            IProfile profile = ProfileFactory.CreateProfileManager().Profile;
            profile.SetArray(0, null, null, null, "Test/List", new[] { "a", "b", "c" });
            // Writing one element after three leaves only "d"; "b" and "c" are not kept.
            profile.SetArray(0, null, null, null, "Test/List", new[] { "d" });
            Assert.Equal(new[] { "d" }, profile.GetArray(new[] { ProfileLevel.System }, 0, null, null, null, "Test/List"));
        }

        [Fact]
        public void UserProfileTakesRegistryValuesUnlessTheParentLocksThem()
        {
            SettingsManager.ProductName = "QuariNexTests";
            SettingsManager.ProductVersion = "1.0";
            var parent = new SettingsProfile { Keys = new Dictionary<string, ISettingsKey>() };
            parent.SetValue("Display", new SettingsValue { ValueName = "Color", Value = "red" });
            parent.SetValue("Display", new SettingsValue { ValueName = "Size", Value = "10" });
            // Size is locked in the parent, Color is not, and that decides which value the user
            // profile returns below.
            parent.SetLock("Display", new List<string> { "Size" });
            var user = new SettingsUserProfile(parent);
            user.SetValue("Display", new SettingsValue { ValueName = "Color", Value = "blue", Type = "String" });
            user.SetValue("Display", new SettingsValue { ValueName = "Size", Value = "12", Type = "String" });
            try
            {
                bool locked, fromParent;
                // Color is not locked, so the user's blue is returned and locked is false.
                Assert.Equal("blue", user.GetValue("Display", "Color", out locked, out fromParent).Value);
                Assert.False(locked);
                // Size is locked, so the parent's 10 is returned in place of the user's 12, and
                // locked is true.
                Assert.Equal("10", user.GetValue("Display", "Size", out locked, out fromParent).Value);
                Assert.True(locked);
                // Writing through the user profile left the parent's own Color at red.
                Assert.Equal("red", parent.GetValue("Display", "Color").Value);
            }
            finally
            {
                // Removes what the user profile wrote under Display, even when an assert above
                // failed.
                user.Delete("Display", null);
            }
        }

        [Fact]
        public void FunctionProfilesComeFromTheCountedListOfFiles()
        {
            SettingsManager.ProductName = "QuariNexTests";
            SettingsManager.ProductVersion = "1.0";
            var user = new SettingsUserProfile(null);
            string file = System.IO.Path.GetTempFileName();
            // A minimal function-profile file: its Name and Desc elements become ProfileName and
            // Desc.
            System.IO.File.WriteAllText(file, "<CALBETOFunctionProfile><Name>Estimate</Name><Desc>Cost estimate</Desc></CALBETOFunctionProfile>");
            user.SetValue("FunctionProfiles\\List", new SettingsValue { ValueName = "FP0", Value = file, Type = "String" });
            try
            {
                // a list without a count holds none
                Assert.Empty(user.GetFunctionProfiles());
                user.SetValue("FunctionProfiles\\List", new SettingsValue { ValueName = "Count", Value = "1", Type = "String" });
                // With Count at 1 the list yields exactly one profile, read from the file that FP0
                // names.
                var profile = user.GetFunctionProfiles().Single();
                Assert.Equal("Estimate", profile.ProfileName);
                Assert.Equal("Cost estimate", profile.Desc);
            }
            finally
            {
                // Removes the list key and the temp file whether or not the asserts passed.
                user.Delete("FunctionProfiles\\List", null);
                System.IO.File.Delete(file);
            }
        }
    }
}
