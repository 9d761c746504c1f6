using System;
using System.Threading;
using System.Windows.Threading;

namespace QuariNex.Platform.Client.Common
{
    /// <summary>
    /// Runs actions on the UI thread; without a UI dispatcher (headless) actions run on the calling thread.
    /// </summary>
    public static class DispatcherHelper
    {
        public static Dispatcher UIDispatcher { get; private set; }

        public static void Initialize()
        {
            // only where a WPF dispatcher runs this thread (the program); headless, e.g. in tests, there is none
            if (UIDispatcher == null && SynchronizationContext.Current is DispatcherSynchronizationContext)
            {
                UIDispatcher = Dispatcher.CurrentDispatcher;
                GalaSoft.MvvmLight.Threading.DispatcherHelper.Initialize();
            }
        }

        /// <summary>
        /// Runs the action on the UI thread and waits for it.
        /// </summary>
        public static void CheckInvokeOnUI(Action action)
        {
            if (action == null)
            {
                return;
            }
            if (UIDispatcher == null || UIDispatcher.CheckAccess())
            {
                action();
            }
            else
            {
                // as Delegate: Invoke(Action) is missing from Mono's WindowsBase, and the method must JIT there
                UIDispatcher.Invoke((Delegate)action);
            }
        }

        /// <summary>
        /// Runs the action on the UI thread without waiting for it.
        /// </summary>
        public static void CheckBeginInvokeOnUI(Action action)
        {
            if (action == null)
            {
                return;
            }
            if (UIDispatcher == null || UIDispatcher.CheckAccess())
            {
                action();
            }
            else
            {
                UIDispatcher.BeginInvoke(action);
            }
        }

        public static void Invoke(Action action)
        {
            CheckInvokeOnUI(action);
        }

        /// <summary>
        /// Runs the action on the UI thread and waits until the action sets the handle it is given
        /// (e.g. when a dialog it opens has been closed).
        /// </summary>
        public static void InvokeWaitEvent(Action<ManualResetEvent> action)
        {
            using (var waitHandle = new ManualResetEvent(false))
            {
                CheckBeginInvokeOnUI(() => action(waitHandle));
                waitHandle.WaitOne();
            }
        }
    }
}
