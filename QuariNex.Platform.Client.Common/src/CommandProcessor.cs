/*
 * Runs client commands with the shared client environment attached, and can record successful
 * undoable commands on an undo stack the caller supplies, then undo and redo from that stack. When
 * CommandExceptionViewer is set, exceptions from Execute, Undo and Redo are shown as messages and
 * the call returns false. When the viewer is null, those exceptions propagate unchanged.
 */
using System;
using System.Threading.Tasks;
using QuariNex.Platform.Client.Core;

namespace QuariNex.Platform.Client.Common
{
    public class CommandProcessor : ICommandProcessor
    {
        public ICommandExceptionViewer CommandExceptionViewer { get; set; }
        private IClientEnvironment _environment;

        public CommandProcessor(IClientEnvironment environment)
        {
            _environment = environment;
        }

        public bool Execute(ICommand command)
        {
            try
            {
                // The environment is assigned on every call before Execute runs, replacing any
                // environment the command already had.
                command.Environment = _environment;
                return command.Execute();
            }
            catch (Exception e)
            {
                // A bare throw rethrows the caught exception and keeps its original stack trace.
                if (CommandExceptionViewer == null)
                    throw;
                
                CommandExceptionViewer.ShowError(e.Message);
                return false;
            }
        }

        public Task<bool> ExecuteAsTask(ICommand command)
        {
            if (command == null)
            {
                throw new ArgumentNullException("Command must not be null");
            }

            command.Environment = _environment;

            // Nothing here catches exceptions: an exception from Execute is stored in the returned
            // task and surfaces when the task is awaited or its Result is read, so the viewer
            // never shows it.
            return Task<bool>.Factory.StartNew(() => command.Execute());
        }

        public bool Execute(IUndoableCommand command, IUndoCommandStack undoStack)
        {
            try
            {
                command.Environment = _environment;
                bool result = command.Execute();
                // Only a true result is pushed, so a command that fails or throws never becomes
                // undoable.
                if (result)
                    undoStack.AddCommand(command);
                return result;
            }
            catch (Exception e)
            {
                if (CommandExceptionViewer == null)
                    throw;
                
                CommandExceptionViewer.ShowError(e.Message);
                return false;
            }
        }

        public bool Undo(IUndoCommandStack undoStack)
        {
            try
            {
                IUndoableCommand undoCommand = undoStack.Undo();
                if (undoCommand != null)
                {
                    // Undo returns false both when the stack yields no command and when an error
                    // has been shown.
                    return undoCommand.Undo();
                }
            }
            catch (Exception e)
            {
                if (CommandExceptionViewer == null)
                    throw;

                CommandExceptionViewer.ShowError(e.Message);
            }
            return false;
        }

        public bool Redo(IUndoCommandStack undoStack)
        {
            try
            {
                IUndoableCommand redoCommand = undoStack.Redo();
                if (redoCommand != null)
                {
                    // Redo runs Execute again on the command the stack returns, and Environment is
                    // not reassigned here.
                    return redoCommand.Execute();
                }
            }
            catch (Exception e)
            {
                if (CommandExceptionViewer == null)
                    throw;

                CommandExceptionViewer.ShowError(e.Message);
            }
            return false;
        }

        public bool CanUndo(IUndoCommandStack undoStack)
        {
            return undoStack.CanUndo();
        }

        public bool CanRedo(IUndoCommandStack undoStack)
        {
            return undoStack.CanRedo();
        }
    }
}
