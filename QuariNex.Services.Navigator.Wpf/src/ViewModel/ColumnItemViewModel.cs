/*
 * Wraps one ChildData item from the service as a bindable entry of a column, exposing its name,
 * key and description label, display path, tooltip and icons, and tracking its selection, width
 * and which menu actions it supports. Icons are decoded from the item's image bytes, or loaded
 * from the icon file path, once and then kept frozen. Context menu entries come from the service
 * through Commands.Commands in one of two ways: on a background AsyncCommand whose completion
 * handler shows the menu in the view, or synchronously in CheckIfElementCanOpen, which then opens
 * the item and calls back the view. Children fetched from the service are stored on ColumnItem, so
 * later GetChildren calls reuse them.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Linq;
using System.Windows.Media;
using System.Windows.Media.Imaging;
using QuariNex.Services.Navigator.ServiceDomain;
using QuariNex.Services.Navigator.Wpf.Common;
using QuariNex.Services.Navigator.Wpf.Commands;
using QuariNex.Services.Navigator.Wpf.Model;
using QuariNex.Services.Navigator.Wpf.View;
using System.ServiceModel;

namespace QuariNex.Services.Navigator.Wpf.ViewModel
{
    public class ColumnItemViewModel : ViewModelBase
    {
        #region Private Segment

        /// <summary>
        /// Decoded icons, built on the first read of Icon1 or Icon2 and returned unchanged
        /// afterwards.
        /// </summary>
        private BitmapSource _icon1;
        private BitmapSource _icon2;
        private double _width;
        private bool _isSelected;
        private bool _canOpen;
        private bool _canPrint;
        private bool _canShowProperties;
        /// <summary>
        /// One background command per item; GetContextMenuItems starts no new run while this one is
        /// still executing.
        /// </summary>
        private AsyncCommand contextItemsCmd;

        #endregion

        #region Constructors

        /// <summary>
        /// ColumnItem and ParentColumn stay null here, so ColumnItem must be assigned before any
        /// item property is read, and ColumnIndex cannot be used.
        /// </summary>
        public ColumnItemViewModel(ColumnRepository columnRepository) : base(columnRepository)
        {
            contextItemsCmd = new AsyncCommand(param => GetContextMenu());
        }

        public ColumnItemViewModel(ColumnRepository columnRepository, ChildData columnItem, ColumnViewModel column) : base(columnRepository)
        {
            ColumnItem = columnItem;
            ParentColumn = column;
            contextItemsCmd = new AsyncCommand(param => GetContextMenu());
        }

        #endregion

        #region Public Properties

        public ChildData ColumnItem { get; set; }

        public ColumnViewModel ParentColumn { get; private set; }

        public string Text
        {
            get { return ColumnItem.Name; }
        }

        public string Class
        {
            get { return ColumnItem.Class; }
        }

        public string Key
        {
            get { return ColumnItem.Key; }
        }

        /// <summary>
        /// Example: Key "A12", GroupType "Folder" and Description "Pump" give "A12 - Pump". If Key
        /// is null or, once trimmed, equals GroupType, the Name is used instead. If the Name equals
        /// GroupType exactly, the result is null.
        /// </summary>
        public string KeyDescription
        {
            get
            {
                if (Key != null && Key.Trim() != GroupType.Trim())
                {
                    if (Description == null)
                    {
                        return Key;
                    }
                    else
                    {
                        return Key + " - " + Description;
                    }
                }
                else if (GroupType != ColumnItem.Name)
                {
                    return ColumnItem.Name;
                }
                else
                {
                    return null;
                }
            }
        }

        public string Description
        {
            get { return ColumnItem.Description; }
        }

        public string DocDir
        {
            get { return ColumnItem.Path; }
        }

        public string ParentProjectUrl
        {
            get { return ColumnItem.ParentProjectUrl; }
        }

        public string ObjPath
        {
            get { return ColumnItem.ObjPath; }
        }

        /// <summary>
        /// Strips the parent project's path from the item's path, then drops the last segment and
        /// turns slashes into backslashes. Example: if the paths are "/proj" and "/proj/sub/doc",
        /// the remainder "/sub/doc" has its last slash at 4, giving "\sub". With no parent URL the
        /// result is an empty string. With no slash past index 0, forward slashes are kept.
        /// </summary>
        public string DisplayUrl
        {
            get
            {
                var url = string.Empty;
                if (ParentProjectUrl != null)
                {
                    var parentUrl = GetPathFromUrl(ParentProjectUrl);
                    url = GetPathFromUrl(Url);
                    if (url.StartsWith(parentUrl))
                    {
                        url = url.Substring(parentUrl.Length);
                    }

                    var lastSlash = url.LastIndexOf("/");
                    if (lastSlash > 0)
                    {
                        url = url.Substring(0, lastSlash).Replace("/", "\\");
                    }
                }

                return url;
            }
        }

        /// <summary>
        /// A tooltip that is blank or only whitespace yields null, so the binding shows no tooltip.
        /// </summary>
        public string Tooltip
        {
            get
            {
                return (ColumnItem.Tooltip != null && ColumnItem.Tooltip.Trim() != string.Empty) ? ColumnItem.Tooltip : null;
            }
        }

        public GroupData Group
        {
            get
            {
                return ColumnItem.Group;
            }
        }

        /// <summary>
        /// Empty when the item carries no icon information, which KeyDescription then compares
        /// against the key.
        /// </summary>
        public string GroupType
        {
            get
            {
                if (IconInformation == null)
                {
                    return string.Empty;
                }

                return IconInformation.Description;
            }
        }

        /// <summary>
        /// Notifies only on a real change. The Can* flags below notify on every assignment.
        /// </summary>
        public double Width
        {
            get { return _width; }
            set
            {
                if (_width != value)
                {
                    _width = value;
                    OnPropertyChanged("Width");
                }
            }
        }

        public bool CanOpen
        {
            get { return _canOpen; }
            set
            {
                _canOpen = value;
                OnPropertyChanged("CanOpen");
            }
        }

        public bool CanPrint
        {
            get { return _canPrint; }
            set
            {
                _canPrint = value;
                OnPropertyChanged("CanPrint");
            }
        }

        public bool CanShowProperties
        {
            get { return _canShowProperties; }
            set
            {
                _canShowProperties = value;
                OnPropertyChanged("CanShowProperties");
            }
        }

        /// <summary>
        /// BitmapCacheOption.OnLoad reads all pixels before the stream is disposed. White becomes
        /// transparent, and freezing lets the bitmap be used from other threads. Returns null when
        /// the item has no first image.
        /// </summary>
        public ImageSource Icon1
        {
            get
            {
                if (ColumnItem.Image1 != null)
                {
                    if (_icon1 == null)
                    {
                        using (var memoryStream = new MemoryStream(ColumnItem.Image1.Data))
                        {
                            var srcImage = BitmapFrame.Create(memoryStream, BitmapCreateOptions.None, BitmapCacheOption.OnLoad);
                            _icon1 = Utils.MakeTransparentBitmap(srcImage, Colors.White);
                            if (_icon1.CanFreeze)
                            {
                                _icon1.Freeze();
                            }
                        }
                    }

                    return _icon1;
                }

                return null;
            }
        }

        /// <summary>
        /// Falls back to Icon1 when the item has no second image.
        /// </summary>
        public ImageSource Icon2
        {
            get
            {
                if (ColumnItem.Image2 != null)
                {
                    if (_icon2 == null)
                    {
                        using (var memoryStream = new MemoryStream(ColumnItem.Image2.Data))
                        {
                            var srcImage = BitmapFrame.Create(memoryStream, BitmapCreateOptions.None, BitmapCacheOption.OnLoad);
                            _icon2 = Utils.MakeTransparentBitmap(srcImage, Colors.White);
                            if (_icon2.CanFreeze)
                            {
                                _icon2.Freeze();
                            }
                        }
                    }

                    return _icon2;
                }

                return Icon1;
            }
        }

        /// <summary>
        /// Loaded from the file path in IconInformation.Icon32 only if that file exists. A missing
        /// file is not remembered, so every read checks the disk again.
        /// </summary>
        private BitmapImage _icon32;
        public ImageSource Icon32
        {
            get
            {
                if (_icon32 != null)
                {
                    return _icon32;
                }

                if (IconInformation != null && File.Exists(IconInformation.Icon32))
                {
                    _icon32 = new BitmapImage(new Uri(IconInformation.Icon32));
                    if (_icon32.CanFreeze)
                    {
                        _icon32.Freeze();
                    }

                    return _icon32;
                }

                return null;
            }
        }

        public IconData IconInformation
        {
            get
            {
                return ColumnItem.IconInformation;
            }
        }

        /// <summary>
        /// Writes straight through to ColumnItem, so the flag lives with the service data.
        /// </summary>
        public bool HasChildren
        {
            get { return ColumnItem.HasChildren; }
            set
            {
                ColumnItem.HasChildren = value;
                OnPropertyChanged("HasChildren");
            }
        }

        /// <summary>
        /// AsEnumerable passes a null array through as null, which GetChildren reads as "not
        /// fetched yet". The setter stores a copied array.
        /// </summary>
        public IEnumerable<ChildData> Children
        {
            get
            {
                return ColumnItem.Children.AsEnumerable();
            }

            set
            {
                if (value != null)
                {
                    ColumnItem.Children = value.ToArray();
                }
                else
                {
                    ColumnItem.Children = null;
                }
            }
        }
        
        public string Url
        {
            get { return ColumnItem.Url; }
        }

        /// <summary>
        /// Needs ParentColumn, so it is only usable on items built with the three-argument
        /// constructor.
        /// </summary>
        public int ColumnIndex
        {
            get
            {
                return ParentColumn.ColumnIndex;
            }
        }

        public bool IsSelected
        {
            get
            {
                return _isSelected;
            }

            set
            {
                if (_isSelected != value)
                {
                    _isSelected = value;
                    OnPropertyChanged("IsSelected");
                }
            }
        }

        /// <summary>
        /// Ignores the call while a fetch is running. The completion handler is attached for each
        /// run and detaches itself, so it fires once per run. The view is kept on the command so
        /// the handler can show the menu there.
        /// </summary>
        public void GetContextMenuItems(CALBETOColumnView view)
        {
            if (!contextItemsCmd.IsExecuting)
            {
                contextItemsCmd.View = view;
                contextItemsCmd.RunWorkerCompleted += contextItemsCmd_RunWorkerCompleted;
                contextItemsCmd.Execute(null);
            }
        }

        /// <summary>
        /// Cancels the running background fetch of menu entries.
        /// </summary>
        public void CancelGetContextMenuItems()
        {
            contextItemsCmd.Cancel();
            contextItemsCmd.RunWorkerCompleted -= contextItemsCmd_RunWorkerCompleted;
        }

        /// <summary>
        /// Runs the service call synchronously on the caller's thread, refreshes the Can* flags,
        /// and opens the item only if an Open entry exists. The view callback runs in every case.
        /// Because GetContextMenu never leaves MenuItems null, the flag update always runs.
        /// </summary>
        public void CheckIfElementCanOpen(CALBETOColumnView view)
        {
            GetContextMenu();

            if (MenuItems != null)
            {
                CanOpen = MenuItems.Where(item => item.Id == Constants.OPEN_ID).Any();
                CanPrint = MenuItems.Where(item => item.Id == Constants.PRINT_ID).Any();
                CanShowProperties = MenuItems.Where(item => item.Id == Constants.PROPERTIES_ID).Any();
            }

            if (CanOpen)
            {
                OpenElement();
            }
            view.CallbackForOpenElement(this);
        }
        
        /// <summary>
        /// Holds a deferred Select projection, so each enumeration (each Where/Any check and the
        /// view) builds new MenuViewModel objects.
        /// </summary>
        public IEnumerable<MenuViewModel> MenuItems { get; set; }

        #endregion

        #region BackgroundWorker

        /// <summary>
        /// Detaches first so a later run does not call this twice. Then, only for this item's own
        /// command, it shows the fetched menu in the stored view and sets the action flags from the
        /// entry ids.
        /// </summary>
        private void contextItemsCmd_RunWorkerCompleted(object sender, System.ComponentModel.RunWorkerCompletedEventArgs e)
        {
            var asyncCommand = sender as AsyncCommand;
            contextItemsCmd.RunWorkerCompleted -= contextItemsCmd_RunWorkerCompleted;
            
            if (asyncCommand == contextItemsCmd)
            {
                CALBETOColumnView view = asyncCommand.View as CALBETOColumnView;

                if (view != null)
                {
                    view.ShowContextMenu(this,
                        MenuItems);
                }

                if (MenuItems != null)
                {
                    CanOpen = MenuItems.Where(item => item.Id == Constants.OPEN_ID).Any();
                    CanPrint = MenuItems.Where(item => item.Id == Constants.PRINT_ID).Any();
                    CanShowProperties = MenuItems.Where(item => item.Id == Constants.PROPERTIES_ID).Any();
                }
            }
        }

        #endregion

        #region Private Methods and Functions

        #region ServiceGateway Methods

        /// <summary>
        /// Asks the service for this item's menu by Url. A null result becomes an empty list, so
        /// MenuItems is never null after this.
        /// </summary>
        public void GetContextMenu()
        {
            var result = Commands.Commands.GetContextMenuItems(ColumnRepository.ServiceGateway, Url);
            if (result != null)
            {
                MenuItems = result.Select(p => new MenuViewModel(p, Url, this, ColumnRepository));
            }
            else
            {
                MenuItems = new List<MenuViewModel>();
            }
        }

        /// <summary>
        /// Returns a new ChildData that carries this item's Url and Key, with the cached children
        /// or, if none, children fetched from the service and cached through Children. If the fetch
        /// returns null, nothing is cached and the next call asks the service again.
        /// </summary>
        public ChildData GetChildren()
        {
            ChildData data = null;
            if (Children != null)
            {
                data = new ChildData();
                data.Children = Children.ToArray();
                data.Url = Url;
                data.Name = ColumnItem.Key;
            }
            else
            {
                data = new ChildData();
                data.Url = Url;
                data.Name = ColumnItem.Key;

                var result = Commands.Commands.GetChildren(ColumnRepository.ServiceGateway, Url);
                if (result != null)
                {
                    data.Children = result;
                    Children = result;
                }
            }

            return data;
        }

        public void OpenElement()
        {
            ExecuteMenu(Constants.OPEN_ID);
        }

        public void ExecuteMenu(string id)
        {
            ExecuteMenu(id, null);
        }

        /// <summary>
        /// Sends the item Url, the optional frame URL, the menu id and the repository handle to the
        /// service to carry out the entry.
        /// </summary>
        public void ExecuteMenu(string id, string frameUrl)
        {
            Commands.Commands.ExecuteMenuItem(ColumnRepository.ServiceGateway, Url, frameUrl, id, ColumnRepository.Handle);
        }

        #endregion

        #endregion
    }
}
