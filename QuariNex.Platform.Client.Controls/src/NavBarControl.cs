/*
 * Gives a navigation side bar two commands that open or close every group at once. Each command's
 * getter builds a RelayCommand on first read and caches it in a field, so repeated reads and
 * bindings get the same instance. Running a command calls ExpandAll or CollapseAll, which walk
 * Groups and set each group's IsExpanded flag.
 */
using System.Collections.Generic;
using QuariNex.Platform.Client.Common;
using QuariNex.Platform.Client.Core;
using DevExpress.Xpf.NavBar;
using System.Collections;

namespace QuariNex.Platform.Client.Controls
{
    [QuariNex.Controls.Common.ToolboxBrowsable]
    public class NavBarControl : QuariNex.Controls.NavBarControl, INavBarControl
    {
        /// <summary>
        /// Null until ExpandCommand is first read; the collapse field works the same way for
        /// CollapseCommand.
        /// </summary>
        IRelayCommand _expandCommand;
        IRelayCommand _collapseCommand;

        public NavBarControl()
        {

        }

        public IRelayCommand ExpandCommand
        {
            get
            {
                if (_expandCommand == null)
                {
                    _expandCommand = new RelayCommand(() =>
                    {
                        ExpandAll();
                    });
                }
                return _expandCommand;
            }
        }

        public IRelayCommand CollapseCommand
        {
            get
            {
                if (_collapseCommand == null)
                {
                    _collapseCommand = new RelayCommand(() =>
                    {
                        CollapseAll();
                    });
                }
                return _collapseCommand;
            }
        }

        public void ExpandAll()
        {

            // Sets each group in Groups in turn; with no groups the loop does nothing and no error
            // occurs.
            foreach (var g in this.Groups)
            {
                g.IsExpanded = true;                
            }
        }

        public void CollapseAll()
        {
            foreach (var g in this.Groups)
            {
                g.IsExpanded = false;
            }
        }

        public IEnumerable NavBarGroups
        {
            get;
            set;
        }
    }

}
