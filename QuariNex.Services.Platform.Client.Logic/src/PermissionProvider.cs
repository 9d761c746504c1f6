using System.Collections.Concurrent;
using System.ComponentModel.Composition;
using System.Globalization;
using QuariNex.Platform.Client.Common;
using QuariNex.Platform.Client.Core;
using QuariNex.Platform.Core;
using QuariNex.Services.Platform.ServiceDomain;

namespace QuariNex.Services.Platform.Client.Logic
{
    [Export(typeof(IPermissionProvider))]
    public class PermissionProvider : IPermissionProvider
    {
        private readonly ConcurrentDictionary<string, int> _permissions = new ConcurrentDictionary<string, int>();

        bool IPermissionProvider.HasPermission(string descriptorWithPermission)
        {
            var delimiter = descriptorWithPermission.Split('#');
            switch (delimiter.Length)
            {
                case 1:
                    return ((IPermissionProvider) this).HasPermission(descriptorWithPermission, Permissions.Read);
                case 2:
                    return
                        ((IPermissionProvider) this).HasPermission(delimiter[0],
                                                                   (Permissions)
                                                                   int.Parse(delimiter[1], NumberStyles.HexNumber));
                default:
                    return false;
            }
        }


        bool IPermissionProvider.HasPermission(string descriptor, Permissions permission)
        {          
            if (ClientEnvironment.Instance.Edition == EditionTypes.Community)
            {
                return true;
            }
            int right;
            if (!_permissions.TryGetValue(descriptor, out right))
            {
                var command = new LoadPermissionsCommand { Descriptor = descriptor };
                if (ClientEnvironment.Instance.CommandProcessor.Execute(command))
                {
                    if (command.Permissions != null)
                    {
                        foreach (PermissionData permissionData in command.Permissions)
                        {
                            _permissions[permissionData.Descriptor] = permissionData.Right;
                        }                        
                    }
                }
                _permissions.TryGetValue(descriptor, out right);
            }
            return (right & (int) permission) == (int) permission;
        }

        bool IPermissionProvider.HasPermission(int accessObjectId, string descriptor, Permissions permission)
        {
            if (accessObjectId == 0)
            {
                return true;
            }

            if (string.IsNullOrEmpty(descriptor))
            {
                descriptor = "99001323195049e5b1610f4d665b57a6";
            }

            string descriptorWithAccessObjectId = string.Format("{0}#{1}", accessObjectId, descriptor);
            
            if (ClientEnvironment.Instance.Edition == EditionTypes.Community)
            {
                return true;
            }
            int right;
            if (!_permissions.TryGetValue(descriptorWithAccessObjectId, out right))
            {
                var command = new LoadPermissionsCommand { Descriptor = descriptor, AccessObjectId = accessObjectId};
                if (ClientEnvironment.Instance.CommandProcessor.Execute(command))
                {
                    if (command.Permissions != null && command.Permissions.Length > 0)
                    {
                        //add result to the dictionary
                        _permissions[descriptorWithAccessObjectId] = command.Permissions[0].Right;
                    }                        
                }
                _permissions.TryGetValue(descriptorWithAccessObjectId, out right);
            }
            return (right & (int)permission) == (int)permission;
        }


        void IPermissionProvider.NotifyInvalidateCache()
        {
            _permissions.Clear();
        }
    }
}
