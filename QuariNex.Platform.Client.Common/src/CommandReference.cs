/*
 * A WPF Freezable that passes ICommand calls on to the command held in its Command dependency
 * property, so a command can be declared as a Freezable resource and bound from there. Its
 * CanExecuteChanged raises the inner command's event again, with this object as the sender.
 */
using System;
using System.Windows;
using System.Windows.Input;

namespace QuariNex.Platform.Client.Common
{
    public class CommandReference : Freezable, ICommand
    {
        public CommandReference()
        {
        }
        public static readonly DependencyProperty CommandProperty = DependencyProperty.Register(
            "Command",
            typeof(ICommand),
            typeof(CommandReference),
            new PropertyMetadata(new PropertyChangedCallback(OnCommandChanged)));

        public ICommand Command
        {
            get { return (ICommand)GetValue(CommandProperty); }
            set { SetValue(CommandProperty, value); }
        }

        public bool CanExecute(object parameter)
        {
            // With no inner command set, the reference reports that it cannot execute.
            if (Command != null)
            {
                return Command.CanExecute(parameter);
            }
            return false;
        }

        public void Execute(object parameter)
        {
            Command.Execute(parameter);
        }

        public event EventHandler CanExecuteChanged;

        private void OnInnerCanExecuteChanged(object sender, EventArgs e)
        {
            // Copying the delegate to a local makes the null check and the call use the same
            // delegate, even if a handler is removed between them.
            var handler = CanExecuteChanged;
            if (handler != null)
            {
                handler(this, e);
            }
        }

        private static void OnCommandChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            var commandReference = d as CommandReference;
            var oldCommand = e.OldValue as ICommand;
            var newCommand = e.NewValue as ICommand;

            // Moving the subscription from the old command to the new one keeps a single inner
            // command wired; without the removal, the old command would still raise events here.
            if (oldCommand != null)
            {
                oldCommand.CanExecuteChanged -= commandReference.OnInnerCanExecuteChanged;
            }
            if (newCommand != null)
            {
                newCommand.CanExecuteChanged += commandReference.OnInnerCanExecuteChanged;
            }
        }

        /// <summary>
        /// Freezable requires this factory in order to create clones.
        /// </summary>
        protected override Freezable CreateInstanceCore()
        {
            return new CommandReference();
        }
    }
}
