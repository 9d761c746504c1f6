/*
 * Shows a standard MessageBox from any thread and returns the user's choice. Every overload wraps
 * the matching MessageBox.Show call in an action that stores the result in a captured local, runs
 * that action synchronously with Dispatcher.Invoke at Normal priority, and then returns the local.
 * With an owner window, the action runs on the owner's dispatcher and the box is owned by that
 * window. Without one, it runs on Dispatcher.CurrentDispatcher, the calling thread's own
 * dispatcher, and the box has no owner. The overloads differ only in which arguments they forward.
 */
namespace QuariNex.Controls.Wpf
{
    using System;
    using System.Windows;
    using System.Windows.Threading;


    /// <summary>
    /// Provide Asynchronous Functionality to Show MessageBox.
    /// </summary>
    public static class CALBETOMessageBox
    {
        #region Main
        /// <summary>
        /// Show Message Box with the given parameters.
        /// </summary>
        /// <param name="owner">Owner is the parent who owns the message box</param>
        /// <param name="messageBoxText">MessageBox text is the message given to the user</param>
        /// <param name="caption">Caption is the title of the MessageBox</param>
        /// <returns>Message box result is message box enum representing the action of the operator</returns>
        public static MessageBoxResult ShowMessageBox(Window owner, string messageBoxText, string caption)
        {
            // Starts as None and is overwritten inside the action; because Invoke waits for the
            // action to finish, the value read at the end is the one the user chose.
            MessageBoxResult Result = MessageBoxResult.None;
            Action action = new Action(() =>
                {
                    if (owner != null)
                    {
                        // Passing the owner makes the box modal to that window.
                        Result = MessageBox.Show(owner, messageBoxText, caption);
                    }
                    else
                    {
                        // Without an owner, the box is not tied to any window.
                        Result = MessageBox.Show(messageBoxText, caption);
                    }
                });
            // The owner's dispatcher lets a background thread show a box for a window it does not
            // own; the calling thread blocks until the user closes the box.
            if (owner != null)
            {
                owner.Dispatcher.Invoke(DispatcherPriority.Normal, action);
            }
            else
            {
                // CurrentDispatcher belongs to the calling thread and is created if that thread
                // has none, so without an owner the box is shown on the caller's own thread.
                Dispatcher.CurrentDispatcher.Invoke(DispatcherPriority.Normal, action);
            }
            return Result;
        }

        /// <summary>
        /// Show Message Box with the given parameters.
        /// </summary>
        /// <param name="owner">Owner is the parent who owns the message box</param>
        /// <param name="messageBoxText">MessageBox text is the message given to the user</param>
        /// <returns>Message box result is message box enum representing the action of the operator</returns>
        public static MessageBoxResult ShowMessageBox(Window owner, string messageBoxText)
        {
            // Same flow as the overload above, but with no caption argument forwarded to
            // MessageBox.Show.
            MessageBoxResult Result = MessageBoxResult.None;
            Action action = new Action(() =>
                {
                    if (owner != null)
                    {
                        Result = MessageBox.Show(owner, messageBoxText);
                    }
                    else
                    {
                        Result = MessageBox.Show(messageBoxText);
                    }
                });
            if (owner != null)
            {
                owner.Dispatcher.Invoke(DispatcherPriority.Normal, action);
            }
            else
            {
                Dispatcher.CurrentDispatcher.Invoke(DispatcherPriority.Normal, action);
            }
            return Result;
        }

        /// <summary>
        /// Show Message Box with the given parameters.
        /// </summary>
        /// <param name="owner">Owner is the parent who owns the message box</param>
        /// <param name="messageBoxText">MessageBox text is the message given to the user</param>
        /// <param name="caption">Caption is the title of the MessageBox</param>
        /// <param name="button">MessageBox button</param>
        /// <returns>Message box result is message box enum representing the action of the operator</returns>
        public static MessageBoxResult ShowMessageBox(Window owner, string messageBoxText, string caption, MessageBoxButton button)
        {
            // Adds the button set to show; the returned value reports which button closed the box.
            MessageBoxResult Result = MessageBoxResult.None;
            Action action = new Action(() =>
                {
                    if (owner != null)
                    {
                        Result = MessageBox.Show(owner, messageBoxText, caption, button);
                    }
                    else
                    {
                        Result = MessageBox.Show(messageBoxText, caption, button);
                    }
                });
            if (owner != null)
            {
                owner.Dispatcher.Invoke(DispatcherPriority.Normal, action);
            }
            else
            {
                Dispatcher.CurrentDispatcher.Invoke(DispatcherPriority.Normal, action);
            }
            return Result;
        }

