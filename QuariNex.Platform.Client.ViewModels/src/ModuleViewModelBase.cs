/*
 * Coordinates a module's child view models: the constructor builds a process bar and, when docking
 * is enabled, a screen-layout model and a dock container, and all of them share the module's two
 * messengers. Commands arrive as ExecuteMessage and CanExecuteMessage on the main messenger. The
 * module handles its own IDs, passes each message on to the active docked view model if it is a
 * container, and forwards IDs that start with "ID_EDIT" on the module messenger. Traffic on the
 * module messenger (dialogs, dock requests, initialized view models, step changes) is relayed
 * outward or used to refresh the layout. A ModuleContentChangedMessage on the default messenger
 * sets the content, reloads the process steps and creates the containers flagged for immediate
 * start.
 */
using GalaSoft.MvvmLight;
using QuariNex.Platform.Client.Common;
using QuariNex.Platform.Client.Core;
using System;
using System.Collections;
using System.Linq;
using System.Windows.Media;
using System.Threading.Tasks;
using QuariNex.Platform.Localization.Properties;


namespace QuariNex.Platform.Client.ViewModels
{
  //<summary>
  //Zuständigkeiten:
  //- elementare Funktionen eines Moduls
  //  - Anzeige von Schritten/vordefinierten Ansichten im Content Bereich
  //  - Aufbau Content-Bereich/Detail-Bereich
  //  - Bei Wechsel im Content Bereich Aktualisierung des Detail-Bereichs
  //  - Bei Wechsel im Detail Bereich Aktualisierung des Content-Bereichs
  //  - Persistierung der Layout Einstellungen im Benutzerprofil
  //</summary>
  public class ModuleViewModelBase : ControlViewModelBase, IModuleViewModel
  {
    /// <summary>
    /// Creates its own Messenger and enables the dock container; every constructor ends in the
    /// two-argument one.
    /// </summary>
    public ModuleViewModelBase()
      : this(new Messenger(), true)
    {
    }

    public ModuleViewModelBase(IMessenger messenger)
      : this(messenger, true)
    {
    }

    public ModuleViewModelBase(bool usedockcontainer)
      : this(new Messenger(), usedockcontainer)
    {
    }

    private string _moduleKey = string.Empty;
    private string _title = string.Empty;
    private SolidColorBrush _moduleColor = new SolidColorBrush(Colors.Blue);
    private bool _useDockContainer = true;
    
    /// <summary>
    /// Child view models get the MessengerInstance and ModuleMessengerInstance the base constructor
    /// left in place; the Register overrides below copy the messengers to them again.
    /// </summary>
    public ModuleViewModelBase(IMessenger messenger, bool usedockcontainer)
      : base(messenger)
    {
      UseDockContainer = usedockcontainer;
      ProcessBarVM = new ProcessBarViewModel()
        {
          MessengerInstance = MessengerInstance, 
          ModuleMessengerInstance = ModuleMessengerInstance
        };

      // With UseDockContainer false, ScreenSettings and DockContainerVM stay null and every use
      // below is guarded: layout saving does nothing, ID_DOCKWINDOW reports false and
      // ActiveViewModel is always null, so ID_ADD and ID_DELETE do nothing.
      if (UseDockContainer)
      {
        ScreenSettings = new ScreenLayoutViewModel()
          {
            MessengerInstance = MessengerInstance, 
            ModuleMessengerInstance = ModuleMessengerInstance
          };

        DockContainerVM = new DockContainerViewModel(MessengerInstance)
          {
            MessengerInstance = MessengerInstance, 
            ModuleMessengerInstance = ModuleMessengerInstance
          };
      }
    }

