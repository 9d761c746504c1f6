/*
 * Holds a piece of text together with the culture it is written in, keeping the CultureInfo and
 * its name in step and reporting changes through INotifyPropertyChanged. Every change notification
 * also sets IsModified, so the flag records a change to Text, Culture or CultureName after
 * construction; the constructors set fields directly and leave it false.
 */
using System.ComponentModel;
using System.Globalization;

namespace QuariNex.Controls
{
    public class LangString : INotifyPropertyChanged
    {
        private string _text;
        private CultureInfo _culture;
        private string _cultureName;

        private bool _isModified = false;

        public LangString(string text, CultureInfo culture)
        {
            _text = text;
            _culture = culture;
            _cultureName = _culture.Name;
        }

        /// <summary>
        /// An unknown culture name is kept as given while Culture stays null.
        /// </summary>
        public LangString(string text, string cultureName)
        {
            _text = text;
            _cultureName = cultureName;
            try
            {
                _culture = new CultureInfo(_cultureName);
            }
            catch (CultureNotFoundException)
            {
                // пропускаем
                _culture = null;
            }                        
        }

        public string Text
        {
            get { return _text; }
            set 
            { 
                if(_text != value)
                {
                    _text = value;
                    OnPropertyChanged("Text");
                }
            }
        }

        public CultureInfo Culture
        {
            get { return _culture; }
            set 
            {
                if (_culture != value)
                {
                    _culture = value;
                    // Assigning null clears Culture but leaves CultureName at its previous value.
                    if (value != null) CultureName = value.Name;
                    OnPropertyChanged("Culture");
                }
            }
        }

        public string CultureName
        {
            get { return _cultureName; }
            set
            {
                if (_cultureName != value)
                {
                    _cultureName = value;
                    // A new CultureInfo is built only when the name no longer matches the current
                    // culture; when the Culture setter passes value.Name here, the names already
                    // match, so no second Culture notification is raised. An unknown name leaves
                    // Culture null without a Culture notification.
                    if (_culture == null || _culture.Name != _cultureName)
                    {
                        try
                        {
                            _culture = new CultureInfo(_cultureName);
                            OnPropertyChanged("Culture");
                        }
                        catch (CultureNotFoundException)
                        {
                            // пропускаем
                            _culture = null;
                        }
                    }
                    OnPropertyChanged("CultureName");
                }
            }
        }

        
        public bool IsModified
        {
            get { return _isModified; }
            set { _isModified = value; }
        }



        #region INotifyPropertyChanged Members

        public event PropertyChangedEventHandler PropertyChanged;

        private void OnPropertyChanged(string name)
        {
            if (PropertyChanged != null)
            {
                PropertyChanged(this, new PropertyChangedEventArgs(name));
            }

            // Runs after each notification, so IsModified becomes true even with no subscribers.
            _isModified = true;
        }
        #endregion
    }
}
