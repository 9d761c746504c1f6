/*
 * Defines routed commands that let a RichTextEditor insert or edit hyperlinks and pictures, plus a
 * handler that inserts a horizontal line. The static constructor creates the commands and
 * registers class-wide bindings, so every RichTextEditor routes them to the handlers here. Each
 * handler casts the sender to RichTextEditor and works on the selection of its inner RichTextBox.
 * The hyperlink and picture handlers open modal dialogs and apply the result only when
 * DialogResult is true, catching load or URI errors and showing them in a message box. Picture
 * changes are reported back through the editor's RaiseImageChanged and OnRichTextBox_TextChanged.
 */
using System;
using System.IO;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Input;
using System.Windows.Controls;
using System.Windows.Annotations;
using System.Windows.Annotations.Storage;
using System.Windows.Documents;
using System.Windows.Media;
using QuariNex.Platform.Client.Controls.RtfEditor.Controls;
using System.Windows.Shapes;
using System.Windows.Automation;
using QuariNex.Controls.Localization.Properties;

namespace QuariNex.Platform.Client.Controls.RtfEditor
{
    /// <summary>
    /// Holds the commands as static state shared by every editor; nothing here is per instance.
    /// </summary>
    internal class PictureCommands
    {
        static RoutedUICommand _insertPictureCommand;
        static RoutedUICommand _insertHyperlinkCommand;
        static RoutedUICommand _editPictureCommand;

        /// <summary>
        /// Runs once, on first access to any static member, so the bindings exist only after
        /// something has touched this class; RegisterClassCommandBinding attaches them to the
        /// RichTextEditor type rather than to one instance.
        /// </summary>
        static PictureCommands()
        {
            #region Insert Picture
            _insertPictureCommand = new RoutedUICommand(Resources.WpfEditor_PictureCommands_TXT_InsertPicture, Resources.WpfEditor_PictureCommands_TXT_InsertPicture, typeof(RichTextEditor));
            CommandManager.RegisterClassCommandBinding(typeof(RichTextEditor), new CommandBinding(_insertPictureCommand, OnInsertPicture, OnCanExecuteInsertPicture));
            #endregion Insert Picture

            #region Insert Hyperlink
            _insertHyperlinkCommand = new RoutedUICommand(Resources.WpfEditor_PictureCommands_TXT_InsertHyperlink, Resources.WpfEditor_PictureCommands_TXT_InsertHyperlink, typeof(RichTextEditor));
            CommandManager.RegisterClassCommandBinding(typeof(RichTextEditor), new CommandBinding(_insertHyperlinkCommand, OnInsertHyperlink, OnCanExecuteInsertHyperlink));
            #endregion Insert Hyperlink

            #region Edit Picture Properties
            _editPictureCommand = new RoutedUICommand(Resources.WpfEditor_PictureCommands_TXT_EditPicture, Resources.WpfEditor_PictureCommands_TXT_EditPicture, typeof(RichTextEditor));
            // Editing reuses the insert-picture CanExecute rule, so it is disabled in the same
            // places: wherever the selection start lies inside a List or a Hyperlink.
            CommandManager.RegisterClassCommandBinding(typeof(RichTextEditor), new CommandBinding(_editPictureCommand, OnEditPictureProperties, OnCanExecuteInsertPicture));
            #endregion Edit Picture Properties
        }

        #region Commands
        public static RoutedUICommand InsertPictureCommand
        {
            get
            {
                return _insertPictureCommand;
            }
        }
        public static RoutedUICommand InsertHyperlinkCommand
        {
            get
            {
                return _insertHyperlinkCommand;
            }
        }
        internal static RoutedUICommand EditPictureCommand
        {
            get
            {
                return _editPictureCommand;
            }
        }
        #endregion Commands

        #region Event Handlers
		/// <summary>
		/// Enabled only when Helper.IsValidHyperlinkRange accepts the current selection; the target
		/// must be a RichTextEditor, or the cast throws.
		/// </summary>
		public static void OnCanExecuteInsertHyperlink(object target, CanExecuteRoutedEventArgs e) 
        {
            bool hasAccess = false;
            RichTextEditor editor = (RichTextEditor)target;
            RichTextBox richTextBox = editor.RichTextBox;

            //Check if hyperlink can be created on current selection
            if (Helper.IsValidHyperlinkRange(richTextBox.Selection))
            {
                hasAccess = true;
            }

            e.CanExecute = hasAccess;
        }

