/*
 * Defines the directory queries the admin services run: listing all groups or users under a search
 * path, checking that such a path is valid, finding one group by name or one user by logon name
 * under an LDAP path, and testing whether they exist. Results come back as the group and user
 * contracts, which still carry raw System.DirectoryServices property collections.
 */
using System.Collections.Generic;
using System.DirectoryServices;

namespace QuariNex.Services.Platform.Core
{
    /// <summary>
    /// ExistsUser and ExistsGroup report a match through the return value and hand the found item
    /// back as an untyped object, so callers must cast it and should not rely on it when the result
    /// is false. ClearData takes and returns nothing, so whatever it clears lives in the
    /// implementing instance. None of the methods declares a call order, so a caller that wants a
    /// checked path calls the matching Validate method itself.
    /// </summary>
    public interface IAdsOperation
    {
        /// <summary>
        /// Obtains all Groups according to the IADSGroup interface and returns them in a list. This method needs a groupSearchPath.
        /// </summary>
        /// <param name="groupSearchPath">The search path.</param>
        /// <returns>RESULT</returns>
        List<IAdsGroup> GetAdsGroups(string groupSearchPath);

        /// <summary>
        /// Obtains all Users according to the IADSUser interface and returns them in a list. This method needs a userSearchPath.
        /// </summary>
        /// <param name="userSearchPath">The search path.</param>
        /// <returns>RESULT</returns>
        List<IAdsUser> GetAdsUsers(string userSearchPath);

        /// <summary>
        /// Checks if the given Group path is valid.
        /// </summary>
        /// <param name="groupSearchPath">The search path.</param>
        /// <returns>RESULT</returns>
        bool ValidateGroupPath(string groupSearchPath);

        /// <summary>
        /// Checks if the given User path is valid.
        /// </summary>
        /// <param name="userSearchPath">The search path.</param>
        /// <returns>RESULT</returns>
        bool ValidateUserPath(string userSearchPath);

        /// <summary>
        /// Obtains the Group according to the IADSGroup interface based on the Group name.
        /// </summary>
        /// <param name="name">The name of the Group.</param>
        /// <param name="lDAPPath">The lDAP path.</param>
        /// <returns>RESULT</returns>
        IAdsGroup GetAdsGroupByName(string name, string lDAPPath);

        /// <summary>
        /// Obtains the User according to the IADSUser interface based on the User logon name.
        /// </summary>
        /// <param name="logonName">The name of the User.</param>
        /// <param name="lDAPPath">The lDAP path.</param>
        /// <returns>RESULT</returns>
        IAdsUser GetAdsUserByLogonName(string logonName, string lDAPPath);

        /// <summary>
        /// Determines whether exists user the specified logon name.
        /// </summary>
        /// <param name="logonName">Name of the logon.</param>
        /// <param name="lDAPPath">The LDAP path.</param>
        /// <param name="result">The result.</param>
        /// <returns>
        /// 	<c>true</c> if exists user the specified login name; otherwise, <c>false</c>.
        /// </returns>
        bool ExistsUser(string logonName, string lDAPPath, out object result);

        /// <summary>
        /// Determines whether exists group the specified name.
        /// </summary>
        /// <param name="name">The name.</param>
        /// <param name="lDAPPath">The LDAP path.</param>
        /// <param name="result">The result.</param>
        /// <returns>
        /// 	<c>true</c> if exists group the specified name; otherwise, <c>false</c>.
        /// </returns>
        bool ExistsGroup(string name, string lDAPPath, out object result);

        /// <summary>
        /// Clears the data.
        /// </summary>
        void ClearData();
    }
}
