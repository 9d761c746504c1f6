/*
 * Filters a list box's bound collection from a templated search box and lets subscribers veto
 * selection changes. Each edit of the search text, or a click on the template's button, installs
 * ListFilter on the ItemsSource default view. ListFilter uppercases the search text and each
 * item's text, then matches by prefix or, when the search holds * or ?, by an anchored wildcard
 * regex. Every selection change first raises OnSelectedItemChanging. A cancel reselects the item
 * kept in _oldvalue, with _isRollBack suppressing the nested event; otherwise
 * OnSelectedItemChanged reports the old and new items.
 */
using System;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Input;
using System.Windows.Media;
using System.Data;
using System.Text.RegularExpressions;
using QuariNex.Controls.Localization.Properties;
using QuariNex.Controls.Wpf.Common;
using QuariNex.Controls.Wpf.Utils;

namespace QuariNex.Controls.Wpf
{
    [TemplatePart(Type = typeof(CALBETOListBox))]
    public class CALBETOFilterList : CALBETOListBox
    {
        #region fields

        /// <summary>
        /// Set in OnApplyTemplate. ListFilter reads the search text from its Content.
        /// </summary>
        private CALBETOSearchTextBox searchTextBox;
        private Button clearButton;

        private Label titleLabel;
        /// <summary>
        /// Names the item member to filter on. Its default is empty, and when it is empty
        /// ListFilter falls back to DisplayMemberPath.
        /// </summary>
        public static readonly DependencyProperty FilterAttributeProperty =
            DependencyProperty.Register("FilterAttribute", typeof(string), typeof(CALBETOFilterList), new System.Windows.UIPropertyMetadata(string.Empty, OnFilterChanged));

        /// <summary>
        /// Registered under the name IsSelected, which is the name bindings and XAML use. Clicks on
        /// the title label toggle it.
        /// </summary>
        public static readonly DependencyProperty IsListSelectedProperty =
            DependencyProperty.Register("IsSelected", typeof(bool), typeof(CALBETOFilterList),
            new PropertyMetadata(false));

        public static readonly DependencyProperty TextBoxInfoProperty =
            DependencyProperty.Register("TextBoxInfo", typeof(string), typeof(CALBETOFilterList), new System.Windows.UIPropertyMetadata(string.Empty));

        public static readonly DependencyProperty IsExpandableProperty =
              DependencyProperty.Register("IsExpandable", typeof(bool), typeof(CALBETOFilterList), new System.Windows.UIPropertyMetadata(true));

        public static readonly DependencyProperty LabelInfoProperty =
            DependencyProperty.Register("LabelInfo", typeof(string), typeof(CALBETOFilterList), new System.Windows.UIPropertyMetadata(string.Empty));

        #endregion fields

        #region Method
        public CALBETOFilterList()
        {
            // Hooking its own SelectionChanged routes every selection change through the veto
            // logic, including changes made from code.
            this.SelectionChanged += new SelectionChangedEventHandler(CALBETOFilterList_SelectionChanged);
            // Continue lets Tab move through the items and then out of the list.
            SetValue(KeyboardNavigation.TabNavigationProperty, KeyboardNavigationMode.Continue);
        }

        static CALBETOFilterList()
        {
            // Makes WPF look up the theme style keyed by this type, which supplies the named
            // template parts.
            FrameworkElement.DefaultStyleKeyProperty.OverrideMetadata(typeof(CALBETOFilterList), new FrameworkPropertyMetadata(typeof(CALBETOFilterList)));
        }

        public override void OnApplyTemplate()
        {
            base.OnApplyTemplate();

            // Each part is optional. A missing one only leaves its feature unhooked, because every
            // lookup is null-checked.
            searchTextBox = this.Template.FindName("searchTextBox", this) as CALBETOSearchTextBox;
            if (searchTextBox != null)
            {
                searchTextBox.TextChanged += new TextChangedEventHandler(searchTextBox_TextChanged);
                searchTextBox.SearchTrigger = ESearchTrigger.OnTextChanged;
            }
            clearButton = this.GetTemplateChild("button") as Button;
            if (clearButton != null)
            {
                clearButton.Click += new RoutedEventHandler(clearButton_Click);
            }

            titleLabel = this.GetTemplateChild("title") as Label;
            if (titleLabel != null)
            {
                titleLabel.PreviewMouseLeftButtonDown += new MouseButtonEventHandler(titleLabel_PreviewMouseLeftButtonDown);
            }

        }

        private void titleLabel_PreviewMouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            // Marking the preview press handled stops the press from going further, then
            // IsSelected flips and the new value is reported with the label as sender.
            e.Handled = true;
            this.IsSelected = !IsSelected;
            if (this.onIsSelectedChanged != null)
            {
                IsSelectedEventArg evtArg = new IsSelectedEventArg();
                evtArg.IsSelected = this.IsSelected;
                this.onIsSelectedChanged(sender, evtArg);
            }
        }
        #endregion Method