        /// <summary>
        /// Starts enabled and is switched off when the selection start lies inside a List or a
        /// Hyperlink; only the start pointer is checked, so a selection that begins in plain text
        /// and ends inside a list still passes.
        /// </summary>
        private static void OnCanExecuteInsertPicture(object target, CanExecuteRoutedEventArgs e)
        {
            e.CanExecute = true;

            RichTextEditor editor = (RichTextEditor)target;
            RichTextBox richTextBox = editor.RichTextBox;

            TextPointer pos = richTextBox.Selection.Start;
            if (Helper.HasAncestor(pos, typeof(List)) || Helper.HasAncestor(pos, typeof(Hyperlink)))
            {
                e.CanExecute = false;
            }
        }

        /// <summary>
        /// Climbs the chain of Inline parents from the position and returns null as soon as a
        /// parent is not an Inline, for example a Paragraph, or the chain ends without reaching a
        /// Hyperlink.
        /// </summary>
        static private Hyperlink GetHyperlinkAncestor(TextPointer position)
        {
            Inline inline = position.Parent as Inline;
            while ((inline != null) && !(inline is Hyperlink))
            { 
                inline = inline.Parent as Inline; 
            }

            return inline as Hyperlink;
        }

		public static void OnInsertHyperlink(object sender, ExecutedRoutedEventArgs e) 
        {
            RichTextEditor editor = (RichTextEditor)sender;
            RichTextBox richTextBox = editor.RichTextBox;

            // Decides between editing an existing hyperlink and creating a new one: first it looks
            // for a hyperlink touched inside the selection, then for one that encloses the
            // selection.
            Hyperlink hyperlinkFollowing = null;
            TextPointer position = richTextBox.Selection.Start;
            // Steps through context positions from the selection start to its end and stops at the
            // first one whose parent is a Hyperlink; an empty selection skips this loop entirely.
            while (position.CompareTo(richTextBox.Selection.End) < 0)
            {
                if (position.Parent is Hyperlink)
                {
                    hyperlinkFollowing = position.Parent as Hyperlink;
                    break;
                }
                position = position.GetNextContextPosition(LogicalDirection.Forward);
            }

            // Try to find before the current pos
            Paragraph paragraph = richTextBox.Selection.Start.Paragraph;
            // Fallback scan from the start of the selection's paragraph towards the document end.
            // A hyperlink counts only if it begins strictly before the selection start and ends
            // strictly after the selection end, that is, when the selection sits inside it.
            if (paragraph != null && hyperlinkFollowing == null)
            {
                position = paragraph.ElementStart;
                while (position.CompareTo(position.DocumentEnd) < 0)
                {
                    if (position.Parent is Hyperlink)
                    {
                        Hyperlink hyperlink = position.Parent as Hyperlink;
                        if (hyperlink.ElementStart.CompareTo(richTextBox.Selection.Start) < 0 && hyperlink.ElementEnd.CompareTo(richTextBox.Selection.End) > 0)
                        {
                            hyperlinkFollowing = position.Parent as Hyperlink;
                            break;
                        }
                    }
                    position = position.GetNextContextPosition(LogicalDirection.Forward);
                }
            }

            // The dialog receives the hyperlink found above, or null when neither scan found one.
            HyperlinkPropertiesDialog hyperlinkPropertiesDialog = new HyperlinkPropertiesDialog(hyperlinkFollowing);
            hyperlinkPropertiesDialog.ShowDialog();
            if (hyperlinkPropertiesDialog.DialogResult == true)
            {
                try
                {
                    // new Uri throws for a relative or malformed string, such as one without a
                    // scheme; the catch below handles it, and the document is left unchanged.
                    Uri uri = new Uri(hyperlinkPropertiesDialog.NavigateUri);
                    if (hyperlinkFollowing == null)
                    {
                        // When the start and end pointers are equal there is no text to wrap, so
                        // the URI's original text is first written at the caret and the new
                        // Hyperlink spans that text.
                        if (richTextBox.Selection.Start.CompareTo(richTextBox.Selection.End) == 0)
                        {
                            TextRange textrange = new TextRange(richTextBox.Selection.Start, richTextBox.Selection.End);
                            textrange.Text = uri.OriginalString;
                            hyperlinkFollowing = new Hyperlink(textrange.Start, textrange.End);
                        }
                        else
                        {
                            // Otherwise the selected content becomes the hyperlink's content
                            // unchanged.
                            hyperlinkFollowing = new Hyperlink(richTextBox.Selection.Start, richTextBox.Selection.End);
                        }
                    }
                    // For an existing hyperlink only the target changes; its displayed text stays
                    // as it was.
                    hyperlinkFollowing.NavigateUri = uri;
                }
                catch(Exception ex)
                {
                    // The message shows the entered address together with the full exception text.
                    MessageBox.Show(String.Format("{0} ({1}) :\n\r{2}", Resources.Editors_HyperlinkLoadingFailed, hyperlinkPropertiesDialog.NavigateUri, ex), Resources.Editors_WordPad_Name);
                }
            }
        }

