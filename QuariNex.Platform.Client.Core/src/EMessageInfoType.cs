namespace QuariNex.Platform.Client.Core
{
  /// <summary>
  /// Severity of a message info.
  /// </summary>
  public enum EMessageInfoType
  {
    Critical = 0,
    Error = 1,
    Warning = 2,
    Information = 3
  }
}
