/*
 * Wraps a WPF Image around a BitmapImage loaded from a URI. The image is sized from the bitmap and
 * resized when a download completes. A failed download is reported to the user in a message box
 * that includes the exception text.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Media.Imaging;
using QuariNex.Controls.Localization.Properties;

namespace QuariNex.Platform.Client.Controls.RtfEditor
{
	public class AcmBitmapImageHolder
	{
		public AcmBitmapImageHolder(Uri uriImgSource)
			: this(new Image(), uriImgSource)
		{
		}

		public AcmBitmapImageHolder(Image image, Uri uriImgSource)
		{
			Image = image;
			BitmapImage = new BitmapImage(uriImgSource);

			// A dimension of exactly 1 is treated as not yet known. For example, a bitmap still
			// reporting 1 by 1 gets a 50 by 50 box until BitmapImage_DownloadCompleted sets the
			// real size.
			Image.Width = (1 == BitmapImage.Width ? 50 : BitmapImage.Width);
			Image.Height = (1 == BitmapImage.Height ? 50 : BitmapImage.Height);

			BitmapImage.DownloadCompleted += BitmapImage_DownloadCompleted;
			BitmapImage.DownloadFailed += BitmapImage_DownloadFailed;

			Image.Source = BitmapImage;
			Image.Tag = uriImgSource.AbsoluteUri;
		}

		#region Public Propeties:

		public Image Image { get; set; }
		public BitmapImage BitmapImage { get; set; }

		#endregion

		#region Events:

		void BitmapImage_DownloadCompleted(object sender, EventArgs e)
		{
			if (sender is BitmapImage)
			{
				Image.Width = BitmapImage.Width;
				Image.Height = BitmapImage.Height;
			}
		}

		private void BitmapImage_DownloadFailed(object sender, ExceptionEventArgs e)
		{
			MessageBox.Show(Resources.Editors_ImageLoadingFailed + "\n\r" + e.ErrorException, Resources.Editors_WordPad_Name, MessageBoxButton.OK, MessageBoxImage.Exclamation);
		} 

		#endregion
	}
}
