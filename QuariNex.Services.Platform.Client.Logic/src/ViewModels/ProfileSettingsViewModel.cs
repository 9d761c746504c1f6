/*
 * Drives a profile settings dialog built as a two-level tree: a server-side root and a client-side
 * root, with one settings page under them for each area. Each page is enabled according to the
 * current principal's Grant permission for its access right. Each page shares a single
 * ProfileModel, so one SaveProfile call persists every page. Selecting a page makes it the active
 * view model, while selecting a root is undone through the dispatcher. Filtering by profile-type
 * flags or by a typed keyword hides pages and installs WPF collection-view filters down the tree,
 * and then the first visible leaf is selected. Apply validates the ADS paths, saves the model,
 * recomputes dirty flags and raises begin, error and end events around the work.
 */
namespace QuariNex.Services.Platform.Client.Logic.ViewModels
{
	using System;
	using System.Collections.Generic;
	using System.Collections.ObjectModel;
	using System.Linq;
	using System.Windows;
	using System.Windows.Data;
	using System.Windows.Input;
	using System.Windows.Threading;

    using QuariNex.Platform.Client.Common;
	using QuariNex.Platform.Core;
    using QuariNex.Services.Login.ServiceDomain;
    using QuariNex.Services.Login.Client.Logic;
    using Services.Platform.Client.Logic.BusinessProxies;
	using Services.Platform.Client.Logic.Models;
	using Services.Platform.Common;
	using Services.Platform.Core;
	using Services.Platform.Localization.Properties;
	using Services.Platform.ServiceDomain;

	/// <summary>
	///     The view model of Profile Setting.
	/// </summary>
	public class ProfileSettingsViewModel : ViewModelBase
	{
		public event EventHandler BeginApplyEvent;

		public event EventHandler ApplyErrorEvent;

		public event EventHandler EndApplyEvent;

        /// <summary>
        /// Starts true and is recomputed by ValidateAdsPath. CleanDirtyState and IsValid read it to
        /// decide whether the ADS page stays dirty and whether the dialog may close.
        /// </summary>
        public bool IsAdsPathValid
        {
            get { return _isAdsPathValid; }
            set { _isAdsPathValid = value; }
        }

		#region Fields

		private ObservableCollection<EntryProfileBase> _entryViewModels = new ObservableCollection<EntryProfileBase>();

		/// <summary>
		///     The filter mask.
		/// </summary>
		private string _filterMask;
        /// <summary>
        /// Zero means no type restriction. It is set only by the type-filtering constructor and
        /// read by InternelFilter.
        /// </summary>
        private EProfileType _specificType;
		private ICommand _applyCommand;
        private ICommand _confirmCommand;
		private ICommand _closeCommand;
        private bool _isAdsPathValid = true;
		private bool _groupPathIsValid;
		private bool _userPathIsValid;
        /// <summary>
        /// The ADS page is remembered only after it has been selected. Until then ValidateAdsPath
        /// does nothing and returns true.
        /// </summary>
        private EntryProfileBase _activeViewModel;

		private event EventHandler _requestClose;

		private ProfileModel _profileModel = new ProfileModel();

        private AdsProfile _adsProfile;
		#endregion

		#region Constructor
		/// <summary>
		///     Initializes a new instance of the <see cref="ProfileSettingsViewModel" /> class.
		/// </summary>
		public ProfileSettingsViewModel()
		{
			this.Initialize();
			this.SetFirstActiveViewModel();
		}

