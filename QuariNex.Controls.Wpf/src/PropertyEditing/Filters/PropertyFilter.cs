/*
 * Holds a list of predicates and tests filter targets against them, either from a given set of
 * predicates or from words in a search string. A target matches when the filter has no predicates
 * or when any single predicate matches it, so the words are combined with OR. Targets decide for
 * themselves how a predicate applies to them through MatchesPredicate.
 */
using System;
using System.Collections.Generic;

namespace QuariNex.Controls.Wpf.PropertyEditing.Filters
{
    public class PropertyFilter
    {

        #region Fields

        /// <summary>
        /// Never null after construction; null entries are never added to it.
        /// </summary>
        List<PropertyFilterPredicate> _predicates;

        #endregion // Fields

        #region Constructor

        public PropertyFilter(IEnumerable<PropertyFilterPredicate> predicates)
        {
            _predicates = new List<PropertyFilterPredicate>();

            this.SetPredicates(predicates);
        }

        /// <summary>
        /// Constructs a filter for which words are tested for a match.
        /// </summary>
        public PropertyFilter(string filterText)
        {
            _predicates = new List<PropertyFilterPredicate>();

            this.SetPredicates(filterText);
        }

        #endregion // Constructor

        #region Methods

        /// <summary>
        /// Returns true if the target matches any of the predicates in the filter
        /// </summary>
        public bool Match(IPropertyFilterTarget target)
        {
            if (target == null)
            {
                throw new ArgumentNullException("target");
            }

            // An empty filter, built from null, empty or all-space text or from no predicates,
            // matches every target.
            if (this.IsEmpty)
            {
                return true;
            }

            // Stops at the first matching predicate, so a target needs to match only one word.
            for (int i = 0; i < _predicates.Count; ++i)
            {
                if (target.MatchesPredicate(_predicates[i]))
                {
                    return true;
                }
            }

            return false;
        }

        #region SetPredicates

        private void SetPredicates(IEnumerable<PropertyFilterPredicate> predicates)
        {
            // A null sequence leaves the filter empty.
            if (predicates != null)
            {
                foreach (PropertyFilterPredicate predicate in predicates)
                {
                    if (predicate != null)
                    {
                        _predicates.Add(predicate);
                    }
                }
            }
        }

        /// <summary>
        /// Initializes the filter to match a string of words.
        /// </summary>
        /// <param name="filterText"></param>
        private void SetPredicates(string filterText)
        {
            if ( false == string.IsNullOrEmpty(filterText))
            {
                // Splits on single spaces only; e.g. "name  size" gives "name", "", "size", and
                // the empty word is skipped, leaving two predicates.
                string[] words = filterText.Split(new char[] { ' ' });
                for (int i = 0; i < words.Length; ++i)
                {
                    if (!string.IsNullOrEmpty(words[i]))
                    {
                        _predicates.Add(new PropertyFilterPredicate(words[i]));
                    }
                }
            }
        }

        #endregion SetPredicates

        #endregion // Methods

        #region IsEmpty

        public bool IsEmpty
        {
            get
            {
                return _predicates == null || _predicates.Count == 0;
            }
        }

        #endregion // IsEmpty
    }
}
