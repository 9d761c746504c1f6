/*
 * Reads and writes profile values either for a user within an application or for an application as
 * a whole. Every call creates a new profile manager from ProfileFactory. Setters write the value
 * into its profile and return SaveProfile's result, while getters first load the profile with a
 * filter and then read the value. Overloads without an id use the default provider's application
 * id string as it is.
 */
using System;
using QuariNex.Platform.Common;
using QuariNex.Platform.Core;
using QuariNex.Platform.OperationalManagement;

namespace QuariNex.Platform.Client.Common {

   public static class ProfileHelper {

      public static bool SetUserAppValue(Guid appId, string key, string value) {
         IProfileManager profileManager = ProfileFactory.CreateProfileManager();
         // The Guid is formatted with "N", which gives 32 hex digits without hyphens or braces.
         // The matching getter uses the same form, so the keys line up.
         profileManager.Profile.SetUserAppValue(appId.ToString("N"), key, value);
         return profileManager.SaveProfile();
      }

      public static string GetUserAppValue(Guid appId, string key) {
         IProfileManager profileManager = ProfileFactory.CreateProfileManager();
         // User values are filtered by the current context's user id as well as the application
         // id; application values filter by application id only.
         var profileFilter = new ProfileFilter() { UserId = ClientEnvironment.Instance.Context.UserId, AppId = appId.ToString("N") };
         profileManager.LoadProfile(profileFilter);
         return profileManager.Profile.GetUserAppValue(profileFilter.AppId, key);
      }

      /// <summary>
      /// Writes the value without loading the profile first, then persists it through SaveProfile.
      /// </summary>
      public static bool SetApplicationValue(Guid appId, string key, string value) {
         IProfileManager profileManager = ProfileFactory.CreateProfileManager();
         profileManager.Profile.SetApplicationValue(appId.ToString("N"), key, value);
         return profileManager.SaveProfile();
      }

      public static string GetApplicationValue(Guid appId, string key) {
         IProfileManager profileManager = ProfileFactory.CreateProfileManager();
         var profileFilter = new ProfileFilter() { AppId = appId.ToString("N") };
         profileManager.LoadProfile(profileFilter);
         return profileManager.Profile.GetApplicationValue(profileFilter.AppId, key);
      }

      /// <summary>
      /// Same as the Guid overload, but the application id comes unformatted from
      /// ApplicationIdProviderFactory.DefaultProvider.
      /// </summary>
      public static bool SetUserAppValue(string key, string value) {
         IProfileManager profileManager = ProfileFactory.CreateProfileManager();
         profileManager.Profile.SetUserAppValue(ApplicationIdProviderFactory.DefaultProvider.ApplicationId, key, value);
         return profileManager.SaveProfile();
      }

      public static string GetUserAppValue(string key) {
         IProfileManager profileManager = ProfileFactory.CreateProfileManager();
         var profileFilter = new ProfileFilter() { UserId = ClientEnvironment.Instance.Context.UserId, AppId = ApplicationIdProviderFactory.DefaultProvider.ApplicationId };
         profileManager.LoadProfile(profileFilter);
         return profileManager.Profile.GetUserAppValue(profileFilter.AppId, key);
      }

      public static bool SetApplicationValue(string key, string value) {
         IProfileManager profileManager = ProfileFactory.CreateProfileManager();
         profileManager.Profile.SetApplicationValue(ApplicationIdProviderFactory.DefaultProvider.ApplicationId, key, value);
         return profileManager.SaveProfile();
      }

      public static string GetApplicationValue(string key) {
         IProfileManager profileManager = ProfileFactory.CreateProfileManager();
         var profileFilter = new ProfileFilter() { AppId = ApplicationIdProviderFactory.DefaultProvider.ApplicationId };
         profileManager.LoadProfile(profileFilter);
         return profileManager.Profile.GetApplicationValue(profileFilter.AppId, key);
      }
   }
}
