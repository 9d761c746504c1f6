using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Media;

namespace QuariNex.Platform.Client.Controls.RtfEditor
{
    /// <summary>
    /// Selection and tree helpers of the rich text editor.
    /// </summary>
    internal static class Helper
    {
        /// <summary>A hyperlink can be made or edited on a range inside one paragraph that starts and ends in the same hyperlink, or outside any.</summary>
        public static bool IsValidHyperlinkRange(TextRange range)
        {
            Paragraph paragraph = range.Start.Paragraph;
            return paragraph != null && paragraph == range.End.Paragraph
                && FindAncestor(range.Start, typeof(Hyperlink)) == FindAncestor(range.End, typeof(Hyperlink));
        }

        public static bool HasAncestor(TextPointer position, Type ancestorType)
        {
            return FindAncestor(position, ancestorType) != null;
        }

        private static TextElement FindAncestor(TextPointer position, Type ancestorType)
        {
            TextElement element = position.Parent as TextElement;
            while (element != null && !ancestorType.IsInstanceOfType(element))
                element = element.Parent as TextElement;
            return element;
        }

        /// <summary>Deletes the selected content and puts the inline in its place.</summary>
        public static void ReplaceTextSelectionWithNewInline(TextSelection selection, Inline inline)
        {
            selection.Text = string.Empty;
            TextPointer position = selection.Start.GetInsertionPosition(LogicalDirection.Forward);
            new Span(inline, position);
        }

        /// <summary>The one UI element (picture, line) the selection holds, or null when it holds none or several.</summary>
        public static UIElement GetUniqueUIElementFromSelection(TextSelection selection)
        {
            var elements = new List<UIElement>();
            for (TextPointer position = selection.Start; position != null && position.CompareTo(selection.End) < 0; position = position.GetNextContextPosition(LogicalDirection.Forward))
            {
                var container = position.GetAdjacentElement(LogicalDirection.Forward);
                if (container is InlineUIContainer && ((InlineUIContainer)container).Child != null)
                    elements.Add(((InlineUIContainer)container).Child);
                else if (container is BlockUIContainer && ((BlockUIContainer)container).Child != null)
                    elements.Add(((BlockUIContainer)container).Child);
            }
            return elements.Distinct().Count() == 1 ? elements[0] : null;
        }

        /// <summary>The InlineUIContainer at the position: the one it lies in, else the one beside it.</summary>
        public static InlineUIContainer GetInlineUIContainer(TextPointer position)
        {
            return position.Parent as InlineUIContainer
                ?? position.GetAdjacentElement(LogicalDirection.Forward) as InlineUIContainer
                ?? position.GetAdjacentElement(LogicalDirection.Backward) as InlineUIContainer;
        }

        /// <summary>The nearest parent of the given type in the visual tree, else in the logical tree.</summary>
        public static T FindParentObjectByType<T>(DependencyObject child) where T : DependencyObject
        {
            DependencyObject parent = child;
            while (parent != null)
            {
                parent = (parent is Visual ? VisualTreeHelper.GetParent(parent) : null) ?? LogicalTreeHelper.GetParent(parent);
                if (parent is T)
                    return (T)parent;
            }
            return null;
        }

        /// <summary>The pictures of the document.</summary>
        public static IEnumerable<Image> GetImages(FlowDocument document)
        {
            for (TextPointer position = document.ContentStart; position != null && position.CompareTo(document.ContentEnd) < 0; position = position.GetNextContextPosition(LogicalDirection.Forward))
            {
                var container = position.GetAdjacentElement(LogicalDirection.Forward) as InlineUIContainer;
                if (container != null && container.Child is Image)
                    yield return (Image)container.Child;
            }
        }
    }
}