		/// <summary>
		/// Every page receives the same ProfileModel instance and reports selection through
		/// EntryViewModelSelected. Only the ADS page also gets a path-validation callback. The
		/// order of SubEntries.Add calls is the display order and decides which leaf
		/// SetFirstActiveViewModel picks.
		/// </summary>
		private void Initialize()
		{
			var serverSide = new RootProfile(Resources.ClientLogic_RootProfile_TXT_ServerSide);
			var clientSide = new RootProfile(Resources.ClientLogic_RootProfile_TXT_ClientSide);

			serverSide.Selected += this.EntryViewModelSelected;
			clientSide.Selected += this.EntryViewModelSelected;

            var adsProfile = new AdsProfile(ProfileModel);
            adsProfile.EventValidatePath += this.AdsProfile_EventValidatePath;
			adsProfile.Selected += this.EntryViewModelSelected;
			adsProfile.IsEnable = this.HasAccess(AccessRightToken.AdsSettingAccessRightId, Permissions.Grant);

			serverSide.SubEntries.Add(adsProfile);

			var schedulerProfile = new SchedulerProfile(ProfileModel);
			
			schedulerProfile.Selected += this.EntryViewModelSelected;
			schedulerProfile.IsEnable = this.HasAccess(AccessRightToken.SchedulerSettingAccessRightId, Permissions.Grant);

			serverSide.SubEntries.Add(schedulerProfile);

			var userManagementProfile = new UserManagementProfile(ProfileModel);
			
			userManagementProfile.Selected += this.EntryViewModelSelected;
			userManagementProfile.IsEnable = this.HasAccess(AccessRightToken.UMSettingAccessRightId, Permissions.Grant);

			serverSide.SubEntries.Add(userManagementProfile);

			var emailProfile = new EmailProfile(ProfileModel);
			
			emailProfile.Selected += this.EntryViewModelSelected;
			emailProfile.IsEnable = this.HasAccess(AccessRightToken.EmailSettingAccessRightId, Permissions.Grant);

			serverSide.SubEntries.Add(emailProfile);

			var iTwoSynchronizationProfile = new ITwoSynchronizationProfile(ProfileModel);
			iTwoSynchronizationProfile.Selected += this.EntryViewModelSelected;
			iTwoSynchronizationProfile.IsEnable = this.HasAccess(AccessRightToken.ITwoSynchronizationId, Permissions.Grant);

			serverSide.SubEntries.Add(iTwoSynchronizationProfile);

			var desktopProfile = new DesktopProfile(ProfileModel);
			
			desktopProfile.Selected += this.EntryViewModelSelected;
			desktopProfile.IsEnable = this.HasAccess(AccessRightToken.DesktopSettingAccessRightId, Permissions.Grant);

			clientSide.SubEntries.Add(desktopProfile);

			var navigatorProfile = new NavigatorProfile(ProfileModel);
			
			navigatorProfile.Selected += this.EntryViewModelSelected;
			// The navigator page is gated by the same desktop access right as the desktop page.
			navigatorProfile.IsEnable = this.HasAccess(AccessRightToken.DesktopSettingAccessRightId, Permissions.Grant);

			clientSide.SubEntries.Add(navigatorProfile);

			_entryViewModels.Add(serverSide);
			_entryViewModels.Add(clientSide);
		}

		/// <summary>
		/// Returns null for a valid path and a formatted error message otherwise. A key equal to
		/// the group-path constant is checked as a group path; any other key is checked as a user
		/// path. Real validation runs only when the ADS profile type carries a
		/// SettingEditionAttribute matching the client's edition; otherwise the path is accepted.
		/// An exception from the validator counts as invalid.
		/// </summary>
		private string AdsProfile_EventValidatePath(string key, string value)
		{
            var adsOperation = new AdsOperation();
			var msb = string.Empty;
			var IsValid = false;
			var propertyName = key.Equals(Constants.AdsSettingGroupPath) ? "GroupPath" : "UserPath";
			var propertyInfo = _adsProfile.GetType().GetProperty(propertyName);
			var attributes = _adsProfile.GetType().GetCustomAttributes(typeof(Client.Core.SettingEditionAttribute), true);
            var isMatched = Array.Exists(attributes, tmp => ((Client.Core.SettingEditionAttribute)tmp).Edition.Equals(ClientEnvironment.Instance.Edition));
			if (isMatched){
                try{
                    if (key.Equals(Constants.AdsSettingGroupPath)){
                        msb = Resources.ClientLogic_AdsProfile_AdsGroup;
                        IsValid = adsOperation.ValidateGroupPath(value);
                    } else {
                        msb = Resources.ClientLogic_AdsProfile_AdsUser;
                        IsValid = adsOperation.ValidateUserPath(value);
                    }
				}
				catch {
                    IsValid=false;
				}
            }else{
                IsValid=true;
            }
            
			if (!IsValid) return string.Format(Resources.ClientLogic_AdsProfile_ERR_InvalidPath, msb);
			return null;
		}

