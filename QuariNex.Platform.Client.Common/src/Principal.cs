/*
 * Exported through MEF as the platform principal, this class answers identity and permission
 * questions for the client. Identity comes from the global client context. Every permission check
 * is delegated to an IPermissionProvider, which is either imported or fetched from the composition
 * container on first use and then cached. The typed checks differ only in the Permissions value,
 * access-object id and descriptor they pass on.
 */
using System.ComponentModel.Composition;
using System.Security.Principal;
using QuariNex.Platform.Core;

namespace QuariNex.Platform.Client.Common
{
    [Export(typeof(QuariNex.Platform.Core.IPrincipal))]
    internal sealed class Principal : QuariNex.Platform.Core.IPrincipal, System.Security.Principal.IPrincipal
    {
        private IPermissionProvider _permissionProvider = null;
        [Import(typeof(IPermissionProvider))]
        private IPermissionProvider PermissionProvider
        {
            get
            {
                // If MEF has not injected a provider, the first access fetches one from the
                // container; GetExportedValue throws when there is no single matching export.
                if (_permissionProvider == null)
                {
                    _permissionProvider = ClientEnvironment.Instance.CompositionContainer.GetExportedValue<IPermissionProvider>();
                }
                return _permissionProvider;
            }
            set { _permissionProvider = value; }
        }
        IIdentity System.Security.Principal.IPrincipal.Identity
        {
            get 
            {
                // The as cast yields null when the context does not implement IIdentity.
                return ClientEnvironment.Instance.Context as IIdentity;
            }
        }
        bool System.Security.Principal.IPrincipal.IsInRole(string descriptorWithPermission)
        {
            // The role name is passed whole as a descriptor, so role checks rely on the same
            // permission data as the descriptor checks.
            return PermissionProvider.HasPermission(descriptorWithPermission);
        }

        bool QuariNex.Platform.Core.IPrincipal.HasReadPermission(string descriptor)
        {
            return PermissionProvider.HasPermission(descriptor, Permissions.Read);
        }

        bool QuariNex.Platform.Core.IPrincipal.HasWritePermission(string descriptor)
        {
            return PermissionProvider.HasPermission(descriptor, Permissions.Write);
        }

        bool QuariNex.Platform.Core.IPrincipal.HasCreatePermission(string descriptor)
        {
            return PermissionProvider.HasPermission(descriptor, Permissions.Create);
        }

        bool QuariNex.Platform.Core.IPrincipal.HasDeletePermission(string descriptor)
        {
            return PermissionProvider.HasPermission(descriptor, Permissions.Delete);
        }

        bool QuariNex.Platform.Core.IPrincipal.HasExecutePermission(string descriptor)
        {
            return PermissionProvider.HasPermission(descriptor, Permissions.Execute);
        }

        bool QuariNex.Platform.Core.IPrincipal.HasPermission(string descriptor, Permissions permissions)
        {
            return PermissionProvider.HasPermission(descriptor, permissions);
        }

        bool QuariNex.Platform.Core.IPrincipal.HasPermission(int accessObjectId, Permissions permission)
        {
            // The overloads without a descriptor pass null, which checks the access object on its
            // own.
            return PermissionProvider.HasPermission(accessObjectId, null, permission);
        }

        bool QuariNex.Platform.Core.IPrincipal.HasPermission(int accessObjectId, string descriptor, Permissions permission)
        {
            return PermissionProvider.HasPermission(accessObjectId, descriptor, permission);
        }

        bool QuariNex.Platform.Core.IPrincipal.HasPermission(IAccessObject accessObject, Permissions permission)
        {
            // Only the access object's Id reaches the provider; a null accessObject throws
            // NullReferenceException here.
            return PermissionProvider.HasPermission(accessObject.Id, null, permission);
        }

        bool QuariNex.Platform.Core.IPrincipal.HasPermission(IAccessObject accessObject, string descriptor, Permissions permission)
        {
            return PermissionProvider.HasPermission(accessObject.Id, descriptor, permission);
        }
    }
}
