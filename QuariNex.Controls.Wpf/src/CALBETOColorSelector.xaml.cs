/*
 * Pairs a colour picker with an editable palette of saved colours shown in a wrapping list. The
 * palette exists twice: as the Colors collection the list displays and as ColorString, a
 * delimiter-separated colour text. Each change to one rewrites the other, and the _updateinternal
 * flag stops that rewrite from echoing back. Selecting, clicking or focusing an entry copies its
 * colour into the picker, while Save, Restore and Restore All write into entries and then rebuild
 * ColorString explicitly. DefaultColors seeds the palette and is the reference for restoring
 * entries by index.
 */
using System;
using System.Collections.Specialized;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using System.Collections.ObjectModel;

namespace QuariNex.Controls.Wpf
{
    public partial class CALBETOColorSelector : UserControl
    {
        private static Type ThisType = typeof(CALBETOColorSelector);
        private const char Delimiter = '|';
        /// <summary>
        /// Set while one representation is being rebuilt from the other. Both sync paths check it,
        /// so a change they cause does not trigger the opposite rebuild.
        /// </summary>
        private bool _updateinternal = false;

        /// <summary>
        /// Twelve ARGB hex entries, used for the initial palette and as the per-index source for
        /// Restore and Restore All.
        /// </summary>
        private static string DefaultColors = "#FF6495ED" +
               Delimiter + "#FFADD8E6" +
               Delimiter + "#FFFF6347" +
               Delimiter + "#FFFF4500" +
               Delimiter + "#FFFFA500" +
               Delimiter + "#FFFFD700" +
               Delimiter + "#FF9ACD32" +
               Delimiter + "#FF000000" +
               Delimiter + "#FF303030" +
               Delimiter + "#FF606060" +
               Delimiter + "#FFE0E0E0" +
               Delimiter + "#FFFFFFFF";

        /// <summary>
        /// Registered under the name Default to match the CLR property; it defaults to black.
        /// </summary>
        public static readonly DependencyProperty DefaultColorProperty =
            DependencyProperty.Register("Default", typeof(Color), ThisType,
            new FrameworkPropertyMetadata(System.Windows.Media.Colors.Black, null, null));

        /// <summary>
        /// The change callback subscribes to the new collection, so adds, removes and clears
        /// rewrite ColorString.
        /// </summary>
        public static readonly DependencyProperty ColorsProperty =
            DependencyProperty.Register("Colors", typeof(ObservableCollection<ColorObject>), ThisType,
                new FrameworkPropertyMetadata(null, ColorsChanged, null));

        public static readonly DependencyProperty ColorStringProperty =
            DependencyProperty.Register("ColorString", typeof(string), ThisType,
                new FrameworkPropertyMetadata(null, ColorStringChanged, null));

        /// <summary>
        /// Order matters: Colors must exist before ColorString is set, because the ColorString
        /// callback clears and refills it. That refill raises CollectionChanged, which is ignored
        /// because the guard is set.
        /// </summary>
        public CALBETOColorSelector()
        {
            InitializeComponent();
            Colors = new ObservableCollection<ColorObject>();
            ColorString = DefaultColors;
            SavedColors.ItemsSource = Colors;

            // Used to focus the selected entry once its container has been generated.
            SavedColors.ItemContainerGenerator.StatusChanged += OnItemContainerGeneratorStatusChanged;
        }

        /// <summary>
        /// Sets the currently selected color
        /// </summary>
        public void SetPaletteSelectedItem(Color selectedColor)
        {
            // Selects the first entry with an equal colour. With no match the list selection is
            // left as it was, but the picker is set either way.
            ColorObject selectedValue = null;

            foreach (var color in Colors)
            {
                if (color.ColorValue == selectedColor)
                {
                    selectedValue = color;
                    break;
                }
            }

            if (selectedValue != null)
            {
                SavedColors.SelectedItem = selectedValue;

            }

            ColorPicker.Color = selectedColor;
        }

        /// <summary>
        /// Keeps listening until containers are generated while an item is selected, then
        /// unsubscribes so the focus happens only once.
        /// </summary>
        private void OnItemContainerGeneratorStatusChanged(object sender, EventArgs e)
        {
            var itemContainer = sender as ItemContainerGenerator;
            if (itemContainer != null && itemContainer.Status == System.Windows.Controls.Primitives.GeneratorStatus.ContainersGenerated)
            {
                if (SavedColors.SelectedItem != null)
                {
                    itemContainer.StatusChanged -= OnItemContainerGeneratorStatusChanged;
                    ListBoxItem li = itemContainer.ContainerFromItem(SavedColors.SelectedItem) as ListBoxItem;
                    li.Focus();
                }
            }
        }

        private void OnSetDefaultColor(object sender, RoutedEventArgs e)
        {
            ColorPicker.Color = Default;
        }

        public Color Default
        {
            get { return (Color)GetValue(DefaultColorProperty); }
            set { SetValue(DefaultColorProperty, value); }
        }

        public ObservableCollection<ColorObject> Colors
        {
            get { return (ObservableCollection<ColorObject>)GetValue(ColorsProperty); }
            set { SetValue(ColorsProperty, value); }
        }

