namespace QuariNex.Platform.Client.Core
{
  /// <summary>
  /// Defines undoable command.
  /// </summary>
  public interface IUndoableCommand : ICommand
  {
    string Description
    {
      get;set;
    }


    /// <summary>
    /// Undoes command.
    /// </summary>
    /// <returns></returns>
    bool Undo();

    /// <summary>
    /// Checks whether command supports undoing.
    /// </summary>
    /// <returns></returns>
    bool CanUndo();

    /// <summary>
    /// Checks whether command supports redoing.
    /// </summary>
    /// <returns></returns>
    bool CanRedo();
  }
}
