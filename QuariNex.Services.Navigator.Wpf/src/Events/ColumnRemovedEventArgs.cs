/*
 * Event data holding a single index, RemovedIndex, set once in the constructor and read-only
 * afterwards.
 */
using System;

namespace QuariNex.Services.Navigator.Wpf.Events
{
    public class ColumnRemovedEventArgs : EventArgs
    {
        public ColumnRemovedEventArgs(int removeIndex)
        {
            RemovedIndex = removeIndex;
        }

        public int RemovedIndex { get; private set; }
    }
}
