using System;
using System.ComponentModel.Composition;
using System.IO;
using System.Linq;
using System.Text;
using System.Threading.Tasks;
using QuariNex.Platform.Client.Common;
using QuariNex.Platform.Client.Core;
using QuariNex.Platform.Client.Logic;
using QuariNex.Platform.Common;
using QuariNex.Platform.Core;
using QuariNex.Platform.OperationalManagement;
using System.Collections.Generic;
using GalaSoft.MvvmLight.Messaging;
using System.Xml;

namespace QuariNex.Platform.Client.ViewModels
{
    public class ScreenLayoutViewModel : UpdateGridViewModelBase
    {
        #region Members
        IItemsSource _areaItemsSource;
        ISourceItem _currentAreaItem;
        ProcessStepViewModelItem _processStepVMItem;
        IProfileManager _profileManager;

        ScreenLayoutAreaViewModelItem _systemLayoutAreaViewModelItem;
        ScreenLayoutAreaViewModelItem _userLayoutAreaViewModelItem;

        bool _isRefreshCollection = false;
        #endregion

        #region Constructors
        public ScreenLayoutViewModel()
        {
            ScreenSettingsProvider = ClientEnvironment.Instance.CompositionContainer.GetExportedValues<IScreenSettingsProvider>("Client").FirstOrDefault();
            _profileManager = ProfileFactory.CreateProfileManager();
            AreaItemsSource = new ItemsSource<ScreenLayoutAreaViewModelItem>();
            this.ItemsSource = new ItemsSource<ScreenLayoutViewModelItem>();
            
            _canSaveSystemLayouts = ClientEnvironment.Instance.Principal.HasExecutePermission("dac32dd60a9344d09834a658791529f9");
            _canSaveUserLayouts = ClientEnvironment.Instance.Principal.HasExecutePermission("334257f8e4d340ba89baf0aaaf8ff1c0");

            // add area items            
            _systemLayoutAreaViewModelItem = new ScreenLayoutAreaViewModelItem(new ScreenLayoutAreaModel() { Id = 0, Text = "System" });
            if (_canSaveSystemLayouts)
            {
                this.AreaItemsSource.Add(_systemLayoutAreaViewModelItem);
            }
            _userLayoutAreaViewModelItem = new ScreenLayoutAreaViewModelItem(new ScreenLayoutAreaModel() { Id = 1, Text = "User" });
            if (_canSaveUserLayouts)
            {
                this.AreaItemsSource.Add(_userLayoutAreaViewModelItem);
            }

            RaiseViewModelInitialized();
        }        
        #endregion

        #region Overrides
        protected override void OnItemsSourceCollectionChanged(object sender, System.Collections.Specialized.NotifyCollectionChangedEventArgs e)
        {
            base.OnItemsSourceCollectionChanged(sender, e);

            if (IsAddAsync && e.NewItems.Count > 0)
            {
                CurrentLayoutItem = e.NewItems[0] as ScreenLayoutViewModelItem;
            }
        }

        protected override void RegisterModuleMessengerInstance()
        {
            base.RegisterModuleMessengerInstance();
            if (ModuleMessengerInstance != null)
            {
                ModuleMessengerInstance.Register<SelectLayoutSettingsMessage>(this, OnSelectLayoutSettingsMessage);
                ModuleMessengerInstance.Register<LoadGridSettingsMessage>(this, OnLoadGridLayoutSettingsMessage);
            }
        }

        protected override void UnregisterModuleMessengerInstance()
        {
            base.UnregisterModuleMessengerInstance();
            if (ModuleMessengerInstance != null)
            {
                ModuleMessengerInstance.Unregister<SelectLayoutSettingsMessage>(this, OnSelectLayoutSettingsMessage);
                ModuleMessengerInstance.Unregister<LoadGridSettingsMessage>(this, OnLoadGridLayoutSettingsMessage);
            }
        }
        #endregion

        #region Event Handlers

        private void OnLoadGridLayoutSettingsMessage(LoadGridSettingsMessage msg)
        {
            if (!string.IsNullOrEmpty(CurrentConfig))
            {
                using (XmlReader reader = XmlReader.Create(new StringReader(CurrentConfig)))
                {
                    if (reader.ReadToFollowing(XMLAttributes.GRIDLAYOUT.ToString()))
                    {
                        msg.Settings = reader.ReadElementContentAsString();
                    }
                }
            }
        }

