/*
 * Wraps a CALBETOErrorDialog instance in a small holder object, so other code can reach the
 * dialog through one settable property.
 */
namespace QuariNex.Controls.Wpf
{
  /// <summary>
  /// Proxy class to access properties of CalbetoErrorDialog
  /// </summary>
  internal class CalbetoErrDialogInfoData
  {
    public CalbetoErrDialogInfoData(CALBETOErrorDialog dialog)
    {
      CalbetoErrorDialog = dialog;
    }

    public CALBETOErrorDialog CalbetoErrorDialog { get; set; }
  }
}
