/*
 * Wraps one context-menu entry from the navigation service for binding. It exposes the entry's
 * fields, builds child view models recursively with the same URL, column item and repository, and
 * decodes the icon lazily. When its command fires, it sends the entry's id to
 * Commands.ExecuteMenuItem through the repository's gateway and window handle.
 */
using QuariNex.Services.Navigator.ServiceDomain;
using QuariNex.Services.Navigator.Wpf.Commands;
using QuariNex.Services.Navigator.Wpf.Common;
using QuariNex.Services.Navigator.Wpf.Model;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Media.Imaging;

namespace QuariNex.Services.Navigator.Wpf.ViewModel
{
    public class MenuViewModel : ViewModelBase
    {        
        private readonly MenuItemData _menuItem;
        private readonly ColumnItemViewModel _columnItem;
        private AsyncCommand _executeMenu;        

        public MenuViewModel(MenuItemData menuItem, string url, ColumnItemViewModel columnItem, ColumnRepository columnRepository)
            : base(columnRepository)
        {
            if (menuItem == null)
            {
                throw new ArgumentNullException("menuItem");
            }

            _menuItem = menuItem;
            _columnItem = columnItem;
            // Children receive this Url rather than one of their own, so every entry in the menu
            // tree executes against the same navigator path.
            Url = url;

            // A leaf entry leaves MenuItems null rather than empty.
            if (menuItem.Items != null && menuItem.Items.Length > 0)
            {
                // Select is deferred and its result is stored as is, so a new set of child view
                // models is built each time MenuItems is enumerated.
                MenuItems = menuItem.Items.Select(p => new MenuViewModel(p, Url, _columnItem, ColumnRepository));
            }
        }

        public string Url { get; set; }
        public string FrameUrl { get { return _menuItem.FrameUrl; } }
        public string Text { get { return _menuItem.Name; } }
        public IEnumerable<MenuViewModel> MenuItems { get; private set; }
        public string Id { get { return _menuItem.Id; } }
        public string ShortCut { get { return _menuItem.ShortCut; } }
        public byte State { get { return _menuItem.State; } }
        public string Tooltip 
        {
            get
            {
                // A tooltip of only whitespace becomes null; any other tooltip is returned
                // untrimmed.
                return (_menuItem.Tooltip == null || string.IsNullOrEmpty(_menuItem.Tooltip.Trim()))? null: _menuItem.Tooltip;
            }
        }
        private System.Windows.Controls.Image icon;        
        public ImageSource Icon
        {
            get
            {
                // Without Image1 the getter returns null every time and caches nothing.
                if(_menuItem.Image1 != null)
                {
                    // The decoded icon is kept in the Source of an Image object, so decoding
                    // happens only on the first read.
                    if(icon == null)
                    {
                        icon = new System.Windows.Controls.Image();

                        using(MemoryStream stream = new MemoryStream(_menuItem.Image1.Data))
                        {
                            // OnLoad reads all pixels immediately, which is needed because the
                            // stream is disposed when the using block ends.
                            BitmapSource finalBmp = BitmapFrame.Create(stream, BitmapCreateOptions.None, BitmapCacheOption.OnLoad);
                            icon.Source = Utils.MakeTransparentBitmap(finalBmp, System.Windows.Media.Colors.White);
                        }

                    }

                    return icon.Source;
                }

                return null;
            }
        }
        public bool Seperator { get { return _menuItem.Seperator; } }
        public IEnumerable<MenuItemData> Items { get { return _menuItem.Items.AsEnumerable(); } }
        public bool Disabled { get { return _menuItem.Disabled; } }
        public bool Checked { get { return _menuItem.Checked; } }
        public bool RadioChecked { get { return _menuItem.RadioChecked; } }
        
        public ICommand ExecuteMenuCommand
        {
            get
            {
                if (_executeMenu == null)
                {
                    // The command is created once and reused, and its parameter is ignored.
                    _executeMenu = new AsyncCommand(param => ExecuteMenu());
                }

                return _executeMenu;
            }
        }

        private void ExecuteMenu()
        {
            // For these two command ids only, the repository is flagged as awaiting a refresh
            // before the command is sent, so the flag is already set when the call returns.
            if (Id == "33178" || Id == "33053")
            {
                ColumnRepository.AwaitingRefresh = true;
            }

            // The repository's Handle is passed as the owner window for whatever the command
            // opens.
            Commands.Commands.ExecuteMenuItem(ColumnRepository.ServiceGateway, Url, FrameUrl, Id, ColumnRepository.Handle);
        }
    }
}