        protected void OnSelectLayoutSettingsMessage(SelectLayoutSettingsMessage msg)
        {
            if (msg.LayoutSettingItem != null)
            {
                SelectedLayoutId = msg.LayoutSettingItem.Id;

                var selectedLayoutItem = msg.LayoutSettingItem.GetModel<ScreenLayoutModel>().Value;
                string config = selectedLayoutItem.Data.Data.ConvertToString();
                ReadConfig(config);

                Task.Factory.StartNew(() =>
                                      {
                                          if (_profileManager != null)
                                          {
                                              string userProfileKey = "PROCESSSTEP_" + CurrentProcessStepItem.Id.ToString();
                                              _profileManager.Profile.SetUserAppValue(ClientEnvironment.Instance.Context.UserId,
                                                                                        "08b7b478d6874d058107a63fa4a347c9",
                                                                                        userProfileKey,
                                                                                        msg.LayoutSettingItem.Id.ToString());
                                             _profileManager.SaveProfile();
                                         }
                                     }
                    );
            }           
        }

       #endregion

        #region Private methods

        protected void LoadLayout()
        {
            IList<ScreenLayoutViewModelItem> layoutItems = null;
            int layoutItemId = 0;

            Task.Factory.StartNew(() =>
                      {
                          IProcessstepLayoutData processstepLayoutData = null;
                          if (_profileManager != null && CurrentProcessStepItem != null)
                          {
                              string userProfileKey = "PROCESSSTEP_" + CurrentProcessStepItem.Id.ToString();
                              string layoutProfileValue = _profileManager.Profile.GetValue(userProfileKey,
                                                  ClientEnvironment.Instance.Context.UserId, null, "08b7b478d6874d058107a63fa4a347c9");

                              IList<IProcessstepLayoutData> processstepLayoutDataList = ScreenSettingsProvider.GetProcessStepLayoutByProcessStepId(CurrentProcessStepItem.Id, ClientEnvironment.Instance.Context.UserId);
                              if (processstepLayoutDataList != null && processstepLayoutDataList.Count > 0)
                              {
                                  if (!string.IsNullOrEmpty(layoutProfileValue) && int.TryParse(layoutProfileValue, out layoutItemId))
                                  {
                                      processstepLayoutData = processstepLayoutDataList.FirstOrDefault(i => i.ID == layoutItemId);
                                  }

                                  if (processstepLayoutData == null)
                                  {
                                      processstepLayoutData = processstepLayoutDataList[0];
                                      layoutItemId = processstepLayoutData.ID;
                                  }

                                  SelectedLayoutId = layoutItemId;

                                  // load layout items
                                  layoutItems = processstepLayoutDataList.Select(x => new ScreenLayoutViewModelItem(
                                      new ScreenLayoutModel
                                      {
                                          Value = x
                                      })).ToList();
                              }

                              if (processstepLayoutData != null && processstepLayoutData.Data.Data != null)
                              {
                                  ReadConfig(processstepLayoutData.Data.Data.ConvertToString());
                              }
                              else
                              {
                                  ReadConfig(String.Empty);
                              }
                          }
                      }
                        ).ContinueWith(T =>
                        {
                            if (T.IsFaulted)
                            {
                                DispatcherHelper.CheckInvokeOnUI(() => this.ShowException(T.Exception.GetBaseException()));
                            }
                            if (MessengerInstance != null)
                            {
                                MessengerInstance.Send<AfterScreenSettingsRefreshMessage>(new AfterScreenSettingsRefreshMessage());
                            }
                            if (ModuleMessengerInstance != null)
                            {
                                ModuleMessengerInstance.Send<AfterScreenSettingsRefreshMessage>(new AfterScreenSettingsRefreshMessage()
                                                                                                {
                                                                                                    LayoutItems = layoutItems,
                                                                                                    SelectedId = layoutItemId
                                                                                                });
                            }
                        }
                    );
        }

        protected override bool CanDelete()
        {
            bool ret = false;
            if (CurrentLayoutItem != null)
            {
                ret = true;
            }
            return ret;
        }
        #endregion

