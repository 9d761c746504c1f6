/*
 * Keeps an in-memory set of profile entries keyed by a path-like token and leaves storage to
 * subclasses through Load, Save and the Resolve methods. LoadProfile merges loaded rows into
 * Profiles without overwriting entries marked dirty or reviving entries queued in DeleteProfiles.
 * SaveProfile sends dirty entries and queued deletions to Save in one call and then empties the
 * deletion queue. User lookups go straight to the abstract Resolve methods.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Diagnostics;
using QuariNex.Platform.Core;
using QuariNex.Platform.Common;

namespace QuariNex.Services.Platform.Common
{
    public abstract class ProfileManagerBase : IProfileManager
    {
        #region Attributes
        /// <summary>
        /// Created on first access through Profiles; holds every cached entry by token.
        /// </summary>
        private IDictionary<string, IProfileData> _profiles;
        /// <summary>
        /// Entries waiting for deletion, keyed like Profiles. A token here stops LoadProfile from
        /// adding that entry back until SaveProfile clears the queue.
        /// </summary>
        private IDictionary<string, IProfileData> _deleteProfiles;
        #endregion

        protected ProfileManagerBase()
        {
            // New managers start with AutoAddEntry on; this class only stores the flag.
            AutoAddEntry = true;
        }

        #region IProfileManager Members
        public IProfile Profile { get; protected set; }

        protected internal IDictionary<string, IProfileData> Profiles
        {
            get
            {
                if (_profiles == null)
                {
                    _profiles = new Dictionary<string, IProfileData>();
                }

                return _profiles;
            }
        }

        protected internal IDictionary<string, IProfileData> DeleteProfiles
        {
            get
            {
                if (_deleteProfiles == null)
                {
                    _deleteProfiles = new Dictionary<string, IProfileData>();
                }

                return _deleteProfiles;
            }
        }

        public bool AutoAddEntry { get; set; }

        public bool DictionaryOnlyLookup { get; set; }

        public void ClearProfiles()
        {
            Profiles.Clear();
            DeleteProfiles.Clear();
        }

        public virtual bool LoadProfile(ProfileFilter filter)
        {
            bool result = true;
            try
            {
                IProfileData[] profilesInfo = Load(filter);
                if (profilesInfo != null)
                {
                    foreach (IProfileData profileInfo in profilesInfo)
                    {
                        // The token joins the entry's identifying fields. Rows with the same
                        // configuration, application, machine, user, name, group and index
                        // collapse into one cache entry.
                        string token = MakeToken(profileInfo.ConfigurationId, profileInfo.Application, profileInfo.Machine,
                            profileInfo.UserId, profileInfo.Name, profileInfo.GroupId, (int)profileInfo.Index);
                        // A new token is added unless it is queued for deletion.
                        if (!Profiles.ContainsKey(token))
                        {
                            if (!DeleteProfiles.ContainsKey(token))
                            {
                                Profiles.Add(token, profileInfo);
                            }
                        }
                        else
                        {
                            // An existing entry is replaced by the freshly loaded one only when it
                            // has no unsaved changes, so local edits survive a reload.
                            if (!Profiles[token].IsDirty)
                            {
                                Profiles[token] = profileInfo;
                            }
                        }
                    }
                }
            }
            catch (System.Exception ex)
            {
                // Any failure is traced and reported as false; entries merged before the failure
                // stay in the cache.
                Trace.WriteLine(string.Format("ProfileManager.LoadProfile - exception thrown, Message:{0} StackTrace{1}", ex.Message, ex.StackTrace));
                result = false;
            }
            return result;
        }

        public virtual bool SaveProfile()
        {
            bool result = true;
            try
            {
                // Null entries are skipped, and only dirty entries are sent for update.
                IProfileData[] updateProfiles =
                    (from p in Profiles where p.Value != null && p.Value.IsDirty select p.Value).ToArray();
                IProfileData[] deleteProfiles = Enumerable.ToArray(DeleteProfiles.Values);
                // With nothing to update or delete, Save is not called and the result stays true.
                if (updateProfiles.Length > 0 || deleteProfiles.Length > 0)
                {
                    int primaryKeys = this.Save(updateProfiles, deleteProfiles);
                    // The deletion queue is emptied once Save returns, before its count is
                    // checked.
                    DeleteProfiles.Clear();
                    // Success means Save returned one key per updated entry; 3 dirty entries need
                    // a return of 3. Deletions are not counted.
                    result = (primaryKeys == updateProfiles.Length);
                }
            }
            catch (System.Exception ex)
            {
                Trace.WriteLine(string.Format("ProfileManager.LoadProfile - exception thrown, Message:{0} StackTrace{1}", ex.Message, ex.StackTrace));
                result = false;
            }
            return result;
        }

        /// <summary>
        /// The base version grants every level; subclasses can override it to restrict access.
        /// </summary>
        protected virtual bool CheckProfileAccess(ProfileLevel category)
        {
            return true;
        }

        /// <summary>
        /// Shortcut that uses 0 for configuration, group and index.
        /// </summary>
        protected internal string MakeToken(string machine, string appId, int userId, string key)
        {
            return MakeToken(0, appId, machine, userId, key, 0, 0);
        }

        protected internal string MakeToken(int configId, string appId, string machine, int userId, string key, int groupId, int index)
        {
            // Fields appear in the order configId, machine, appId, userId, groupId, key, index.
            // For example, configId 3, machine "M1", appId "App", userId 7, groupId 2, key "Width"
            // and index 0 give "/3/M1/App/7/2/Width/0".
            return string.Format("/{0}/{1}/{2}/{3}/{4}/{5}/{6}", configId, machine, appId, userId, groupId, key, index);
        }

        protected internal string MakeToken(IProfileData item)
        {
            return MakeToken(item.ConfigurationId, item.Application, item.Machine, item.UserId, item.Name, item.GroupId, (int)item.Index);
        }

        public IProfileConfigurationProvider Configuration { get; set; }

        public abstract IProfileData CreateProfileData();

        protected internal abstract IProfileData[] Load(ProfileFilter filter);

        protected internal abstract int Save(IProfileData[] updateProfiles, IProfileData[] deleteProfiles);

        /// <summary>
        /// Exposes the live cached values rather than a separate list.
        /// </summary>
        IEnumerable<IProfileData> IProfileManager.GetProfileEnumerator()
        {
            return Profiles.Values;
        }
        #endregion

        #region IProfileManager Members
        /// <summary>
        /// Sets users to the resolved array and returns its length. When the subclass resolves
        /// nothing, users stays null and the return is 0.
        /// </summary>
        public int GetAllUsers(out string[] users)
        {
            users = ResolveLoadAllUsers();
            if (users == null)
            {
                return 0;
            }
            return users.Length;
        }

        public string GetUserNameFromId(int userId)
        {
            return ResolveUserNameFromId(userId);
        }

        public Nullable<int> GetUserIdFromName(string name)
        {
            return ResolveUserIdFromName(name);
        }
        public abstract int ResolveGroupId(string groupName);

        protected internal abstract int ResolveConfigurationId(string configurationName);
        protected internal abstract string[] ResolveLoadAllUsers();
        protected internal abstract string ResolveUserNameFromId(int userId);
        protected internal abstract Nullable<int> ResolveUserIdFromName(string name);
        #endregion
    }
}
