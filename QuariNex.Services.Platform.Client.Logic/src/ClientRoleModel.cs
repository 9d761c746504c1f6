/*
 * Exposes a client role data record to bindable code: each property reads from and writes to the
 * wrapped Value and raises a change notification for that property.
 */
using GalaSoft.MvvmLight;
using QuariNex.Platform.Client.Common;
using QuariNex.Platform.Client.Core;
using QuariNex.Platform.Client.Logic;
using QuariNex.Services.Platform.ServiceDomain;

namespace QuariNex.Services.Platform.Client.Logic
{
    public class ClientRoleModel : ModelBase<ClientRoleData>, IModel
    {
        public ClientRoleModel(ClientRoleData clientRoleData)
        {
            this.Value = clientRoleData;
        }

        public int UserId
        {
            get { return Value.UserId; }
            // The setter stores and notifies without comparing, so assigning the current value
            // still raises PropertyChanged; the other setters follow the same pattern.
            set { Value.UserId = value; RaisePropertyChanged(() => UserId); }
        }

        public int ClientId
        {
            get { return Value.ClientId; }
            set { Value.ClientId = value; RaisePropertyChanged(() => ClientId); }
        }

        public int RoleId
        {
            get { return Value.RoleId; }
            set { Value.RoleId = value; RaisePropertyChanged(() => RoleId); }
        }
        public string RoleName
        {
            get { return Value.RoleName; }
            set { Value.RoleName = value; RaisePropertyChanged(() => RoleName); }

        }
    }
}