        /// <summary>
        ///     Initializes a new instance of the <see cref="ProfileSettingsViewModel" /> class.
        /// </summary>
        public ProfileSettingsViewModel(EProfileType profileType)
        {
            Initialize();
            _specificType = profileType;
            var keyWords = GetKeyWords(profileType);
            FilterByKeywords(keyWords);
            
            SetFirstActiveViewModel();
        }

        /// <summary>
        /// Adds one header text for each flag set in profileType. For example, ADS | Desktop yields
        /// the ADS and Desktop headers in that order, and a zero value yields an empty list.
        /// </summary>
        private List<string> GetKeyWords(EProfileType profileType){
            var keyWords = new List<string>();

            if ((profileType & EProfileType.ADS) == EProfileType.ADS)
            {
                keyWords.Add(Resources.ClientLogic_AdsProfile_TXT_ADSHeader);
            }
            if ((profileType & EProfileType.Scheduler) == EProfileType.Scheduler)
            {
                keyWords.Add(Resources.ClientLogic_SchedulerProfile_TXT_SchedulerHeader);
            }
            if ((profileType & EProfileType.ITwoSyncrhonization) == EProfileType.ITwoSyncrhonization)
            {
                keyWords.Add(Resources.ClientLogic_ITwoSynchronizationProfile_TXT_ITwoSynchronizationHeader);
            }
            if ((profileType & EProfileType.Desktop) == EProfileType.Desktop)
            {
                keyWords.Add(Resources.ClientLogic_DesktopProfile_TXT_DesktopHeader);
            }            
            if ((profileType & EProfileType.EmailServer) == EProfileType.EmailServer)
            {
                keyWords.Add(Resources.ClientLogic_EmailProfile_TXT_EmailHeader);
            }
            if ((profileType & EProfileType.UserManagement) == EProfileType.UserManagement)
            {
                keyWords.Add(Resources.ClientLogic_UserManagementProfile_TXT_UserManagementHeader);
            }
            if ((profileType & EProfileType.Navigator) == EProfileType.Navigator)
            {
                keyWords.Add(Resources.ClientLogic_NavigatorProfile_TXT_NavigatorHeader);
            }
            return keyWords;
        }

        /// <summary>
        /// Applies the masks through the tree first and only then installs the collection-view
        /// filters, so the views read the updated IsVisible values. Afterwards the first visible
        /// leaf is reselected.
        /// </summary>
        private void FilterByKeywords(List<string> keyWords)
        {
            foreach (EntryProfileBase viewModel in _entryViewModels){
                InternelFilter(viewModel, keyWords);
            }

            FilterProjectItemEx(EntryViewModels);
            SetFirstActiveViewModel();
        }

		private void FilterByKeyword(string keyWord)
		{
			foreach (EntryProfileBase viewModel in _entryViewModels){
                InternelFilter(viewModel, keyWord);
			}

			FilterProjectItemEx(EntryViewModels);
			SetFirstActiveViewModel();
		}

		/// <summary>
		/// A null keyword leaves every entry's masks untouched. Any other keyword is wrapped in a
		/// one-item list.
		/// </summary>
		private void InternelFilter(EntryProfileBase entry, string keyWord)
		{
            if (keyWord != null)
            {
                var keylist = new List<string>();
                keylist.Add(keyWord);
                InternelFilter(entry, keylist);
            }
		}


        /// <summary>
        /// Only entries with children are processed, so a leaf's own masks are set by its parent.
        /// </summary>
        private void InternelFilter(EntryProfileBase entry, List<string> keyWords)
        {
            if (entry.SubEntries != null && entry.SubEntries.Count != 0)
            {
                foreach (var viewModel in entry.SubEntries)
                {
                    // A child matches when no type restriction is set, or when all of its type
                    // bits are contained in _specificType. For example, with ADS | Scheduler set,
                    // an Email page fails the test and is hidden instead of receiving masks.
                    var isMatch = _specificType == 0 || (((short)_specificType) & ((short)viewModel.EntryType)) == (short)viewModel.EntryType;
					if (isMatch)
					{
                        viewModel.FilterMasks = keyWords;
					}
					else
					{
						viewModel.IsVisible = false;
					}
					
					InternelFilter(viewModel, keyWords);
                }
                entry.FilterMasks = keyWords;
            }
        }