        /// <summary>
        /// Create a geometric shape to represent an horizontal line
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        public static void OnInsertLine(object sender, ExecutedRoutedEventArgs e)
        {
            RichTextEditor editor = (RichTextEditor)sender;
            RichTextBox richTextBox = editor.RichTextBox;

            // Builds one straight segment from (7,1) to (800,1), drawn with a black stroke one
            // unit thick, so the line is always 793 units long whatever the page width.
            PathFigure segment = new PathFigure();
            segment.StartPoint = new Point(7, 1);

            LineSegment aLineSegment = new LineSegment();
            aLineSegment.Point = new Point(800, 1);

            PathSegmentCollection sgmntCollection = new PathSegmentCollection();
            sgmntCollection.Add(aLineSegment);

            segment.Segments = sgmntCollection;

            PathFigureCollection figureCollection = new PathFigureCollection();
            figureCollection.Add(segment);

            PathGeometry pthGeometry = new PathGeometry();
            pthGeometry.Figures = figureCollection;

            InlineUIContainer container = new InlineUIContainer(new System.Windows.Shapes.Path() { Stroke = Brushes.Black, StrokeThickness = 1, Data = pthGeometry });
            // The selected content is replaced by the line's container.
            Helper.ReplaceTextSelectionWithNewInline(richTextBox.Selection, container);

            // Move selection to after newly created container.
            richTextBox.Selection.Select(container.ElementEnd, container.ElementEnd);
        }

        /// <summary>
        /// Insert a new picture to the content.
        /// </summary>
        public static void OnInsertPicture(object sender, ExecutedRoutedEventArgs e)
        {
            RichTextEditor editor = (RichTextEditor)sender;
            RichTextBox richTextBox = editor.RichTextBox;
            TextPointer currentPosition = richTextBox.Selection.Start;
            // When the selection is exactly one Image, the command edits that image in place
            // instead of inserting a new one; otherwise selectedImage is null.
            Image selectedImage = Helper.GetUniqueUIElementFromSelection(richTextBox.Selection) as Image;

            ImagePropertiesDialog imagPropDlg = new ImagePropertiesDialog(selectedImage, true);
            ShowModalImagePropertyDialog(richTextBox, imagPropDlg);

            // Nothing changes when the dialog closes without a true result.
            if (imagPropDlg.DialogResult == true)
            {
                try
                {
                    if (selectedImage != null)
                    {
                        // The image is reloaded and RaiseImageChanged is fired only when its
                        // source changed; without a source change, only the text-changed call
                        // below is made.
                        if (imagPropDlg.PictureSourceChanged)
                        {
                            AcmBitmapImageHolder acmBitmapImageHolder = new AcmBitmapImageHolder(selectedImage, new Uri(imagPropDlg.ImagePath));
                            editor.RaiseImageChanged(acmBitmapImageHolder.Image);
                        }
                        // Called directly with null event args, so that handler must cope with a
                        // null argument.
                        editor.OnRichTextBox_TextChanged(editor, null);
                    }
                    else
					{
                        AcmBitmapImageHolder acmImageHolder = new AcmBitmapImageHolder(new Uri(imagPropDlg.ImagePath));

                        selectedImage = acmImageHolder.Image;

                        // make sure that the width is smaller then the documents content-width so the image wont get cropped
                        if (!editor.PageSizeIsAuto && editor.FlowDocumentContentWidth > 0 && selectedImage.Source.Height > 0 && selectedImage.Source.Width > editor.FlowDocumentContentWidth)
                        {
                            selectedImage.Width = editor.FlowDocumentContentWidth;
                            selectedImage.Height = selectedImage.Source.Height * (selectedImage.Width / selectedImage.Source.Width);
                        }

                        InlineUIContainer container = new InlineUIContainer(selectedImage);
                        Helper.ReplaceTextSelectionWithNewInline(richTextBox.Selection, container);

                        // Move selection to after newly created container.
                        richTextBox.Selection.Select(container.ElementStart, container.ElementEnd);

                        // Raised after the image is in the document; the selection now spans the
                        // whole new container, not a caret placed after it.
                        editor.RaiseImageChanged(selectedImage);
                    }
                    
                }
                catch(Exception ex)
                {
                    // Any failure while loading the file or replacing the selection is reported
                    // with the exception message only.
                    MessageBox.Show(String.Format("{0}\n\r\n\rError Message: {1}", Resources.Editors_ImageLoadingFailed, ex.Message), Resources.Editors_WordPad_Name);
                }
			}
        }