        #region Event Handler

        /// <summary>
        /// Outside a rollback, this asks OnSelectedItemChanging subscribers whether to allow the
        /// change. If one sets IsCancel, the item in _oldvalue is reselected; otherwise
        /// OnSelectedItemChanged gets the old and new items. _oldvalue then takes whatever is
        /// selected afterwards, so it holds the last accepted item.
        /// </summary>
        private void CALBETOFilterList_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            if (_isRollBack == false)
            {
                CALBETOListBox control = sender as CALBETOListBox;

                SelectedFilterListItemChangingEventArg changing = new SelectedFilterListItemChangingEventArg();
                changing.IsCancel = false;
                if (this.OnSelectedItemChanging != null)
                {
                    changing.OldValue = _oldvalue;
                    this.OnSelectedItemChanging(sender, changing);
                }
                if (changing.IsCancel)
                {
                    // Set before reassigning SelectedItem. The assignment raises SelectionChanged
                    // again, and the flag makes that nested call skip straight to the reset, so
                    // subscribers are not asked to veto the rollback itself.
                    _isRollBack = true;
                    this.SelectedItem = _oldvalue;
                }
                else
                {
                    SelectedFilterListItemEventArg evtArg = new SelectedFilterListItemEventArg();
                    evtArg.NewValue = this.SelectedItem;
                    evtArg.OldValue = _oldvalue;
                    if (this.OnSelectedItemChanged != null)
                    {
                        this.OnSelectedItemChanged(sender, evtArg);
                    }
                }
                // After a cancel, this is the restored item, so the next change reports it as the
                // previous value.
                _oldvalue = control.SelectedItem;
            }
            // Reset on every call, so the flag covers only the one nested event.
            _isRollBack = false;
        }

        private void clearButton_Click(object sender, RoutedEventArgs e)
        {
            // Re-applies the filter with whatever text the search box currently holds.
            FilterListItem();
        }

        private void searchTextBox_TextChanged(object sender, TextChangedEventArgs e)
        {
            FilterListItem();
        }

        /// <summary>
        /// Assigning Filter makes the view re-run the predicate over every item, which is why it is
        /// assigned on each call even though the predicate is the same. Filtered is raised whenever
        /// a view exists, even one that cannot filter. Any exception shows a localized error box
        /// instead of propagating, and finally always puts the arrow cursor back.
        /// </summary>
        private void FilterListItem()
        {
            Cursor = Cursors.Wait;
            try
            {
                CollectionView lcv = (CollectionView)CollectionViewSource.GetDefaultView(ItemsSource);
                if (lcv != null)
                {
                    if (lcv.CanFilter)
                    {
                        Predicate<object> filter = new Predicate<object>(ListFilter);
                        lcv.Filter = filter;
                    }
                    if (this.Filtered != null)
                    {
                        this.Filtered(this, new EventArgs());
                    }
                }
            }
            catch (Exception)
            {
                MessageBox.Show(QuariNex.Controls.Localization.Properties.Resources.ControlGallery_Wpf_ERR_CALBETOFilterList_FilterFailed);
            }
            finally
            {
                Cursor = Cursors.Arrow;
            }
        }

        #region Filter
        /// <summary>
        /// Collapses a run of stars matched by (\*+) into one star. For example, "A***B" becomes
        /// "A*B" and yields a single (.*) group.
        /// </summary>
        private static string CapText(Match match)
        {
            string s = match.ToString();
            s = s.Replace(s, "*");
            return s;
        }

        /// <summary>
        /// Builds an anchored, case-insensitive regex from the wildcard search: * becomes (.*), ?
        /// becomes (.), and all other regex characters are escaped. Example: "AB*C" becomes
        /// "^AB(.*)C$", which matches "ABXYC" but not "XABC". Empty search text or empty item text
        /// never matches.
        /// </summary>
        private bool HandleWildcard(string inputText, string itemContent)
        {
            if (inputText == String.Empty || itemContent == String.Empty)
                return false;

            Regex asteriskRuns = new Regex(@"(\*+)");

            inputText = asteriskRuns.Replace(inputText, new MatchEvaluator(CapText));

            string newStar = @"(.*)";
            string newQuestionMark = @"(.)";
            // Every regex character is escaped first, then the escaped wildcards are turned
            // into their groups.
            inputText = Regex.Escape(inputText);
            inputText = inputText.Replace(@"\*", newStar);
            inputText = inputText.Replace(@"\?", newQuestionMark);
            inputText = "^" + inputText + "$";
            Regex re = null;
            // A pattern that fails to compile makes the item a non-match rather than an error.
            try
            {
                re = new Regex(inputText, RegexOptions.IgnoreCase);
            }
            catch (System.ArgumentException)
            {
                return false;
            }
            Match m = re.Match(itemContent);
            if (!m.Success)
                return false;
            else
                return true;
        }

        /// <summary>
        /// Decides whether one item stays visible. The compared text is the item itself for
        /// strings, else the FilterAttribute member, else the DisplayMemberPath member; with none
        /// of these, the item is hidden. Both sides are uppercased, so matching ignores case.
        /// </summary>
        private bool ListFilter(Object o)
        {
            string Search = searchTextBox.Content.ToString();
            Search = Search.ToUpper();
            string fieldValue = null;

            if (o.GetType() == typeof(string))
            {
                fieldValue = o.ToString();
                fieldValue = fieldValue.ToUpper();
            }
            else if (this.FilterAttribute != string.Empty)
            {
                object displayObj = PropertyHelper.GetValue(o, FilterAttribute);
                fieldValue = Convert.ToString(displayObj);
                fieldValue = fieldValue.ToUpper();
            }
            else if (this.DisplayMemberPath != string.Empty)
            {
                object displayObj = PropertyHelper.GetValue(o, this.DisplayMemberPath);
                fieldValue = Convert.ToString(displayObj);
                fieldValue = fieldValue.ToUpper();
            }
            else
            {
                return false;
            }

            // An empty search shows every item except those whose text is empty.
            if (Search == string.Empty)
            {
                if (fieldValue == string.Empty)
                    return false;
                return true;
            }
            if (Search.Contains("*") || Search.Contains("?"))
                return HandleWildcard(Search, fieldValue);
            // Plain text is a prefix test. For example, the search "ap" shows "Apple", because
            // APPLE starts with AP, but hides "Grape".
            return fieldValue.StartsWith(Search);
        }
        #endregion

        #endregion Event Handler

        #region Properties
        public string FilterAttribute
        {
            get { return (string)GetValue(FilterAttributeProperty); }
            set { SetValue(FilterAttributeProperty, value); }
        }

        private static void OnFilterChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
        }
        public bool IsSelected
        {
            get { return (bool)GetValue(IsListSelectedProperty); }
            set { SetValue(IsListSelectedProperty, value); }
        }

        public string TextBoxInfo
        {
            get { return (string)GetValue(TextBoxInfoProperty); }
            set { SetValue(TextBoxInfoProperty, value); }
        }
        public bool IsExpandable
        {
            get { return (bool)GetValue(IsExpandableProperty); }
            set { SetValue(IsExpandableProperty, value); }
        }

        public string LabelInfo
        {
            get { return (string)GetValue(LabelInfoProperty); }
            set { SetValue(LabelInfoProperty, value); }
        }
        #endregion Properties

        #region Event
        public delegate void IsSelectedChangedHandler(object sender, IsSelectedEventArg e);
        public event IsSelectedChangedHandler onIsSelectedChanged;

        public delegate void SelectedItemChangedHandler(object sender, SelectedFilterListItemEventArg e);
        public event SelectedItemChangedHandler OnSelectedItemChanged;

        public delegate void SelectedItemChangingHandler(object sender, SelectedFilterListItemChangingEventArg e);
        /// <summary>
        /// A handler sets IsCancel to put the previous item back before the change is reported.
        /// </summary>
        public event SelectedItemChangingHandler OnSelectedItemChanging;

        /// <summary>
        /// Raised after each filter pass.
        /// </summary>
        public event EventHandler Filtered;
        #endregion Event

        /// <summary>
        /// True only while a cancelled change is being rolled back.
        /// </summary>
        private bool _isRollBack = false;
        /// <summary>
        /// Holds the last accepted selection. It starts as null, so the first change reports a null
        /// old value.
        /// </summary>
        private Object _oldvalue = null;
        private delegate void SimpleDelegate();
    }

    public class IsSelectedEventArg
    {
        private bool _isSelected;

        public bool IsSelected
        {
            get { return _isSelected; }
            set { _isSelected = value; }
        }
    }

    public class SelectedFilterListItemEventArg
    {
        private Object oldvalue;
        private Object newvalue;

        public Object OldValue
        {
            get { return oldvalue; }
            set { oldvalue = value; }
        }

        public Object NewValue
        {
            get { return newvalue; }
            set { newvalue = value; }
        }
    }

    /// <summary>
    /// All OnSelectedItemChanging subscribers share one instance, and IsCancel starts false, so the
    /// last value written decides the outcome.
    /// </summary>
    public class SelectedFilterListItemChangingEventArg
    {
        private bool isCancel;
        private Object oldValue;

        public bool IsCancel
        {
            get { return isCancel; }
            set { isCancel = value; }
        }

        public Object OldValue
        {
            get { return oldValue; }
            set { oldValue = value; }
        }
    }
}
