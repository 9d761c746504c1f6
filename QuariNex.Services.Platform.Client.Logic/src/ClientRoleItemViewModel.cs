/*
 * Presents a ClientRoleModel as an editable view model item. Each property reads through
 * GetModel<ClientRoleModel>() on the model given to the constructor and, on set, writes back and
 * raises a change notification.
 */
using System.Linq.Expressions;
using GalaSoft.MvvmLight;
using QuariNex.Platform.Client.Core;
using QuariNex.Platform.Client.ViewModels;

namespace QuariNex.Services.Platform.Client.Logic
{
    /// <summary>
    ///     Editable View model for items of type <see cref="ClientRoleModel" />.
    /// </summary>
    public class ClientRoleItemViewModel : ViewModelItemBase
    {
        #region  Construction

        public ClientRoleItemViewModel(IModel modelObject)
            : base(modelObject)
        {
        }

        #endregion

        #region  Properties

        public int UserId
        {
            get { return GetModel<ClientRoleModel>().UserId; }
            set
            {
                // Setting the current value again writes nothing and raises no notification; the
                // comparison reads the model value through the getter.
                if (value != UserId)
                {
                    GetModel<ClientRoleModel>().UserId = value;
                    // The expression form lets MvvmLight take the name "UserId" from the property
                    // itself, so a rename keeps the notification in step.
                    RaisePropertyChanged(() => UserId);
                }
            }
        }

        public int ClientId
        {
            get { return GetModel<ClientRoleModel>().ClientId; }
            set
            {
                if (value != ClientId)
                {
                    GetModel<ClientRoleModel>().ClientId = value;
                    RaisePropertyChanged(() => ClientId);
                }
            }
        }

        public int RoleId
        {
            get { return GetModel<ClientRoleModel>().RoleId; }
            set
            {
                if (value != RoleId)
                {
                    GetModel<ClientRoleModel>().RoleId = value;
                    RaisePropertyChanged(() => RoleId);
                }
            }
        }

        public string RoleName
        {
            get { return GetModel<ClientRoleModel>().RoleName; }
            set
            {
                // Compared with ordinal string inequality, so a value that differs only in case
                // counts as a change and is notified.
                if (value != RoleName)
                {
                    GetModel<ClientRoleModel>().RoleName = value;
                    RaisePropertyChanged(() => RoleName);
                }
            }
        }

        #endregion
    }
}
