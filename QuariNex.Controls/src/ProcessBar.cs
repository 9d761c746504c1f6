/*
 * Items control of ProcessButton items that works as a step bar with one selected button. It
 * raises selection and popup events carrying the button and its index, collapses itself when
 * empty, and can save and restore its buttons as XML. OnItemsChanged subscribes to each added
 * button's Checked and OnPopup events and unsubscribes removed ones; a checked button then reaches
 * SelectButton, which raises OnSelectionChanged. SaveLayout writes each button's content and
 * checked state, and LoadLayout appends new buttons built from that XML.
 */
using System;
using System.Linq;
using System.Windows.Media;
using System.Windows;
using System.Windows.Controls;
using System.Xml.XPath;
using System.Xml.Linq;
using DevExpress.Xpf.Grid;

namespace QuariNex.Controls
{
    public class ProcessBar : ItemsControl
    {
        //описание события о выборе элемента
        public delegate void SelectedItemChangedHandler(object sender, ProcessBarEventArgs e);
        public event SelectedItemChangedHandler OnSelectionChanged;
        public event SelectedItemChangedHandler OnPopup;

        /// <summary>
        /// Last added button that arrived already checked; it is cleared, and the index reset to
        /// zero, when that button is removed.
        /// </summary>
        protected ProcessButton _previousSelectedArrowButton;
        protected ProcessButton _selectedItem;
        protected int _previousSelectedIndex;
        /// <summary>
        /// Set while SelectButton assigns IsChecked, so the Checked event raised by that assignment
        /// cannot start a second selection.
        /// </summary>
        private bool _isSelecting;

        public static readonly DependencyProperty IsButtonSelectedProperty = DependencyProperty.Register(
                "IsButtonSelected", typeof(bool), typeof(ProcessBar), new PropertyMetadata(false));

        public bool IsButtonSelected
        {
            get { return (bool)GetValue(IsButtonSelectedProperty); }
            set { SetValue(IsButtonSelectedProperty, value); }
        }

        public ProcessButton SelectedItem
        {
            get { return _selectedItem; }
            // Goes through button_Checked, so assigning a button checks it and raises
            // OnSelectionChanged; assigning null only clears the field.
            set
            {
                _selectedItem = value;
                button_Checked(_selectedItem, new RoutedEventArgs());
            }
        }

        public ProcessBar()
        {
            DefaultStyleKey = typeof(ProcessBar);
        }

        protected override void OnItemsChanged(System.Collections.Specialized.NotifyCollectionChangedEventArgs e)
        {
            base.OnItemsChanged(e);
            switch (e.Action)
            {
                case System.Collections.Specialized.NotifyCollectionChangedAction.Add:
                    {
                        // Each new item has to be a ProcessButton with a non-null IsChecked,
                        // because the loop cast and .Value would throw otherwise.
                        foreach (ProcessButton item in e.NewItems)
                        {
                            if (item.IsChecked.Value)
                                _previousSelectedArrowButton = item;

                            // Only a button at index 0 when it is added becomes the root; adding
                            // three buttons to an empty bar marks just the first.
                            if (Items.IndexOf(item) == 0)
                                item.IsRoot = true;

                            item.Checked += new RoutedEventHandler(button_Checked);
                            item.OnPopup += new System.Windows.Input.MouseButtonEventHandler(button_OnPopup);
                        }
                        break;
                    }
                case System.Collections.Specialized.NotifyCollectionChangedAction.Remove:
                    {
                        foreach (ProcessButton item in e.OldItems)
                        {
                            if (_previousSelectedArrowButton == item)
                            {
                                _previousSelectedArrowButton = null;
                                _previousSelectedIndex = 0;
                            }
                            // Removing with new delegate instances works because delegate equality
                            // compares target and method.
                            item.Checked -= new RoutedEventHandler(button_Checked);
                            item.OnPopup -= new System.Windows.Input.MouseButtonEventHandler(button_OnPopup);
                        }
                        break;
                    }
            }
            // Runs for every collection action, including a reset, so clearing the items collapses
            // the bar.
            SetVisibility();
        }

        private void SetVisibility()
        {
            if (Items == null || Items.Count == 0)
                Visibility = Visibility.Collapsed;
            else
                Visibility = Visibility.Visible;
        }

