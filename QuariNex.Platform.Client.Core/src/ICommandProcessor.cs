using System.Threading.Tasks;

namespace QuariNex.Platform.Client.Core
{
  /// <summary>
  /// Defines interface for command processor.
  /// </summary>
  public interface ICommandProcessor
  {
    /// <summary>
    /// Gets or sets command exception viewer.
    /// </summary>
    ICommandExceptionViewer CommandExceptionViewer { get; set; }

    /// <summary>
    /// Executes command (like simple action without undo/redo).
    /// </summary>
    /// <param name="command">Command to execute.</param>
    /// <returns></returns>
    bool Execute(ICommand command);
    Task<bool> ExecuteAsTask(ICommand command);
    /// <summary>
    /// Executes undoable command.
    /// </summary>
    /// <param name="command">Command to execute.</param>
    /// <param name="undoStack">Command stack to execute command within.</param>
    /// <returns></returns>
    bool Execute(IUndoableCommand command, IUndoCommandStack undoStack);

    /// <summary>
    /// Undoes command from specified command stack.
    /// </summary>
    /// <param name="undoStack">Undo stack.</param>
    /// <returns></returns>
    bool Undo(IUndoCommandStack undoStack);

    /// <summary>
    /// Redoes command from specified command stack.
    /// </summary>
    /// <param name="undoStack">Undo stack.</param>
    /// <returns></returns>
    bool Redo(IUndoCommandStack undoStack);

    /// <summary>
    /// Checks whether command stack is ready for Undo operation.
    /// </summary>
    /// <param name="undoStack">Undo stack.</param>
    /// <returns></returns>
    bool CanUndo(IUndoCommandStack undoStack);

    /// <summary>
    /// Checks whether command stack is ready for Redo operation.
    /// </summary>
    /// <param name="undoStack">Undo stack.</param>
    /// <returns></returns>
    bool CanRedo(IUndoCommandStack undoStack);
  }
}