        /// <summary>
        /// Show Message Box with the given parameters.
        /// </summary>
        /// <param name="owner">Owner is the parent who owns the message box</param>
        /// <param name="messageBoxText">MessageBox text is the message given to the user</param>
        /// <param name="caption">Caption is the title of the MessageBox</param>
        /// <param name="button">MessageBox button</param>
        /// <param name="icon">Image icon</param>
        /// <returns>Message box result is message box enum representing the action of the operator</returns>
        public static MessageBoxResult ShowMessageBox(Window owner, string messageBoxText, string caption, MessageBoxButton button, MessageBoxImage icon)
        {
            // Adds the icon shown beside the message text; the rest of the flow is unchanged.
            MessageBoxResult Result = MessageBoxResult.None;
            Action action = new Action(() =>
                {
                    if (owner != null)
                    {
                        Result = MessageBox.Show(owner, messageBoxText, caption, button, icon);
                    }
                    else
                    {
                        Result = MessageBox.Show(messageBoxText, caption, button, icon);
                    }
                });
            if (owner != null)
            {
                owner.Dispatcher.Invoke(DispatcherPriority.Normal, action);
            }
            else
            {
                Dispatcher.CurrentDispatcher.Invoke(DispatcherPriority.Normal, action);
            }
            return Result;
        }

        /// <summary>
        /// Show Message Box with the given parameters.
        /// </summary>
        /// <param name="owner">Owner is the parent who owns the message box</param>
        /// <param name="messageBoxText">MessageBox text is the message given to the user</param>
        /// <param name="caption">Caption is the title of the MessageBox</param>
        /// <param name="button">MessageBox button</param>
        /// <param name="icon">Image icon</param>
        /// <param name="defaultResult">Default Result of the button pressed</param>
        /// <returns>Message box result is message box enum representing the action of the operator</returns>
        public static MessageBoxResult ShowMessageBox(Window owner, string messageBoxText, string caption, MessageBoxButton button, MessageBoxImage icon, MessageBoxResult defaultResult)
        {
            // defaultResult is passed to MessageBox.Show, which uses it as the preselected answer.
            MessageBoxResult Result = MessageBoxResult.None;
            Action action = new Action(() =>
                {
                    if (owner != null)
                    {
                        Result = MessageBox.Show(owner, messageBoxText, caption, button, icon, defaultResult);
                    }
                    else
                    {
                        Result = MessageBox.Show(messageBoxText, caption, button, icon, defaultResult);
                    }
                });
            if (owner != null)
            {
                owner.Dispatcher.Invoke(DispatcherPriority.Normal, action);
            }
            else
            {
                Dispatcher.CurrentDispatcher.Invoke(DispatcherPriority.Normal, action);
            }
            return Result;
        }

        /// <summary>
        /// Show Message Box with the given parameters.
        /// </summary>
        /// <param name="owner">Owner is the parent who owns the message box</param>
        /// <param name="messageBoxText">MessageBox text is the message given to the user</param>
        /// <param name="caption">Caption is the title of the MessageBox</param>
        /// <param name="button">MessageBox button</param>
        /// <param name="icon">Image icon</param>
        /// <param name="defaultResult">Default Result of the button pressed</param>
        /// <param name="options">Options are displayed as button; button;icon</param>
        /// <returns>Message box result is message box enum representing the action of the operator</returns>
        public static MessageBoxResult ShowMessageBox(Window owner, string messageBoxText, string caption, MessageBoxButton button, MessageBoxImage icon, MessageBoxResult defaultResult, MessageBoxOptions options)
        {
            // options is forwarded unchanged to both Show forms, with and without an owner.
            MessageBoxResult Result = MessageBoxResult.None;
            Action action = new Action(() =>
                {
                    if (owner != null)
                    {
                        Result = MessageBox.Show(owner, messageBoxText, caption, button, icon, defaultResult, options);
                    }
                    else
                    {
                        Result = MessageBox.Show(messageBoxText, caption, button, icon, defaultResult, options);
                    }
                });
            if (owner != null)
            {
                owner.Dispatcher.Invoke(DispatcherPriority.Normal, action);
            }
            else
            {
                Dispatcher.CurrentDispatcher.Invoke(DispatcherPriority.Normal, action);
            }
            // Returns the captured result, which is final once Invoke has returned.
            return Result;
        }
        #endregion
    }
}
