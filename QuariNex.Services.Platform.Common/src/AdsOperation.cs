/*
 * Queries a directory through System.DirectoryServices to find one user by principal name or one
 * group by name, to load every user or group under a search root, and to check that a path holds
 * objects of a class. Each SearchResult is turned into an AdsUser or AdsGroup by the Conversion
 * methods, whose DistinguishedName assignment fills the shared DN index that membership lookups
 * rely on. Full loads are cached in _adsUsers and _adsGroups, and the first non-empty load is
 * reused until ClearData empties them. Loading users before reading group members is what lets
 * those members resolve.
 */
using System;
using System.Collections.Generic;
using System.DirectoryServices;
using System.Linq;
using System.Runtime.InteropServices;
using System.Text;

using QuariNex.Services.Platform.Core;
using QuariNex.Platform.OperationalManagement;

namespace QuariNex.Services.Platform.Common
{
    public class AdsOperation : IAdsOperation
    {
        #region ADS API
        /// <summary>
        /// Reads the calling thread's last extended ADSI error into the supplied buffers; the code
        /// treats a return of 0 as success.
        /// </summary>
        [DllImport("activeds.dll", CharSet = CharSet.Unicode, SetLastError = true)]
        private static extern int ADsGetLastError(
            out int lpError,
            StringBuilder lpErrorBuf,
            int dwErrorBufLen,
            StringBuilder lpNameBuf,
            int dwNameBufLen);
        #endregion

        #region Attributes
        /// <summary>
        /// Cached result of the last user load; null before any load or when a load found nothing.
        /// </summary>
        private List<IAdsUser> _adsUsers = null;

        private List<IAdsGroup> _adsGroups = null;
        #endregion

        #region IAdsOperation Members

        /// <summary>
        /// Returns null when no group with that exact name exists under the path; the search itself
        /// is done by ExistsGroup.
        /// </summary>
        public IAdsGroup GetAdsGroupByName(string name, string lDAPPath)
        {
            object searchResult = null;
            if (ExistsGroup(name, lDAPPath, out searchResult))
            {
                return ConvertSearchResultToAdsGroup(searchResult as SearchResult);
            }
            else
            {
                return null;
            }
        }

        /// <summary>
        /// The logon name is matched against userPrincipalName, and null is returned when no user
        /// matches.
        /// </summary>
        public IAdsUser GetAdsUserByLogonName(string logonName, string lDAPPath)
        {
            object searchResult = null;
            if (ExistsUser(logonName, lDAPPath, out searchResult))
            {
                return ConvertSearchResultToAdsUser(searchResult as SearchResult);
            }
            else
            {
                return null;
            }
        }

        /// <summary>
        /// The path is used only while the cache is null or empty; otherwise the earlier list is
        /// returned, even for a different path. The result is null if the load found no users.
        /// </summary>
        public List<IAdsUser> GetAdsUsers(string userSearchPath)
        {
            LoadAllUsers(userSearchPath);
            return _adsUsers;
        }

        public List<IAdsGroup> GetAdsGroups(string groupSearchPath)
        {
            LoadAllGroups(groupSearchPath);
            return _adsGroups;
        }

        private string GetCleanPath(string searchPath)
        {
            string[] temp = searchPath.Split(new string[]{"//"}, StringSplitOptions.None);
            string[] paths = temp[1].Trim().Split(new string[] { "," }, StringSplitOptions.None);
            for(int i = 0; i < paths.Length; i++)
            {
                paths[i] = paths[i].Trim();
            }

            string cleanPath = string.Empty;
            for (int i = 0; i < paths.Length; i++)
            {
                if (i != 0)
                {
                    cleanPath = cleanPath + "," + paths[i];
                }
                else
                {
                    cleanPath = paths[i];
                }
            }

            return cleanPath;
        }

        public bool ValidateGroupPath(string groupSearchPath)
        {
            return Validate(groupSearchPath, "group");
        }

        public bool ValidateUserPath(string userSearchPath)
        {
            return Validate(userSearchPath, "user");
        }

