/*
 * Exposes a ScreenLayoutModel as a bindable list item. Text, Id, IsNew, IsDirty and IsDelete read
 * and write straight through to the model, and each setter raises PropertyChanged only when the
 * value really changes. IsSelected lives only in this item, not in the model.
 * ActivateLayoutCommand lazily builds one RelayCommand that sends a SelectLayoutSettingsMessage on
 * the module messenger.
 */
using System.Windows;
using QuariNex.Platform.Client.Common;
using QuariNex.Platform.Client.Core;
using QuariNex.Platform.Client.Logic;

namespace QuariNex.Platform.Client.ViewModels
{
    /// <summary>
    /// stellt ein ScreenLayoutModel als ViewModel bereit. Wird für das Listing von ScreenLayoutModel-Objekten gebraucht
    /// </summary>
    public class ScreenLayoutViewModelItem : ViewModelItemBase, ISourceItem
    {
        /// <summary>
        /// The model passed in must be a ScreenLayoutModel, because every property reaches it
        /// through the cast in GetModel.
        /// </summary>
        public ScreenLayoutViewModelItem(IModel model)
            :base(model)
        {
        }

        public string Text
        {
            get { return GetModel<ScreenLayoutModel>().Text; }
            set
            {
                // Comparing first keeps no-op assignments from raising PropertyChanged, which an
                // update handler tracking this item would otherwise treat as an edit.
                if (GetModel<ScreenLayoutModel>().Text != value)
                {
                    GetModel<ScreenLayoutModel>().Text = value;
                    RaisePropertyChanged(() => Text);
                }
            }
        }

        public int Id
        {
            get { return GetModel<ScreenLayoutModel>().Id; }
            set
            {
                if (GetModel<ScreenLayoutModel>().Id != value)
                {
                    GetModel<ScreenLayoutModel>().Id = value;
                    RaisePropertyChanged(() => Id);
                }
            }
        }

        public bool IsNew
        {
            get { return GetModel<ScreenLayoutModel>().IsNew; }
            set
            {
                if (GetModel<ScreenLayoutModel>().IsNew != value)
                {
                    GetModel<ScreenLayoutModel>().IsNew = value;
                    RaisePropertyChanged(() => IsNew);
                }
            }
        }

        /// <summary>
        /// IsDirty, IsNew and IsDelete are the flag names ViewModelUpdateHandlerBase ignores, so
        /// setting them never marks the item dirty again.
        /// </summary>
        public bool IsDirty
        {
            get { return GetModel<ScreenLayoutModel>().IsDirty; }
            set
            {
                if (GetModel<ScreenLayoutModel>().IsDirty != value)
                {
                    GetModel<ScreenLayoutModel>().IsDirty = value;
                    RaisePropertyChanged(() => IsDirty);
                }
            }
        }

        public bool IsDelete
        {
            get { return GetModel<ScreenLayoutModel>().IsDelete; }
            set
            {
                if (GetModel<ScreenLayoutModel>().IsDelete != value)
                {
                    GetModel<ScreenLayoutModel>().IsDelete = value;
                    RaisePropertyChanged(() => IsDelete);
                }
            }
        }

        private bool _isSelected;
        public bool IsSelected
        {
            get { return _isSelected; }
            // Unlike the model-backed properties, this raises PropertyChanged on every assignment,
            // even when the value is unchanged.
            set
            {
                _isSelected = value;
                RaisePropertyChanged(() => IsSelected);
            }
        }



        private IRelayCommand _ActivateLayoutCommand;
        public virtual IRelayCommand ActivateLayoutCommand
        {
            get
            {
                // Created on first access, so every later read returns the same command instance.
                return _ActivateLayoutCommand ?? (_ActivateLayoutCommand = new RelayCommand(() => OnActivateLayoutCommand()));
            }
        }

        protected virtual void OnActivateLayoutCommand()
        {
            var settingMsg = new SelectLayoutSettingsMessage();
            settingMsg.LayoutSettingItem = this;
            // The process step id is read from the model's Value each time the command runs, not
            // cached.
            settingMsg.ProcessStepId = GetModel<ScreenLayoutModel>().Value.ProcessStepId;
            // Listeners on the module messenger receive this item as the layout setting item,
            // together with its step id.
            ModuleMessengerInstance.Send(settingMsg);
        }
    }
}
