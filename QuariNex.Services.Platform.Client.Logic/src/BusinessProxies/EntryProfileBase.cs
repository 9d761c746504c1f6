using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using QuariNex.Platform.Client.Common;
using QuariNex.Platform.Client.Core;
using QuariNex.Platform.Core;
using QuariNex.Services.Platform.Client.Core;
using QuariNex.Services.Platform.Client.Logic.Models;
using QuariNex.Services.Platform.Localization.Properties;
using System.Text.RegularExpressions;

namespace QuariNex.Services.Platform.Client.Logic.BusinessProxies
{
    public abstract class EntryProfileBase : BusinessProxyBase, IDataErrorInfo
    {
        /// <summary>
        /// the mask filters
        /// </summary>
        private List<string> _filterMasks;

        /// <summary>
        /// the is selected
        /// </summary>
        private bool _isSelected;

        /// <summary>
        /// the is error
        /// </summary>
        private bool _isError;

        /// <summary>
        /// the get category
        /// </summary>
        /// <value>the category</value>
        public abstract EProfileCategory Category { get; }

        /// <summary>
        /// the entry type
        /// </summary>
        /// <value>the entry type</value>
        public abstract EProfileType EntryType { get; }

        /// <summary>
        /// the entry icon
        /// </summary>
        /// <value>the icon</value>
        public abstract Bitmap EntryIcon { get; }

        /// <summary>
        /// the validated properties
        /// </summary>
        /// <value>the properties</value>
        protected abstract string[] ValidatedProperties { get; }

        /// <summary>
        /// the property states
        /// </summary>
        /// <value>the states</value>
        protected abstract bool[] PropertyStates { get; }

        /// <summary>
        /// the searchable strings
        /// </summary>
        /// <value>the searchable strings</value>
        public abstract List<string> FilterableStrings { get; }

        /// <summary>
        /// the is active
        /// </summary>
        /// <value>the is active</value>
        public abstract bool IsActive { get; set; }

        /// <summary>
        /// get the validation error
        /// </summary>
        /// <param name="propertyName">the property name</param>
        /// <returns>the error</returns>
        protected abstract string GetValidationError(string propertyName);

        /// <summary>
        /// the filter masks
        /// </summary>
        /// <value>the masks</value>
        public List<string> FilterMasks
        {
            get
            {
                return _filterMasks;
            }

            set
            {
                _filterMasks = value;
                Filter();
            }
        }

        /// <summary>
        /// filter
        /// </summary>
        protected virtual void Filter()
        {
            _isVisible = true;
            if ((FilterableStrings != null) && (FilterableStrings.Count != 0))
            {
                _isVisible = FilterableStrings.Exists(tmp => FilterText(tmp, FilterMasks));
            }
        }

        /// <summary>
        /// filter the text
        /// </summary>
        /// <param name="itemName">item names</param>
        /// <param name="filterTexts">filter texts</param>
        /// <returns>is filter</returns>
        public bool FilterText(string itemName, List<string> filterTexts)
        {
            bool ret = false;
            foreach (string filterText in filterTexts)
            {
                if (FilterText(itemName, filterText))
                {
                    ret = true;
                    break;
                }
            }

            return ret;
        }

        /// <summary>
        /// Filter the text
        /// </summary>
        /// <param name="itemName"> Items name</param>
        /// <param name="filterText">filter text</param>
        /// <returns>true if the filter was successfully</returns>
        public bool FilterText(string itemName, string filterText)
        {
            if (string.IsNullOrEmpty(filterText))
            {
                return true;
            }

            Regex asteriskRuns = new Regex(@"(\*+)");
            filterText = asteriskRuns.Replace(filterText, CapText);

            filterText = Regex.Escape(filterText);
            filterText = filterText.Replace(@"\*", @"(.*)");
            filterText = filterText.Replace(@"\?", @"(.)");
            
            filterText = "^" + filterText + "$";

            Regex regExp = new Regex(filterText, RegexOptions.IgnoreCase);
            var matches = regExp.Match(itemName);
            return matches.Success;
        }

        private string CapText(System.Text.RegularExpressions.Match match)
        {
            string result = match.ToString();
            result = result.Replace(result, "*");
            return result;
        }

        /// <summary>
        /// the application id
        /// </summary>
        /// <value>application identifier</value>
        protected virtual string ApplicationId { get; set; }

