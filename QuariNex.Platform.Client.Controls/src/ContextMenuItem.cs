/*
 * A menu item that sets itself up on Loaded from a ribbon command registered under CommandId in
 * the enclosing frame. It walks up from itself to the nearest IFrame, jumping from a ContextMenu
 * to the element it was opened on. It then copies the command's icon, label, check mode and
 * tooltip. For checkable commands it binds IsChecked to the matching ribbon check item.
 */
using System;
using System.Windows.Controls;
using System.Windows;
using System.Windows.Media;
using QuariNex.Platform.Client.Core;
using DevExpress.Xpf.Bars;
using System.Windows.Data;
using QuariNex.Platform.Client.Common;

namespace QuariNex.Platform.Client.Controls
{
    public class ContextMenuItem : MenuItem
    {
        #region class memebers 
        private string _commandId;

        #endregion
        #region Constructors

        public ContextMenuItem()
        {
            // Setup waits for Loaded because before that the item has no visual parent, so the
            // frame search would end at null.
            this.Loaded += (object sender, RoutedEventArgs e) =>
            {
                InitializeFromRibbon();
            };
        }
        #endregion

        protected void InitializeFromRibbon()
        {
            IFrame Frame = FindParentFrame();

            if (Frame!=null) {
            RibbonCommand cmd = Frame.GetRibbonCommand(_commandId) as  RibbonCommand;
            if (cmd != null)
            {
                this.Command = cmd;

                if (cmd.CmdCommand.SmallImageSource != null)
                {
                    // The icon is fixed at 16 by 16 whatever the size of the source image.
                    Icon = new Image
                    {
                        Source = cmd.CmdCommand.SmallImageSource,
                        SnapsToDevicePixels = true,
                        Height = 16,
                        Width = 16
                    };
                }

                this.Header = cmd.CmdCommand.LabelTitle;
                this.IsCheckable = cmd.CmdCommand.IsCheckCmd;
                this.ToolTip = cmd.CmdCommand.ToolTipDescription;

                if (this.IsCheckable)
                {
                    BarCheckItem command = RibbonHelper.GetRibbonElementByKey(Frame, _commandId) as BarCheckItem;
                    if (command != null)
                    {
                        // The binding reads IsChecked from the ribbon check item, so the menu item
                        // shows the same checked state as the ribbon.
                        SetBinding(ContextMenuItem.IsCheckedProperty, new Binding("IsChecked")
                        {
                            Source = command
                        });
                    }
                }
            }
            }
        }
        #region Private methods
        private IFrame FindParentFrame()
        { 
            DependencyObject parent = this;
            try
            {
                // The walk stops at the first IFrame or at a null parent. Any exception during the
                // walk ends the search with no frame, and InitializeFromRibbon then does nothing.
                while (parent != null && !(parent is IFrame))
                {
                    // A context menu lives in its own popup tree with no visual parent leading
                    // back to the page. The search therefore continues from PlacementTarget, the
                    // element the menu was opened on.
                    if (parent is ContextMenu)
                        parent = (parent as ContextMenu).PlacementTarget;
                    else
                        parent = VisualTreeHelper.GetParent(parent);
                }
            }
            catch (Exception)
            {
                parent = null;
            }

            return parent as IFrame;
        }


        #endregion

    #region Public members

        public string CommandId
        {
            get { return _commandId; }
            set { _commandId = value; }
        }

    #endregion


        private void OnLoaded(object sender, RoutedEventArgs e)
        {
            InitializeFromRibbon();
        }
        
    }


}
