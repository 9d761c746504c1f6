/*
 * Extends the shared grid so its column layout can be saved and restored per LayoutKey through a
 * messenger, and so view models can drive editing, row navigation and focus by sending messages.
 * Assigning MessengerInstance registers the message handlers on the new messenger and removes them
 * from the old one. On load the grid asks the messenger for stored settings and restores the
 * GRIDLAYOUT element whose key matches, falling back to the layout captured at initialization. On
 * a SaveGridSettingsMessage it appends its own element to the settings string. Right clicks build
 * a row context menu, and new rows are routed to the data context's add command.
 */
using System;
using System.Linq;
using System.Text;
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using DevExpress.Xpf.Grid;
using QuariNex.Platform.Client.ViewModels;
using DevExpress.Xpf.Editors;
using DevExpress.Xpf.Utils;
using System.IO;
using QuariNex.Controls.Common;
using DevExpress.Xpf.Grid.Native;
using DevExpress.Xpf.Editors.Settings;
using QuariNex.Platform.Client.Core;
using System.Xml;
using System.Windows.Input;
using QuariNex.Platform.Client.Common;
using DevExpress.Xpf.Bars;

namespace QuariNex.Platform.Client.Controls
{
    /// <summary>
    /// Grids that share one messenger each register for SaveGridSettingsMessage and append with +=,
    /// so a single message can gather one GRIDLAYOUT element per keyed grid, which LoadLayout later
    /// searches by key.
    /// </summary>
    [ToolboxBrowsable]
    public class GridControl : QuariNex.Controls.GridControl
    {
        #region Properties

        public GridControl()
        {
        }

        /// <summary>
        /// Captures the layout produced by markup, before any stored layout is applied, as a string
        /// in DefaultLayout. LoadLayout falls back to it when no settings come back.
        /// </summary>
        protected override void OnInitialized(EventArgs e)
        {
            base.OnInitialized(e);

            MemoryStream ms = new MemoryStream();
            this.SaveLayoutToStream(ms);

            StreamReader sr = new StreamReader(ms);
            // SaveLayoutToStream leaves the position at the end of what it wrote. Seeking back to
            // zero is what lets ReadToEnd return the layout rather than nothing.
            ms.Seek(0, SeekOrigin.Begin);
            DefaultLayout = sr.ReadToEnd();
            sr.Close();
            ms.Close();
        }

        /// <summary>
        /// Name of the layout attribute that keeps whether the fixed total summary is shown (the
        /// layout names of XMLAttributes have none for it).
        /// </summary>
        private const string FixedTotalSummaryAttribute = "FIXEDTOTALSUMMARY";

        /// <summary>
        /// Set once in OnInitialized and read only by LoadLayout. It stays null until OnInitialized
        /// has run.
        /// </summary>
        private string DefaultLayout
        {
            get;
            set;
        }

