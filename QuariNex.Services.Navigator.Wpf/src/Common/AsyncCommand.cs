/*
 * An ICommand that runs its action on a BackgroundWorker. RunWorkerCompleted is raised on the
 * thread that called Execute (the UI thread) with the command as sender and the Execute parameter
 * as its Result; View carries the view that asked for the run to the completion handler. A command
 * runs once at a time.
 */
namespace QuariNex.Services.Navigator.Wpf.Common
{
    using System;
    using System.ComponentModel;
    using System.Windows.Input;

    public class AsyncCommand : ICommand
    {
        private readonly Action<object> _execute;
        private BackgroundWorker _worker;
        private bool _cancelled;

        public AsyncCommand(Action<object> execute)
        {
            if (execute == null)
            {
                throw new ArgumentNullException("execute");
            }

            _execute = execute;
        }

        public event EventHandler CanExecuteChanged
        {
            add { CommandManager.RequerySuggested += value; }
            remove { CommandManager.RequerySuggested -= value; }
        }

        public event RunWorkerCompletedEventHandler RunWorkerCompleted;

        public bool IsExecuting
        {
            get { return _worker != null; }
        }

        public object View { get; set; }

        public bool CanExecute(object parameter)
        {
            return !IsExecuting;
        }

        public void Execute(object parameter)
        {
            if (IsExecuting)
            {
                return;
            }

            _cancelled = false;
            BackgroundWorker worker = new BackgroundWorker();
            worker.DoWork += (s, e) =>
            {
                _execute(e.Argument);
                e.Result = e.Argument;
            };
            worker.RunWorkerCompleted += (s, e) =>
            {
                _worker = null;
                if (RunWorkerCompleted != null && !_cancelled)
                {
                    RunWorkerCompleted(this, e);
                }
            };
            _worker = worker;
            worker.RunWorkerAsync(parameter);
        }

        /// <summary>
        /// Marks the running worker as cancelled; its action runs on, but its completion is then not
        /// reported.
        /// </summary>
        public void Cancel()
        {
            if (_worker != null)
            {
                _cancelled = true;
            }
        }
    }
}
