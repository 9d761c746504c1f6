/*
 * Holds the logged-in user's session, client and role details, and exposes them as a .NET
 * IIdentity with a fixed authentication type.
 */
using System;
using System.Security.Principal;
using QuariNex.Platform.Client.Core;

namespace QuariNex.Platform.Client.Common
{
    public class Context : IContext, IIdentity
    {
        #region IContext Members

        public string User { get; set; }
        public Guid SessionID { get; set; }
        public int UserId { get; set; }
        public bool IsLoggedIn { get; set; }

        public string Email { get; set; }
        public string DisplayName { get; set; }

        public short? ClientId { get; set; }
        public string ClientName { get; set; }

        public short? RoleId { get; set; }
        public string RoleName { get; set; }

        #endregion

        #region implements IIdentity
        string IIdentity.AuthenticationType
        {
            get { return "QuariNex"; }
        }

        bool IIdentity.IsAuthenticated
        {
            // Both identity members read the global ClientEnvironment context rather than this
            // instance's properties, so they agree with this object only when it is that context.
            get { return ClientEnvironment.Instance.Context.IsLoggedIn; }
        }

        string IIdentity.Name
        {
            get { return ClientEnvironment.Instance.Context.User; }
        }
        #endregion

    }
}
