using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Input;

namespace QuariNex.Platform.Client.Controls.RtfEditor
{
    /// <summary>
    /// Rich text editor: a RichTextBox that runs the picture and hyperlink commands (PictureCommands)
    /// and reports the images added to or removed from its document through ImageChanged.
    /// </summary>
    public class RichTextEditor : UserControl
    {
        public static readonly RoutedEvent ImageChangedEvent = EventManager.RegisterRoutedEvent("ImageChanged", RoutingStrategy.Bubble, typeof(RoutedEventHandler), typeof(RichTextEditor));

        public static readonly DependencyProperty PageSizeIsAutoProperty = DependencyProperty.Register("PageSizeIsAuto", typeof(bool), typeof(RichTextEditor), new PropertyMetadata(true));

        /// <summary>The image addresses (Image.Tag) in the document after the last change.</summary>
        private List<string> _imageUris = new List<string>();

        public RichTextEditor()
        {
            this.RichTextBox = new RichTextBox { AcceptsTab = true, VerticalScrollBarVisibility = ScrollBarVisibility.Auto };
            this.RichTextBox.TextChanged += OnRichTextBox_TextChanged;
            this.Content = this.RichTextBox;
        }

        public static RoutedUICommand InsertPictureCommand { get { return PictureCommands.InsertPictureCommand; } }

        public static RoutedUICommand InsertHyperlinkCommand { get { return PictureCommands.InsertHyperlinkCommand; } }

        public static RoutedUICommand EditPictureCommand { get { return PictureCommands.EditPictureCommand; } }

        public RichTextBox RichTextBox { get; private set; }

        /// <summary>Whether the page takes the editor's width; otherwise pictures are fitted to the page's content width.</summary>
        public bool PageSizeIsAuto
        {
            get { return (bool)GetValue(PageSizeIsAutoProperty); }
            set { SetValue(PageSizeIsAutoProperty, value); }
        }

        /// <summary>The width of the document's page inside its padding (0 when the page width is not set).</summary>
        public double FlowDocumentContentWidth
        {
            get
            {
                FlowDocument document = this.RichTextBox.Document;
                if (double.IsNaN(document.PageWidth))
                    return 0;
                return System.Math.Max(0, document.PageWidth - document.PagePadding.Left - document.PagePadding.Right);
            }
        }

        public event RoutedEventHandler ImageChanged
        {
            add { AddHandler(ImageChangedEvent, value); }
            remove { RemoveHandler(ImageChangedEvent, value); }
        }

        /// <summary>Reports an image put into the document or loaded anew.</summary>
        public void RaiseImageChanged(Image image)
        {
            var args = new ImageChangedEventArgs { RoutedEvent = ImageChangedEvent };
            args.AddItems.Add(image);
            RaiseEvent(args);
        }

        /// <summary>Reports the images whose address is no longer in the document (e may be null).</summary>
        public void OnRichTextBox_TextChanged(object sender, TextChangedEventArgs e)
        {
            var current = Helper.GetImages(this.RichTextBox.Document).Select(i => i.Tag as string).Where(t => t != null).ToList();
            var args = new ImageChangedEventArgs { RoutedEvent = ImageChangedEvent };
            args.RemoveItems.AddRange(_imageUris.Where(uri => !current.Contains(uri)).Distinct());
            _imageUris = current;
            if (!args.IsEmpty)
                RaiseEvent(args);
        }
    }
}
