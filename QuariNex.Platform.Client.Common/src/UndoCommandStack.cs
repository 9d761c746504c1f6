/*
 * Keeps two stacks of undoable commands. Undo moves the top command to the redo stack, and Redo
 * moves it back. Neither method runs the command; it is returned to the caller to act on.
 */
using System.Collections.Generic;
using QuariNex.Platform.Client.Core;

namespace QuariNex.Platform.Client.Common
{
    /// <summary>
    /// Undo/redo stack of executed undoable commands.
    /// </summary>
    public class UndoCommandStack : IUndoCommandStack
    {
        private readonly Stack<IUndoableCommand> _undoStack = new Stack<IUndoableCommand>();
        private readonly Stack<IUndoableCommand> _redoStack = new Stack<IUndoableCommand>();

        public void AddCommand(IUndoableCommand command)
        {
            // Adding a new command clears redo history, since the redo entries no longer follow
            // from the current state.
            _undoStack.Push(command);
            _redoStack.Clear();
        }

        public bool CanUndo()
        {
            // Only the top command is asked, so one that refuses blocks undo of everything beneath
            // it.
            return _undoStack.Count > 0 && _undoStack.Peek().CanUndo();
        }

        public bool CanRedo()
        {
            return _redoStack.Count > 0 && _redoStack.Peek().CanRedo();
        }

        public IUndoableCommand Undo()
        {
            if (!CanUndo())
            {
                // Null means nothing moved: either the stack was empty or the top command refused.
                return null;
            }
            IUndoableCommand command = _undoStack.Pop();
            _redoStack.Push(command);
            return command;
        }

        public IUndoableCommand Redo()
        {
            if (!CanRedo())
            {
                return null;
            }
            IUndoableCommand command = _redoStack.Pop();
            _undoStack.Push(command);
            return command;
        }
    }
}
