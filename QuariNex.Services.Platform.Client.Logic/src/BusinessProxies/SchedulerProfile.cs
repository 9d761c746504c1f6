/*
 * Exposes the scheduler's server-side settings (active flag, poll interval, parallel batch count
 * and batch priority) as bindable properties over a ProfileModel, with per-property validation for
 * the editor. Setters skip unchanged values and keep the raw entered text where that text is
 * validated. They then call SetPropertyState, write the value under a scheduler key with the
 * ServerSide category, and raise a change notification. GetValidationError maps a property name to
 * its index in ValidatedProperties and validates only when the matching PropertyStates flag is
 * true, so that name array and the three-element flag array must stay aligned.
 */
using QuariNex.Platform.Client.Core;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using QuariNex.Services.Platform.Client.Core;
using QuariNex.Services.Platform.Client.Logic.Models;
using QuariNex.Services.Platform.Core;
using QuariNex.Services.Platform.Localization.Properties;
using Bitmap = System.Drawing.Bitmap;
using CultureInfo = System.Globalization.CultureInfo;

namespace QuariNex.Services.Platform.Client.Logic.BusinessProxies
{
    /// <summary>
    ///     Settings for Scheduler when it is running in the client as an application allowing setting to be automatically
    ///     handled by registration with <see cref="SettingEditionAttribute" />.
    /// </summary>
    /// 
    [SettingEdition(EditionTypes.ShowInRoot)]
    public class SchedulerProfile : EntryProfileBase
    {
        #region Constructor

        /// <summary>
        ///     Initializes the profile with the given profile model.
        /// </summary>
        public SchedulerProfile(ProfileModel model)
        {
            // Only the model is set here, so all validation flags start false and no property is
            // checked until its flag is raised.
            ProfileModel = model;
        }

        #endregion

        #region Properties

        /// <summary>
        /// Built on the first read of FilterableStrings and reused after that; null until then.
        /// </summary>
        private List<string> _filterableStrings;

        public string UILabel_PollTimer
        {
            get { return Resources.ClientLogic_SchedulerProfile_TXT_PollTimer; }
        }

        public string UILabel_NumberOfBatchProcesses
        {
            get { return Resources.ClientLogic_ShedulerProfile_TXT_NumberOfBatchProcesses; }
        }

        public string UILabel_PriorityOfBatchProcess
        {
            get { return Resources.ClientLogic_ShedulerProfile_TXT_PriorityOfBatchProcesses; }
        }

        public override Bitmap EntryIcon
        {
            get { return Resources.Scheduler; }
        }

        /// <summary>
        ///     Gets/sets the SchedulerStatus.
        /// </summary>
        [SettingEdition(EditionTypes.ShowInRoot)]
        [SettingEdition(EditionTypes.ShowInClient)]
        [DefaultValue(false)]
        public override bool IsActive
        {
            get
            {
                // Reads the stored flag under the scheduler active key, with false as the
                // fallback.
                return GetDefaultBoolProfileValue(Constants.SchedulerSettingIsActive, false);
            }
            set
            {
                if (value == IsActive) return;
                // Stored as the bool's text, "True" or "False". There is no SetPropertyState call
                // because IsActive is not one of the ValidatedProperties.
                SetProfileValue(Constants.SchedulerSettingIsActive, value.ToString(), EProfileCategory.ServerSide);
                NotifyPropertyChanged("IsActive");
            }
        }

        /// <summary>
		///     Gets the poller timer interval.
		/// </summary>
        [SettingEdition(EditionTypes.ShowInClient)]
        [SettingEdition(EditionTypes.ShowInRoot)]
        [DefaultValue("30000")]
        public string PollTimer
        {
            get
            {
                // Hands both the last entered UI text and the stored value key, with "30000" as
                // the fallback, to GetCurrPropertyValue.
                return GetCurrPropertyValue(UiPollTimer, Constants.SchedulerSettingTimerInterval, "30000");
            }
            set
            {
                if (value == PollTimer) return;
                // The raw text is kept so ValidatePollTimer checks exactly what was typed, even
                // when it does not parse.
                UiPollTimer = value;
                SetPropertyState("PollTimer");
                // The write happens whether or not the text passes ValidatePollTimer, since
                // validation is only queried later through GetValidationError.
                SetProfileValue(Constants.SchedulerSettingTimerInterval, value.ToString(), EProfileCategory.ServerSide);
                NotifyPropertyChanged("PollTimer");
            }
        }

        /// <summary>
        ///     Gets the maximum number of parallel batch processes.
        /// </summary>
        [SettingEdition(EditionTypes.ShowInClient)]
        [SettingEdition(EditionTypes.ShowInRoot)]
        [DefaultValue("4")]
        public string NumberOfBatchProcesses
        {
            get
            {
                return GetCurrPropertyValue(UiNumberOfBatchProcesses,
                    Constants.SchedulerSettingParallelJobNumber, "4");
            }
            set
            {
                if (value == NumberOfBatchProcesses) return;
                // Same pattern as PollTimer: the raw text goes to the field read by
                // ValidateNumberOfBatchProcesses.
                UiNumberOfBatchProcesses = value;
                SetPropertyState("NumberOfBatchProcesses");
                SetProfileValue(Constants.SchedulerSettingParallelJobNumber, value.ToString(), EProfileCategory.ServerSide);
                NotifyPropertyChanged("NumberOfBatchProcesses");
            }
        }