		/// <summary>
		/// The filter installed on each collection view accepts an item exactly when IsVisible is
		/// true. Evaluating a visible parent also installs filters on its nested views, one level
		/// via ResetCollectionViewEx and deeper levels by recursion. The returned flag is written
		/// from inside the filter callback, so it is true only if the view has already evaluated a
		/// parent with a visible child.
		/// </summary>
		private bool FilterProjectItemEx(ObservableCollection<EntryProfileBase> source)
		{
			var hasVisibleSubEntries = false;

			var viewSource = CollectionViewSource.GetDefaultView(source);
			viewSource.Filter = data =>
			                    {
				                    var viewModel = data as EntryProfileBase;

				                    if (viewModel.IsVisible && viewModel.SubEntries != null && viewModel.SubEntries.Count > 0)
				                    {
					                    this.ResetCollectionViewEx(viewModel.SubEntries);

					                    if (this.FilterProjectItemEx(viewModel.SubEntries))
					                    {
						                    hasVisibleSubEntries = true;
						                    return true;
					                    }
				                    }

				                    return viewModel.IsVisible;
			                    };

			return hasVisibleSubEntries;
		}

		/// <summary>
		/// Installs on a nested collection an IsVisible filter that re-installs itself on each
		/// deeper level as items are evaluated.
		/// </summary>
		private void ResetCollectionViewEx(System.Collections.IEnumerable source)
		{
			var viewSource = CollectionViewSource.GetDefaultView(source);
			viewSource.Filter = data =>
			                    {
				                    var viewModel = data as EntryProfileBase;

				                    if (viewModel.SubEntries != null && viewModel.SubEntries.Count > 0)
				                    {
					                    this.ResetCollectionViewEx(viewModel.SubEntries);
				                    }

				                    return viewModel.IsVisible;
			                    };
		}

		/// <summary>
		/// Roots without children are skipped. The search stops at the first root that yields a
		/// selectable leaf.
		/// </summary>
		private void SetFirstActiveViewModel()
		{
			foreach (EntryProfileBase viewModel in _entryViewModels){
				if (viewModel.SubEntries.Count > 0 && this.SetFirstViewModel(viewModel))
					return;
			}
		}

		/// <summary>
		/// Depth-first search that selects the first visible leaf and clears IsSelected on every
		/// entry it passes over. An invisible leaf is deselected and reported as not found.
		/// </summary>
		private bool SetFirstViewModel(EntryProfileBase entry)
		{
			if (entry.IsVisible && entry.SubEntries.Count == 0)
			{
				entry.IsSelected = true;
				return true;
			}

			entry.IsSelected = false;

			foreach (EntryProfileBase innerItem in entry.SubEntries)
			{
				if (this.SetFirstViewModel(innerItem))
					return true;
			}

			return false;
		}

		private void SetActiveViewModel(EProfileType entryType)
		{
			foreach (EntryProfileBase viewModel in _entryViewModels){
                SetActiveViewModel(viewModel, entryType);
			}
		}

        /// <summary>
        /// Walks the whole tree so that only entries whose EntryType equals entryType remain
        /// selected.
        /// </summary>
        private void SetActiveViewModel(EntryProfileBase entry, EProfileType entryType){
            entry.IsSelected = entry.EntryType.Equals(entryType);
            if (entry.SubEntries.Count > 0){
                foreach (EntryProfileBase viewModel in entry.SubEntries){
                    SetActiveViewModel(viewModel, entryType);
                }
            }
        }
		#endregion

		#region Commands
		/// <summary>
		///     Gets the apply command.
		/// </summary>
		/// <value>The apply command.</value>
        public ICommand ApplyCommand
        {
            get
            {
                if (_applyCommand == null)
                {
                    // Created once on first access. The can-execute check requires an active page
                    // without errors and at least one dirty page anywhere in the tree.
                    _applyCommand = new RelayCommand(() => ApplySettings(), () => CanApplySettings);
                }
                return _applyCommand;
            }
        }

        public ICommand ConfirmCommand
        {
            get
            {
                if (_confirmCommand == null)
                {
                    // Unlike Apply, Confirm does not require any page to be dirty, only that the
                    // active page has no error.
                    _confirmCommand = new RelayCommand(() => ConfirmSettings(), () => CanSaveSettings);
                }
                return _confirmCommand;
            }
        }

		/// <summary>
		///     Gets the close command.
		/// </summary>
		/// <value>The close command.</value>
		public ICommand CloseCommand
		{
			get { return _closeCommand ?? (_closeCommand = new RelayCommand(() => this.OnRequestClose())); }
		}

