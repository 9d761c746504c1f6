/*
 * Holds one named category of a property grid, its sorted list of property items and the flags
 * that say whether the category and its properties pass the current text filter. Properties are
 * kept in the order given by Comparer: AddProperty inserts each item at its sorted position, and
 * changing Comparer re-sorts the whole list. ApplyFilter first matches the category's own name
 * against the filter, then pushes the same filter down to every property item and records whether
 * any of them matched. Each flag change raises PropertyChanged so bindings update, and
 * FilterApplied fires last, once both flags are current.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;

using QuariNex.Controls.Wpf.DataBinding;
using QuariNex.Controls.Wpf.PropertyEditing;
using QuariNex.Controls.Wpf.PropertyEditing.Filters;
using QuariNex.Controls.Wpf.EventArguments;

namespace QuariNex.Controls.Wpf
{
    public class CategoryItem : INotifyPropertyChanged, IPropertyFilterTarget
    {

        #region properties

        /// <summary>
        /// Starts as true, so a new category is shown expanded.
        /// </summary>
        private bool isExpanded = true;

        #region MatchesFilter

        /// <summary>
        /// Starts as true, so the category counts as matching until a filter is applied.
        /// </summary>
        bool _MatchesFilter = true;
        public bool MatchesFilter
        {
            get { return _MatchesFilter; }
            set
            {
                // The equality guard means PropertyChanged is raised only on a real change, not on
                // every assignment.
                if (_MatchesFilter == value)
                {
                    return;
                }

                _MatchesFilter = value;
                OnPropertyChanged("MatchesFilter");
            }
        }


        #endregion // MatchesFilter

        #region CategoryName

        /// <summary>
        /// Assigned only by the constructor and exposed read-only, so a category's name cannot
        /// change after creation.
        /// </summary>
        string _CategoryName;
        public string CategoryName
        {
            get { return _CategoryName; }
        }

        #endregion // CategoryName

        #region FilterApplied

        /// <summary>
        /// Raised at the end of ApplyFilter, after MatchesFilter and PropertiesMatchFilter have
        /// both been updated.
        /// </summary>
        public event EventHandler<PropertyFilterAppliedEventArgs> FilterApplied;

        #endregion // FilterApplied

        #region Attribute

        /// <summary>
        /// Set by the CategoryAttribute constructor; it stays null when the category is built from
        /// a plain name.
        /// </summary>
        public Attribute Attribute
        {
            get;
            set;
        }

        #endregion // Attribute

        #region IsExpanded

        public bool IsExpanded
        {
            get { return this.isExpanded; }
            set
            {
                if (this.isExpanded == value)
                {
                    return;
                }

                this.isExpanded = value;
                this.OnPropertyChanged("IsExpanded");
            }
        }

        #endregion // IsExpanded

        #region Properties

        /// <summary>
        /// Kept sorted by the current comparer at all times, because AddProperty relies on
        /// BinarySearch to find each insertion point.
        /// </summary>
        ObservableList<PropertyItem> properties = new ObservableList<PropertyItem>();
        public IEnumerable<PropertyItem> Properties
        {
            get
            {
                return this.properties;
            }
        }

        /// <summary>
        /// Scans the list linearly and returns the first item whose PropertyName equals the given
        /// name exactly (ordinal, case-sensitive), or null when there is none.
        /// </summary>
        public PropertyItem this[string propertyName]
        {
            get
            {
                return this.Properties.Where(entry => entry.PropertyName == propertyName).FirstOrDefault();
            }
        }

        #endregion // Properties

        #region Comparer

        IComparer<PropertyItem> comparer = new PropertyItemComparer();
        public IComparer<PropertyItem> Comparer
        {
            get { return this.comparer; }
            set
            {
                if (this.comparer == value)
                {
                    return;
                }

                this.comparer = value;
                // Re-sorting when the comparer changes keeps the list in the order that later
                // BinarySearch calls in AddProperty expect.
                this.properties.Sort(this.comparer);
                this.OnPropertyChanged("Comparer");
            }
        }

        #endregion // Comparer

        #region PropertiesMatchFilter

        /// <summary>
        /// True when at least one property item matched the last applied filter; an empty category
        /// yields false after filtering.
        /// </summary>
        bool _PropertiesMatchFilter = true;
        public bool PropertiesMatchFilter
        {
            get { return this._PropertiesMatchFilter; }
            set
            {
                if (this._PropertiesMatchFilter == value)
                {
                    return;
                }

                this._PropertiesMatchFilter = value;
                this.OnPropertyChanged("PropertiesMatchFilter");
            }
        }

        #endregion // PropertiesMatchFilter

        #endregion // Properties

        #region Constructor

        public CategoryItem(string name)
        {
            // An empty name is rejected as well as null, both with ArgumentNullException.
            if (string.IsNullOrEmpty(name))
                throw new ArgumentNullException("name");

            _CategoryName = name;
        }

        /// <summary>
        /// The attribute's Category text becomes the name, so it goes through the same
        /// null-or-empty check.
        /// </summary>
        public CategoryItem(CategoryAttribute category)
            : this(category.Category)
        {
            this.Attribute = category;
        }

        #endregion // Constructor

        #region Methods

        #region AddProperty

        public void AddProperty(PropertyItem property)
        {
            // BinarySearch returns the index of an equal item, or the bitwise complement of the
            // insertion point; e.g. adding B to [A, C] gives ~1 = -2, and ~(-2) = 1 inserts it
            // between them.
            int index = this.properties.BinarySearch(property, this.comparer);
            if (index < 0)
            {
                index = ~index;
            }

            // When an equal item already exists it is inserted at that item's index, so duplicates
            // are allowed and end up next to each other.
            this.properties.Insert(index, property);
        }

        #endregion // AddProperty
        #region ApplyFilter 

        /// <summary>
        /// A category is matched only by its own name; its properties are tested separately in
        /// ApplyFilter.
        /// </summary>
        public bool MatchesPredicate(PropertyFilterPredicate predicate)
        {
            return predicate.Match(this.CategoryName);
        }

        public void ApplyFilter(PropertyFilter filter)
        {
            // A null filter counts as a match, so passing null shows the category.
            this.MatchesFilter = filter == null || filter.Match(this);

            bool propertiesMatchFilter = false;
            // The loop does not stop at the first match, because every property item must have the
            // filter applied so that its own MatchesFilter flag is updated.
            foreach (PropertyItem entry in this.Properties)
            {
                if (this.PropertyMatchesFilter(filter, entry))
                {
                    propertiesMatchFilter = true;
                }
            }

            this.PropertiesMatchFilter = propertiesMatchFilter;
            this.OnFilterApplied(filter);
        }

        #endregion // ApplyFilter

        #region OnFilterApplied

        protected virtual void OnFilterApplied(PropertyFilter filter)
        {
            if (this.FilterApplied != null)
            {
                this.FilterApplied(this, new PropertyFilterAppliedEventArgs(filter));
            }
        }

        #endregion // OnFilterApplied


        #region PropertyMatchesFilter

        /// <summary>
        /// Applies the filter to the item first and then reads the flag that call just set, so the
        /// result always reflects this filter.
        /// </summary>
        private bool PropertyMatchesFilter(PropertyFilter filter, PropertyItem entry)
        {
            entry.ApplyFilter(filter);
            return entry.MatchesFilter;
        }

        #endregion PropertyMatchesFilter



        #endregion // Methods

        public event PropertyChangedEventHandler PropertyChanged;

        #region OnPropertyChanged

        protected virtual void OnPropertyChanged(string propertyName)
        {
            // An empty name is rejected as well as null.
            if (string.IsNullOrEmpty(propertyName))
            {
                throw new ArgumentNullException("propertyName");
            }

            // Without subscribers the handler is null, and the check stops the event from being
            // raised.
            if (this.PropertyChanged != null)
            {
                this.PropertyChanged(
                    this,
                    new PropertyChangedEventArgs(propertyName));
            }
        }

        #endregion // OnPropertyChanged


    }
}