        #region Properties
        [Import("Client", typeof(IScreenSettingsProvider))]
        public IScreenSettingsProvider ScreenSettingsProvider { get; set; }              
        public IItemsSource AreaItemsSource { get { return _areaItemsSource; } internal set { _areaItemsSource = value; RaisePropertyChanged(() => AreaItemsSource); } }
        public int SelectedLayoutId { get; set; }
        
        public virtual ISourceItem CurrentLayoutItem
        {
            get                
            {
                return base.CurrentItem;
            }
            set
            {
                if (base.CurrentItem != value)
                {
                    var oldItem = base.CurrentItem;
                    base.CurrentItem = value;
                    RaisePropertyChanged(() => CurrentLayoutItem, oldItem, value, true);
                }
            }
        }

        bool _canSave;
        public bool CanSaveLayout
        {
            get
            {
                return _canSave;
            }
            set
            {
                if (_canSave != value)
                {
                    _canSave = value;
                    RaisePropertyChanged(() => CanSaveLayout);
                }
            }
        }

        string CurrentConfig { get; set; }

        #endregion

        #region Methods

        protected void ReadConfig(string config)
        {
            CurrentConfig = config;
            if (!string.IsNullOrEmpty(config))
            {
                using (XmlReader reader = XmlReader.Create(new StringReader(config)))
                {
                    reader.ReadToFollowing(XMLAttributes.LAYOUT.ToString());
                    RestoreLayoutSettingsMessage msg = new RestoreLayoutSettingsMessage(string.Empty) { Settings = reader.ReadElementContentAsString() };
                    MessengerInstance.Send<RestoreLayoutSettingsMessage>(msg);
                }
                RestoreLayoutSettingsMessage gridMsg = new RestoreLayoutSettingsMessage(config);
                ModuleMessengerInstance.Send<RestoreLayoutSettingsMessage>(gridMsg);
            }
            else
            {
                RestoreLayoutSettingsMessage gridMsg = new RestoreLayoutSettingsMessage(string.Empty);
                MessengerInstance.Send<RestoreLayoutSettingsMessage>(gridMsg);
                if (ModuleMessengerInstance != null)
                    ModuleMessengerInstance.Send<RestoreLayoutSettingsMessage>(gridMsg);
            }
        }        

        protected string WriteConfig()
        {
            StringBuilder sb = new StringBuilder();
            using (var writer = XmlWriter.Create(sb))
            {
                writer.WriteStartDocument();
                writer.WriteStartElement(XMLAttributes.SCREENSETTINGS.ToString());

                writer.WriteStartElement(XMLAttributes.LAYOUT.ToString());
                SaveLayoutSettingsMessage msg = new SaveLayoutSettingsMessage();
                MessengerInstance.Send<SaveLayoutSettingsMessage>(msg);
                writer.WriteString(msg.Settings);
                writer.WriteEndElement();

                writer.WriteStartElement(XMLAttributes.GRIDLAYOUT.ToString());                
                
                SaveLayoutSettingsMessage gridMsg = new SaveLayoutSettingsMessage();
                ModuleMessengerInstance.Send<SaveLayoutSettingsMessage>(gridMsg);
                writer.WriteString(gridMsg.Settings);

                writer.WriteEndElement();

                writer.WriteEndElement();

                writer.Flush();
            }
            return sb.ToString();
        }
        #endregion
                
        public virtual ProcessStepViewModelItem CurrentProcessStepItem
        {
            get            
            {
                return _processStepVMItem;
            }
            set
            {
                var oldItem = _processStepVMItem;
                _processStepVMItem = value;                
                RaisePropertyChanged(() => CurrentProcessStepItem, oldItem, value, true);

                LoadLayout();
            }
        }

        #region areaModel        
        bool _canSaveSystemLayouts;
        bool _canSaveUserLayouts;
        
