/*
 * View contract that receives the success or failure of login, load and delete operations and
 * holds the current user name.
 */
using QuariNex.Platform.Client.Core;
using System;

namespace QuariNex.Services.Platform.Client.Logic
{
    public interface IProfileManagerMainView : IViewMvp
    {

        void LoginExecuted(Boolean success);

        void LoadDataExecuted(Boolean success);

        void DeleteDataExecuted(Boolean success);

        string UserName { get; set; }

    }
}
