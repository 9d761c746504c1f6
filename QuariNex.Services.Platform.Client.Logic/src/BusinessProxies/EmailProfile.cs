/*
 * Edits the email server settings of a profile through properties that read and write server-side
 * profile values with the EntryProfileBase helpers. Each setter returns early when the value is
 * unchanged. Otherwise it passes the property name to SetPropertyState, stores the new value and
 * raises a change notification. GetValidationError finds a property by its position in
 * ValidatedProperties and checks it only when the PropertyStates entry at that position is set, so
 * the two arrays must stay aligned. For the sender address, port and timeout, the setters also
 * keep the entered text in public Ui fields, and validation checks that text.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using QuariNex.Platform.Client.Core;
using QuariNex.Services.Platform.Client.Core;
using QuariNex.Services.Platform.Client.Logic.Models;
using System.Text.RegularExpressions;
using QuariNex.Services.Platform.Core;
using System.ComponentModel;

namespace QuariNex.Services.Platform.Client.Logic.BusinessProxies {
    [SettingEdition(EditionTypes.Platform)]
    public class EmailProfile : EntryProfileBase {

        /// <summary>
        /// Built on the first read of FilterableStrings and reused after that, so the list keeps
        /// the resource texts and Header as they were at that moment.
        /// </summary>
        private List<string> _filterableStrings;

        #region ctor

        /// <summary>
        /// Only ProfileModel is set here, so the three Ui fields start out null, which their
        /// validators treat as empty and accept.
        /// </summary>
        public EmailProfile(ProfileModel model) {
            this.ProfileModel = model;
        }

        #endregion ctor


        #region UI property
        /// <summary>
        /// UiSendEmailFrom, UiPort and UiSMTPTimeOut hold the last text given to the matching
        /// setters. The Validate methods check these fields, and the getters pass them to
        /// GetCurrPropertyValue together with the profile key.
        /// </summary>
        public string UiSendEmailFrom;
        public string UiPort;
        public string UiSMTPTimeOut;

        #endregion UI property
      
        
        #region UI status

        #region header string

        public override string Header {
            get {
                return Localization.Properties.Resources.ClientLogic_EmailProfile_TXT_EmailHeader;
            }
        }

        public override string PropertyPageHeader {
            get {
                return Localization.Properties.Resources.ClientLogic_EmailProfile_TXT_EmailPropertyPageHeader;
            }
        }

        #endregion header string

        #region Data Field

        /// <summary>
        /// Each label property returns the localized resource text for one field; FilterableStrings
        /// collects the same texts for filtering.
        /// </summary>
        public string UILabel_SMTPServer {
            get {
                return Localization.Properties.Resources.ClientLogic_EmailProfile_TXT_SMTPServer;
            }
        }

        public string UILabel_UserName {
            get {
                return Localization.Properties.Resources.ClientLogic_EmailProfile_TXT_UserName;
            }
        }

        public string UILabel_Password {
            get {
                return Localization.Properties.Resources.ClientLogic_EmailProfile_TXT_Password;
            }
        }

        public string UILabel_UseSSL {
            get {
                return Localization.Properties.Resources.ClientLogic_EmailProfile_TXT_UseSSL;
            }
        }

        public string UILabel_SendEmailFrom {
            get {
                return Localization.Properties.Resources.ClientLogic_EmailProfile_TXT_SendEmailFrom;
            }
        }

        public string UILabel_Port {
            get {
                return Localization.Properties.Resources.ClientLogic_EmailProfile_TXT_Port;
            }
        }

        public string UILabel_SMTPTimeOut {
            get {
                return Localization.Properties.Resources.ClientLogic_EmailProfile_TXT_SMTPTimeOut;
            }
        }

        #endregion Data Field

        #endregion UI status

        #region Event handlers
        [SettingEdition(EditionTypes.OperaionalManagement)]
        [SettingEdition(EditionTypes.Platform)]
        public override bool IsActive {
            get {
                // An unset flag reads as false through the default passed to
                // GetDefaultBoolProfileValue.
                return GetDefaultBoolProfileValue(Constants.EmailSettingIsActive, false) ;
            }
            set {
                if (value == this.IsActive) {
                    return;
                }
                // Unlike the other setters, this one does not call SetPropertyState, and IsActive
                // is not in ValidatedProperties, so it never gets a validation error.
                SetProfileValue(Constants.EmailSettingIsActive, value.ToString(), EProfileCategory.ServerSide);
                NotifyPropertyChanged("IsActive");
            }
        }

        public override Bitmap EntryIcon {
            get {
                return Localization.Properties.Resources.Email; 
            }
        }

        [SettingEdition(EditionTypes.OperaionalManagement)]
        [SettingEdition(EditionTypes.Platform)]
        public string SMTPServer {
            get {
                return GetProfileValue(Constants.EmailSettingServerName);
            }
            set {
                // Comparing with the getter's current value means that assigning the same text
                // again neither rewrites the profile nor raises PropertyChanged; every setter
                // below follows this pattern.
                if (value == this.SMTPServer) {
                    return;
                }
                // Each setter passes the same name to SetPropertyState and NotifyPropertyChanged
                // as its entry in ValidatedProperties.
                SetPropertyState("SMTPServer");
                SetProfileValue(Constants.EmailSettingServerName, value, EProfileCategory.ServerSide);
                NotifyPropertyChanged("SMTPServer");
            }
        }
        [SettingEdition(EditionTypes.OperaionalManagement)]
        [SettingEdition(EditionTypes.Platform)]
        public string UserName {
            get {
                return GetProfileValue(Constants.EmailSettingUserName);
            }
            set {
                if (this.UserName == value ) {
                    return;
                }
                SetPropertyState("UserName");
                SetProfileValue(Constants.EmailSettingUserName, value, EProfileCategory.ServerSide);
                NotifyPropertyChanged("UserName");
            }
        }
        [SettingEdition(EditionTypes.OperaionalManagement)]
        [SettingEdition(EditionTypes.Platform)]
        public string Password {
            get {
                return GetProfileValue(Constants.EmailSettingPassword);
            }
            set {
                if (this.Password == value) {
                    return;
                }
                SetPropertyState("Password");
                SetProfileValue(Constants.EmailSettingPassword , value, EProfileCategory.ServerSide);
                NotifyPropertyChanged("Password");
            }
        }
        [SettingEdition(EditionTypes.OperaionalManagement)]
        [SettingEdition(EditionTypes.Platform)]
        public bool UseSSL {
            get {
                // A missing or empty value reads as false. Any other text must parse as a Boolean,
                // such as "True" or "false" in any case, or Boolean.Parse throws a
                // FormatException.
                string temp = GetProfileValue(Constants.EmailSettingUseSSL);
                return Boolean.Parse(string.IsNullOrEmpty(temp) ? Boolean.FalseString : temp);
            }
            set {
                if (this.UseSSL == value) {
                    return;
                }
                SetPropertyState("UseSSL");
                // Stored as "True" or "False" from bool.ToString, which the getter parses back.
                SetProfileValue(Constants.EmailSettingUseSSL ,value.ToString(), EProfileCategory.ServerSide);
                NotifyPropertyChanged("UseSSL");
            }
        }
        [SettingEdition(EditionTypes.OperaionalManagement)]
        [SettingEdition(EditionTypes.Platform)]
        public string SendEmailFrom {

            get {
                return GetCurrPropertyValue(this.UiSendEmailFrom, Constants.EmailSettingSendFromEmail);
            }
            set {
                if (this.SendEmailFrom == value) {
                    return;
                }
                // The entered text is kept in UiSendEmailFrom before it is stored, so
                // ValidateSendEmailFrom checks exactly what was typed.
                this.UiSendEmailFrom = value;
                SetPropertyState("SendEmailFrom");
                SetProfileValue(Constants.EmailSettingSendFromEmail, value, EProfileCategory.ServerSide);
                NotifyPropertyChanged("SendEmailFrom");
            }
        }
        /// <summary>
        /// The "25" in DefaultValue is the same fallback that the getter passes to
        /// GetCurrPropertyValue.
        /// </summary>
        [DefaultValue("25")]
        [SettingEdition(EditionTypes.OperaionalManagement)]
        [SettingEdition(EditionTypes.Platform)]
        public string Port {
            get {
                return GetCurrPropertyValue(this.UiPort, Constants.EmailSettingPort,"25");
            }
            set {
                if (this.Port == value) {
                    return;
                }
                this.UiPort = value;
                SetPropertyState("Port");
                SetProfileValue(Constants.EmailSettingPort, value.ToString(), EProfileCategory.ServerSide);
                NotifyPropertyChanged("Port");

            }
        }
        [SettingEdition(EditionTypes.OperaionalManagement)]
        [SettingEdition(EditionTypes.Platform)]
        public string SMTPTimeOut {
            get {
                return GetCurrPropertyValue(this.UiSMTPTimeOut,Constants.EmailSettingSMTPTimeOut);
            }
            set {
                if (value == this.SMTPTimeOut) {
                    return;
                }
                this.UiSMTPTimeOut = value;
                SetPropertyState("SMTPTimeOut");
                SetProfileValue(Constants.EmailSettingSMTPTimeOut, value.ToString(), EProfileCategory.ServerSide);
                NotifyPropertyChanged("SMTPTimeOut");
            }
        }


        #endregion Event handlers

        #region Operations

        /// <summary>
        /// ServerSide matches the category that every SetProfileValue call in this class uses.
        /// </summary>
        public override EProfileCategory Category {
            get {
                return EProfileCategory.ServerSide;
            }
        }

        public override EProfileType EntryType {
            get {
                return EProfileType.EmailServer;
            }
        }

        /// <summary>
        /// Order matters here: a name's position in this array is its index into PropertyStates,
        /// and the seven names match the seven slots of _propertyStates. Each read returns a new
        /// array.
        /// </summary>
        protected override string[] ValidatedProperties {
            get {
                return new string[] { "SMTPServer", "UserName", "Password", "UseSSL", "SendEmailFrom", "Port", "SMTPTimeOut" };
            }
        }

        /// <summary>
        /// One flag for each entry of ValidatedProperties. All start false, so no property reports
        /// an error until its flag is set.
        /// </summary>
        private bool[] _propertyStates = new bool[7];
        protected override bool[] PropertyStates {
            get {
                return this._propertyStates;
            }
        }

        public override List<string> FilterableStrings {
            get {
                if (this._filterableStrings == null) {
                    this._filterableStrings = new List<string>();
                    this._filterableStrings.AddRange(new string[] {
                        Localization.Properties.Resources.ClientWpf_ProfileDetailViewPanel_TXT_IsActive,
                        Header,
                        Localization.Properties.Resources.ClientLogic_EmailProfile_TXT_Password,
                        Localization.Properties.Resources.ClientLogic_EmailProfile_TXT_Port,
                        Localization.Properties.Resources.ClientLogic_EmailProfile_TXT_SendEmailFrom,
                        Localization.Properties.Resources.ClientLogic_EmailProfile_TXT_SMTPServer,
                        Localization.Properties.Resources.ClientLogic_EmailProfile_TXT_SMTPTimeOut,
                        Localization.Properties.Resources.ClientLogic_EmailProfile_TXT_UserName,
                        Localization.Properties.Resources.ClientLogic_EmailProfile_TXT_UseSSL
                    });
                }
                return this._filterableStrings;
            }
        }

        protected override string GetValidationError(string propertyName) {
            // For example, "Port" sits at index 5, so its error is computed only when
            // PropertyStates[5] is true.
            int index = Array.IndexOf(this.ValidatedProperties, propertyName);

            // An unknown name and an unflagged property both give null, which means no error.
            if (index < 0) { return null; }
            if (!PropertyStates[index]) { return null; }

            string error = null;

            // The UseSSL, Password, UserName and SMTPServer validators always return null, so only
            // SendEmailFrom, Port and SMTPTimeOut can produce an error message.
            switch (propertyName) {
                case "SMTPServer":
                    error = this.ValidateSMTPServer();
                    break;
                case "UserName":
                    error = this.ValidateUserName();
                    break;
                case "Password":
                    error = this.ValidatePassword();
                    break;
                case "UseSSL":
                    error = this.ValidateUseSSL();
                    break;
                case "SendEmailFrom":
                    error = this.ValidateSendEmailFrom();
                    break;
                case "Port":
                    error = this.ValidatePort();
                    break;
                case "SMTPTimeOut":
                    error = this.ValidateSMTPTimeOut();
                    break;
                default:
                    break;
            }
            return error;
        }

        /// <summary>
        /// The || and &amp;&amp; group as empty-or-(parses-and-positive). Null or empty text
        /// passes, and " 30 " passes after trimming. "0", "-5", "abc" or a number beyond the Int32
        /// range fails with the invalid-timeout message.
        /// </summary>
        private string ValidateSMTPTimeOut() {
            int SMTPTimeOut;

            // This is an optional value. It can be empty.
            if (string.IsNullOrEmpty(this.UiSMTPTimeOut) ||
                Int32.TryParse(this.UiSMTPTimeOut.Trim(), out SMTPTimeOut) &&
                    SMTPTimeOut > 0)
                return null;

            return Localization.Properties.Resources.ClientLogic_EmailProfile_ERR_InvalidSMTPTimeOut;
        }

        /// <summary>
        /// Uses the same rule as the timeout with no upper bound, so "587" and "70000" pass while
        /// "0" or "x25" fail.
        /// </summary>
        private string ValidatePort() {
            int port;
            // This is an optional value. It can be empty.
            if (string.IsNullOrEmpty(this.UiPort) ||
                Int32.TryParse(this.UiPort.Trim(), out port) && port > 0)
                return null;

            return Localization.Properties.Resources.ClientLogic_EmailProfile_ERR_InvalidPort;
        }

        private string ValidateSendEmailFrom() {

            // This is an optional value. It can be empty
            const string regexEmail = "^[\\.a-zA-Z0-9_-]+@[a-zA-Z0-9_-]+(\\.[a-zA-Z0-9_-]+)*\\.[a-zA-Z0-9]+$";
            if (string.IsNullOrEmpty(this.UiSendEmailFrom) ||
                Regex.IsMatch(this.UiSendEmailFrom.Trim(), regexEmail))
                return null;

            return Localization.Properties.Resources.ClientLogic_EmailProfile_ERR_InvalidSendEmailForm;
        }

        private string ValidateUseSSL() {
            // no validation needed
            return null;
        }

        private string ValidatePassword() {
            // no validation needed
            return null;
        }

        private string ValidateUserName() {
            // no validation needed
            return null;
        }

        private string ValidateSMTPServer() {
            // no validation needed
            return null;
        }
        #endregion Operations

    }
}
