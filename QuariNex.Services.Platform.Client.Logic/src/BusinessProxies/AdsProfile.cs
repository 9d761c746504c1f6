/*
 * Exposes the directory-service profile entry to the settings UI: localized labels and an icon, an
 * active flag, and the group and user directory paths, all read from and written to server-side
 * profile values. Each path setter keeps a pending UI copy, marks the property for validation,
 * stores the setting and raises a change notification. Validation is handed to whoever subscribes
 * to EventValidatePath, and with no subscriber no path error is reported. The flags in
 * _propertyStates are looked up by position in ValidatedProperties, so both must keep the same
 * order and length.
 */
using System.Collections.Generic;
using QuariNex.Platform.Client.Core;
using QuariNex.Platform.Core;
using QuariNex.Platform.OperationalManagement;
using QuariNex.Services.Platform.Client.Core;
using QuariNex.Services.Platform.Client.Logic.Models;
using QuariNex.Services.Platform.Core;
using QuariNex.Services.Platform.Localization.Properties;
using System;
using Resources = QuariNex.Services.Platform.Localization.Properties.Resources;

namespace QuariNex.Services.Platform.Client.Logic.BusinessProxies
{
    [SettingEdition(EditionTypes.Administration)]
    public class AdsProfile : EntryProfileBase
    {
        /// <summary>
        /// Built on the first read of FilterableStrings and then reused, so every later read
        /// returns the same list instance.
        /// </summary>
        private List<string> _filterableStrings;

        public AdsProfile(ProfileModel model)
        {
            this.ProfileModel = model;
        }

        public override List<string> FilterableStrings
        {
            get
            {
                if (_filterableStrings == null)
                {
                    _filterableStrings = new List<string>();
                    _filterableStrings.AddRange(new[]
                        {
                            Header,
                            UILabel_GroupDirectory,
                            UILabel_UserDirectory,
                            UILabel_SearchPath
                        });
                }
                return _filterableStrings;
            }
        }

        #region Labels

        public override string Header
        {
            get { return Resources.ClientLogic_AdsProfile_TXT_ADSHeader; }
        }

        public override string PropertyPageHeader
        {
            get { return Resources.ClientLogic_AdsProfile_TXT_ADSPropertyPageHeader; }
        }

        public string UILabel_GroupDirectory
        {
            get { return Resources.ClientLogic_AdsProfile_TXT_GroupDirectory; }
        }

        public string UILabel_UserDirectory
        {
            get { return Resources.ClientLogic_AdsProfile_TXT_UserDirectory; }
        }

        public string UILabel_SearchPath
        {
            get { return Resources.ClientLogic_AdsProfile_TXT_SearchPath; }
        }

        #endregion

        public override System.Drawing.Bitmap EntryIcon
        {
            get { return Platform.Localization.Properties.Resources.Ads; }
        }

        [SettingEdition(EditionTypes.Administration)]
        [SettingEdition(EditionTypes.Client)]
        public override bool IsActive
        {
            get
            {
                // Passes false as the default value, where the user-management profile passes
                // true.
                return GetDefaultBoolProfileValue(Constants.AdsSettingIsActive, false);
            }
            set
            {
                // Returns early when the value is unchanged, so a no-op assignment causes no
                // profile write and no notification.
                if (value == this.IsActive) return;
                // The bool is stored as its string form, "True" or "False".
                this.SetProfileValue(Constants.AdsSettingIsActive, value.ToString(), EProfileCategory.ServerSide);

                NotifyPropertyChanged("IsActive");
            }
        }

        /// <summary>
        /// One flag per entry of ValidatedProperties: index 0 for GroupPath, index 1 for UserPath.
        /// GetValidationError skips a property while its flag is false.
        /// </summary>
        private bool[] _propertyStates = new bool[2];
        /// <summary>
        /// These start as valid with empty messages, and each public setter raises a change
        /// notification so bound views refresh.
        /// </summary>
        private bool _groupPathIsValid = true;
        private bool _userPathIsValid = true;
        private string _groupPathErrorMsg = string.Empty;
        private string _userPathErrorMsg = string.Empty;

        public bool GroupPathIsValid
        {
            get
            {
                return _groupPathIsValid;
            }

            set
            {
                _groupPathIsValid = value;
                NotifyPropertyChanged("GroupPathIsValid");
            }
        }

        public bool UserPathIsValid
        {
            get
            {
                return _userPathIsValid;
            }

            set
            {
                _userPathIsValid = value;
                NotifyPropertyChanged("UserPathIsValid");
            }
        }

        /// <summary>
        /// True only when both path flags are true.
        /// </summary>
        private Boolean IsValidated()
        {
            return GroupPathIsValid && UserPathIsValid;
        }

        public string GroupPathErrorMsg
        {
            get
            {
                return _groupPathErrorMsg;
            }

            set
            {
                _groupPathErrorMsg = value;

                NotifyPropertyChanged("GroupPathErrorMsg");
            }
        }