        /// <summary>
        /// set the property state
        /// </summary>
        /// <param name="propertyName">the property name</param>
        protected void SetPropertyState(string propertyName)
        {
            int index = Array.IndexOf(ValidatedProperties, propertyName);
            _currentPropertyName = propertyName;
            PropertyStates[index] = true;
        }

        /// <summary>
        /// the is valid
        /// </summary>
        /// <value>true if valid, false otherwise</value>
        public virtual bool IsValid
        {
            get
            {
                bool ret = true;

                foreach (string tmp in ValidatedProperties)
                {
                    if (GetValidationError(tmp) != null)
                    {
                        ret = false;
                        break;
                    }
                }

                return ret;
            }
        }

        /// <summary>
        /// the header
        /// </summary>
        /// <value>the header</value>
        public virtual string Header { get; set; }

        /// <summary>
        /// the page header
        /// </summary>
        /// <value>the header</value>
        public virtual string PropertyPageHeader { get; set; }

        /// <summary>
        /// the event handler
        /// </summary>
        public event EventHandler Selected;

        /// <summary>
        /// the is selected flag
        /// </summary>
        /// <value>true if it is selected, false otherwise</value>
        public bool IsSelected
        {
            get
            {
                return _isSelected;
            }

            set
            {
                if (!_isSelected.Equals(value))
                {
                    _isSelected = value;
                    if (value)
                    {
                        OnSelected();
                    }
                }
            }
        }

        /// <summary>
        /// the is visible flag
        /// </summary>
        /// <value>true if it is visible, false otherwise</value>
        public bool IsVisible
        {
            get
            {
                return _isVisible && IsChildrenVisible && IsEditionVisible();
            }

            set
            {
                _isVisible = value;
            }
        }

        /// <summary>
        /// the is enabled flag
        /// </summary>
        /// <value>true if it is enabled, false otherwise</value>
        public bool IsEnable
        {
            get
            {
                return _isEnable;
            }

            set
            {
                _isEnable = value;
            }
        }

        /// <summary>
        /// check edition visibility
        /// </summary>
        /// <returns>the state</returns>
        public bool IsEditionVisible()
        {
            object[] EditionRelatedProperties = GetType().GetCustomAttributes(typeof(SettingEditionAttribute), true);

            if (EditionRelatedProperties == null)
            {
                return false;
            }

            return Array.Exists(EditionRelatedProperties, tmp => ((SettingEditionAttribute)tmp).Edition.Equals(ClientEnvironment.Instance.Edition));
        }

        /// <summary>
        /// the is error flag
        /// </summary>
        /// <value>true if it is enabled, false otherwise</value>
        public bool IsError
        {
            get
            {
                return _isError;
            }

            set
            {
                if (_isError != value)
                {
                    _isError = value;
                    NotifyPropertyChanged("IsError");
                }
            }
        }

        /// <summary>
        /// the profile model
        /// </summary>
        /// <value>the model</value>
        protected ProfileModel ProfileModel { get; set; }

        /// <summary>
        /// with children visibility
        /// </summary>
        /// <value>the children visibility</value>
        private bool IsChildrenVisible
        {
            get
            {
                if (SubEntries.Count > 0)
                {
                    return SubEntries.Count(tmp => tmp.IsVisible) > 0;
                }

                return !(this is RootProfile);
            }
        }

        /// <summary>
        /// the sub entries
        /// </summary>
        private ObservableCollection<EntryProfileBase> _subEntries = new ObservableCollection<EntryProfileBase>();

        /// <summary>
        /// the sub entries
        /// </summary>
        /// <value>the entries</value>
        public ObservableCollection<EntryProfileBase> SubEntries
        {
            get
            {
                return _subEntries;
            }
        }

        /// <summary>
        /// display text
        /// </summary>
        /// <value>the text</value>
        public override string DisplayText
        {
            get
            {
                return Header;
            }
        }

        /// <summary>
        /// tool tip string
        /// </summary>
        /// <value>the tool tip</value>
        public override string ToolTipText
        {
            get
            {
                return Header;
            }
        }

        /// <summary>
        /// the is visible flag
        /// </summary>
        private bool _isVisible = true;

        /// <summary>
        /// the is enabled flag
        /// </summary>
        private bool _isEnable = true;

        private string _currentPropertyName = string.Empty;