        /// <summary>
        ///     Gets the priority of parallel batch processes.
        /// </summary>
        [SettingEdition(EditionTypes.ShowInClient)]
        [SettingEdition(EditionTypes.ShowInRoot)]
        [DefaultValue("2")]
        public string PriorityOfBatchProcesses
        {
            get
            {
                // Unlike the other two validated settings, this reads the profile directly with
                // "2" as fallback and keeps no separate UI text field.
                return GetProfileValue(Constants.SchedulerSettingBatchProcessPriority, "2");
            }
            set
            {
                if (value == PriorityOfBatchProcesses) return;
                SetPropertyState("PriorityOfBatchProcesses");
                SetProfileValue(Constants.SchedulerSettingBatchProcessPriority, value.ToString(), EProfileCategory.ServerSide);
                NotifyPropertyChanged("PriorityOfBatchProcesses");
            }
        }

        #endregion


        #region Validate Properties - No need for SettingEdition

        public override EProfileCategory Category
        {
            get { return EProfileCategory.ServerSide; }
        }

        public override EProfileType EntryType
        {
            get { return EProfileType.Scheduler; }
        }

        protected override string[] ValidatedProperties
        {
            // Order matters: each name's index selects its flag in PropertyStates (0 PollTimer, 1
            // NumberOfBatchProcesses, 2 PriorityOfBatchProcesses). A new array is built on every
            // read.
            get { return new[] { "PollTimer", "NumberOfBatchProcesses", "PriorityOfBatchProcesses" }; }
        }

        protected override bool[] PropertyStates
        {
            get { return _propertyStates; }
        }

        public override List<string> FilterableStrings
        {
            get
            {
                // Created on first read and cached, so later reads return the same list instance
                // and do not rebuild it from Header or the resource labels.
                if (_filterableStrings == null)
                {
                    _filterableStrings = new List<string>();
                    _filterableStrings.AddRange(new[]
                    {
                        Resources.ClientWpf_ProfileDetailViewPanel_TXT_IsActive, Header, UILabel_PollTimer,
                        UILabel_NumberOfBatchProcesses, UILabel_PriorityOfBatchProcess
                    });
                }
                return _filterableStrings;
            }
        }

        public override string Header
        {
            get { return Resources.ClientLogic_SchedulerProfile_TXT_SchedulerHeader; }
        }

        public override string PropertyPageHeader
        {
            get { return Resources.ClientLogic_SchedulerProfile_TXT_SchedulerPropertyPageHeader; }
        }

        /// <summary>
        /// One flag per entry of ValidatedProperties, all false at construction; its length must
        /// match that array.
        /// </summary>
        private bool[] _propertyStates = new bool[3];
        /// <summary>
		///     The poller timer interval.
		/// </summary>
        public string UiPollTimer;

        /// <summary>
		///     The maximum number of parallel batch processes.
		/// </summary>
        public string UiNumberOfBatchProcesses;

        /// <summary>
        ///     Validates properties
        /// </summary>
        /// <param name="propertyName"></param>
        /// <returns></returns>
        protected override string GetValidationError(string propertyName)
        {
            // An unknown name gives -1 and no error. For example, "PollTimer" gives 0, so
            // PropertyStates[0] decides whether it is checked.
            var idx = Array.IndexOf(ValidatedProperties, propertyName);
            if (idx < 0)
            {
                return null;
            }
            if (PropertyStates[idx] == false)
            {
                return null;
            }

            // idx is non-negative only for the three names the switch handles, so one case always
            // runs and this empty string is never returned.
            var validationError = string.Empty;
            switch (propertyName)
            {
                case "PollTimer":
                    validationError = ValidatePollTimer();
                    break;
                case "NumberOfBatchProcesses":
                    validationError = ValidateNumberOfBatchProcesses();
                    break;
                case "PriorityOfBatchProcesses":
                    validationError = ValidatePriorityOfBatchProcesses();
                    break;
            }
            return validationError;
        }

        private string ValidatePriorityOfBatchProcesses()
        {
            // Accepts any priority text, so no error is reported for this property.
            return null;
        }

        private string ValidateNumberOfBatchProcesses()
        {
            int numberOfProcesses;
            // Null or empty input passes; otherwise the trimmed text must parse as an Int32 above
            // zero. For example, " 8 " passes, while "0", "-1", "4.5" or "abc" return the error
            // text.
            if (String.IsNullOrEmpty(UiNumberOfBatchProcesses) ||
                (Int32.TryParse(UiNumberOfBatchProcesses.Trim(), out numberOfProcesses) && (numberOfProcesses > 0)))
            {
                return null;
            }
            return Resources.ClientLogic_SchedulerProfile_ERR_InvalidNumberOfBatchProcesses;
        }

        private string ValidatePollTimer()
        {
            int pollTimer;
            // Same rule as the batch count: " 30000 " passes, while "0" fails the positive check
            // and "3000000000" fails TryParse as beyond Int32 range, both returning the error
            // text.
            if (String.IsNullOrEmpty(UiPollTimer) ||
                (Int32.TryParse(UiPollTimer.Trim(), out pollTimer) && (pollTimer > 0)))
            {
                return null;
            }
            return Resources.ClientLogic_SchedulerProfile_ERR_InvalidPollTimer;

        }
        #endregion
    }
}
