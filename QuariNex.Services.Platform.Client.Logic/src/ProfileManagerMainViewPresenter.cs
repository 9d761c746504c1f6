/*
 * Drives the profile manager main view. It creates the tree model the view binds to and runs
 * login, profile loading and deletion on BackgroundWorker threads. Each DoWork body catches and
 * traces any exception and leaves the result false, and RunWorkerCompleted hands that bool to a
 * matching view callback. Loading builds a four-level tree of configurations, users, applications
 * and profile entries under the root model.
 */
using System.Collections.Generic;
using QuariNex.Platform.Client.Common;
using System.ComponentModel;
using QuariNex.Platform.Core;
using QuariNex.Services.Login.Client.Logic.Commands;
using QuariNex.Platform.OperationalManagement;
using QuariNex.Services.Platform.Core;

namespace QuariNex.Services.Platform.Client.Logic
{
    public class ProfileManagerMainViewPresenter : PresenterBase
    {
        public ProfileManagerMainViewPresenter(IProfileManagerMainView view)
        {
            View = view;
            // Presenter and view share one ProfileTreeItemModel, which ExecuteLoadData fills as
            // the root.
            Model = view.Model = new ProfileTreeItemModel();
        }

        public override void Initialize(QuariNex.Platform.Client.Core.IFrame frame)
        {
            base.Initialize(frame);
        }

        public override bool OnUnload()
        {
            return base.OnUnload();
        }
        public void ExecuteLogin()
        {
            var BWorkerLogin = new BackgroundWorker();
            BWorkerLogin.DoWork += (s, e) =>
            {
                // Set first so a caught exception still reports false, because the completion
                // handler casts the result to bool.
                e.Result = false;
                try
                {
                    var servicesClient = ClientEnvironment.Instance.ServiceGatewayFactory.CreateServiceGateway<Login.ServiceDomain.IServiceGateway>();
                    var commandLogin = new LoginCommand();

                    (View as IProfileManagerMainView).UserName = servicesClient.UserPrincipalName;

                    ClientEnvironment.Instance.CommandProcessor.Execute(commandLogin);
                    // Reflects LoggedIn after the command processor has run the command.
                    e.Result = commandLogin.LoggedIn;


                }
                catch (System.Exception ex) { System.Diagnostics.Trace.TraceError(ex.ToString()); }
            };
            // BackgroundWorker raises this on the context captured when RunWorkerAsync was called,
            // so the view callback runs there rather than on the worker thread.
            BWorkerLogin.RunWorkerCompleted += (s, e) =>
            {
                (View as IProfileManagerMainView).LoginExecuted((bool)e.Result);

            };
            BWorkerLogin.RunWorkerAsync();
        }

        public void ExecuteLoadData()
        {
            var BWorkerLoad = new BackgroundWorker();

            BWorkerLoad.DoWork += (s, e) =>
                {
                    e.Result = false;
                    try
                    {
                        var profileManager = ProfileFactory.CreateProfileManager();
                        var profileAdmin = profileManager as IProfileAdministration;
                        var rootNode = Model as ProfileTreeItemModel;
                        var confNodes = new List<ProfileTreeItemModel>();
                        var data = profileAdmin.CreateProfileData();
                        // One query object is reused for every level, with the field of the level
                        // being listed set to "*" and the levels above set to the parent's values.
                        data.ConfigurationName = "*";
                        foreach (var confNode in profileAdmin.Load(data))
                        {
                            ProfileTreeItemModel confNodeModel = new ProfileTreeItemModel() { Data = confNode, Level = 1 };
                            // The lower-level fields are reset each time, because the inner loops
                            // left them holding the previous configuration's user and application.
                            data.ConfigurationId = confNode.ConfigurationId;
                            data.ConfigurationName = null;
                            data.UserName = "*";
                            data.UserId = 0;
                            data.Application = null;
                            data.Name = null;

                            foreach (var userNode in profileAdmin.Load(data))
                            {
                                ProfileTreeItemModel userNodeModel = new ProfileTreeItemModel() { Data = userNode, Level = 2 };
                                data.UserId = userNode.UserId;
                                data.UserName = userNode.UserName;
                                data.Application = "*";
                                data.Name = null;

                                foreach (var appNode in profileAdmin.Load(data))
                                {
                                    ProfileTreeItemModel appNodeModel = new ProfileTreeItemModel() { Data = appNode, Level = 3 };
                                    data.Application = appNode.Application;
                                    data.Name = "*";

                                    foreach (var entryNode in profileAdmin.Load(data))
                                    {
                                        ProfileTreeItemModel entryNodeModel = new ProfileTreeItemModel() { Data = entryNode, Level = 4 };

                                        appNodeModel.AddChild(entryNodeModel);
                                    }
                                    // Empty nodes are dropped at every level, so a configuration
                                    // appears only if at least one of its users has an application
                                    // with an entry.
                                    if (appNodeModel.HasChildren) 
                                        userNodeModel.AddChild(appNodeModel);
                                }
                                if (userNodeModel.HasChildren) 
                                    confNodeModel.AddChild(userNodeModel);
                            }
                            if (confNodeModel.HasChildren) 
                                confNodes.Add(confNodeModel);
                        }
                        // Configurations are attached to the root only after the whole traversal
                        // has finished, so an exception partway leaves the root unchanged.
                        foreach (var loadedConfNode in confNodes)
                            rootNode.AddChild(loadedConfNode);
                        e.Result = true;
                    }
                    catch (System.Exception ex) { System.Diagnostics.Trace.TraceError(ex.ToString()); }
                };
            BWorkerLoad.RunWorkerCompleted += (s, e) =>
                {
                    (View as IProfileManagerMainView).LoadDataExecuted((bool)e.Result);
                };
            BWorkerLoad.RunWorkerAsync();
        }

        public void ExecuteDeleteData(ICollection<ProfileTreeItemModel> items)
        {
            var BWorkerLoad = new BackgroundWorker();

            BWorkerLoad.DoWork += (s, e) =>
            {
                e.Result = false;
                try
                {
                    var profileManager = ProfileFactory.CreateProfileManager();
                    var profileAdmin = profileManager as IProfileAdministration;
                    // Items are deleted one at a time. If one throws, later items are skipped,
                    // earlier deletions stay done, and the view receives false.
                    foreach (var item in items) 
                        profileAdmin.Delete(item.Data);
                    
                    e.Result = true;
                }
                catch (System.Exception ex) { System.Diagnostics.Trace.TraceError(ex.ToString()); }
            };
            BWorkerLoad.RunWorkerCompleted += (s, e) =>
            {
                (View as IProfileManagerMainView).DeleteDataExecuted((bool)e.Result);
            };
            BWorkerLoad.RunWorkerAsync();
        }
    }
}
