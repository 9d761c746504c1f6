using System.Windows;
using System.Windows.Controls;
using LocalizationResources = QuariNex.Controls.Localization.Properties.Resources;

namespace QuariNex.Platform.Client.Controls.RtfEditor
{
    /// <summary>
    /// Asks for the file of a picture (typed or browsed), showing the one of the picture being edited.
    /// </summary>
    public class ImagePropertiesDialog : global::QuariNex.Controls.Dialog
    {
        private readonly TextBox _pathBox = new TextBox { MinWidth = 300 };
        private readonly string _originalPath;

        /// <param name="image">the picture being edited, or null for a new one</param>
        /// <param name="isInsert">true when the dialog is opened to insert a picture</param>
        public ImagePropertiesDialog(Image image, bool isInsert)
        {
            this.Title = isInsert ? LocalizationResources.WpfEditor_PictureCommands_TXT_InsertPicture : LocalizationResources.WpfEditor_PictureCommands_TXT_EditPicture;
            this.SizeToContent = SizeToContent.WidthAndHeight;
            this.Buttons = DevExpress.Xpf.Core.DialogButtons.OkCancel;
            _originalPath = image != null ? image.Tag as string : null;
            _pathBox.Text = _originalPath ?? string.Empty;

            var browse = new Button { Content = "...", MinWidth = 30, Margin = new Thickness(4, 0, 0, 0) };
            browse.Click += (s, e) =>
            {
                var dialog = new Microsoft.Win32.OpenFileDialog { Filter = "Images|*.png;*.jpg;*.jpeg;*.gif;*.bmp;*.tif;*.tiff|*.*|*.*" };
                if (dialog.ShowDialog(this) == true)
                    _pathBox.Text = new System.Uri(dialog.FileName).AbsoluteUri;
            };
            var panel = new DockPanel { Margin = new Thickness(10) };
            DockPanel.SetDock(browse, Dock.Right);
            panel.Children.Add(browse);
            panel.Children.Add(_pathBox);
            this.Content = panel;
            this.FocusControl = _pathBox;
        }

        public string ImagePath
        {
            get { return _pathBox.Text; }
        }

        /// <summary>Whether another file than the picture's own was chosen.</summary>
        public bool PictureSourceChanged
        {
            get { return ImagePath != (_originalPath ?? string.Empty); }
        }
    }
}