    /// <summary>
    /// Module IDs are handled first, and every message then also goes to the active container view
    /// model; for IDs whose upper-cased form starts with "ID_EDIT", a new ExecuteMessage with only
    /// the CommandId (no Sender) is sent on the module messenger.
    /// </summary>
    public virtual void OnExecuteMessage(ExecuteMessage msg)
    {
      switch(msg.CommandId)
      {
        case "ID_CLOSE_MODULE":
          if (MessengerInstance != null)
            MessengerInstance.Send(new ModuleCloseMessage());
          break;

        case "ID_PROCESS_STEP_CONFIG":
          OpenProcessStepConfigDialog();
          break;

        case "ID_SCREEN_SETTING_STORE":
          OpenSaveScreenSettingsDialog();
          break;

        // ID_ADD and ID_DELETE only act when the active panel's DataContext is an
        // UpdateGridViewModelBase; for any other view model the command is ignored.
        case "ID_ADD":
          if (ActiveViewModel != null)
          {
            var vm = ActiveViewModel as UpdateGridViewModelBase;
            if (vm != null)
              vm.AddCommand.Execute(msg.Sender);
          }
          break;
        case "ID_DELETE":
          if (ActiveViewModel != null)
          {
            var vm = ActiveViewModel as UpdateGridViewModelBase;
            if (vm != null)
            {
              // The confirmation runs on a worker task so this handler returns without waiting for
              // the user; the delete runs only on a Yes answer.
              Task.Factory.StartNew(() =>
                {
                  if (ShowMessagesBox(Resources.DeleteQuestion, DialogTypes.Question, DialogButtons.YesNo) ==
                      DialogResult.Yes)
                    vm.DeleteCommand.Execute(msg.Sender);
                });
            }
          }

          break;
        case "ID_REFRESH":
        case "ID_DISCARD":
          // Refresh and discard go out on the application-wide default messenger, not the module's
          // own, so every ClearDataMessage listener registered there receives them.
          Messenger.Default.Send(new ClearDataMessage());
          break;
      }

      //Weiterleiten des Commands an den ContainerViewModel
      if (ActiveViewModel != null)
      {
        var msgcontainer = ActiveViewModel as ContainerViewModelBase;
        if (msgcontainer != null)
          msgcontainer.OnExecute(msg);
      }

      //Weiterleiten des Commands an Editogo wenn gestartet
      if (ModuleMessengerInstance != null && msg.CommandId.ToUpper().StartsWith("ID_EDIT"))
        ModuleMessengerInstance.Send(new ExecuteMessage { CommandId = msg.CommandId }); 
    }

    //Operation Steps konfigurieren
    protected void OpenProcessStepConfigDialog()
    {
      if (MessengerInstance != null)
      {
        Task.Factory.StartNew(() =>
          {
            // The dialog edits a separate ProcessBarViewModel filled from ProcessBarVM through
            // Assign, not the live instance shown in the module.
            var vm = new ProcessBarViewModel();
            vm.Assign(ProcessBarVM);

            vm.ModuleMessengerInstance = null; //Messenger entkoppeln....

            var msg = new ShowProcessStepDialogMessage(vm);
            // Messenger Send delivers synchronously, so DialogResult is read only after the dialog
            // handler has returned.
            MessengerInstance.Send(msg);
            if (msg.DialogResult)
              Task.Factory.StartNew(() =>
              {
                //Änderungen der Operation Steps anwenden 
                vm.Save();
                // After saving, the live process bar reloads its steps through RefreshCommand so
                // the changes become visible.
                if (ProcessBarVM != null)
                  ProcessBarVM.RefreshCommand.Execute(this);
              });
          });
      }
    }

    protected void OpenSaveScreenSettingsDialog()
    {
      // Needs ScreenSettings, so nothing happens for a module built without a dock container.
      if (MessengerInstance != null && ScreenSettings != null)
      {
        Task.Factory.StartNew(() =>
        {
          //abrufen der Layouts für jeden Screen (Dockable); enthält Layout für alle Process Steps
          ScreenSettings.RefreshAsync();

          // Preselects the first area item before the dialog opens.
          ScreenSettings.CurrentAreaItem = ((IList)ScreenSettings.AreaItemsSource)[0] as ISourceItem;
          var msg = new ShowScreenSettingsSaveDialogMessage(ScreenSettings);
          MessengerInstance.Send(msg);
          if (msg.DialogResult)
            Task.Factory.StartNew(() =>
            {
              //Layout der Screens speichern
              ScreenSettings.Save();
            });
        });
      }
    }
    