        /// <summary>
        /// Each change runs OnMessengerInstanceChanged, which unregisters this grid's handlers from
        /// the old messenger and registers them on the new one. Setting null only unregisters.
        /// </summary>
        [Category("Data")]
        [DevExpress.Xpf.Grid.Native.CloneDetailMode(DevExpress.Xpf.Grid.Native.CloneDetailMode.Skip)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [Bindable(true)]
        public IMessenger MessengerInstance
        {
            get { return (IMessenger)GetValue(MessengerInstanceProperty); }
            set { SetValue(MessengerInstanceProperty, value); }
        }

        public static readonly DependencyProperty MessengerInstanceProperty =
            DependencyPropertyManager.Register("MessengerInstance",
                typeof(IMessenger),
                typeof(GridControl),
                new PropertyMetadata(null, new PropertyChangedCallback(OnMessengerInstanceChanged)));

        /// <summary>
        /// Selects which GRIDLAYOUT element this grid reads and writes. With the default empty
        /// string, the grid neither requests a stored layout on load nor contributes one when
        /// settings are saved.
        /// </summary>
        public string LayoutKey
        {
            get { return (string)GetValue(LayoutKeyProperty); }
            set { SetValue(LayoutKeyProperty, value); }
        }

        public static readonly DependencyProperty LayoutKeyProperty =
            DependencyPropertyManager.Register("LayoutKey",
                typeof(string),
                typeof(GridControl),
                new PropertyMetadata(string.Empty));

        /// <summary>
        /// Defaults to true. When false, CreateNewRow does nothing at all: no view model add
        /// command runs and the base implementation is not called.
        /// </summary>
        public bool AllowAddOnTab
        {
            get { return (bool)GetValue(AllowAddOnTabProperty); }
            set { SetValue(AllowAddOnTabProperty, value); }
        }

        public static readonly DependencyProperty AllowAddOnTabProperty =
            DependencyPropertyManager.Register("AllowAddOnTab",
                typeof(bool),
                typeof(GridControl),
                new PropertyMetadata(true));

        #endregion

        #region Methods

        protected override void OnPreviewMouseLeftButtonDown(System.Windows.Input.MouseButtonEventArgs e)
        {
            base.OnPreviewMouseLeftButtonDown(e);
        }

        /// <summary>
        /// Restores from a string holding zero or more GRIDLAYOUT elements as written by
        /// OnSaveLayoutSettingsMessage. For example, with elements keyed A then B and LayoutKey B,
        /// the first element is skipped and the text of the second is restored; only the first
        /// match is used. A null or empty config restores DefaultLayout instead. A non-empty config
        /// with no matching key leaves the current layout as it is.
        /// </summary>
        private void LoadLayout(string config)
        {
            if (!string.IsNullOrEmpty(config))
            {
                XmlReaderSettings settings = new XmlReaderSettings();
                // Fragment conformance lets the reader accept several top-level GRIDLAYOUT
                // elements side by side, since the concatenated settings have no single root.
                settings.ConformanceLevel = ConformanceLevel.Fragment;

                using (StringReader strReader = new StringReader(config))
                using (XmlReader customerReader = XmlReader.Create(strReader, settings))
                {
                    while (customerReader.Read())
                    {
                        // Enum member names supply the element and attribute names, matching what
                        // OnSaveLayoutSettingsMessage writes. The key comparison is ordinal and
                        // case-sensitive.
                        if (customerReader.Name == XMLAttributes.GRIDLAYOUT.ToString() &&
                            customerReader.NodeType == XmlNodeType.Element &&
                            customerReader.GetAttribute(XMLAttributes.LAYOUTKEY.ToString()) == LayoutKey)
                        {
                            // The attribute is optional. bool.Parse accepts the True or False text
                            // written on save, in any case, and throws FormatException on other
                            // text.
                            if (this.View != null && !string.IsNullOrEmpty(customerReader.GetAttribute(FixedTotalSummaryAttribute)))
                            {
                                this.View.ShowFixedTotalSummary = bool.Parse(customerReader.GetAttribute(FixedTotalSummaryAttribute));
                            }

                            // Moves to the element's content. The layout XML was written as
                            // escaped text, so Value returns it unescaped. When the next node
                            // carries no value, such as an end tag, the search stops without
                            // restoring anything.
                            customerReader.Read();

                            if (!customerReader.HasValue)
                            {
                                break;
                            }

                            // Flush pushes the written text into the stream and Seek rewinds it;
                            // without both, RestoreLayoutFromStream would read nothing.
                            MemoryStream ms = new MemoryStream();
                            StreamWriter sw = new StreamWriter(ms);
                            sw.Write(customerReader.Value);
                            sw.Flush();
                            ms.Seek(0, SeekOrigin.Begin);
                            this.RestoreLayoutFromStream(ms);
                            break;
                        }
                    }

                    customerReader.Close();
                }
            }
            else if (!string.IsNullOrEmpty(DefaultLayout))
            {
                // Reached only when config is null or empty. It reapplies the layout captured in
                // OnInitialized, so the grid returns to its markup layout.
                MemoryStream ms = new MemoryStream();
                StreamWriter sw = new StreamWriter(ms);
                sw.Write(DefaultLayout);
                sw.Flush();
                ms.Seek(0, SeekOrigin.Begin);
                this.RestoreLayoutFromStream(ms);
            }
        }

        /// <summary>
        /// Registers the same ten handlers that UnRegisterMessages(IMessenger) removes, and the two
        /// lists must stay in step, also in overrides. It reads MessengerInstance, which already
        /// holds the new value when the property-changed callback calls this.
        /// </summary>
        protected virtual void RegisterMessages()
        {
            MessengerInstance.Register<SetCurrentColumnMessage>(this, SetCurrentColumn);
            MessengerInstance.Register<ShowEditorMessage>(this, ShowEditor);
            MessengerInstance.Register<CommitEditingMessage>(this, CommitEditing);
            MessengerInstance.Register<HasValidationErrorMessage>(this, HasValidationError);
            MessengerInstance.Register<GetMoveFirstRowCommandMessage>(this, GetMoveFirstRowCommand);
            MessengerInstance.Register<GetMovePrevRowCommandMessage>(this, GetMovePrevRowCommand);
            MessengerInstance.Register<GetMoveNextRowCommandMessage>(this, GetMoveNextRowCommand);
            MessengerInstance.Register<GetMoveLastRowCommandMessage>(this, GetMoveLastRowCommand);
            MessengerInstance.Register<SaveGridSettingsMessage>(this, OnSaveGridSettingsMessage);

            MessengerInstance.Register<FocusGridCommandMessage>(this, OnFocusGridMessage);
        }

        /// <summary>
        /// Gives keyboard focus to the grid control itself, inside DispatcherHelper.CheckInvokeOnUI
        /// like every handler here.
        /// </summary>
        private void OnFocusGridMessage(FocusGridCommandMessage obj)
        {
            DispatcherHelper.CheckInvokeOnUI(() => { this.Focus(); });
        }

        /// <summary>
        /// On a right click over a data row (TableView) or a row indicator (TreeListView), this
        /// attaches a popup menu built from the view's RowCellMenuCustomizations. It does so only
        /// when no DX context menu is attached yet, so the menu is built once and later changes to
        /// the customizations are not copied. Other view types and hit areas get only the base
        /// handling, which runs after the menu is attached.
        /// </summary>
        protected override void OnMouseRightButtonDown(MouseButtonEventArgs e)
        {
            if (View is TableView)
            {
                TableViewHitInfo hitInfo= ((TableView)View).CalcHitInfo((e.OriginalSource as DependencyObject));
                if (hitInfo != null && hitInfo.HitTest == TableViewHitTest.Row)
                {
                    if (BarManager.GetDXContextMenu(this) == null)
                    {
                        PopupMenu popupMenu = new PopupMenu();
                        popupMenu.StaysOpen = false;

                        foreach (var item in ((TableView)View).RowCellMenuCustomizations)
                        {
                            // Only BarButtonItemLink entries are copied. Each copy is a new link
                            // referring to the bar item by BarItemName, and the exact type test
                            // keeps a BarSubItemLink as a sub-item link while every other type
                            // becomes a plain button link.
                            if (item is BarButtonItemLink)
                            {
                                var barItem = item as BarButtonItemLink;

                                if (barItem.GetType() == typeof(BarSubItemLink))
                                {
                                    popupMenu.ItemLinks.Add(new BarSubItemLink() { BarItemName = barItem.BarItemName });
                                }
                                else
                                {
                                    popupMenu.ItemLinks.Add(new BarButtonItemLink() { BarItemName = barItem.BarItemName });
                                }
                            }
                        }

                        BarManager.SetDXContextMenu(this, popupMenu);
                    }
                }
            }
            else if (View is TreeListView)
            {
                var hitInfo = ((TreeListView)View).CalcHitInfo(e.OriginalSource as DependencyObject);
                // The tree list uses the row indicator as its trigger area instead of row cells.
                // The menu itself is built the same way as for the table view.
                if (hitInfo != null && hitInfo.HitTest == DevExpress.Xpf.Grid.TreeList.TreeListViewHitTest.RowIndicator)
                {
                    if (BarManager.GetDXContextMenu(this) == null)
                    {
                        PopupMenu popupMenu = new PopupMenu();
                        popupMenu.StaysOpen = false;

                        foreach (var item in ((TreeListView)View).RowCellMenuCustomizations)
                        {
                            if (item is BarButtonItemLink)
                            {
                                var barItem = item as BarButtonItemLink;

                                if (barItem.GetType() == typeof(BarSubItemLink))
                                {
                                    popupMenu.ItemLinks.Add(new BarSubItemLink() { BarItemName = barItem.BarItemName });
                                }
                                else
                                {
                                    popupMenu.ItemLinks.Add(new BarButtonItemLink() { BarItemName = barItem.BarItemName });
                                }
                            }
                        }

                        BarManager.SetDXContextMenu(this, popupMenu);
                    }
                }
            }

            base.OnMouseRightButtonDown(e);
        }

        /// <summary>
        /// Appends rather than assigns, so several grids answering one message leave their elements
        /// concatenated in Settings. A null Settings counts as empty in string concatenation.
        /// </summary>
        private void OnSaveGridSettingsMessage(SaveGridSettingsMessage obj)
        {
            obj.Settings += OnSaveLayoutSettingsMessage();
        }

        /// <summary>
        /// Serializes this grid as one GRIDLAYOUT element, or returns an empty string when
        /// LayoutKey is empty. For example, with key Orders and the fixed total summary shown, the
        /// element has LAYOUTKEY Orders and FIXEDTOTALSUMMARY True. Its text is the grid's own
        /// layout XML, which WriteString escapes so LoadLayout reads it back as a single text
        /// value.
        /// </summary>
        private string OnSaveLayoutSettingsMessage()
        {
            string res = string.Empty;

            if (!string.IsNullOrEmpty(LayoutKey))
            {
                StringBuilder builder = new StringBuilder();
                XmlWriterSettings settings = new XmlWriterSettings();
                // Omitting the XML declaration and using fragment conformance let elements from
                // several grids be concatenated and then parsed as one fragment by LoadLayout.
                settings.OmitXmlDeclaration = true;
                settings.ConformanceLevel = ConformanceLevel.Fragment;
                settings.CloseOutput = false;

                using (XmlWriter w = XmlWriter.Create(builder, settings))
                {
                    w.WriteStartElement(XMLAttributes.GRIDLAYOUT.ToString());
                    w.WriteAttributeString(XMLAttributes.LAYOUTKEY.ToString(), LayoutKey);

                    // With no view the attribute is left out, and LoadLayout then leaves
                    // ShowFixedTotalSummary unchanged.
                    if (this.View != null)
                    {
                        w.WriteAttributeString(FixedTotalSummaryAttribute, this.View.ShowFixedTotalSummary.ToString());
                    }

                    MemoryStream ms = new MemoryStream();
                    this.SaveLayoutToStream(ms);
                    StreamReader sr = new StreamReader(ms);
                    // Rewinds after SaveLayoutToStream so that ReadToEnd returns the written
                    // layout.
                    ms.Seek(0, SeekOrigin.Begin);
                    w.WriteString(sr.ReadToEnd());
                    w.WriteEndElement();
                    w.Flush();
                }

                res += builder.ToString();
            }

            return res;
        }

        /// <summary>
        /// Removes the handlers from the messenger currently in the property. Use the overload when
        /// the property already holds a different messenger.
        /// </summary>
        protected virtual void UnRegisterMessages()
        {
            UnRegisterMessages(MessengerInstance);
        }

        /// <summary>
        /// Takes the messenger explicitly because OnMessengerInstanceChanged must unregister from
        /// the old value after the property already holds the new one. A null messenger is ignored.
        /// </summary>
        protected virtual void UnRegisterMessages(IMessenger messenger)
        {
            if (messenger != null)
            {
                messenger.Unregister<SetCurrentColumnMessage>(this, SetCurrentColumn);
                messenger.Unregister<ShowEditorMessage>(this, ShowEditor);
                messenger.Unregister<CommitEditingMessage>(this, CommitEditing);
                messenger.Unregister<HasValidationErrorMessage>(this, HasValidationError);
                messenger.Unregister<GetMoveFirstRowCommandMessage>(this, GetMoveFirstRowCommand);
                messenger.Unregister<GetMovePrevRowCommandMessage>(this, GetMovePrevRowCommand);
                messenger.Unregister<GetMoveNextRowCommandMessage>(this, GetMoveNextRowCommand);
                messenger.Unregister<GetMoveLastRowCommandMessage>(this, GetMoveLastRowCommand);
                messenger.Unregister<SaveGridSettingsMessage>(this, OnSaveGridSettingsMessage);

                messenger.Unregister<FocusGridCommandMessage>(this, OnFocusGridMessage);
            }
        }

        protected virtual void SetCurrentColumn(SetCurrentColumnMessage msg)
        {
            DispatcherHelper.CheckInvokeOnUI(() =>
                {
                    this.SetCurrentColumn(msg.Content);
                });
        }

        protected virtual void ShowEditor(ShowEditorMessage msg)
        {
            DispatcherHelper.CheckInvokeOnUI(() =>
                {
                    this.ShowEditor();
                });
        }

        /// <summary>
        /// Stores the outcome of committing the active editor in msg.Result. With no view, Result
        /// keeps whatever the sender put there. The sender sees the value after Send only if this
        /// delegate has run by then.
        /// </summary>
        protected virtual void CommitEditing(CommitEditingMessage msg)
        {
            DispatcherHelper.CheckInvokeOnUI(() =>
                {
                    if (this.View != null)
                    {
                        msg.Result = this.View.CommitEditing();
                    }
                });
        }

        /// <summary>
        /// Same pattern as CommitEditing: Result takes the view's HasValidationError, or is left
        /// untouched when there is no view.
        /// </summary>
        protected virtual void HasValidationError(HasValidationErrorMessage msg)
        {
            DispatcherHelper.CheckInvokeOnUI(() =>
                {
                    if (this.View != null)
                    {
                        msg.Result = this.View.HasValidationError;
                    }
                });
        }

        /// <summary>
        /// Hands the view's MoveFirstRow command back through msg.Command. Command stays as sent
        /// when the view or its command set is missing, and the next three handlers follow the same
        /// pattern for next, previous and last row.
        /// </summary>
        protected virtual void GetMoveFirstRowCommand(GetMoveFirstRowCommandMessage msg)
        {
            DispatcherHelper.CheckInvokeOnUI(() =>
                {
                    if (this.View != null && this.View.Commands != null)
                    {
                        msg.Command = this.View.Commands.MoveFirstRow;
                    }
                });
        }

        protected virtual void GetMoveNextRowCommand(GetMoveNextRowCommandMessage msg)
        {
            DispatcherHelper.CheckInvokeOnUI(() =>
                {
                    if (this.View != null && this.View.Commands != null)
                    {
                        msg.Command = this.View.Commands.MoveNextRow;
                    }
                });
        }

        protected virtual void GetMovePrevRowCommand(GetMovePrevRowCommandMessage msg)
        {
            DispatcherHelper.CheckInvokeOnUI(() =>
                {
                    if (this.View != null && this.View.Commands != null)
                    {
                        msg.Command = this.View.Commands.MovePrevRow;
                    }
                });
        }

        protected virtual void GetMoveLastRowCommand(GetMoveLastRowCommandMessage msg)
        {
            DispatcherHelper.CheckInvokeOnUI(() =>
                {
                    if (this.View != null && this.View.Commands != null)
                    {
                        msg.Command = this.View.Commands.MoveLastRow;
                    }
                });
        }

        /// <summary>
        /// Unregisters from the old messenger before registering on the new one, so replacing the
        /// messenger leaves no handlers on both. A null new value leaves the grid registered
        /// nowhere.
        /// </summary>
        protected static void OnMessengerInstanceChanged(DependencyObject dObject, DependencyPropertyChangedEventArgs e)
        {
            GridControl gridControl = (GridControl)dObject;
            if (e.OldValue != null)
            {
                gridControl.UnRegisterMessages(e.OldValue as IMessenger);
            }
            if (e.NewValue != null)
            {
                gridControl.RegisterMessages();
            }
        }

        protected override void OnPreviewKeyDown(KeyEventArgs e)
        {
            base.OnPreviewKeyDown(e);
        }

        /// <summary>
        /// Publishes every key-up on the library's default Messenger, not on MessengerInstance, as
        /// a GenericMessage of KeyEventArgs with this grid as sender. It does so before the base
        /// handling runs, so recipients get keys from all such grids and can tell them apart by
        /// sender.
        /// </summary>
        protected override void OnKeyUp(KeyEventArgs e)
        {
            GalaSoft.MvvmLight.Messaging.Messenger.Default.Send<GalaSoft.MvvmLight.Messaging.GenericMessage<KeyEventArgs>>(new GalaSoft.MvvmLight.Messaging.GenericMessage<KeyEventArgs>(this, e));
            base.OnKeyUp(e);
        }

        /// <summary>
        /// Stored settings are requested only when both LayoutKey and MessengerInstance are set.
        /// LoadLayout reads msg.Settings right after Send, so settings apply only if a recipient
        /// filled them during Send; if they are null or empty, DefaultLayout is restored.
        /// </summary>
        protected override void OnLoaded(object sender, RoutedEventArgs e)
        {
            base.OnLoaded(sender, e);

            if (!string.IsNullOrEmpty(LayoutKey) && MessengerInstance != null)
            {
                GetGridLayoutMessage msg = new GetGridLayoutMessage();
                MessengerInstance.Send(msg);
                LoadLayout(msg.Settings);
            }
        }

        /// <summary>
        /// Tries the data context's add logic in a fixed order: an UpdateGridViewModelBase
        /// AddCommand that can execute, then an UpdateListViewModelBase AddCommand, then a
        /// ContainerViewModelBase command with id ID_ADD. An UpdateGridViewModelBase whose command
        /// cannot execute falls through to the later checks.
        /// </summary>
        protected override void CreateNewRow()
        {
            if (AllowAddOnTab)
            {
                UpdateGridViewModelBase model = this.DataContext as UpdateGridViewModelBase;

                // Wenn vom Viewmodel unterstützt, AddCommand aufrufen!
                if (model != null && model.AddCommand.CanExecute(this))
                {
                    model.AddCommand.Execute(this);
                }
                else if (this.DataContext is UpdateListViewModelBase)
                {
                    if (((UpdateListViewModelBase)this.DataContext).AddCommand.CanExecute(this))
                    {
                        ((UpdateListViewModelBase)this.DataContext).AddCommand.Execute(this);
                    }
                }
                else
                {
                    // Nächster Versuch per ID zu finden.
                    // Zuerst suchen wir nach einem Container --> ContainerViewModelBase
                    var container = this.DataContext as ContainerViewModelBase;

                    // Container gefunden?
                    if (container != null)
                    {
                        // Kommando anlegen
                        var canExecuteMessage = new CanExecuteMessage() { CommandId = "ID_ADD" };

                        // Prüfen ob Kommando mit der Id verfügbar ist
                        container.OnCanExecute(canExecuteMessage);

                        // Im positiven Fall ausführen
                        if (canExecuteMessage.CanExecute)
                        {
                            container.OnExecute(new ExecuteMessage() { CommandId = "ID_ADD" });
                        }
                    }
                }

                // The base row creation runs after whichever path was taken, including when no
                // view model matched or none could execute.
                base.CreateNewRow();
            }
        }

        #endregion
    }
}
