/*
 * Keeps a docking host's arrangement as serialized text that can be saved and restored through
 * messenger messages. Right after initialization the host serializes its starting arrangement and
 * keeps it as the fallback for a restore that brings no text. A save message first removes closed
 * panels and empty floating groups, then writes the remaining arrangement into the message. A
 * restore message tears down all floating groups and panels, loads the chosen text and announces
 * each recreated panel. Handlers follow the MessengerInstance property, so nothing is received
 * until a messenger is assigned.
 */
using System;
using System.Collections.Generic;
using System.Windows.Controls;
using System.Windows;
using System.Windows.Ink;
using System.Windows.Media;
using System.Windows.Media.Animation;
using DevExpress.Xpf.Docking;
using DevExpress.Xpf.Docking.VisualElements;
using DevExpress.Xpf.Core;
using DevExpress.Xpf.Grid;
using DevExpress.Xpf.Utils;
using QuariNex.Platform.Client.Core;
using QuariNex.Platform.Client.ViewModels;
using QuariNex.Platform.Client.Common;

namespace QuariNex.Platform.Client.Controls 
{
    public class DockLayoutManager : QuariNex.Controls.DockLayoutManager
    {
        #region Fields

        /// <summary>
        /// Starting arrangement captured in OnInitialized. It stays empty until then, and a restore
        /// with neither this text nor message text leaves the layout unchanged.
        /// </summary>
        private string _defaultSetting = string.Empty;

        #endregion //Fields

        #region Constructors

        public DockLayoutManager()
            : base()
        {
        }

        #endregion //Constructors

        #region Base Class Overrides

        protected override void OnInitialized()
        {
            // Base initialization runs first so the captured text reflects the panels the base has
            // built.
            base.OnInitialized();
            var stream = new System.IO.MemoryStream();
            this.SaveLayoutToStream(stream);

            var reader = new System.IO.StreamReader(stream);
            // Writing leaves the stream position at its end, so without rewinding ReadToEnd would
            // return an empty string and no fallback would exist.
            stream.Seek(0, System.IO.SeekOrigin.Begin);
            _defaultSetting = reader.ReadToEnd();
        }

        protected override LayoutPanel CreateLayoutPanel()
        {
            return base.CreateLayoutPanel();
        }

        #endregion //Base Class Overrides

        #region Public Methods

        /// <summary>
        /// Called from OnMessengerInstanceChanged after the property already holds the new
        /// messenger, so the subscriptions go to that messenger.
        /// </summary>
        protected virtual void RegisterMessages()
        {
            MessengerInstance.Register<SaveLayoutSettingsMessage>(this, SaveLayoutSettings);
            MessengerInstance.Register<RestoreLayoutSettingsMessage>(this, RestoreLayoutSettings);
        }

        public virtual void UnRegisterMessages()
        {
            UnRegisterMessages(MessengerInstance);
        }

        /// <summary>
        /// Takes the messenger explicitly because on a property change the old messenger is no
        /// longer MessengerInstance. A null messenger is ignored.
        /// </summary>
        protected virtual void UnRegisterMessages(IMessenger messenger)
        {
            if (messenger != null)
            {
                messenger.Unregister<SaveLayoutSettingsMessage>(this, SaveLayoutSettings);
                messenger.Unregister<RestoreLayoutSettingsMessage>(this, RestoreLayoutSettings);
            }
        }

        protected virtual void SaveLayoutSettings(SaveLayoutSettingsMessage msg)
        {
            // The cleanup and serialization run through CheckInvokeOnUI because they touch docking
            // elements. msg.Settings is filled inside this action.
            DispatcherHelper.CheckInvokeOnUI(new Action(() =>
                {
                    // Closed panels are walked from the end, so a removal from the list during the
                    // loop cannot skip a panel. Panels whose DataContext is a DockPanelViewModel
                    // are marked hidden and announced with a RemoveLayoutPanelMessages that
                    // carries the panel's name and the panel itself. Other panels are removed
                    // without notice.
                    for (int i = base.ClosedPanels.Count - 1; i >= 0; i--)
                    {
                        var panel = base.ClosedPanels[i];
                        panel.Visibility = System.Windows.Visibility.Collapsed;

                        if (panel.DataContext != null && panel.DataContext is DockPanelViewModel)
                        {
                            (panel.DataContext as DockPanelViewModel).IsVisible = false;
                            if (MessengerInstance != null)
                            {
                                var msgRemove = new RemoveLayoutPanelMessages(panel.Name);
                                msgRemove.ViewContent = panel;
                                MessengerInstance.Send<RemoveLayoutPanelMessages>(msgRemove);
                            }
                        }
                        ClearContainerForItem(panel);
                        base.DockController.RemovePanel(panel);
                    }
                    base.DisposeClosedPanel();

                    // Drops floating groups that have no items. With groups 0, 1 and 2 where group
                    // 1 is empty, removing index 1 shifts only group 2, which the backward loop
                    // has already checked.
                    for (int i = base.FloatGroups.Count - 1; i >= 0; i--)
                    {
                        var floatGroup = base.FloatGroups[i];
                        if (floatGroup.Items.Count == 0)
                        {
                            base.FloatGroups.Remove(floatGroup);
                        }
                    }

                    // Serializing after the cleanup keeps closed panels and empty floating groups
                    // out of the saved text.
                    var stream = new System.IO.MemoryStream();
                    this.SaveLayoutToStream(stream);

                    var reader = new System.IO.StreamReader(stream);
                    stream.Seek(0, System.IO.SeekOrigin.Begin);
                    msg.Settings = reader.ReadToEnd();
                }));
        }