        public bool ExistsUser(string logonName, string lDAPPath, out object result)
        {
            lDAPPath = string.IsNullOrEmpty(lDAPPath) ? string.Empty : String.Format("LDAP{0}", lDAPPath.Substring(4));

            using (DirectoryEntry de = new DirectoryEntry(lDAPPath))
            using (DirectorySearcher ds = new DirectorySearcher())
            {
                ds.SearchRoot = de;

                // Only user objects that are persons and not computers can match. The logon name
                // is escaped first, so characters such as '*' or '(' cannot change the filter.
                ds.Filter = string.Format("(&(objectClass=user)(objectClass=person)(!objectClass=computer)"
                + "(userPrincipalName={0}))", EscapeLdapFilterValue(logonName));

                ds.PropertiesToLoad.AddRange(new string[] { 
                    "name", 
                    "description", 
                    "mail",
                    "objectSid",
                    "modifyTimeStamp",
                    "memberOf",
                    "userAccountControl",
                    "userPrincipalName",
                    "distinguishedName"});

                // The SearchResult goes out through result before the entry and searcher are
                // disposed, and callers convert it afterward.
                result = ds.FindOne();

                return (result != null);
            }
        }

        public bool ExistsGroup(string name, string lDAPPath, out object result)
        {
            lDAPPath = string.IsNullOrEmpty(lDAPPath) ? string.Empty : String.Format("LDAP{0}", lDAPPath.Substring(4));

            using (DirectoryEntry de = new DirectoryEntry(lDAPPath))
            using (DirectorySearcher ds = new DirectorySearcher())
            {
                ds.SearchRoot = de;

                // Exact match on the group's name attribute, with the value escaped the same way
                // as the user search.
                ds.Filter = string.Format("(&(objectClass=group)(name={0}))", EscapeLdapFilterValue(name));

                ds.PropertiesToLoad.AddRange(new string[] { 
                    "name", 
                    "description", 
                    "mail",
                    "userPrincipalName",
                    "objectSid",
                    "ModifyTimeStamp",
                    "member",
                    "memberOf",
                    "distinguishedName"});

                result = ds.FindOne();

                return (result != null);
            }
        }

        /// <summary>
        /// Empties the cached lists without nulling them. That is enough, because LoadAllUsers and
        /// LoadAllGroups reload on an empty list. The shared DN index is left as it is.
        /// </summary>
        public void ClearData()
        {
            if(_adsGroups != null)
                _adsGroups.Clear();

            if(_adsUsers != null)
                _adsUsers.Clear();
        }

        #endregion

        #region Methods of Loading
        private void LoadAll()
        {
            LoadAllUsers(string.Empty);
            LoadAllGroups(string.Empty);
        }

        private void LoadAllUsers(string ldapSearchRootPath)
        {
            // Reloads on null as well as on empty, so a search that found nothing is tried again
            // on the next call.
            if (_adsUsers == null || _adsUsers.Count == 0)
            {
                _adsUsers = GetOriginalAdsUsers(ldapSearchRootPath);
            }
        }

        private void LoadAllGroups(string ldapSearchRootPath)
        {
            if (_adsGroups == null || _adsGroups.Count == 0)
            {
                _adsGroups = GetOriginalGroups(ldapSearchRootPath);
            }           
        }
        #endregion