        public virtual ISourceItem CurrentAreaItem
        {
            get
            {
                return _currentAreaItem;
            }
            set
            {                
                var oldItem = _currentAreaItem;
                _currentAreaItem = value;
                RaisePropertyChanged(() => CurrentAreaItem, oldItem, value, true);
                _isRefreshCollection = true;
                RefreshAsync();
                if (CurrentAreaItem != null && ((ScreenLayoutAreaViewModelItem)CurrentAreaItem).Id == 0)
                    this.CanSaveLayout = ClientEnvironment.Instance.Principal.HasExecutePermission("dac32dd60a9344d09834a658791529f9");
                else if (CurrentAreaItem != null && ((ScreenLayoutAreaViewModelItem)CurrentAreaItem).Id == 1)
                    this.CanSaveLayout = ClientEnvironment.Instance.Principal.HasExecutePermission("334257f8e4d340ba89baf0aaaf8ff1c0");

            }
        }
        #endregion

        #region Overrides     
        
        public override void Refresh()
        {
            lock (ItemsSource)
            {
                DispatcherHelper.CheckInvokeOnUI(() => ItemsSource.Clear());

                if (ScreenSettingsProvider != null)
                {
                    int processStepId = 0;
                    if (_processStepVMItem != null)
                    {
                        if (_processStepVMItem.Id != 0)
                        {                    
                            processStepId = _processStepVMItem.Id;

                            var processstepLayoutDataList = ScreenSettingsProvider.GetProcessStepLayoutByProcessStepId(processStepId, ClientEnvironment.Instance.Context.UserId);
                            if (processstepLayoutDataList == null || processstepLayoutDataList.Count == 0)
                            {                       
                                var item = CreateNewViewModelItem() as ScreenLayoutViewModelItem;
                                DispatcherHelper.CheckInvokeOnUI(() => 
                                                                      {
                                                                          item.GetModel<ScreenLayoutModel>().Text = "Default";
                                                                          ItemsSource.Add(item);
                                                                      });
                            }                            
                            else
                            {
                                DispatcherHelper.CheckInvokeOnUI(
                                    () =>
                                    {
                                        if (!_isRefreshCollection)
                                        {
                                            var processStepLayout = processstepLayoutDataList.FirstOrDefault(item => item.ID == SelectedLayoutId);
                                            if (processStepLayout != null)
                                            {
                                                int? userId = processStepLayout.UserId;
                                                if (userId != null)
                                                {
                                                    // user is selected -> user area must be available                                           
                                                    if (_canSaveUserLayouts)
                                                        CurrentAreaItem = _userLayoutAreaViewModelItem;
                                                }
                                                else
                                                {
                                                    // system is selected                                                                                                       
                                                    if (_canSaveSystemLayouts)
                                                        CurrentAreaItem = _systemLayoutAreaViewModelItem;
                                                }
                                            }
                                        }
                                        else
                                        {
                                            _isRefreshCollection = false;
                                        }

                                        foreach (var item in processstepLayoutDataList)
                                        {
                                            var viewModelItem = new ScreenLayoutViewModelItem(
                                                new ScreenLayoutModel
                                                {
                                                    Value = item
                                                });

                                            if (CurrentAreaItem != null)
                                            {
                                                if ((((ScreenLayoutAreaViewModelItem)CurrentAreaItem).Id == 0 && item.UserId == null ||
                                                (((ScreenLayoutAreaViewModelItem)CurrentAreaItem).Id == 1 && item.UserId != null && item.UserId.Value == ClientEnvironment.Instance.Context.UserId)))
                                                    ItemsSource.Add(viewModelItem);
                                            }
                                            if (viewModelItem.Id == SelectedLayoutId)
                                                CurrentLayoutItem = viewModelItem;
                                        }
                                    });
                            }
                        }
                    }
                    if (MessengerInstance != null)
                    {
                        MessengerInstance.Send<AfterScreenSettingsRefreshMessage>(new AfterScreenSettingsRefreshMessage());
                    }
                }
            }
        }