        public override void OnApplyTemplate()
        {
            base.OnApplyTemplate();
            // Ensures a bar whose template is applied after its items were set, or with no items,
            // gets the matching visibility.
            SetVisibility();
        }

        private void button_Checked(object sender, RoutedEventArgs e)
        {
            ProcessButton button = sender as ProcessButton;
            SelectButton(button);
        }

        private void button_OnPopup(object sender, System.Windows.Input.MouseButtonEventArgs e)
        {
            ProcessButton button = sender as ProcessButton;
            if (OnPopup != null && button != null)
            {
                ProcessBarEventArgs pbArgs = new ProcessBarEventArgs();
                pbArgs.SelectedButton = button;
                pbArgs.SelectedIndex = Items.IndexOf(button);
                OnPopup(this, pbArgs);
            }
        }

        public void SelectButton(ProcessButton button)
        {
            // Ignores null, which includes a Checked sender that is not a ProcessButton, and the
            // nested call made during the IsChecked assignment below.
            if (button == null || _isSelecting)
                return;

            _isSelecting = true;
            try
            {
                // When this changes the state it raises Checked, which re-enters SelectButton
                // through button_Checked and returns at once, so OnSelectionChanged fires once per
                // selection.
                button.IsChecked = true;
            }
            finally
            {
                // The flag is cleared even if a Checked handler throws.
                _isSelecting = false;
            }
            if (OnSelectionChanged != null)
            {
                ProcessBarEventArgs pbArgs = new ProcessBarEventArgs();
                pbArgs.SelectedButton = button;
                pbArgs.SelectedIndex = Items.IndexOf(button);
                OnSelectionChanged(this, pbArgs);
            }
        }

        public void SelectButtonAt(int nIndex)
        {
            // nIndex has to be a valid index into Items or the indexer throws; an item that is not
            // a ProcessButton is ignored.
            ProcessButton button = Items[nIndex] as ProcessButton;
            if (button != null)
            {
                SelectButton(button);
            }
        }

        public static readonly DependencyProperty ShowArrowHeaderProperty = DependencyProperty.Register(
                "ShowArrowHeader", typeof(bool), typeof(ProcessBar), new PropertyMetadata(true));

        #region Save/Load Layout

        /// <summary>
        /// Builds a ProcessBar root with one ProcessButton element per button, so two steps give
        /// two child elements; each button needs non-null Content and IsChecked, since both go into
        /// attributes.
        /// </summary>
        public string SaveLayout()
        {
            XDocument xdoc = new XDocument(
            new XElement("ProcessBar",
                from button in Items.OfType<ProcessButton>()
                select new XElement("ProcessButton",
                    new XAttribute("Content", button.Content),
                    new XAttribute("IsChecked", button.IsChecked.Value)
                )
            )
        );

            return xdoc == null ? "" : xdoc.ToString();
        }

        public void LoadLayout(string xml)
        {
            // Malformed XML throws here; matching buttons are appended after any existing items
            // and are subscribed through OnItemsChanged.
            XDocument xdoc = XDocument.Parse(xml);

            var items = xdoc.XPathSelectElements(@"//ProcessBar/ProcessButton");
            foreach (var item in items)
            {
                //инициализация атрибутов
                ProcessButton button = new ProcessButton();

                //изменение кэпшн
                if (item.Attribute("Content") != null)
                {
                    button.Content = item.Attribute("Content").Value;
                }

                //проверка состояния
                if (item.Attribute("IsChecked") != null)
                {
                    // Boolean.Parse accepts true or false in any letter case, which covers what
                    // SaveLayout writes, and throws on other text.
                    button.IsChecked = Boolean.Parse(item.Attribute("IsChecked").Value);
                }

                Items.Add(button);
            }
        }

        #endregion
    }
    /// <summary>
    /// Payload for OnSelectionChanged and OnPopup; SelectedIndex is the button's position in Items,
    /// or -1 if it is not found.
    /// </summary>
    public class ProcessBarEventArgs
    {
        public ProcessButton SelectedButton { get; set; }
        public int SelectedIndex { get; set; }
    }
}