    /// <summary>
    /// Follows the same order as OnExecuteMessage: module IDs set CanExecute, the active container
    /// may then override it, and for edit IDs the module messenger gets the final say.
    /// </summary>
    public virtual void OnCanExecuteMessage(CanExecuteMessage msg)
    {
      switch (msg.CommandId)
      {
        case "ID_CLOSE_MODULE":
          msg.CanExecute = true;
          break;

        case "ID_DOCKWINDOW":
          if (DockContainerVM != null)
          {
            msg.CanExecute = true;
          }
          else
            msg.CanExecute = false;
          break;

        case "ID_PROCESS_STEP_CONFIG":
          // Enabled only when the current principal holds this execute permission.
          msg.CanExecute = ClientEnvironment.Instance.Principal.HasExecutePermission("0cb890a935ec4dc4bdc47b7ed6ec3304");
          break;

        case "ID_SCREEN_SETTING_STORE":
          bool value = false;
          // Either of two permissions allows storing layouts; the second is checked only when the
          // first is missing.
          value = ClientEnvironment.Instance.Principal.HasExecutePermission("dac32dd60a9344d09834a658791529f9"); //Save all user
          if (!value)
            value = ClientEnvironment.Instance.Principal.HasExecutePermission("334257f8e4d340ba89baf0aaaf8ff1c0"); //Save only user
          msg.CanExecute = value;
          break;

        case "ID_ADD":
          // If there is no active view model, CanExecute keeps the value the message arrived with;
          // only an active view model that is not a grid forces false.
          if (ActiveViewModel != null)
          {
            var vm = ActiveViewModel as UpdateGridViewModelBase;
            if (vm != null)
              msg.CanExecute = vm.AddCommand.CanExecute(msg.Sender);
            else
              msg.CanExecute = false;
          }
          break;

        case "ID_DELETE":
          if (ActiveViewModel != null)
          {
            var vm = ActiveViewModel as UpdateGridViewModelBase;
            if (vm != null)
              msg.CanExecute = vm.DeleteCommand.CanExecute(msg.Sender);
            else
              msg.CanExecute = false;
          }

          break;
      }
      
      //Weiterleiten des Commands an den ContainerViewModel
      if (ActiveViewModel != null)
      {
        var msgcontainer = ActiveViewModel as ContainerViewModelBase;
        if (msgcontainer != null)
          msgcontainer.OnCanExecute(msg);
      }

      //Weiterleiten des Commands an Editogo wenn gestartet
      if (ModuleMessengerInstance != null && msg.CommandId.ToUpper().StartsWith("ID_EDIT"))
      {
        // A copy carrying the current value is sent, and since Send is synchronous the editor's
        // answer is read back on the next lines; with no handler registered the value stays
        // unchanged. Example: container sets true, editor sets false, msg ends false.
        var cmdmsg = new CanExecuteMessage { CommandId = msg.CommandId, CanExecute = msg.CanExecute }; 
        ModuleMessengerInstance.Send(cmdmsg);
        msg.CanExecute = cmdmsg.CanExecute;
      }
    }

    /// <summary>
    /// Empty hook for subclasses that need to react before a popup opens.
    /// </summary>
    public virtual void OnBeforePopupOpenMessage(BeforePopupOpenMessage msg)
    {
      
    }

    /// <summary>
    /// Uses the same handler delegates as RegisterModuleMessengerInstance so each registration is
    /// removed.
    /// </summary>
    protected override void UnregisterModuleMessengerInstance()
    {
      if (ModuleMessengerInstance != null)
      {
        ModuleMessengerInstance.Unregister<MessageDialogMessage>(this, OnMessageDialogMessage);
        ModuleMessengerInstance.Unregister<ExceptionDialogMessage>(this, OnExceptionDialogMessage);
        ModuleMessengerInstance.Unregister<ViewModelInitializedMessage>(this, OnViewModelInitialized);
        ModuleMessengerInstance.Unregister<DockContainerMessage>(this, OnDockContainer);
        ModuleMessengerInstance.Unregister<ProcessStepChangedMessage>(this, OnProcessStepChangedMessage);

      }
    }

    /// <summary>
    /// Children receive the module messenger before this instance registers its own handlers on it.
    /// </summary>
    protected override void RegisterModuleMessengerInstance()
    {
      if (ProcessBarVM != null)
        ProcessBarVM.ModuleMessengerInstance = ModuleMessengerInstance;

      if (ScreenSettings != null)
        ScreenSettings.ModuleMessengerInstance = ModuleMessengerInstance;

      if (DockContainerVM != null)
        DockContainerVM.ModuleMessengerInstance = ModuleMessengerInstance;

      if (ModuleMessengerInstance != null)
      {
        ModuleMessengerInstance.Register<MessageDialogMessage>(this, OnMessageDialogMessage);
        ModuleMessengerInstance.Register<ExceptionDialogMessage>(this, OnExceptionDialogMessage);
        ModuleMessengerInstance.Register<ProcessStepChangedMessage>(this, OnProcessStepChangedMessage);
        ModuleMessengerInstance.Register<ViewModelInitializedMessage>(this, OnViewModelInitialized);
        ModuleMessengerInstance.Register<DockContainerMessage>(this, OnDockContainer);
      }
    }