        public override void Delete()
        {
            if (ScreenSettingsProvider != null)    
            {
                List<IProcessstepLayoutData> updateList = null;
                DispatcherHelper.CheckInvokeOnUI(() =>
                {
                    if (this.CurrentLayoutItem != null && this.CurrentLayoutItem is ScreenLayoutViewModelItem)
                    {
                        var appItem = this.CurrentLayoutItem as ScreenLayoutViewModelItem;

                        if (!appItem.IsNew)
                        {
                            appItem.IsDirty = true;
                            appItem.IsDelete = true;
                        }
                        ItemsSource.Remove(appItem);
                    }
		    
                    updateList = (this.UpdateSource as ItemsSource<ScreenLayoutViewModelItem>).Where(item => item.IsDirty || item.IsDelete || item.IsNew).Select(item => item.GetModel<ScreenLayoutModel>().Value).ToList();
                });
                updateList.ForEach(ScreenSettingsProvider.UpdateProcessStepLayout);                
            }
        }

        public override void Save()
        {
            if (ScreenSettingsProvider != null)
            {
                List<IProcessstepLayoutData> updateList = null;
                DispatcherHelper.CheckInvokeOnUI(() =>
                {
                    if (this.CurrentLayoutItem != null && this.CurrentLayoutItem is ScreenLayoutViewModelItem)
                    {
                        var appItem = this.CurrentLayoutItem as ScreenLayoutViewModelItem;                        
                        appItem.GetModel<ScreenLayoutModel>().Value.Data.Data = WriteConfig().ToByteArray();

                        if (!appItem.IsNew)
                        {
                            appItem.IsDirty = true;
                            appItem.GetModel<ScreenLayoutModel>().Value.Data.ModificationInfoData.IsDirty = true;
                        }
                    }

                    updateList = (this.UpdateSource as ItemsSource<ScreenLayoutViewModelItem>).Where(item => item.IsDirty || item.IsDelete || item.IsNew).Select(item => item.GetModel<ScreenLayoutModel>().Value).ToList();
                });
                    
                updateList.ForEach(ScreenSettingsProvider.UpdateProcessStepLayout);

                Task.Factory.StartNew(() =>
                {
                    if (_profileManager != null)
                    {
                        var layoutItem = this.CurrentLayoutItem as ScreenLayoutViewModelItem;

                        SelectedLayoutId = layoutItem.Id;
                        string userProfileKey = "PROCESSSTEP_" + CurrentProcessStepItem.Id.ToString();
                        _profileManager.Profile.SetUserAppValue(ClientEnvironment.Instance.Context.UserId,
                                                                  "08b7b478d6874d058107a63fa4a347c9",
                                                                  userProfileKey,
                                                                  SelectedLayoutId.ToString());
                        _profileManager.SaveProfile();
                    }
                });

                if (ModuleMessengerInstance != null)
                {
                    ModuleMessengerInstance.Send<UpdateLayoutSettingMessage>(new UpdateLayoutSettingMessage()
                                                                             {
                                                                                 LayoutSettingItem = this.CurrentLayoutItem as ScreenLayoutViewModelItem,
                                                                                 ProcessStepId = CurrentProcessStepItem.Id,
                                                                             });
                }
            }
        }

        public override ISourceItem CreateNewViewModelItem()
        {
            ScreenLayoutViewModelItem item = null;
            if (ScreenSettingsProvider != null)
            {
                try
                {
                    item = new ScreenLayoutViewModelItem(
                                new ScreenLayoutModel
                                {
                                    Value = ScreenSettingsProvider.GetNewProcessStepLayoutData()
                                });
                    item.GetModel<ScreenLayoutModel>().IsNew = true;

                    // check in which area to put new item
                    if (CurrentAreaItem != null && ((ScreenLayoutAreaViewModelItem)CurrentAreaItem).Id == 1)
                    {
                        item.GetModel<ScreenLayoutModel>().UserId = ClientEnvironment.Instance.Context.UserId;
                    }

                    int processStepId = 0;
                    if (_processStepVMItem != null)
                    {
                        processStepId = _processStepVMItem.Id;
                    }

                    item.GetModel<ScreenLayoutModel>().Value.ProcessStepId = processStepId;
                }
                catch (Exception ex)
                {
                    this.ShowException(ex);
                }
            }
            return item;
        }

        protected override void OnSave()
        {
            // implementation not necessary
        }

        protected override bool CanSave()
        {
            bool ret = true;
            if (!this.IsLoading)
            {
                if (CurrentAreaItem == null || CurrentLayoutItem == null)
                {
                    ret = false;
                }                
            }
            return ret;
        }

        #endregion                
    }
}    
