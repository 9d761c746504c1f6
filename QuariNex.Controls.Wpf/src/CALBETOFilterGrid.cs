/*
 * A ListView whose template holds a search box and a clear button. Typing, or clicking clear,
 * installs a predicate on the items' default collection view. The predicate keeps only rows whose
 * FilterAttribute value matches the text, either by prefix or by * and ? wildcards. Clicking a
 * header bound through DisplayMemberBinding sorts by that binding path and toggles direction on
 * repeated clicks. It also swaps the header template to show an arrow, combined with the filter
 * mark when that column is also the filter column. OnInitialized picks a default filter column,
 * and OnApplyTemplate wires up the template parts.
 */
using System;
using System.ComponentModel;
using System.Text.RegularExpressions;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Data;
using System.Windows.Input;
using System.Windows.Media;
using QuariNex.Controls.Wpf.Utils;

namespace QuariNex.Controls.Wpf
{
    public class CALBETOFilterGrid : ListView
    {
        /// <summary>
        /// This is the template part named searchTextBox. FilterItem runs only from this box's and
        /// the clear button's events, so this field is set whenever ListFilter reads its Content.
        /// </summary>
        private CALBETOSearchTextBox searchTextBox;
        private Button clearButton;
        /// <summary>
        /// This is the sort state. The last header and its direction decide whether the next click
        /// toggles or restarts at ascending, and whose arrow template must be removed.
        /// </summary>
        private GridViewColumnHeader lastHeaderClicked = null;
        private ListSortDirection lastDirection = ListSortDirection.Ascending;
        private Typeface typeface;

        public static readonly DependencyProperty FilterBoxMaxLengthProperty = DependencyProperty.Register("FilterBoxMaxLength", typeof(int), typeof(CALBETOFilterGrid)
            , new UIPropertyMetadata(0));
        public static readonly DependencyProperty LabelInfoProperty = DependencyProperty.Register("LabelInfo", typeof(string), typeof(CALBETOFilterGrid)
            , new UIPropertyMetadata(string.Empty));
        public static readonly DependencyProperty TextBoxInfoProperty = DependencyProperty.Register("TextBoxInfo", typeof(string), typeof(CALBETOFilterGrid)
            , new UIPropertyMetadata(string.Empty));
        /// <summary>
        /// A change re-marks matching columns through FilterAttributeChanged. The empty default
        /// means no column is filtered until OnInitialized picks one.
        /// </summary>
        public static readonly DependencyProperty FilterAttributeProperty = DependencyProperty.Register("FilterAttribute", typeof(string), typeof(CALBETOFilterGrid)
            , new UIPropertyMetadata(string.Empty, FilterAttributeChanged));
        public static readonly DependencyProperty ToolTipAttributeProperty = DependencyProperty.Register("ToolTipAttribute", typeof(string), typeof(CALBETOFilterGrid)
            , new UIPropertyMetadata(string.Empty));
        public static readonly DependencyProperty ShowItemsToolTipProperty = DependencyProperty.Register("ShowItemsToolTip", typeof(bool), typeof(CALBETOFilterGrid)
            , new UIPropertyMetadata(true));

        static CALBETOFilterGrid()
        {
            // Points the default style lookup at the theme style keyed by this type, whose
            // template provides the parts named button and searchTextBox.
            FrameworkElement.DefaultStyleKeyProperty.OverrideMetadata(typeof(CALBETOFilterGrid), new FrameworkPropertyMetadata(typeof(CALBETOFilterGrid)));
        }

        /// <summary>
        /// Supplies the header DataTemplates by key. HeaderTemplateSorted marks the filter column,
        /// and the four arrow keys combine a sort direction with or without that mark.
        /// </summary>
        private CALBETOTemplateCreator templateCreator = new CALBETOTemplateCreator();
        private ToolTip toolTip = new ToolTip();

        public CALBETOFilterGrid()
        {
            // Header clicks are routed ButtonBase.Click events, so one handler on the ListView
            // catches every header. The clear button's Click bubbles here too, but it is ignored
            // because its OriginalSource is not a GridViewColumnHeader.
            this.AddHandler(ButtonBase.ClickEvent, new RoutedEventHandler(GridViewColumnHeaderClicked));
            // Continue lets Tab move through the grid's parts and then leave the control instead
            // of cycling inside it.
            this.SetValue(KeyboardNavigation.TabNavigationProperty, KeyboardNavigationMode.Continue);
        }