    /// <summary>
    /// The base registration runs first. ModuleContentChangedMessage is registered on the shared
    /// default messenger, so content changes from any sender there reach this module.
    /// </summary>
    protected override void RegisterMessengerInstance()
    {
      base.RegisterMessengerInstance();

      if (ProcessBarVM != null)
        ProcessBarVM.MessengerInstance = MessengerInstance;

      if (ScreenSettings != null)
        ScreenSettings.MessengerInstance = MessengerInstance;
      
      if (DockContainerVM != null)
        DockContainerVM.MessengerInstance = MessengerInstance;

      if (MessengerInstance != null)
      {
        MessengerInstance.Register<ExecuteMessage>(this, OnExecuteMessage);
        MessengerInstance.Register<CanExecuteMessage>(this, OnCanExecuteMessage);
        MessengerInstance.Register<BeforePopupOpenMessage>(this, OnBeforePopupOpenMessage);
      }

      Messenger.Default.Register<ModuleContentChangedMessage>(this, OnModuleContentChanged);
    }

    /// <summary>
    /// Mirror of RegisterMessengerInstance, including the default-messenger registration.
    /// </summary>
    protected override void UnregisterMessengerInstance()
    {
      base.UnregisterMessengerInstance();

      if (MessengerInstance != null)
      {
        MessengerInstance.Unregister<ExecuteMessage>(this, OnExecuteMessage);
        MessengerInstance.Unregister<CanExecuteMessage>(this, OnCanExecuteMessage);
        MessengerInstance.Unregister<BeforePopupOpenMessage>(this, OnBeforePopupOpenMessage);
      }

      Messenger.Default.Unregister<ModuleContentChangedMessage>(this, OnModuleContentChanged);
    }

    //ausgelöst von CoreViewModel wenn ViewModelBase ModuleContent ändert
    //Hier müssen die Steps vom ProcessBarVM geladen werden
    protected virtual void OnModuleContentChanged(ModuleContentChangedMessage msg)
    {
      // A null message clears the content.
      if (msg != null)
        ModuleContent = msg.Content;
      else
        ModuleContent = null;

      // The as cast passes null when the items source is not an
      // ItemsSource<ProcessStepViewModelItem>.
      if (ProcessBarVM != null)
        InitProcessSteps(ProcessBarVM.ItemsSource as ItemsSource<ProcessStepViewModelItem>);

      //Classic container
      if (DockContainerVM != null)
      {
        // InitContainer lets subclasses fill DockContainerConfigList via AddContainer first; the
        // query is evaluated only in the foreach, so it sees those additions.
        InitContainer();
        var interContainer =
          from item in DockContainerVM.DockContainerConfigList
          where item.Value.InitImmediately
          select item;

        foreach (var cont in interContainer)
        {
          DockContainerVM.CreateContainer(cont.Value);
        }
      }
    }

    /// <summary>
    /// Child view models are disposed before the base releases its own resources.
    /// </summary>
    protected override void ReleaseManagedResources()
    {
      if (ProcessBarVM != null)
        ProcessBarVM.Dispose();
      if (ScreenSettings != null)
        ScreenSettings.Dispose();
      if (DockContainerVM != null)
        DockContainerVM.Dispose();
      base.ReleaseManagedResources();
    }
    
    protected virtual void OnMessageDialogMessage(MessageDialogMessage msg)
    {
      MessengerInstance.Send(msg);
    }

    /// <summary>
    /// Gives each view model that announces its initialization the module messenger, so its later
    /// messages reach this module.
    /// </summary>
    protected virtual void OnViewModelInitialized(ViewModelInitializedMessage msg)
    {
      msg.ViewModel.ModuleMessengerInstance = ModuleMessengerInstance;
    }

    protected virtual void OnDockContainer(DockContainerMessage msg)
    {
      if (MessengerInstance != null)
        MessengerInstance.Send(msg);
    }

    protected virtual void OnExceptionDialogMessage(ExceptionDialogMessage msg)
    {
      MessengerInstance.Send(msg);
    }