        private static void ColorsChanged(DependencyObject obj, DependencyPropertyChangedEventArgs args)
        {
            if (obj is CALBETOColorSelector)
            {
                CALBETOColorSelector ctl = (CALBETOColorSelector)obj;
                var oldCollection = args.OldValue as ObservableCollection<ColorObject>;
                if (oldCollection != null)
                {
                    oldCollection.CollectionChanged -= ctl.OnCollectionChanged;
                }
                var collection = args.NewValue as ObservableCollection<ColorObject>;
                if (collection != null)
                {
                    collection.CollectionChanged += ctl.OnCollectionChanged;
                }
                if (ctl.SavedColors != null)
                {
                    ctl.SavedColors.ItemsSource = collection;
                }
            }
        }

        private void OnCollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            UpdateColorStringWithColors();
        }

        /// <summary>
        /// Writes the picker colour into the selected entry. Changing an item's ColorValue does not
        /// raise CollectionChanged on an ObservableCollection, so ColorString has to be rebuilt
        /// explicitly, here and in the restore handlers.
        /// </summary>
        private void OnSaveColor(object o, EventArgs e)
        {
            var currentindex = SavedColors.SelectedIndex;
            if (currentindex != -1 && currentindex < Colors.Count)
            {
                Colors[currentindex].ColorValue = ColorPicker.Color;
            }

            UpdateColorStringWithColors();
        }

        /// <summary>
        /// Resets the selected entry to the default at the same index; entries beyond the twelve
        /// defaults are left alone.
        /// </summary>
        private void OnRestoreColor(object o, EventArgs e)
        {
            var currentindex = SavedColors.SelectedIndex;
            string[] colors = DefaultColors.Split(new[] { Delimiter }, StringSplitOptions.RemoveEmptyEntries);

            if (currentindex != -1 && currentindex < colors.Length)
            {
                Colors[currentindex].ColorValue = ColorPickerUtil.ColorFromString(colors[currentindex]);
            }

            UpdateColorStringWithColors();
        }

        /// <summary>
        /// Overwrites the leading entries in order, one per default colour.
        /// </summary>
        private void OnRestoreAllColors(object o, EventArgs e)
        {
            string[] colors = DefaultColors.Split(new[] { Delimiter }, StringSplitOptions.RemoveEmptyEntries);

            for (int colorIndex = 0; colorIndex < colors.Length && colorIndex < Colors.Count; colorIndex++)
            {
                Colors[colorIndex].ColorValue = ColorPickerUtil.ColorFromString(colors[colorIndex]);
            }

            UpdateColorStringWithColors();
        }

        /// <summary>
        /// The sender is the template's Border, whose DataContext is the ColorObject it shows. This
        /// handler also runs when the entry is already selected, a case where SelectionChanged
        /// would not fire.
        /// </summary>
        private void OnPaletteMouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            Color color = ((ColorObject)((FrameworkElement)sender).DataContext).ColorValue;
            if (ColorPicker.Color != color)
            {
                ColorPicker.Color = color;
            }
        }

        private void OnPaletteSelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            var currentindex = SavedColors.SelectedIndex;

            if (currentindex != -1)
            {
                ColorPicker.Color = Colors[currentindex].ColorValue;
            }
        }

        /// <summary>
        /// Keyboard focus on an unselected item selects it, and that selection change then updates
        /// the picker.
        /// </summary>
        private void OnPaletteGotFocus(object sender, RoutedEventArgs e)
        {
            ListBoxItem lbi = e.OriginalSource as ListBoxItem;
            if (lbi != null && !lbi.IsSelected)
            {
                SavedColors.SelectedItem = lbi.DataContext;
            }
        }

        /// <summary>
        /// Appends each colour's text followed by the delimiter, so two colours give "A|B|" with a
        /// trailing delimiter; the parser drops the empty last piece.
        /// </summary>
        private void UpdateColorStringWithColors()
        {
            if (!_updateinternal)
            {
                _updateinternal = true;
                string str = "";
                foreach (ColorObject c in Colors)
                {
                    str += c.ColorValue.ToString() + Delimiter;
                }
                ColorString = str;
                _updateinternal = false;
            }
        }

        public string ColorString
        {
            get { return (string)GetValue(ColorStringProperty); }
            set { SetValue(ColorStringProperty, value); }
        }

        /// <summary>
        /// Clears Colors and refills it from the new text, treating null as empty. Split keeps
        /// empty pieces, so entries of three characters or fewer, such as the empty one after a
        /// trailing delimiter, are skipped. Entries for which ColorFromString throws are dropped by
        /// the catch.
        /// </summary>
        private static void ColorStringChanged(DependencyObject obj, DependencyPropertyChangedEventArgs args)
        {
            if (obj is CALBETOColorSelector)
            {
                CALBETOColorSelector ctl = (CALBETOColorSelector)obj;
                if (!ctl._updateinternal)
                {
                    ctl._updateinternal = true;
                    ctl.Colors.Clear();
                    // Parse and update collection
                    string[] colors = ((string)args.NewValue ?? string.Empty).Split(Delimiter);
                    foreach (var str in colors)
                    {
                        try
                        {
                            if (str.Length > 3)
                            {
                                Color c = ColorPickerUtil.ColorFromString(str);
                                ctl.Colors.Add(new ColorObject(c));
                            }
                        }
                        catch
                        {
                            // ignore invalid colors
                        }
                    }
                    ctl._updateinternal = false;
                }
            }
        }
    }
}
