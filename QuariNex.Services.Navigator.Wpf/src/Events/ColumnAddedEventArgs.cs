/*
 * Carries the service data of a newly added column to ColumnAdded handlers, such as the one in
 * AllColumnsViewModel.
 */
using System;
using QuariNex.Services.Navigator.ServiceDomain;

namespace QuariNex.Services.Navigator.Wpf.Events
{
    public class ColumnAddedEventArgs : EventArgs
    {
        public ColumnAddedEventArgs(ChildData newColumn)
        {
            NewColumn = newColumn;
        }

        public ChildData NewColumn { get; private set; }
    }
}
