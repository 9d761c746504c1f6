using System;
using System.Collections.Generic;
using System.Drawing;
using QuariNex.Platform.Client.Core;
using QuariNex.Services.Platform.Client.Core;
using QuariNex.Services.Platform.Client.Logic.Models;
using QuariNex.Services.Platform.Core;
using QuariNex.Services.Platform.Localization.Properties;

namespace QuariNex.Services.Platform.Client.Logic.BusinessProxies
{
    /// <summary>
    /// The navigator profile
    /// </summary>
    [SettingEdition(EditionTypes.Online)]
    [SettingEdition(EditionTypes.Offline)]
    public class NavigatorProfile : EntryProfileBase
    {
        #region Fields

        /// <summary>
        /// the searchable string
        /// </summary>
        private List<string> _filterableStrings;

        /// <summary>
        /// the property validation state
        /// </summary>
        private bool[] _propertyStates = new bool[3];
        #endregion

        #region Constructor

        /// <summary>
        /// Initializes a new instance of the <see cref="NavigatorProfile" /> class.
        /// </summary>
        /// <param name="model">The associated <see cref="ProfileModel" /></param>
        public NavigatorProfile(ProfileModel model)
        {
            ProfileModel = model;
            ProfileModel.LoadUserAppProfile(ApplicationId);
            Header = Resources.ClientLogic_NavigatorProfile_TXT_NavigatorHeader;
            PropertyPageHeader = Resources.ClientLogic_NavigatorProfile_TXT_NavigatorPropertyPageHeader;
        }
        #endregion

        #region Overriden Properties

        /// <summary>
        /// get the entry category
        /// </summary>
        /// <value>the category</value>
        public override EProfileCategory Category
        {
            get
            {
                return EProfileCategory.ClientSide;
            }
        }

        /// <summary>
        /// get the entry type
        /// </summary>
        /// <value>the type</value>
        public override EProfileType EntryType
        {
            get
            {
                return EProfileType.Navigator;
            }
        }

        /// <summary>
        /// get the entry icon
        /// </summary>
        /// <value>the icon</value>
        public override Bitmap EntryIcon
        {
            get
            {
                return Resources.Navigator;
            }
        }

        /// <summary>
        /// the label elements general
        /// </summary>
        public string UILabel_General
        {
            get { return Resources.ClientLogic_NavigatorProfile_TXT_General; }
        }

        /// <summary>
        /// the label elements autofitcolumns
        /// </summary>
        public string UILabel_AutoFittedColumns
        {
            get
            {
                return Resources.ClientLogic_DesktopProfile_TXT_AutoFittedColumns;
            }
        }

        /// <summary>
        /// the validated properties
        /// </summary>
        /// <value>the properties</value>
        protected override string[] ValidatedProperties
        {
            get
            {
                return new string[] { };
            }
        }

        /// <summary>
        /// get the validation states
        /// </summary>
        /// <value>the state</value>
        protected override bool[] PropertyStates
        {
            get
            {
                return _propertyStates;
            }
        }

        /// <summary>
        /// get the filterable strings
        /// </summary>
        /// <value>the strings</value>
        public override List<string> FilterableStrings
        {
            get
            {
                if (_filterableStrings == null)
                {
                    _filterableStrings = new List<string>();
                    _filterableStrings.AddRange(new string[]
                                                  {
                                                  Resources.ClientWpf_ProfileDetailViewPanel_TXT_IsActive,
                                                  Header,
                                                  UILabel_General, 
                                                  UILabel_AutoFittedColumns
                                                  });
                }

                return _filterableStrings;
            }
        }
        #endregion

        #region Properties 

        /// <summary>
        /// the is active
        /// </summary>
        /// <value>true if active, false otherwise</value>
        [SettingEdition(EditionTypes.Online)]
        public override bool IsActive
        {
            get
            {
                return GetDefaultBoolProfileValue(Constants.NavigatorSettingIsActive, false);
            }

            set
            {
                if (value == IsActive)
                {
                    return;
                }

                SetProfileValue(Constants.NavigatorSettingIsActive, value.ToString(), EProfileCategory.ClientSide);
                NotifyPropertyChanged("IsActive");
            }
        }

        /// <summary>
        /// the application id
        /// </summary>
        /// <value>application identifier</value>
        protected override string ApplicationId
        {
            get
            {
                return "ad8227ca600f401dbd69d79128729d1a";
            }
        }
        #endregion

        #region Validate

        /// <summary>
        /// validation error
        /// </summary>
        /// <param name="propertyName">the property name</param>
        /// <returns>null</returns>
        protected override string GetValidationError(string propertyName)
        {
            int index = Array.IndexOf(ValidatedProperties, propertyName);
            if (index < 0)
            {
                return null;
            }

            if (!PropertyStates[index])
            {
                return null;
            }

            return null;
        }
        #endregion

        /// <summary>
        /// the auto fit columns
        /// </summary>
        /// <value>true if auto fit, false otherwise</value>
        [SettingEdition(EditionTypes.Offline)]
        [SettingEdition(EditionTypes.Online)]
        public bool AutoFittedColumns
        {
            get
            {
                string minSizeColumnStr = GetProfileValue(Constants.AutoFittedColumnsKey);
                if (string.IsNullOrEmpty(minSizeColumnStr))
                {
                    return true;
                }

                return bool.Parse(minSizeColumnStr);
            }

            set
            {
                if (value == AutoFittedColumns)
                {
                    return;
                }

                SetProfileValue(Constants.AutoFittedColumnsKey, value.ToString(), EProfileCategory.ClientSide);
                NotifyPropertyChanged("AutoFittedColumns");
            }
        }
    }
}
