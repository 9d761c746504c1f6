/*
 * Holds one text per culture and splits the set into a default string and the rest for display.
 * LangStrings is the editable master list, and its CollectionChanged handler keeps DefaultString
 * pointing at the entry whose CultureName equals the default culture name. The same handler keeps
 * LangStringsBinding filled with every other entry. The default culture name comes from a
 * constructor argument or an environment variable, falling back to the current UI culture, and a
 * CultureInfo is kept alongside it, or null if the name is unknown. Changing DefaultCultureName or
 * DefaultCulture re-selects the default entry and rebuilds LangStringsBinding.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq;
using System.Collections.Specialized;
using System.Globalization;

namespace QuariNex.Controls
{
    public class MultiLangString : INotifyPropertyChanged
    {
        /// <summary>
        /// Null when the default culture name does not resolve to a known culture, so code using it
        /// must check for null.
        /// </summary>
        private CultureInfo _defaultCulture;
        private string _defaultCultureName;
        /// <summary>
        /// May be an empty placeholder that is not in LangStrings when no entry matches the default
        /// culture name.
        /// </summary>
        private LangString _defaultString;
        private ObservableCollection<LangString> _langStrings = new ObservableCollection<LangString>();
        /// <summary>
        /// Mirror of LangStrings without the default-culture entry, patched or rebuilt on each
        /// change to the master list.
        /// </summary>
        private ObservableCollection<LangString> _langStringsBinding = new ObservableCollection<LangString>();

        public MultiLangString()
        {
            // The environment variable overrides the UI culture when it is set and non-empty.
            _defaultCultureName = Environment.GetEnvironmentVariable("CALBETO_LANGUAGE");
            if (string.IsNullOrEmpty(_defaultCultureName))
            {
                _defaultCultureName = CultureInfo.CurrentUICulture.Name;
            }
            try
            {
                // An unknown name leaves _defaultCulture null but keeps the name, so matching by
                // CultureName still works.
                _defaultCulture = new CultureInfo(_defaultCultureName);
            }
            catch (CultureNotFoundException)
            {
                _defaultCulture = null;
            }
            // Starts with an empty placeholder for the default culture; the placeholder is not
            // added to LangStrings.
            _defaultString = new LangString(string.Empty, _defaultCultureName);
            _langStrings.CollectionChanged += OnLangStringsCollectionChanged;
        }

        /// <summary>
        /// Same setup as the parameterless constructor, but the culture name comes from the caller;
        /// null or empty falls back to the current UI culture, and the environment variable is not
        /// consulted.
        /// </summary>
        public MultiLangString(string defaultCulture)
        {
            _defaultCultureName = defaultCulture;
            if (string.IsNullOrEmpty(_defaultCultureName))
            {
                _defaultCultureName = CultureInfo.CurrentUICulture.Name;
            }
            try
            {
                _defaultCulture = new CultureInfo(_defaultCultureName);
            }
            catch (CultureNotFoundException)
            {
                _defaultCulture = null;
            }
            _langStrings.CollectionChanged += OnLangStringsCollectionChanged;
            _defaultString = new LangString(string.Empty, _defaultCultureName);
        }

        /// <summary>
        /// Patches LangStringsBinding to match a change in LangStrings; Move falls through every
        /// branch and leaves LangStringsBinding's order as it was.
        /// </summary>
        private void OnLangStringsCollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            if (e.Action == NotifyCollectionChangedAction.Add)
            {
                // An added entry with the default culture name becomes DefaultString instead of
                // joining the binding list; if several such entries arrive, the last one wins.
                foreach (LangString langString in e.NewItems)
                {
                    if (langString.CultureName == _defaultCultureName)
                    {
                        DefaultString = langString;
                    }
                    else
                    {
                        _langStringsBinding.Add(langString);
                    }
                }
            }
            else if (e.Action == NotifyCollectionChangedAction.Remove)
            {
                // Re-selecting the default first matters when the removed entry was the default:
                // DefaultString then becomes the first remaining match or a fresh empty
                // placeholder. Removing an entry that was never in the binding list, such as the
                // default one, is a no-op for Remove.
                EnsureDefaultLangStringPresent();
                foreach (LangString langString in e.OldItems)
                {
                    LangStringsBinding.Remove(langString);
                }
            }
            else if (e.Action == NotifyCollectionChangedAction.Replace)
            {
                // Replace rebuilds the binding list from scratch after re-selecting the default
                // entry.
                EnsureDefaultLangStringPresent();
                LangStringsBinding.Clear();
                foreach (LangString langString in _langStrings)
                {
                    if (langString.CultureName != _defaultCultureName)
                    {
                        _langStringsBinding.Add(langString);
                    }
                }
            }
            else if (e.Action == NotifyCollectionChangedAction.Reset)
            {
                // Reset is what ObservableCollection raises on Clear, after which DefaultString
                // becomes an empty placeholder and the binding list ends empty.
                EnsureDefaultLangStringPresent();
                LangStringsBinding.Clear();
                foreach (LangString langString in _langStrings)
                {
                    if (langString.CultureName != _defaultCultureName)
                    {
                        _langStringsBinding.Add(langString);
                    }
                }
            }
        }

        /// <summary>
        /// Rebuilds LangStringsBinding from LangStrings and reassigns DefaultString on each match;
        /// with duplicate default entries the last one ends as DefaultString, whereas
        /// EnsureDefaultLangStringPresent picks the first.
        /// </summary>
        private void CreateBindingCollection()
        {
            _langStringsBinding.Clear();
            foreach (LangString langString in LangStrings)
            {
                if (langString.CultureName == _defaultCultureName)
                {
                    DefaultString = langString;
                }
                else
                {
                    _langStringsBinding.Add(langString);
                }
            }
        }

        /// <summary>
        /// Picks the first entry with the default culture name, or else creates an empty
        /// placeholder built from the CultureInfo when one resolved and from the bare name
        /// otherwise. Example: with default de-DE and entries en-US and de-DE, removing de-DE
        /// leaves DefaultString an empty de-DE string that is not in LangStrings.
        /// </summary>
        private void EnsureDefaultLangStringPresent()
        {
            var defaultLangString = LangStrings.Where(ls => ls.CultureName == _defaultCultureName).FirstOrDefault();
            if (defaultLangString != null)
            {
                DefaultString = defaultLangString;
            }
            else
            {
                if (_defaultCulture != null)
                {
                    DefaultString = new LangString(string.Empty, _defaultCulture);
                }
                else
                {
                    DefaultString = new LangString(string.Empty, _defaultCultureName);
                }
            }
        }

        /// <summary>
        /// Gets or sets the default CultureInfo
        /// </summary>
        public CultureInfo DefaultCulture
        {
            get { return _defaultCulture; }
            // Compares by name, so assigning another CultureInfo with the same name changes
            // nothing, and a null value throws on value.Name. The field is set before
            // DefaultCultureName, so that setter sees a matching culture and builds no new one;
            // both the DefaultCultureName and DefaultCulture notifications are raised.
            set
            {
                if (_defaultCultureName != value.Name)
                {
                    _defaultCulture = value;
                    DefaultCultureName = value.Name;
                    OnPropertyChanged("DefaultCulture");
                }
            }
        }

        public string DefaultCultureName
        {
            get { return _defaultCultureName; }
            // A new name rebuilds the CultureInfo only when the stored one does not already match,
            // falling back to null for unknown names. The default entry is then re-selected before
            // the binding list is rebuilt, so a name with no entry still gets a placeholder
            // DefaultString.
            set
            {
                if (_defaultCultureName != value)
                {
                    _defaultCultureName = value;
                    if (_defaultCulture == null || _defaultCulture.Name != _defaultCultureName)
                    {
                        try
                        {
                            _defaultCulture = new CultureInfo(_defaultCultureName);
                        }
                        catch (CultureNotFoundException)
                        {
                            _defaultCulture = null;
                        }
                    }
                    EnsureDefaultLangStringPresent();
                    CreateBindingCollection();
                    OnPropertyChanged("DefaultCultureName");
                }
            }
        }

        public ObservableCollection<LangString> LangStrings { get { return _langStrings; } }

        public LangString DefaultString
        {
            get { return _defaultString; }
            // Only the re-selection logic in this class assigns it, and a notification is raised
            // only when a different value is assigned.
            private set
            {
                if (_defaultString != value)
                {
                    _defaultString = value;
                    OnPropertyChanged("DefaultString");
                }
            }
        }

        /// <summary>
        /// Items added here directly are not reflected in LangStrings and are dropped on the next
        /// rebuild.
        /// </summary>
        public ObservableCollection<LangString> LangStringsBinding { get { return _langStringsBinding; } }

        public event PropertyChangedEventHandler PropertyChanged;
        private void OnPropertyChanged(string name)
        {
            if (PropertyChanged != null)
            {
                PropertyChanged(this, new PropertyChangedEventArgs(name));
            }
        }
    }
}