        #region Ads Real Implementation
        private List<IAdsGroup> GetOriginalGroups(string groupSearchPath)
        {
            List<IAdsGroup> ret = new List<IAdsGroup>();

            try
            {
                using (DirectoryEntry de = new DirectoryEntry(groupSearchPath))
                using (DirectorySearcher ds = new DirectorySearcher())
                {
                    ds.SearchRoot = de;
                    // A PageSize above zero makes the searcher page through results instead of
                    // stopping at one server page.
                    ds.PageSize = Int32.MaxValue;
                    ds.SizeLimit = Int32.MaxValue;

                    ds.Filter = "objectClass=group";

                    ds.PropertiesToLoad.AddRange(new string[] { 
                        "name", 
                        "description", 
                        "mail",
                        "userPrincipalName",
                        "objectSid",
                        "ModifyTimeStamp",
                        "member",
                        "memberOf",
                        "distinguishedName"});

                    // The collection holds unmanaged resources, hence the using block. Results are
                    // copied into an array so Array.ConvertAll can map each one to an AdsGroup.
                    using (SearchResultCollection src = ds.FindAll())
                    {
                        if (src.Count != 0)
                        {
                            SearchResult[] temp = new SearchResult[src.Count];
                            src.CopyTo(temp, 0);

                            AdsGroup[] adsGroups = Array.ConvertAll(temp, ConvertSearchResultToAdsGroup);

                            ret.AddRange(adsGroups);
                        }
                    }
                }
            }
            catch (System.Runtime.InteropServices.COMException ex)
            {
                // Directory failures are logged with the extended ADSI error text and swallowed,
                // which leaves ret empty so the method returns null.
                System.Diagnostics.Trace.WriteLine(
                    "Exception thrown in GetOriginalGroups: " + GetLastAdsErrorMessage(ex.ErrorCode));
            }

            // Null, not an empty list, tells callers that nothing was found.
            return (ret.Count != 0 ? ret : null);
        }

        private List<IAdsUser> GetOriginalAdsUsers(string userSearchPath)
        {
            List<IAdsUser> ret = new List<IAdsUser>();
            
            try
            {
                using (DirectoryEntry de = new DirectoryEntry(userSearchPath))
                using (DirectorySearcher ds = new DirectorySearcher())
                {
                    ds.SearchRoot = de;
                    ds.PageSize = Int32.MaxValue;
                    ds.SizeLimit = Int32.MaxValue;

                    // Same user filter as ExistsUser, without the principal-name condition.
                    ds.Filter = "(&(objectClass=user)(objectClass=person)(!objectClass=computer))";

                    ds.PropertiesToLoad.AddRange(new string[] { 
                        "name", 
                        "description", 
                        "mail",
                        "objectSid",
                        "modifyTimeStamp",
                        "memberOf",
                        "userAccountControl",
                        "userPrincipalName",
                        "distinguishedName"});

                    using (SearchResultCollection src = ds.FindAll())
                    {
                        if (src.Count != 0)
                        {
                            SearchResult[] temp = new SearchResult[src.Count];
                            src.CopyTo(temp, 0);

                            // Converting each result sets its DistinguishedName. Every user
                            // therefore enters the shared DN index, including those without a
                            // logon name that are dropped from this list just below.
                            AdsUser[] adsUsers = Array.ConvertAll(temp, ConvertSearchResultToAdsUser);

                            ret.AddRange(adsUsers);

                            // Must clear the user that has no logon name.
                            ret.RemoveAll(tmp => { return string.IsNullOrEmpty(tmp.UserPrincipalName); });
                        }
                    }
                }
            }
            catch (System.Runtime.InteropServices.COMException ex)
            {
                System.Diagnostics.Trace.WriteLine(
                    "Exception thrown in GetOriginalGroups: " + GetLastAdsErrorMessage(ex.ErrorCode));
            }

            return (ret.Count != 0 ? ret : null);
        }

