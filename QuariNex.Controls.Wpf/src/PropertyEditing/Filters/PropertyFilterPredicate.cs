using System;
using System.Globalization;
using System.Diagnostics.CodeAnalysis;

namespace QuariNex.Controls.Wpf.PropertyEditing.Filters
{
    /// <summary>
    /// Filter predicate used for property filters.
    /// </summary>
    public class PropertyFilterPredicate
    {
        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="matchText">text to match against, may not be null</param>
        public PropertyFilterPredicate(string matchText)
        {
            if (matchText == null)
            {
                throw new ArgumentNullException("matchText");
            }

            _matchText = matchText.ToUpper(CultureInfo.CurrentCulture);
        }

        /// <summary>
        /// Match this predicate against the given target.
        /// </summary>
        /// <param name="target">string to match against. May be null,</param>
        /// <returns>True iff the given target matches.</returns>       
        public virtual bool Match(string target)
        {
            return (null != target) && target.ToUpper(CultureInfo.CurrentCulture).Contains(_matchText);
        }

        /// <summary>
        /// Accessor to the _matchText.
        /// </summary>
        protected string MatchText
        {
            get { return _matchText; }
        }

        private string _matchText;
    }
}
