/*
 * Shows the wait cursor while an instance is alive, typically inside a using block. Dispose
 * restores the override cursor that was active before, so nested instances restore correctly when
 * disposed in reverse order.
 */
using System;
using System.Windows;
using System.Windows.Input;

namespace QuariNex.Controls.Wpf
{
    public class WaitCursor : IDisposable
    {
        private Cursor _previousCursor;
        public WaitCursor()
        {
            _previousCursor = Mouse.OverrideCursor;
            Mouse.OverrideCursor = Cursors.Wait;
        }

        public void Dispose()
        {
            Mouse.OverrideCursor = _previousCursor;
        }
    }
}