        /// <summary>
        /// has error
        /// </summary>
        /// <returns>true if has error, false otherwise</returns>
        public virtual bool HasError()
        {
            foreach (System.Reflection.PropertyInfo property in GetType().GetProperties())
            {
                if (!(this is AdsProfile))
                {
                    object[] EditionRelatedProperties = property.GetCustomAttributes(typeof(SettingEditionAttribute), false);

                    if ((EditionRelatedProperties.Length > 0) && (!string.IsNullOrEmpty(GetValidationError(property.Name))))
                    {
                        IsError = true;
                        return true;
                    }
                }
            }

            IsError = false;
            return false;
        }

        /// <summary>
        /// the error
        /// </summary>
        /// <value>null</value>
        public string Error
        {
            get
            {
                return null;
            }
        }

        /// <summary>
        /// the column name
        /// </summary>
        /// <param name="columnName">the column name</param>
        /// <returns>the validation</returns>
        public virtual string this[string columnName]
        {
            get
            {
                return GetValidationError(columnName);
            }
        }

        /// <summary>
        /// get the default bool profile value
        /// </summary>
        /// <param name="profileKey">the profile key</param>
        /// <param name="defaultValue">the default value</param>
        /// <returns>the value</returns>
        protected bool GetDefaultBoolProfileValue(string profileKey, bool defaultValue)
        {
            string profile = GetProfileValue(profileKey, string.Empty);
            if (profile.Equals(string.Empty))
            {
                return defaultValue;
            }

            return bool.Parse(profile);
        }

        /// <summary>
        /// get profile value
        /// </summary>
        /// <param name="profileKey">the profile key</param>
        /// <returns>the value</returns>
        protected string GetProfileValue(string profileKey)
        {
            return GetProfileValue(profileKey, string.Empty);
        }

        /// <summary>
        /// get profile value
        /// </summary>
        /// <param name="profileKey">the profile key</param>
        /// <param name="defaultValue">the default value</param>
        /// <returns>the value</returns>
        public string GetProfileValue(string profileKey, string defaultValue)
        {
            if (Category == EProfileCategory.ClientSide)
            {
                return ProfileModel.GetUserAppValue(ApplicationId, profileKey, defaultValue);
            }

            return ProfileModel.GetSystemValue(profileKey, defaultValue);
        }

        /// <summary>
        /// set the profile value
        /// </summary>
        /// <param name="profileKey">the profile key</param>
        /// <param name="value">the value</param>
        /// <param name="category">the category</param>
        protected void SetProfileValue(string profileKey, string value, EProfileCategory category)
        {
            if ((!(this is AdsProfile && _currentPropertyName.EndsWith("Path"))) && (string.IsNullOrEmpty(GetValidationError(_currentPropertyName))))
            {
                if (category == EProfileCategory.ClientSide)
                {
                    ProfileModel.SetUserAppValue(ApplicationId, profileKey, value);
                }
                else
                {
                    ProfileModel.SetSystemValue(profileKey, value);
                }
            }

            _currentPropertyName = string.Empty;
            IsDirty = true;
            HasError();
        }

        /// <summary>
        /// on selected handler
        /// </summary>
        protected virtual void OnSelected()
        {
            if (Selected != null)
            {
                Selected(this, new EventArgs());
            }
        }

        /// <summary>
        /// Notify all of the property changes
        /// </summary>
        public void NotifyAllPropertyChanged()
        {
            foreach (System.Reflection.PropertyInfo property in GetType().GetProperties())
            {
                object[] EditionRelatedProperties = property.GetCustomAttributes(typeof(SettingEditionAttribute), false);
                if (EditionRelatedProperties.Length > 0)
                {
                    NotifyPropertyChanged(property.Name);
                    IsDirty = false;
                }
            }
        }

        /// <summary>
        /// Get the current property value
        /// </summary>
        /// <param name="uiValue">Value to compare</param>
        /// <param name="propertyKey">Property Key</param>
        /// <returns>The current property value</returns>
        protected string GetCurrPropertyValue(string uiValue, string propertyKey)
        {
            string profileValue = GetProfileValue(propertyKey);
            return (uiValue != null && uiValue != profileValue) ? uiValue : profileValue;
        }

        /// <summary>
        /// Gets the current property.
        /// </summary>
        /// <param name="uiValue">The UI value.</param>
        /// <param name="propertyKey">The property key.</param>
        /// <param name="defaultValue">The default value.</param>
        /// <returns>
        /// Current property value
        /// </returns>
        protected string GetCurrPropertyValue(string uiValue, string propertyKey, string defaultValue)
        {
            string profileValue = GetProfileValue(propertyKey, defaultValue);
            return (uiValue != null && uiValue != profileValue) ? uiValue : profileValue;
        }
    }
}