        public int FilterBoxMaxLength
        {
            get
            {
                return (int)GetValue(FilterBoxMaxLengthProperty);
            }
            set
            {
                SetValue(FilterBoxMaxLengthProperty, value);
            }
        }


        public string LabelInfo
        {
            get
            {
                return (string)GetValue(LabelInfoProperty);
            }
            set
            {
                SetValue(LabelInfoProperty, value);
            }
        }

        public string TextBoxInfo
        {
            get
            {
                return (string)GetValue(TextBoxInfoProperty);
            }
            set
            {
                SetValue(TextBoxInfoProperty, value);
            }
        }


        /// <summary>
        /// Specify the 'PropertyPath' of your collection to Filter.
        /// </summary>
        public string FilterAttribute
        {
            get
            {
                return (string)GetValue(FilterAttributeProperty);
            }
            set
            {
                SetValue(FilterAttributeProperty, value);
            }
        }

        static void FilterAttributeChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            CALBETOFilterGrid rfg = d as CALBETOFilterGrid;
            rfg.OnFilterAttributeChanged(e);
        }

        /// <summary>
        /// This only adds the filter mark to the newly chosen column. A column marked for an
        /// earlier value keeps its template.
        /// </summary>
        protected virtual void OnFilterAttributeChanged(DependencyPropertyChangedEventArgs e)
        {
            string newValue = e.NewValue.ToString();
            SetFilterIcon(newValue);
        }

        /// <summary>
        /// Specify the 'PropertyPath of your collection to show' in the ToolTip
        /// </summary>
        public string ToolTipAttribute
        {
            get
            {
                return (string)GetValue(ToolTipAttributeProperty);
            }
            set
            {
                SetValue(ToolTipAttributeProperty, value);
            }
        }

        public bool ShowItemsToolTip
        {
            get
            {
                return (bool)GetValue(ShowItemsToolTipProperty);
            }
            set
            {
                SetValue(ShowItemsToolTipProperty, value);
            }
        }

        #region EventHandler

        /// <summary>
        /// Every keystroke reinstalls the filter, so the whole list is evaluated again on each
        /// change.
        /// </summary>
        void searchTextBox_TextChanged(object sender, TextChangedEventArgs e)
        {
            FilterItem();
        }

        /// <summary>
        /// Runs the same filter pass as a text change, with whatever text the box holds after the
        /// click.
        /// </summary>
        void clearButton_Click(object sender, RoutedEventArgs e)
        {
            FilterItem();
        }

        void GridViewColumnHeaderClicked(object sender, RoutedEventArgs e)
        {
            // OriginalSource is used rather than sender, because sender is this ListView, where
            // the handler is attached.
            GridViewColumnHeader headerClicked = e.OriginalSource as GridViewColumnHeader;

            if (headerClicked != null)
            {
                // Remove arrow from previously sorted header and set arrow template to match 
                // last header.   Don't set the Heade Template if the column was the one
                // set for filtering.
                if (lastHeaderClicked != null && lastHeaderClicked.Column != null)
                {
                    lastHeaderClicked.Column.HeaderTemplate = null;
                    Binding textBind = lastHeaderClicked.Column.DisplayMemberBinding as Binding;
                    if (textBind != null)
                    {
                        // Restoring the filter mark keeps the filter column recognisable after its
                        // arrow is removed. Every other column goes back to its default header.
                        if (FilterAttribute == textBind.Path.Path)
                            lastHeaderClicked.Column.HeaderTemplate =
                                templateCreator.FindResource("HeaderTemplateSorted") as DataTemplate;
                    }
                }

                ListSortDirection direction;
                // Example: click Name and it sorts ascending, click Name again for descending, and
                // a third time for ascending. Clicking Age next restarts at ascending.
                if (headerClicked != lastHeaderClicked)
                {
                    direction = ListSortDirection.Ascending;
                }
                else
                {
                    if (lastDirection == ListSortDirection.Ascending)
                    {
                        direction = ListSortDirection.Descending;
                    }
                    else
                    {
                        direction = ListSortDirection.Ascending;
                    }
                }

                // Only columns whose DisplayMemberBinding is a Binding can sort. Other columns
                // yield null here, and their header template is left unchanged.
                Binding columnBinding = null;
                if (headerClicked.Column != null)
                {
                    columnBinding = headerClicked.Column.DisplayMemberBinding as Binding;
                }

                if (columnBinding != null)
                {
                    string sortBy = columnBinding.Path.Path;
                    SortItem(sortBy, direction);

                    // The four templates cover an up or down arrow, each with or without the
                    // filter mark, so a sorted filter column shows both signs.
                    if (direction == ListSortDirection.Ascending)
                    {
                        if (sortBy == FilterAttribute)
                        {
                            headerClicked.Column.HeaderTemplate =
                                templateCreator.FindResource("HeaderTemplateArrowUpSorted") as DataTemplate;
                        }
                        else
                        {
                            headerClicked.Column.HeaderTemplate =
                                templateCreator.FindResource("HeaderTemplateArrowUp") as DataTemplate;
                        }
                    }
                    else
                    {
                        if (sortBy == FilterAttribute)
                        {
                            headerClicked.Column.HeaderTemplate =
                                templateCreator.FindResource("HeaderTemplateArrowDownSorted") as DataTemplate;
                        }
                        else
                        {
                            headerClicked.Column.HeaderTemplate =
                                templateCreator.FindResource("HeaderTemplateArrowDown") as DataTemplate;
                        }
                    }

                }

                // This is recorded even when the header could not sort, so clicking the same
                // header again still toggles the direction.
                lastHeaderClicked = headerClicked;
                lastDirection = direction;
            }
        }
        #endregion EventHandler

