namespace QuariNex.Platform.Client.Core
{
  /// <summary>
  /// Represents undo command stack.
  /// </summary>
  public interface IUndoCommandStack
  {
    /// <summary>
    /// Adds command to undo stack.
    /// </summary>
    /// <param name="command">Command to add to undo stack.</param>
    void AddCommand(IUndoableCommand command);

    /// <summary>
    /// Determines whether last command could be undone.
    /// </summary>
    /// <returns></returns>
    bool CanUndo();

    /// <summary>
    /// Determines whether last undone command could be redone.
    /// </summary>
    /// <returns></returns>
    bool CanRedo();

    /// <summary>
    /// Undoes last command.
    /// </summary>
    /// <returns>Command that was undone.</returns>
    IUndoableCommand Undo();

    /// <summary>
    /// Redoes last undone command.
    /// </summary>
    /// <returns>Command that was redone.</returns>
    IUndoableCommand Redo();
  }
}