        /// <summary>
        /// Binds to lDAPPath and takes the first group beneath it in ascending name order. It
        /// returns a plain AdsEntityBase with only Name and ObjectSid set; no DN is assigned, so
        /// the object is not indexed. With no match, sr is null and the call on it throws a
        /// NullReferenceException.
        /// </summary>
        private IAdsEntityBase GetAdsGroupByLDAP(string lDAPPath)
        {
            lDAPPath = (!string.IsNullOrEmpty(lDAPPath)) ? lDAPPath.Trim() : lDAPPath;

            using (DirectoryEntry de = new DirectoryEntry(lDAPPath))
            using (DirectorySearcher ds = new DirectorySearcher())
            {
                ds.SearchRoot = de;

                ds.Filter = "objectClass=group";

                ds.PropertiesToLoad.AddRange(new string[] { 
                    "name", 
                    "description", 
                    "mail",
                    "objectSid",
                    "modifyTimeStamp",
                    "memberOf",
                    "userAccountControl",
                    "userPrincipalName"});

                ds.Sort = new SortOption("name", SortDirection.Ascending);

                SearchResult sr = null;

                sr = ds.FindOne();

                DirectoryEntry subde = sr.GetDirectoryEntry();

                AdsEntityBase adsEntityBase = new AdsEntityBase();

                if (subde.Properties.Contains("name"))
                {
                    adsEntityBase.Name = subde.Properties["name"][0].ToString();
                }

                if (subde.Properties.Contains("objectSid"))
                {
                    System.Security.Principal.SecurityIdentifier sidTmp = new System.Security.Principal.SecurityIdentifier((byte[])subde.Properties["objectSid"][0], 0);
                    adsEntityBase.ObjectSid = sidTmp.ToString();
                }

                return adsEntityBase;
            }
        }

        private bool Validate(string path, string className)
        {
            path = (!string.IsNullOrEmpty(path)) ? path.Trim() : path;

            if (!string.IsNullOrEmpty(path) && path.Length >= 4 && path.StartsWith("LDAP", StringComparison.InvariantCultureIgnoreCase))
            {
                StringBuilder builder = new StringBuilder("LDAP");
                builder.Append(path.Substring(4, path.Length - 4));
                path = builder.ToString();
            }

            if (!DirectoryEntry.Exists(path))
            {
                return false;
            }

            using (DirectoryEntry de = new DirectoryEntry(path))
            using (DirectorySearcher ds = new DirectorySearcher())
            {
                ds.SearchRoot = de;

                ds.Filter = string.Format("objectClass={0}", className);

                SearchResult sr = ds.FindOne();

                return (sr != null);
            }
        }

        /// <summary>
        /// Applies LDAP filter-value escaping to backslash, '*', '(', ')' and NUL, writing each as
        /// a backslash and two hex digits, so "a*(b)" becomes "a\2a\28b\29". Null or empty input is
        /// returned as is.
        /// </summary>
        private static string EscapeLdapFilterValue(string value)
        {
            if (string.IsNullOrEmpty(value))
            {
                return value;
            }

            StringBuilder builder = new StringBuilder(value.Length);
            foreach (char c in value)
            {
                switch (c)
                {
                    case '\\':
                        builder.Append("\\5c");
                        break;
                    case '*':
                        builder.Append("\\2a");
                        break;
                    case '(':
                        builder.Append("\\28");
                        break;
                    case ')':
                        builder.Append("\\29");
                        break;
                    case '\0':
                        builder.Append("\\00");
                        break;
                    default:
                        builder.Append(c);
                        break;
                }
            }

            return builder.ToString();
        }
        #endregion

