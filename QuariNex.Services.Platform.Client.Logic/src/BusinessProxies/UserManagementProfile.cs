/*
 * Backs the user-management entry in the settings UI. It covers localized labels, the active flag,
 * password length, expiration and strong-password settings, whether unknown users are created, the
 * group new users are assigned to, and the registration e-mail text, all kept as server-side
 * profile values. The constructor loads the full list of user groups once, and AssignedUserGroup
 * maps the stored group ID onto that list. The LengthOfPassword and PasswordExpiration setters
 * store the typed text in a public Ui field, mark the property for validation, write the setting
 * and notify, and their validators then check those Ui fields.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using QuariNex.Platform.Client.Common;
using QuariNex.Platform.Client.Core;
using QuariNex.Platform.Core;
using QuariNex.Platform.OperationalManagement;
using QuariNex.Services.Platform.Client.Core;
using QuariNex.Services.Platform.Client.Logic.Models;
using QuariNex.Services.Platform.Core;
using Resources = QuariNex.Services.Platform.Localization.Properties.Resources;

namespace QuariNex.Services.Platform.Client.Logic.BusinessProxies
{
    [SettingEdition(EditionTypes.Administration)]
    [SettingEdition(EditionTypes.Client)]
    public class UserManagementProfile:EntryProfileBase
    {
        /// <summary>
        /// Built once on the first read of FilterableStrings and reused afterwards.
        /// </summary>
        private List<string> _filerableStrings;
        /// <summary>
        /// Stays null when no lookup is available, and in that case AssignedUserGroup returns null.
        /// </summary>
        private IList<IUserGroup> _listOfAllUserGroups=null;
        
        /// <summary>
        /// Pending UI text for each setting. The getters pass it with the setting key to
        /// GetCurrPropertyValue, and the password validators read theirs directly.
        /// </summary>
        public string UiLengthOfPassword;
        public string UiPasswordExpiration;
        public string UiAssignedUserGroup;
        public string UiRegistrationEmailContent;

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="model"></param>
        public UserManagementProfile(ProfileModel model)
        {
            // The group list is fetched once here and never refreshed by this class.
            var look = LookUpUserGroupFactory.GetLookupUserGroups();
            if (look != null)
            {
                _listOfAllUserGroups = look.GetAllUserGroups();
            }
            ProfileModel = model;
        }
 

        #region labels

        public string UILabel_LengthOfPassword
        {
            get { return Resources.ClientLogic_UserManagementProfile_TXT_LengthOfPassword; }
        }
        
        public string UILabel_CreateNotExistingUser
        {
            get { return Resources.ClientLogic_UserManagementProfile_TXT_CreateNotExistingUser; }
        }

        public string UILabel_AssignedUserGroup
        {
            get
            {
                return Resources.ClientLogic_UserManagementProfile_TXT_AssignedUserGroup;
            }
        }

        public string UILabel_StrongName
        {
            get { return Resources.ClientLogic_UserManagementProfile_TXT_StrongName; }
        }

        public string UILabel_PasswordExpiration
        {
            get { return Resources.ClientLogic_UserManagementProfile_TXT_PasswordExpiration; }
        }

        public string UILabel_RegistrationEmailContent
        {
            get { return Resources.ClientLogic_UserManagement_RegistrationEmailLabel; }
        }

        public IList<IUserGroup> ListOfAllUserGroups
        {
            get
            {
                return _listOfAllUserGroups;
            }
        }

        public override string Header
        {
            get { return Resources.ClientLogic_UserManagementProfile_TXT_UserManagementHeader; }
        }
        public override string PropertyPageHeader
        {
            get { return Resources.ClientLogic_UserManagementProfile_TXT_UserManagementPropertyPageHeader; }
        }

        #endregion

        /// <summary>
        /// User management is per default a primary profile active
        /// </summary>
        [SettingEdition(EditionTypes.Administration)]
        [SettingEdition(EditionTypes.Client)]
        [DefaultValue(true)]
        public override bool IsActive
        {
            get
            {
                return GetDefaultBoolProfileValue(Constants.UMSettingIsActive, true);
            }
            set
            {
                // Unchanged values return early. Otherwise the bool is stored as "True" or "False"
                // and IsActive is notified.
                if (value == this.IsActive)
                    return;
                this.SetProfileValue(Constants.UMSettingIsActive, value.ToString(), EProfileCategory.ServerSide);
                NotifyPropertyChanged("IsActive");
            }
        }

        public override System.Drawing.Bitmap EntryIcon
        {
            get { return Platform.Localization.Properties.Resources.Usermanagement; }
        }

        [SettingEdition(EditionTypes.Client)]
        [SettingEdition(EditionTypes.Administration)]
        [DefaultValue("6")]
        public string LengthOfPassword
        {
            get
            {
                // Passes "6" as the fallback, matching the DefaultValue attribute.
                return GetCurrPropertyValue(this.UiLengthOfPassword, Constants.UMSettingPasswordLength, "6");   
            }
            set
            {
                // Setter order is pending UI text, validation flag, stored setting, then
                // notification.
                if (value == this.LengthOfPassword)
                    return;
                UiLengthOfPassword = value;
                SetPropertyState("LengthOfPassword");
                SetProfileValue(Constants.UMSettingPasswordLength, value, EProfileCategory.ServerSide);
                NotifyPropertyChanged("LengthOfPassword");
            }
        }

        [SettingEdition(EditionTypes.Administration)]
        [SettingEdition(EditionTypes.Client)]
        [DefaultValue("7")]
        public string PasswordExpiration
        {
            get
            {
                // Fallback "7". ValidatePasswordExpiration accepts only whole numbers from 1 to
                // 30.
                return GetCurrPropertyValue(this.UiPasswordExpiration, Constants.UMSettingPasswordExpiration, "7");   
            }
            set
            {
                if (value == this.PasswordExpiration)
                    return;
                UiPasswordExpiration = value;
                SetPropertyState("PasswordExpiration");
                this.SetProfileValue(Constants.UMSettingPasswordExpiration, value, EProfileCategory.ServerSide);
                NotifyPropertyChanged("PasswordExpiration");
            }
        }

        [DefaultValue(false)]
        [SettingEdition(EditionTypes.Administration)]
        [SettingEdition(EditionTypes.Client)]
        public bool StrongName
        {
            get
            {
                return GetDefaultBoolProfileValue(Constants.UMSettingStrongPassword, false);
            }
            set
            {
                if (value == this.StrongName)
                    return;
                this.SetProfileValue(Constants.UMSettingStrongPassword, value.ToString(), EProfileCategory.ServerSide);
                NotifyPropertyChanged("StrongName");
                // Enabling strong passwords sets the length to "12" through the LengthOfPassword
                // setter, which writes and notifies that setting too. Disabling leaves the current
                // length alone. CanAccess is notified either way because it reads this flag.
                if(value)
                {
                    this.LengthOfPassword = "12";
                }
                NotifyPropertyChanged("CanAccess");
            }
        }

        public bool CanAccess
        {
            get
            {
                bool value = true;
                // Without write permission on the user-management settings the result is true.
                // With write permission it equals StrongName, so a writer with StrongName false
                // gets false.
                bool canWrite=ClientEnvironment.Instance.Principal.HasWritePermission(AccessRightToken.UMSettingAccessRightId);
                if (!canWrite)
                {
                    return value;
                }
                return this.StrongName;
            }
        }

        public override EProfileCategory Category
        {
            get { return EProfileCategory.ServerSide; }
        }

        public override EProfileType EntryType
        {
            get { return EProfileType.UserManagement; }
        }

        protected override string[] ValidatedProperties
        {
            // Four names matched by index to the four _propertyStates flags: 0 LengthOfPassword, 1
            // StrongName, 2 PasswordExpiration, 3 AssignedUserGroup.
            get { return new[]{"LengthOfPassword","StrongName","PasswordExpiration","AssignedUserGroup" }; }
        }

        public override List<string> FilterableStrings
        {
            get
            {
                if (_filerableStrings == null)
                {
                    _filerableStrings = new List<string>();
                    _filerableStrings.AddRange(new[]
                        {
                            Resources.ClientWpf_ProfileDetailViewPanel_TXT_IsActive,
                            Header,
                            Resources.ClientLogic_UserManagementProfile_TXT_LengthOfPassword,
                            Resources.ClientLogic_UserManagementProfile_TXT_StrongName,
                            Resources.ClientLogic_UserManagementProfile_TXT_PasswordExpiration
                        });
                }
                return _filerableStrings;
            }
        }

        protected override string GetValidationError(string propertyName)
        {
            // Example: "PasswordExpiration" gives index 2, so _propertyStates[2] must be set
            // before ValidatePasswordExpiration runs. AssignedUserGroup has no case below, so its
            // errorMsg stays null.
            int propertyIndex = Array.IndexOf(ValidatedProperties, propertyName);
            if (propertyIndex < 0) return null;
            if (!PropertyStates[propertyIndex]) return null;

            string errorMsg = null;
            switch (propertyName)
            {
                case "StrongName":
                    errorMsg = ValidateStrongName();
                    break;

                case "LengthOfPassword":
                    errorMsg = ValidateLengthOfPassword();
                    break;

                case "PasswordExpiration":
                    errorMsg = ValidatePasswordExpiration();
                    break;

            }

            return errorMsg;
        }


        private string ValidatePasswordExpiration()
        {
            // Reads the pending UI text, not the stored setting. Null or empty text yields the
            // dedicated is-null message.
            if (String.IsNullOrEmpty(this.UiPasswordExpiration))
                return Resources.ClientLogic_UserManagementProfile_ERR_PasswordExpirationIsNull;
            int test;
            // Example: "15" passes, while "0", "31" or "abc" give the range error, since the text
            // must parse and lie in 1 to 30 inclusive.
            return (int.TryParse(this.UiPasswordExpiration, out test) && test >0 && test <=30 )? null:Resources.ClientLogic_UserManagementProfile_ERR_PasswordExpiration;                        
        }

        private string ValidateLengthOfPassword()
        {
            // Empty text is not an error here, unlike PasswordExpiration.
            if (String.IsNullOrEmpty(this.UiLengthOfPassword))
                return null;
            int test;
            // Any positive whole number passes, with no upper bound. "8" and "12" pass, while "0",
            // "-3" and "abc" return the error.
            if (!String.IsNullOrEmpty(this.UiLengthOfPassword)                 
                && int.TryParse(this.UiLengthOfPassword, out test)
                && (test > 0))
            {
                return null;
            }

            return Resources.ClientLogic_UserManagementProfile_ERR_LengthOfPassword;

        }
        
        private string ValidateStrongName()
        {
            // Always null, so StrongName never yields a validation error.
            return null;
        }

        /// <summary>
        /// Length four to match ValidatedProperties.
        /// </summary>
        private bool[] _propertyStates=new bool[4];
        protected override bool[] PropertyStates
        {
            get { return _propertyStates; }
        }

        [DefaultValue(true)]
        public bool CreateNotExistingUser
        {
            get
            {
                return GetDefaultBoolProfileValue(Constants.UMSettingCreateNotExistingUser, true);
            }
            set
            {
                if (value == this.CreateNotExistingUser)
                    return;
                this.SetProfileValue(Constants.UMSettingCreateNotExistingUser, value.ToString(), EProfileCategory.ServerSide);
                NotifyPropertyChanged("CreateNotExistingUser");
            }
        }

        [DefaultValue(4)]
        public IUserGroup AssignedUserGroup
        {
            get
            {
                int sel;
                // Parses the current value as a group ID, with "4" as the fallback, and returns
                // the first listed group with that ID. Example: a stored "2" returns the group
                // whose ID is 2. A null list, unparsable text or no match returns null.
                if (_listOfAllUserGroups != null && int.TryParse(GetCurrPropertyValue(this.UiAssignedUserGroup, Constants.UMSettingAssignedUserGroup, "4"), out sel))
                {
                    for (int i = 0; i < _listOfAllUserGroups.Count; i++)
                    {
                        if (_listOfAllUserGroups[i].ID == sel)
                            return _listOfAllUserGroups[i];
                    }
                }
                return null;
            }
            set
            {
                // IUserGroup is an interface, so == compares references, and assigning the
                // instance the getter returned exits here. Null assignments are ignored.
                if (value == this.AssignedUserGroup)
                    return;
                if (value == null) return;
                this.SetProfileValue(Constants.UMSettingCreateNotExistingUser, this.CreateNotExistingUser.ToString(), EProfileCategory.ServerSide);
                this.SetProfileValue(Constants.UMSettingAssignedUserGroup, value.ID.ToString(), EProfileCategory.ServerSide);
                // Updating the pending UI text lets the getter find the new ID.
                UiAssignedUserGroup = value.ID.ToString();
                NotifyPropertyChanged("AssignedUserGroup");
            }
            
        }

        public string RegistrationEmailContent
        {
            get
            {
                // The localized default e-mail text is the fallback.
                return GetCurrPropertyValue(UiRegistrationEmailContent, Constants.UMSettingRegistrationEmailContent, Resources.ClientLogic_UserManagement_RegistrationEmailContent);
            }
            set
            {
                if (value == this.RegistrationEmailContent)
                    return;
                this.SetProfileValue(Constants.UMSettingRegistrationEmailContent, value.ToString(), EProfileCategory.ServerSide);
                NotifyPropertyChanged("RegistrationEmailContent");
            }
        }
    }
}
