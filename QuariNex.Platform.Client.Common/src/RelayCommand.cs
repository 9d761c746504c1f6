using System;
using QuariNex.Platform.Client.Core;

namespace QuariNex.Platform.Client.Common
{
    /// <summary>
    /// MvvmLight relay command as the client's <see cref="IRelayCommand"/>; it keeps its delegates alive
    /// (strong references, as the MvvmLight 4 command the code was written for did).
    /// </summary>
    public class RelayCommand : GalaSoft.MvvmLight.CommandWpf.RelayCommand, IRelayCommand
    {
        public RelayCommand(Action execute)
            : base(execute, true)
        {
        }

        public RelayCommand(Action execute, Func<bool> canExecute)
            : base(execute, canExecute, true)
        {
        }
    }

    /// <summary>
    /// MvvmLight relay command with a parameter as the client's <see cref="IRelayCommand"/>.
    /// </summary>
    public class RelayCommand<T> : GalaSoft.MvvmLight.CommandWpf.RelayCommand<T>, IRelayCommand
    {
        public RelayCommand(Action<T> execute)
            : base(execute, true)
        {
        }

        public RelayCommand(Action<T> execute, Func<T, bool> canExecute)
            : base(execute, canExecute, true)
        {
        }
    }
}