        #region Event Overrides

        /// <summary>
        /// Called when the System.Windows.FrameworkElement.Template property changes.
        /// Gain access to the controls in Template here
        /// </summary>

        public override void OnApplyTemplate()
        {
            base.OnApplyTemplate();

            // Find the Template parts defined in Controltemplate.
            SetFilterIcon(FilterAttribute);

            // Parts are looked up by name and may be absent. The null checks let the grid run with
            // a template lacking them, just without filtering.
            clearButton = GetTemplateChild("button") as Button;
            searchTextBox = GetTemplateChild("searchTextBox") as CALBETOSearchTextBox;

            if (searchTextBox != null)
            {
                searchTextBox.TextChanged += new TextChangedEventHandler(searchTextBox_TextChanged);
            }

            if (clearButton != null)
            {
                clearButton.Click += new System.Windows.RoutedEventHandler(clearButton_Click);
            }
        }

        protected override void OnInitialized(EventArgs e)
        {
            base.OnInitialized(e);

            typeface = new Typeface(this.FontFamily, this.FontStyle, this.FontWeight, this.FontStretch);

            // With no filter path given, the first column's binding path becomes the filter path.
            // Assigning it fires FilterAttributeChanged, which marks that column. If the first
            // column has no Binding, no filter column exists, and ListFilter then rejects every
            // item that is not a string.
            if (FilterAttribute == string.Empty)
            {
                GridView view = View as GridView;

                if (view != null)
                {
                    if (view.Columns.Count > 0)
                    {
                        Binding textBind = view.Columns[0].DisplayMemberBinding as Binding;

                        if (textBind != null)
                        {
                            FilterAttribute = textBind.Path.Path;
                        }

                    }
                }
            }
        }

        #endregion Event Overrides

        #region Private Functions

        private void FilterItem()
        {
            // The wait cursor covers the filtering pass and is restored in finally, even after an
            // error.
            this.Cursor = System.Windows.Input.Cursors.Wait;

            //On each cahnge of Text, filter the Items
            try
            {
                // The default view is the one the ListView displays, so its Filter hides rows on
                // screen. Assigning the predicate again makes the view re-evaluate every item
                // against the current text. A view that is not a CollectionView throws on the cast
                // and lands in the catch.
                CollectionView view = (CollectionView)
                    CollectionViewSource.GetDefaultView(this.ItemsSource);

                if (view != null)
                {
                    if (view.CanFilter)
                    {
                        view.Filter = new Predicate<object>(ListFilter);
                    }
                }

            }
            catch (Exception)
            {
                // Any exception, such as one raised while the view applies the predicate, is shown
                // in a localized message box instead of propagating.
                MessageBox.Show(QuariNex.Controls.Localization.Properties.Resources.ControlGallery_Wpf_ERR_CALBETOFilterList_FilterFailed,
                    QuariNex.Controls.Localization.Properties.Resources.ControlsWpf_TXT_Error, MessageBoxButton.OK, MessageBoxImage.Hand);
            }
            finally
            {
                this.Cursor = System.Windows.Input.Cursors.Arrow;
            }

        }

        // Cap the wildcards to single *
        private static string CapText(Match match)
        {
            var text = match.ToString();
            text = text.Replace(text, "*");
            return text;
        }

