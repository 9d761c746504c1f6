/*
 * Shows a fixed message in an OK-only information message box whose title comes from the localized
 * resources.
 */
using System.Windows;
using QuariNex.Controls.Localization.Properties;

namespace QuariNex.Controls.Wpf
{
	public class CALBETOInfoDialog
	{
		/// <summary>
		/// Starts empty, so the parameterless constructor shows a box with no message text.
		/// </summary>
		private string _infoMessage = string.Empty;

		public CALBETOInfoDialog() { }

		/// <param name="infoMessage"></param>
		public CALBETOInfoDialog(string infoMessage)
		{
			_infoMessage = infoMessage;
		}

		/// <summary>
		/// Sets the info message in the information message box. MessageBoxButton = OK, MessageBoxImage = Asteriks.
		/// </summary>
		public MessageBoxResult Show()
		{
			return MessageBox.Show(_infoMessage, Resources.ControlGallery_Wpf_MSGTTL_CALBETOInfoDialog_MessageTitle, MessageBoxButton.OK, MessageBoxImage.Information);
		}

		/// <summary>
		/// Sets the info message in the information message box. MessageBoxButton = OK, MessageBoxImage = Asteriks.
		/// </summary>
		public MessageBoxResult ShowModal(Window owner)
		{
			// Passing the owner window makes the box modal to that window rather than just to the
			// application.
			return MessageBox.Show(owner, _infoMessage, Resources.ControlGallery_Wpf_MSGTTL_CALBETOInfoDialog_MessageTitle, MessageBoxButton.OK, MessageBoxImage.Information);
		}

	}
}