        /// <summary>
        ///     Gets or sets the view model of active entry.
        /// </summary>
        /// <value>The active view model.</value>
        public EntryProfileBase ActiveViewModel
        {
            get
            {
                return _activeViewModel;
            }
            set
            {
                if (value == _activeViewModel)
                    return;

                _activeViewModel = value;
                this.OnPropertyChanged("ActiveViewModel");
            }
        }
		#endregion

                #region Properties
		public ProfileModel ProfileModel
		{
			get { return _profileModel; }
		}

		public ObservableCollection<EntryProfileBase> EntryViewModels { get { return _entryViewModels; } }

		public override string FilterMask
		{
			get { return _filterMask; }
			// An identical value is ignored; otherwise the property change is raised and the tree
			// is re-filtered with the single new keyword. A null value throws on the Equals call.
			set
			{
				if (value.Equals(_filterMask))
				{
					return;
				}

				_filterMask = value;
				this.OnPropertyChanged("FilterMask");

				this.FilterByKeyword(_filterMask);

				return;
			}
		}

		#endregion

        #region Model Methods
        private Boolean IsDirty()
        {
            foreach (EntryProfileBase ep in _entryViewModels)
            {
                if (IsDirty(ep))
                {
                    return true;
                }
            }
            return false;
        }
        /// <summary>
        /// Checks children before the entry itself and stops at the first dirty one found.
        /// </summary>
        private Boolean IsDirty(EntryProfileBase entry)
        {
            if (entry.SubEntries.Count > 0)
            {
                foreach (EntryProfileBase ep in entry.SubEntries)
                {
                    if (IsDirty(ep))
                    {
                        return true;
                    }
                }
            }
            return entry.IsDirty;
        }

        public void CleanDirtyState()
        {
            foreach (EntryProfileBase ep in _entryViewModels)
            {
                CleanDirtyState(ep);
            }
        }
        /// <summary>
        /// Rather than clearing the flag, it sets IsDirty to whether the entry still has errors.
        /// For the ADS page it uses the path-validity flag instead. Entries that failed validation
        /// therefore stay dirty and keep Apply enabled.
        /// </summary>
        private void CleanDirtyState(EntryProfileBase entry)
        {
			entry.IsDirty = entry is AdsProfile ? !this.IsAdsPathValid : entry.HasError();
            if (entry.SubEntries.Count > 0)
            {
                foreach (EntryProfileBase ep in entry.SubEntries)
                {
                    CleanDirtyState(ep);
                }
            }
        }

        public void CleanError()
        {
            foreach (EntryProfileBase ep in _entryViewModels)
            {
                CleanError(ep);
            }
        }
        private void CleanError(EntryProfileBase entry)
        {
            entry.IsError = false;
            if (entry.SubEntries.Count > 0)
            {
                foreach (EntryProfileBase ep in entry.SubEntries)
                {
                    CleanError(ep);
                }
            }
        }

        private bool CanApplySettings
        {
            get
            {
                if (null == ActiveViewModel)
                {
                    return false;
                }

                return (!ActiveViewModel.IsError) && this.IsDirty();
            }
        }

        private bool CanSaveSettings
        {
            get
            {
                if (null == ActiveViewModel)
                {
                    return false;
                }

                return (!ActiveViewModel.IsError);
            }
        }

        #endregion

		#region Events
		public event EventHandler RequestClose
		{
			add { _requestClose += value; }
			remove { _requestClose -= value; }
		}
		#endregion

        #region Command Handlers
		private delegate void RevertSelection();

		/// <summary>
		/// Selecting a root does not change the active page. The current page's type is captured
		/// now and reselected through the dispatcher after the current selection change completes,
		/// which moves the highlight back off the root.
		/// </summary>
		private void EntryViewModelSelected(object sender, EventArgs e)
        {

			if (sender is RootProfile)
			{
				var profileType = ActiveViewModel.EntryType;
				RevertSelection revert = delegate
				                         {
					                         this.SetActiveViewModel(profileType);
				                         };
				Dispatcher.CurrentDispatcher.BeginInvoke(revert);
				return;
			}

            // The ADS page is cached here so that ValidateAdsPath and AdsProfile_EventValidatePath
            // can read its UI paths.
            if ((sender as EntryProfileBase).EntryType == EProfileType.ADS)
            {
                _adsProfile = sender as AdsProfile;
            }
            ActiveViewModel = sender as EntryProfileBase;
        }
        #endregion

