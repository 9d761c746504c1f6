/*
 * The control library's list box (the filter list and selection list build on it). Rows can
 * alternate between NormalBackground and AlternateBackground when HasAlternateBackground is set.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;

namespace QuariNex.Controls.Wpf
{
    public class CALBETOListBox : ListBox
    {
        /// <summary>
        /// Each of the three properties repaints the containers that already exist, so a change
        /// shows on the current rows.
        /// </summary>
        public static readonly DependencyProperty HasAlternateBackgroundProperty = DependencyProperty.Register("HasAlternateBackground", typeof(bool), typeof(CALBETOListBox),
            new FrameworkPropertyMetadata(false, (d, e) => ((CALBETOListBox)d).UpdateBackgrounds()));
        public static readonly DependencyProperty AlternateBackgroundProperty = DependencyProperty.Register("AlternateBackground", typeof(Brush), typeof(CALBETOListBox),
            new FrameworkPropertyMetadata(null, (d, e) => ((CALBETOListBox)d).UpdateBackgrounds()));
        public static readonly DependencyProperty NormalBackgroundProperty = DependencyProperty.Register("NormalBackground", typeof(Brush), typeof(CALBETOListBox),
            new FrameworkPropertyMetadata(null, (d, e) => ((CALBETOListBox)d).UpdateBackgrounds()));

        public CALBETOListBox()
        {
            // With two alternation slots, the alternation index runs 0, 1, 0, 1, so index 1 marks
            // every second row.
            AlternationCount = 2;
        }

        public bool HasAlternateBackground
        {
            get { return (bool)GetValue(HasAlternateBackgroundProperty); }
            set { SetValue(HasAlternateBackgroundProperty, value); }
        }

        public Brush AlternateBackground
        {
            get { return (Brush)GetValue(AlternateBackgroundProperty); }
            set { SetValue(AlternateBackgroundProperty, value); }
        }

        public Brush NormalBackground
        {
            get { return (Brush)GetValue(NormalBackgroundProperty); }
            set { SetValue(NormalBackgroundProperty, value); }
        }

        /// <summary>
        /// Newly generated containers get their brush here, including rows realized later by
        /// scrolling.
        /// </summary>
        protected override void PrepareContainerForItemOverride(DependencyObject element, object item)
        {
            base.PrepareContainerForItemOverride(element, item);
            UpdateBackground(element as ListBoxItem);
        }

        protected override void OnItemsChanged(System.Collections.Specialized.NotifyCollectionChangedEventArgs e)
        {
            base.OnItemsChanged(e);
            // Inserts and removals shift the alternation index of later rows. The repaint is
            // deferred to Loaded priority so it runs after pending layout work and reads the
            // settled indices.
            Dispatcher.BeginInvoke(new System.Action(UpdateBackgrounds), System.Windows.Threading.DispatcherPriority.Loaded);
        }

        /// <summary>
        /// Items with no realized container return null and are skipped. They get their brush in
        /// PrepareContainerForItemOverride when they are created.
        /// </summary>
        private void UpdateBackgrounds()
        {
            foreach (object item in Items)
                UpdateBackground(ItemContainerGenerator.ContainerFromItem(item) as ListBoxItem);
        }

        private void UpdateBackground(ListBoxItem container)
        {
            if (container == null)
                return;
            // Example with HasAlternateBackground set: the fourth row has alternation index 1 and
            // gets AlternateBackground, while the third row has index 0 and gets NormalBackground.
            // When the chosen brush is null, the local value is cleared so the style's background
            // applies again instead of an earlier brush.
            Brush brush = HasAlternateBackground && GetAlternationIndex(container) == 1 ? AlternateBackground : NormalBackground;
            if (brush != null)
                container.Background = brush;
            else
                container.ClearValue(BackgroundProperty);
        }
    }
}