        #region Conversion
        /// <summary>
        /// Builds an AdsUser by binding to the result's DirectoryEntry for most attributes and
        /// taking the first value of each. distinguishedName and modifyTimeStamp come from the
        /// SearchResult's loaded properties instead. A missing attribute leaves its property at the
        /// default.
        /// </summary>
        private AdsUser ConvertSearchResultToAdsUser(SearchResult result)
        {
            AdsUser adsUser = new AdsUser();

            using (DirectoryEntry subde = result.GetDirectoryEntry())
            {
                if (subde.Properties.Contains("name"))
                {
                    adsUser.Name = subde.Properties["name"][0].ToString();
                }

                if (subde.Properties.Contains("description"))
                {
                    adsUser.Description = subde.Properties["description"][0].ToString();
                }

                if (subde.Properties.Contains("mail"))
                {
                    adsUser.Mail = subde.Properties["mail"][0].ToString();
                }

                if (subde.Properties.Contains("memberOf"))
                {
                    adsUser.MemberOf = subde.Properties["memberOf"];
                }

                // Assigning DistinguishedName also registers this user in the shared DN index.
                if (result.Properties.Contains("distinguishedName"))
                {
                    adsUser.DistinguishedName = result.Properties["distinguishedName"][0].ToString();
                }

                if (subde.Properties.Contains("objectSid"))
                {
                    // Turns the binary SID, read from offset 0, into its string form beginning
                    // with "S-1-".
                    System.Security.Principal.SecurityIdentifier sidTmp = new System.Security.Principal.SecurityIdentifier((byte[])subde.Properties["objectSid"][0], 0);
                    adsUser.ObjectSid = sidTmp.ToString();
                }

                if (result.Properties.Contains("modifyTimeStamp"))
                {
                    adsUser.ModifyTimeStamp = (DateTime)result.Properties["modifyTimeStamp"][0];
                }

                if (subde.Properties.Contains("userPrincipalName"))
                {
                    adsUser.UserPrincipalName = subde.Properties["userPrincipalName"][0].ToString();
                }

                if (subde.Properties.Contains("userAccountControl"))
                {
                    // Bit 2 decides IsDisable. A value of 6 gives 6 & 2 = 2, which is greater than
                    // 1, so true; a value of 4 gives 0, so false.
                    int userAccountControl = (int)subde.Properties["userAccountControl"][0];

                    adsUser.IsDisable = ((userAccountControl & 2) > 1) ? true : false;
                }
            }
            return adsUser;
        }

        /// <summary>
        /// Same mapping as the user conversion, but it keeps the raw member DN list in Members for
        /// GroupMembers to resolve, instead of the account flags and logon name.
        /// </summary>
        private AdsGroup ConvertSearchResultToAdsGroup(SearchResult result)
        {
            AdsGroup adsGroup = new AdsGroup();

            DirectoryEntry subde = result.GetDirectoryEntry();

            if (subde.Properties.Contains("name"))
            {
                adsGroup.Name = subde.Properties["name"][0].ToString();
            }

            if (subde.Properties.Contains("description"))
            {
                adsGroup.Description = subde.Properties["description"][0].ToString();
            }

            if (subde.Properties.Contains("mail"))
            {
                adsGroup.Mail = subde.Properties["mail"][0].ToString();
            }

            if (result.Properties.Contains("distinguishedName"))
            {
                adsGroup.DistinguishedName = result.Properties["distinguishedName"][0].ToString();
            }

            if (subde.Properties.Contains("objectSid"))
            {
                System.Security.Principal.SecurityIdentifier sidTmp = new System.Security.Principal.SecurityIdentifier((byte[])subde.Properties["objectSid"][0], 0);
                adsGroup.ObjectSid = sidTmp.ToString();
            }

            if (result.Properties.Contains("modifyTimeStamp"))
            {
                adsGroup.ModifyTimeStamp = (DateTime)result.Properties["modifyTimeStamp"][0];
            }

            if (subde.Properties.Contains("member"))
            {
                adsGroup.Members = subde.Properties["member"];
            }
            return adsGroup;
        }

        /// <summary>
        /// Builds a log string from ADSI's extended error only when the HRESULT has any of the
        /// masked bits set. If that test fails, the native call returns non-zero, or anything
        /// throws, the empty string is returned. Logging from inside a catch block therefore raises
        /// no new exception.
        /// </summary>
        private static string GetLastAdsErrorMessage(int hresult)
        {
            string strLastError = string.Empty;

            try
            {
                if ((hresult & 0x00005000) != 0)
                {
                    int errorCode = 0;
                    // Each buffer's own capacity is passed as its length to the native call.
                    int capacity = 256;
                    StringBuilder msgBuf = new StringBuilder(capacity);
                    StringBuilder nameBuf = new StringBuilder(capacity);
                    int result = ADsGetLastError(out errorCode, msgBuf, capacity, nameBuf, capacity);
                    if (result == 0)
                    {
                        strLastError = string.Format("code:{0} message:{1}({2})", errorCode, msgBuf, nameBuf);
                    }
                }
            }
            catch (Exception)
            {
            }

            return strLastError;
        }
        #endregion
    }
}
