/*
 * Immutable event data carrying the visual state a control left, the state it entered, and the
 * control itself; the constructor is internal, so other assemblies cannot create instances through
 * it.
 */
using System;
using System.Windows;
using System.Windows.Controls;

namespace QuariNex.Controls.Wpf
{
    public sealed class VisualStateChangedEventArgs : EventArgs
    {
        private VisualState _oldState;
        private VisualState _newState;
        private Control _control;

        /// <summary>
        /// Values are stored exactly as passed, with no checks.
        /// </summary>
        internal VisualStateChangedEventArgs(VisualState oldState, VisualState newState, Control control)
        {
            _oldState = oldState;
            _newState = newState;
            _control = control;
        }

        /// <summary>
        /// OldState
        /// </summary>
        public VisualState OldState
        {
            get { return _oldState; }
        }

        /// <summary>
        /// NewState
        /// </summary>
        public VisualState NewState
        {
            get { return _newState; }
        }

        /// <summary>
        /// Control
        /// </summary>
        public Control Control
        {
            get { return _control; }
        }

    }
}
