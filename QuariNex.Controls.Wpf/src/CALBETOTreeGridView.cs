/*
 * A tree view whose item containers are always TreeListViewItem, so every level gets that class's
 * cascading check state and indentation depth. It also holds a grid column collection that is
 * created the first time it is read, and through IRIBControl it reports its selected item as
 * content and itself as the control.
 */
using System.Windows;
using System.Windows.Controls;
using QuariNex.Controls.Wpf.Interfaces;

namespace QuariNex.Controls.Wpf
{
    /// <summary>
    /// Interaction logic for CALBETOTreeGridView.xaml
    /// </summary>
    public partial class CALBETOTreeGridView : TreeView, IRIBControl
    {
        private GridViewColumnCollection _columns;

        public CALBETOTreeGridView()
        {
            InitializeComponent();
        }

        #region Protected Methods
        protected override DependencyObject GetContainerForItemOverride()
        {
            // Items that are not already TreeListViewItem are wrapped in a new one, so top-level
            // nodes also get check propagation.
            return new TreeListViewItem();
        }

        protected override bool IsItemItsOwnContainerOverride(object item)
        {
            return item is TreeListViewItem;
        }
        #endregion

        public GridViewColumnCollection Columns
        {
            get
            {
                // The collection is created on first access, so this getter never returns null.
                if (this._columns == null)
                {
                    this._columns = new GridViewColumnCollection();
                }
                return this._columns;
            }
        }

        #region IRIBControl Members

        public object ControlContent
        {
            // This is null when no node is selected.
            get { return SelectedItem; }
        }

        public Control CALBETOControl
        {
            get { return this; }
        }

        #endregion

    }
}