        public string UserPathErrorMsg
        {
            get
            {
                return _userPathErrorMsg;
            }

            set
            {
                _userPathErrorMsg = value;
                NotifyPropertyChanged("UserPathErrorMsg");
            }
        }

        [SettingEdition(EditionTypes.Client)]
        [SettingEdition(EditionTypes.Administration)]
        public string GroupPath
        {
            get
            {
                // Resolves the current value from the pending UI copy and the stored group-path
                // setting.
                return GetCurrPropertyValue(UiGroupPath, Constants.AdsSettingGroupPath);
            }
            set
            {
                // Ordinal string equality, so a change only in letter case still counts as a
                // change and is written.
                if (value == this.GroupPath)
                    return;
                // Order is UI copy, validation flag, stored setting, then notification, so
                // listeners see all three already updated.
                this.UiGroupPath = value;
                SetPropertyState("GroupPath");
                SetProfileValue(Constants.AdsSettingGroupPath, value, EProfileCategory.ServerSide);
                NotifyPropertyChanged("GroupPath");
                // When no user path exists yet, the same value is stored under the user-path key
                // too. For example, setting GroupPath while UserPath is empty writes it under both
                // keys. _uiUserPath is not touched here, so UiUserPath reads the stored setting
                // while it is still null.
                if (String.IsNullOrEmpty(this.UserPath))
                {
                    SetPropertyState("UserPath");
                    SetProfileValue(Constants.AdsSettingUserPath, value, EProfileCategory.ServerSide);
                    NotifyPropertyChanged("UserPath");
                }                    
            }
        }

        private string _uiGroupPath;

        public string UiGroupPath
        {
            get
            {
                // Until the UI assigns a value, reads fall through to the stored setting. Once a
                // value is assigned, the field wins, even when it is an empty string.
                return _uiGroupPath == null ? GetProfileValue(Constants.AdsSettingGroupPath) : _uiGroupPath;
            }
            set
            {
                _uiGroupPath = value;
            }
        }
        private string _uiUserPath;

        public string UiUserPath
        {
            get
            {
                return _uiUserPath == null ? GetProfileValue(Constants.AdsSettingUserPath) : _uiUserPath;
            }
            set
            {
                _uiUserPath = value;
            }
        }
        [SettingEdition(EditionTypes.Administration)]
        [SettingEdition(EditionTypes.Client)]
        public string UserPath
        {
            get
            {
                return GetCurrPropertyValue(UiUserPath, Constants.AdsSettingUserPath);
            }
            set
            {
                // Same early exit and step order as GroupPath, but nothing is copied to the other
                // path.
                if (value == this.UserPath)
                    return;
                this.UiUserPath = value;
                SetPropertyState("UserPath");
                SetProfileValue(Constants.AdsSettingUserPath, value, EProfileCategory.ServerSide);
                NotifyPropertyChanged("UserPath");
            }
        }

        #region EntryProfileBase

        public override EProfileCategory Category
        {
            get { return EProfileCategory.ServerSide; }
        }

        public override EProfileType EntryType
        {
            get { return EProfileType.ADS; }
        }

        protected override string[] ValidatedProperties
        {
            // A new array on each read. Its order fixes which _propertyStates index belongs to
            // which property.
            get { return new[] { "GroupPath", "UserPath" }; }
        }

        protected override string GetValidationError(string propertyName)
        {
            // Example: "UserPath" gives index 1, so _propertyStates[1] must be true before
            // ValidateUserPath runs. An unknown name gives -1 and returns null.
            int propertyIndex = Array.IndexOf(ValidatedProperties, propertyName);
            if (propertyIndex < 0) return null;
            if (!PropertyStates[propertyIndex]) return null;

            string errorMsg = null;
            switch (propertyName)
            {
                case "GroupPath": errorMsg = ValidateGroupPath(); break;
                case "UserPath": errorMsg = ValidateUserPath(); break;

            }


            return errorMsg;
        }

        public string ValidateGroupPath()
        {
            // Calls the subscribed handler with the group-path setting key and the current
            // GroupPath, and returns what the handler returns as the error text. With no
            // subscriber it returns null.
            return                 EventValidatePath != null ? EventValidatePath(Constants.AdsSettingGroupPath, this.GroupPath) : null;   
        }

        public string ValidateUserPath()
        {
            return EventValidatePath != null ? EventValidatePath(Constants.AdsSettingUserPath, this.UserPath) : null;            
        }

        /// <summary>
        /// Raised synchronously during validation. If several handlers are attached, the delegate
        /// call returns only the last handler's result.
        /// </summary>
        public event ValidateHanlder EventValidatePath;

        protected override bool[] PropertyStates
        {
            get { return _propertyStates; }
        }

        #endregion
    }
}