        /// <summary>
        /// Edit selected picuter properties.
        /// </summary>
        public static void OnEditPictureProperties(object sender, ExecutedRoutedEventArgs e)
        {
            RichTextEditor editor = (RichTextEditor)sender;
            RichTextBox richTextBox = editor.RichTextBox;

            TextPointer currentPosition = richTextBox.Selection.Start;
            Image selectedImage = Helper.GetUniqueUIElementFromSelection(richTextBox.Selection) as Image;
            Helper.GetInlineUIContainer(currentPosition);

            // Does nothing unless the selection is exactly one Image; the dialog is opened with
            // false, where the insert handler passes true.
            if (selectedImage != null)
            {
                ImagePropertiesDialog imagePropertiesDlg = new ImagePropertiesDialog(selectedImage, false);
                ShowModalImagePropertyDialog(richTextBox, imagePropertiesDlg);
                if (imagePropertiesDlg.DialogResult == true)
                {
                    try
                    {
                        if (imagePropertiesDlg.PictureSourceChanged)
                        {
                            AcmBitmapImageHolder acmBitmapImageHolder = new AcmBitmapImageHolder(selectedImage, new Uri(imagePropertiesDlg.ImagePath));
                            editor.RaiseImageChanged(acmBitmapImageHolder.Image);
                        }
                        // The text-changed call is made whether or not the source changed.
                        editor.OnRichTextBox_TextChanged(editor, null);
                    }
                    catch(Exception ex)
                    {
                        MessageBox.Show(String.Format("{0}\n\r\n\rError Message: {1}", Resources.Editors_ImageLoadingFailed, ex.Message), Resources.Editors_WordPad_Name);
                    }
				}
            }
        }

        /// <summary>
        /// Show modal Image Properties dialog
        /// </summary>
        /// <param name="richTextBox">RichTextBox that was on focus.</param>
        /// <param name="imagePropertiesDlg">The dialog to open</param>
        private static void ShowModalImagePropertyDialog(RichTextBox richTextBox, ImagePropertiesDialog imagePropertiesDlg)
        {
            // The owner is set only when the RichTextBox sits inside a Window; the dialog is then
            // kept out of the taskbar.
            Window parentWindow = Helper.FindParentObjectByType<Window>(richTextBox);
            if (parentWindow != null)
            {
                imagePropertiesDlg.Owner = parentWindow;
                imagePropertiesDlg.ShowInTaskbar = false;
            }
            // The box is read-only while the modal dialog is open, so its content cannot be edited
            // underneath it; it becomes editable again afterwards, whatever the dialog result.
            richTextBox.IsReadOnly = true;
            imagePropertiesDlg.ShowDialog();
            richTextBox.IsReadOnly = false;
        }
        #endregion Event Handlers
    }
}