        protected virtual void RestoreLayoutSettings(RestoreLayoutSettingsMessage msg)
        {
            // BeginUpdate is paired with the EndUpdate at the end on every path, including when
            // there is no text to restore.
            this.BeginUpdate();
            try
            {
            // Non-empty message text wins. A null message or empty Settings falls back to the
            // captured starting arrangement.
            string currentSetting = _defaultSetting;
            if (msg != null && !string.IsNullOrEmpty(msg.Settings))
            {
                currentSetting = msg.Settings;
            }

            if (!string.IsNullOrEmpty(currentSetting))
            {
                var stream = new System.IO.MemoryStream();
                // The writer is flushed so the text reaches the memory stream. It is left
                // undisposed because disposing it would close the stream before the restore reads
                // it. The stream is then rewound so the restore reads from the start.
                var writer = new System.IO.StreamWriter(stream);
                writer.Write(currentSetting);
                writer.Flush();
                stream.Seek(0, System.IO.SeekOrigin.Begin);

                DispatcherHelper.CheckInvokeOnUI(new Action(() =>
                    {
                        // Teardown order is: close every floating group, remove the closed panels,
                        // then remove every remaining layout panel. This way nothing from the
                        // current arrangement survives into the loaded one. Each removed panel
                        // backed by a DockPanelViewModel is marked hidden and announced for
                        // removal.
                        for (int i = base.FloatGroups.Count - 1; i >= 0; i--)
                        {
                            var floatGroup = base.FloatGroups[i];
                            base.DockController.Close(floatGroup);
                        }

                        for (int i = base.ClosedPanels.Count - 1; i >= 0; i--)
                        {
                            var panel = base.ClosedPanels[i];
                            panel.Visibility = System.Windows.Visibility.Collapsed;

                            if (panel.DataContext != null && panel.DataContext is DockPanelViewModel)
                            {
                                (panel.DataContext as DockPanelViewModel).IsVisible = false;
                                if (MessengerInstance != null)
                                {
                                    var msgRemove = new RemoveLayoutPanelMessages(panel.Name);
                                    msgRemove.ViewContent = panel;
                                    MessengerInstance.Send<RemoveLayoutPanelMessages>(msgRemove);
                                }
                            }
                            ClearContainerForItem(panel);
                            base.DockController.RemovePanel(panel);
                        }
                        var items = this.GetItems();
                        foreach (var item in items)
                        {
                            if (item is LayoutPanel)
                            {
                                (item as LayoutPanel).Visibility = System.Windows.Visibility.Collapsed;
                                ClearContainerForItem(item);
                                base.DockController.RemovePanel(item as LayoutPanel);

                                if (item.DataContext != null && item.DataContext is DockPanelViewModel)
                                {
                                    (item.DataContext as DockPanelViewModel).IsVisible = false;
                                    if (MessengerInstance != null)
                                    {
                                        var msgRemove = new RemoveLayoutPanelMessages(item.Name);
                                        msgRemove.ViewContent = item;
                                        MessengerInstance.Send<RemoveLayoutPanelMessages>(msgRemove);
                                    }
                                }
                            }
                        }

                        // Loads the chosen arrangement only after the teardown, which recreates
                        // its panels from the text.
                        RestoreLayoutFromStream(stream);

                        // Items are read again after the restore. Every LayoutPanel gets a
                        // CreateLayoutPanelMessages with its name and the panel, whatever its
                        // DataContext, as long as a messenger is set.
                        items = this.GetItems();
                        foreach (var item in items)
                        {
                            if (item is LayoutPanel && MessengerInstance != null)
                            {
                                var msgCreate = new CreateLayoutPanelMessages(item.Name);
                                msgCreate.ViewContent = item;
                                MessengerInstance.Send<CreateLayoutPanelMessages>(msgCreate);
                            }
                        }
                    }));
            }
            }
            finally
            {
                this.EndUpdate();
            }
        }

        #endregion //Public Methods

        #region Properties/Fields

        #region MessengerInstance dependency property

        public Messenger MessengerInstance
        {
            get { return (Messenger)GetValue(MessengerInstanceProperty); }
            set { SetValue(MessengerInstanceProperty, value); }
        }

        /// <summary>
        /// Registered through DependencyPropertyManager with a null default, so no messages are
        /// handled until a messenger is assigned.
        /// </summary>
        public static readonly DependencyProperty MessengerInstanceProperty =
            DependencyPropertyManager.Register("MessengerInstance", typeof(Messenger),
                typeof(DockLayoutManager), new PropertyMetadata(null, OnMessengerInstanceChanged));

        /// <summary>
        /// Moves the subscriptions between messengers. The old one, if any, is unregistered by
        /// passing it explicitly, and the new one, if any, is registered. Assigning null only
        /// unregisters.
        /// </summary>
        protected static void OnMessengerInstanceChanged(DependencyObject dObject, DependencyPropertyChangedEventArgs e)
        {
            var host = (DockLayoutManager)dObject;
            if (e.OldValue != null)
            {
                host.UnRegisterMessages( e.OldValue as IMessenger);
            }
            if (e.NewValue != null)
            {
                host.RegisterMessages();
            }
        }

        #endregion //MessengerInstance dependency property

        #endregion //Properties/Fields
    }
}