    /// <summary>
    /// Keeps the layout in step with the active process step, or with none when the bar has no
    /// active item, then reloads the layouts.
    /// </summary>
    protected virtual void OnProcessStepChangedMessage(ProcessStepChangedMessage msg)
    {
      if (ScreenSettings != null)
      {
        if (ProcessBarVM != null && ProcessBarVM.ActiveItem != null)
          ScreenSettings.CurrentProcessStepItem = ProcessBarVM.ActiveItem;
        else
          ScreenSettings.CurrentProcessStepItem = null;

        ScreenSettings.RefreshCommand.Execute(this);
      }
    }
    
    /// <summary>
    /// Returns the DataContext of the content of the first dock panel marked IsActive; null without
    /// dock container, without an active panel or when that panel has no content.
    /// </summary>
    public Object ActiveViewModel
    {
      get
      {
        if (DockContainerVM != null)
        {
          var vm = DockContainerVM.ItemsSource.Cast<DockPanelViewModel>().FirstOrDefault(i => i.IsActive);
          if (vm != null && vm.Content != null)
            return vm.Content.DataContext;
        }
        return null;
      }
    }

    public String Title
    {
      get
      {
        return _title;
      }
      set
      {
        // The setters of Title, ModuleKey and ModuleColor raise PropertyChanged only when the
        // value differs.
        if (_title != value)
        {
          _title = value;
          RaisePropertyChanged(() => Title);
        }
      }
    }
    
    public String ModuleKey
    {
      get
      {
        return _moduleKey;
      }
      set
      {
        if (_moduleKey != value)
        {
          _moduleKey = value;
          RaisePropertyChanged(() => ModuleKey);
        }
      }
    }

    public SolidColorBrush ModuleColor
    {
      get
      {
        return _moduleColor;
      } 
      set
      {
        if (_moduleColor != value)
        {
          _moduleColor = value;
          RaisePropertyChanged(() => ModuleColor);
        }
      }
    }

    public ProcessBarViewModel ProcessBarVM
    {
      get;
      internal set;
    }

    public ScreenLayoutViewModel ScreenSettings
    {
      get;
      internal set;
    }

    public DockContainerViewModel DockContainerVM
    {
      get;
      internal set;
    }

    private IModuleContent _moduleContent;

    public IModuleContent ModuleContent
    {
      get
      {
        return _moduleContent;
      }
      set
      {
        // The new content is pushed to the process bar only when SetValue reports a change.
        if (SetValue(ref _moduleContent, value))
        {
          if (ProcessBarVM != null)
            ProcessBarVM.ModuleContent = _moduleContent;
        }
      }
    }
    
    /// <summary>
    /// Only records the flag; child view models are created in the constructor, so changing it
    /// later neither creates nor removes them.
    /// </summary>
    public bool UseDockContainer
    {
      get
      {
        return _useDockContainer;
      }
      set
      {
        SetValue(ref _useDockContainer, value);
      }
    } 

    /// <summary>
    /// Hook for subclasses to register containers through AddContainer; it runs on every module
    /// content change.
    /// </summary>
    protected virtual void InitContainer()
    {
      
    }

    /// <summary>
    /// Expects DockContainerVM to exist, which holds when called from InitContainer since that runs
    /// only when DockContainerVM is set.
    /// </summary>
    protected virtual void AddContainer(Guid id, String title, String modulename, String viewclassname, bool initimmediately = false)
    {
      var item = new ContainerConfigViewModelItem(id, title, modulename, viewclassname, initimmediately);
      DockContainerVM.DockContainerConfigList.Add(item.ID, item);
    }

    /// <summary>
    /// The default ignores itemsSource and only refreshes the process bar; overrides can fill the
    /// steps themselves.
    /// </summary>
    public virtual void InitProcessSteps(ItemsSource<ProcessStepViewModelItem> itemsSource)
    {
      if (ProcessBarVM != null)
        ProcessBarVM.RefreshCommand.Execute(this);
    }
  }
  
  #region Module Message
  
  public class ModuleCloseMessage : MessageBase
  {
  }

  /// <summary>
  /// Carries a layout item together with the process step it applies to.
  /// </summary>
  public class UpdateLayoutSettingMessage : MessageBase
  {
    public ScreenLayoutViewModelItem LayoutSettingItem { get; set; }
    ///<summary>
    ///für welchen Process Step
    ///</summary>
    public int ProcessStepId { get; set; }
  }

  public class CommitEditingMessage : MessageBase
  {
    public CommitEditingMessage()
    {
      // Defaults to true, so a handler only needs to set false to report a failed commit.
      Result = true;
    }

    public bool Result { get; set; }
  }
  #endregion
}