        /// <summary>
        /// Turns * into any run of characters and ? into exactly one, anchors both ends, and
        /// matches case-insensitively against the whole item text. Example: "AB**C?" is capped to
        /// "AB*C?" and becomes "^AB(.*)C(.)$". That matches "ABXYCZ" but not "ABXYC". Empty text on
        /// either side returns false before any regex is built.
        /// </summary>
        private bool HandleWildcard(string inputText, string itemContent)
        {
            if (inputText == string.Empty || itemContent == string.Empty)
                return false;

            // Cap the text
            Regex asteriskRuns = new Regex(@"(\*+)");
            // Collapsing each run of * first means one (.*) group is produced per run rather than
            // one per asterisk.
            inputText = asteriskRuns.Replace(inputText, new MatchEvaluator(CapText));

            // Replace any regular-expression Characters
            inputText = Regex.Escape(inputText);
            inputText = inputText.Replace(@"\*", "(.*)");
            inputText = inputText.Replace(@"\?", "(.)");

            inputText = "^" + inputText + "$";

            // Compare with item content
            Regex expression = null;
            try
            {
                // A pattern that fails to parse counts as no match.
                expression = new Regex(inputText, RegexOptions.IgnoreCase);
            }
            catch (ArgumentException)
            {
                return false;
            }

            Match match = expression.Match(itemContent);

            return match.Success;
        }

        /// <summary>
        /// This is the predicate the view calls for each item. A string item is compared by its own
        /// text, and any other item is read through PropertyHelper at the FilterAttribute path.
        /// With no path, the item is hidden. An empty query keeps every item with non-empty text,
        /// and a query containing * or ? goes to HandleWildcard. Otherwise the item must start with
        /// the query, so "AB" keeps "ABC" but not "CAB".
        /// </summary>
        private bool ListFilter(object o)
        {
            string valueContent = searchTextBox.Content.ToString();
            valueContent = valueContent.ToUpper(); // Data Values are always uppercase
            string itemContent = null;

            if (o.GetType() == typeof(string))
            {
                itemContent = o.ToString().ToUpper();
            }

            // Collection
            else if (FilterAttribute != String.Empty)
            {
                object dataValue = PropertyHelper.GetValue(o, FilterAttribute);
                itemContent = Convert.ToString(dataValue);
                itemContent = itemContent.ToUpper();    // Data Values in the list are always uppercase
            }
            else
            {
                return false;
            }

            // Blank Value
            if (valueContent == string.Empty)
            {
                return (itemContent != string.Empty);   // Any values in a blank list?
            }

            // Wildcard Text
            if (valueContent.Contains("*") || valueContent.Contains("?"))
            {
                return HandleWildcard(valueContent, itemContent);
            }

            // Just compare lists
            else
            {
                return itemContent.StartsWith(valueContent);
            }

        }


        /// <summary>
        /// Clearing first leaves a single sort key, so the previous column's order is discarded
        /// rather than kept as a tie-breaker. Items wraps the same default view that FilterItem
        /// filters, so sorting and filtering apply together.
        /// </summary>
        private void SortItem(string sortBy, ListSortDirection direction)
        {
            this.Items.SortDescriptions.Clear();
            SortDescription sd = new SortDescription(sortBy, direction);
            Items.SortDescriptions.Add(sd);

            // Insure that sort direction set
            Items.Refresh();
        }

        /// <summary>
        /// Marks every column whose DisplayMemberBinding path equals the name. It never removes the
        /// mark from other columns, and it does nothing unless View is a GridView.
        /// </summary>
        private void SetFilterIcon(string PropertyName)
        {
            GridView view = View as GridView;

            if (view != null)
            {
                foreach (GridViewColumn column in view.Columns)
                {
                    Binding textBind = column.DisplayMemberBinding as Binding;
                    if (textBind != null)
                    {
                        if (textBind.Path.Path == PropertyName)
                            column.HeaderTemplate = templateCreator.FindResource("HeaderTemplateSorted") as DataTemplate;
                    }
                }
            }
        }

        #endregion Private Functions

    }
    /// <summary>
    /// A GridView's DefaultStyleKey names the style for the ListView hosting it. Returning the
    /// grid's type here makes a ListView with this view pick up the CALBETOFilterGrid style.
    /// </summary>
    public class CALBETOFilterGridView : GridView
    {
        protected override object DefaultStyleKey
        {
            get { return typeof(CALBETOFilterGrid); }
        }
    }
}