        #region Methods

        private bool HasAccess(string accessRightKey, Permissions accessLevelMask)
		{
			return ClientEnvironment.Instance.Principal.HasPermission(accessRightKey, accessLevelMask);
		}

		/// <summary>
		/// Always saves first. The dialog is asked to close only if the save succeeded and no error
		/// remains.
		/// </summary>
		private void ConfirmSettings()
        {
            var applyResult = this.ApplySettings();
            if (this.IsValid())
            {
                if (applyResult)
                    this.OnRequestClose();
            }
        }

        /// <summary>
        /// HasError is counted only over the two root entries. The result is combined with the ADS
        /// path flag from the last validation.
        /// </summary>
        private bool IsValid()
        {
            var errorCount = _entryViewModels.Count(tmp => tmp.HasError());

            return errorCount == 0 && this.IsAdsPathValid;
        }

        /// <summary>
        /// Some special code for check ADS Path
        /// </summary>
        /// <returns>true if path is valid.</returns>
		private bool ValidateAdsPath()
		{
			// Skipped, and treated as valid, until the ADS page has been selected and its
			// edition-visibility check passes.
			if (_adsProfile != null && _adsProfile.IsEditionVisible())
			{
				var groupPath = _adsProfile.UiGroupPath;
				var userPath = _adsProfile.UiUserPath;
				var groupErrMsg = AdsProfile_EventValidatePath(Constants.AdsSettingGroupPath, groupPath);
				var userErrMsg = AdsProfile_EventValidatePath(Constants.AdsSettingUserPath, userPath);

				_groupPathIsValid = string.IsNullOrEmpty(groupErrMsg);
				_userPathIsValid = string.IsNullOrEmpty(userErrMsg);
                // Each path is written into the model as a system value only if it is valid, so an
                // invalid path is not saved while the other one still can be.
                if (this._groupPathIsValid)
                {
                    this._profileModel.SetSystemValue(Constants.AdsSettingGroupPath, _adsProfile.UiGroupPath);
                }

                if (this._userPathIsValid)
				{
                    this._profileModel.SetSystemValue(Constants.AdsSettingUserPath, _adsProfile.UiUserPath);
                }

				this.IsAdsPathValid = _groupPathIsValid && _userPathIsValid;

				_adsProfile.GroupPathIsValid = _groupPathIsValid;
				_adsProfile.GroupPathErrorMsg = groupErrMsg;
				_adsProfile.UserPathIsValid = _userPathIsValid;
				_adsProfile.UserPathErrorMsg = userErrMsg;
				_adsProfile.IsError = !IsAdsPathValid;

				return IsAdsPathValid;
			}

			return true;
		}

		/// <summary>
		/// BeginApplyEvent is raised first and EndApplyEvent is always raised in finally, even
		/// after an exception. A failed save or a thrown exception raises ApplyErrorEvent and
		/// returns false.
		/// </summary>
		private bool ApplySettings()
        {
            var isSuccessed = false;
            try
            {
				if (this.BeginApplyEvent!=null) BeginApplyEvent(this, new EventArgs());

				// Runs before SaveProfile because it copies valid ADS paths into the model. The
				// save goes ahead whatever the validation result is.
				ValidateAdsPath();

                // Save settings by profile model.
                isSuccessed = this._profileModel.SaveProfile();

                if (isSuccessed)
                {
                    this.CleanDirtyState();
                }
                else
                {
                    this.OnApplyError();
                }
            }
            catch (Exception)
            {
                this.OnApplyError();
            }
            finally
            {
				if (EndApplyEvent != null) EndApplyEvent(this, new EventArgs());
            }
            return isSuccessed;
        }

        private void OnApplyError()
        {
            if (this.ApplyErrorEvent != null)
			{
                this.ApplyErrorEvent(this, new EventArgs());
            }
        }

        private void OnRequestClose()
        {
            // The handler is copied to a local first, so an unsubscribe between the null check and
            // the call cannot leave a null delegate to invoke.
            var handler = this._requestClose;
            if (null != handler)
            {
                handler(this, EventArgs.Empty);
            }
        }
		#endregion
	}
}
