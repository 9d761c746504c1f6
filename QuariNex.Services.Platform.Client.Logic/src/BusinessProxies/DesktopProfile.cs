/*
 * Exposes the desktop settings of a user's client-side profile for a settings page. Each property
 * reads its value from the profile model by a key, writes changes back as client-side entries, and
 * raises a change notification. Edited text for the numeric and grid fields is also kept in the
 * public Ui* holders. The setters mark each edited property's state by name, and
 * GetValidationError checks only marked properties, finding each by its position in
 * ValidatedProperties. The two grid dimensions share one stored entry of the form
 * horizontal|vertical, so each grid setter reads the other half before writing.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Globalization;
using System.Windows.Forms;
using QuariNex.Services.Platform.Client.Core;
using QuariNex.Services.Platform.Client.Logic.Models;
using QuariNex.Services.Platform.Core;
using EditionTypes = QuariNex.Platform.Client.Core.EditionTypes;
using Resources = QuariNex.Services.Platform.Localization.Properties.Resources;

namespace QuariNex.Services.Platform.Client.Logic.BusinessProxies
{
    [SettingEditionAttribute(EditionTypes.Desktop)]
	[SettingEditionAttribute(EditionTypes.Server)]
	public class DesktopProfile : EntryProfileBase
	{
		/// <summary>
		/// Built on first access by FilterableStrings and reused afterwards.
		/// </summary>
		private List<string> _filterableStrings;
		//user Interface holders (for restore functionality)
		public string UiGridSizeHorizontal;
		public string UiGridSizeVertical;
		public string UiNumberOfMessageItems;
		public string UiNumberOfDocuments;
		public string UiIntervalTime;
		/// <summary>
		/// One flag per entry of ValidatedProperties, in the same order. GetValidationError reads
		/// the flag at a property's index in that list, so this array must keep the same length as
		/// the list's five entries.
		/// </summary>
		private readonly bool[] _propertyStates = new bool[5];
        
		#region Construction

		public DesktopProfile(ProfileModel model)
		{
			ProfileModel = model;
			// The model must be assigned before this call because the load runs on it. The profile
			// that is loaded is chosen by this class's fixed ApplicationId.
			ProfileModel.LoadUserAppProfile(ApplicationId);
		}

		#endregion Construction

		#region Properties

		public override string Header
		{
			get { return Resources.ClientLogic_DesktopProfile_TXT_DesktopHeader; }
		}
        public override string PropertyPageHeader
        {
            get { return Resources.ClientLogic_DesktopProfile_TXT_DesktopPropertyPageHeader; }
        }
        public string UILabel_General
        {
            get { return Resources.ClientLogic_DesktopProfile_TXT_General; }
        }
        public string UILabel_ShowWindowsInTaskBar
        {
            get { return Resources.ClientLogic_DesktopProfile_TXT_ShowInTaskbar; }
        }
        public string UILabel_Notifications
        {
            get { return Resources.ClientLogic_DesktopProfile_TXT_Notifications; }
        }
        public string UILabel_LastOpenDocumentList
        {
            get { return Resources.ClientLogic_DesktopProfile_TXT_LastOpenDocumentList; }
        }
        public string UILabel_NumberOfMessageItems
        {
            get { return Resources.ClientLogic_DesktopProfile_TXT_NumberOfMessageItems; }
        }
        public string UILabel_NumberOfDocuments
        {
            get { return Resources.ClientLogic_DesktopProfile_TXT_NumberofDocuments; }
        }
        public string UILabel_IntervalTime
        {
            get { return Resources.ClientLogic_DesktopProfile_TXT_IntervalTime; }
        }
        public string UILabel_GridSize
        {
            get { return Resources.ClientLogic_DesktopProfile_TXT_GridSize; }
        }

		public override Bitmap EntryIcon
		{
			get { return Resources.Desktop; }
		}

		/// <summary>
		/// Fixed identifier that the constructor passes to LoadUserAppProfile.
		/// </summary>
		protected override string ApplicationId
		{
			get
			{
				return "ad8227ca600f401dbd69d79128729d1a";
			}
		}

        [SettingEditionAttribute(EditionTypes.Desktop)]
		[SettingEditionAttribute(EditionTypes.Server)]
		public string GridSizeHorizontal {
			get
			{
				// The stored entry holds both dimensions, so "120|90" gives "120" here. An empty
				// entry, or one that does not split into exactly two parts such as "120", falls
				// back to "100".
				string defaultValue = GetProfileValue(Constants.DesktopGridSize);
				string gridSizeHorizontal = "100";
				if (defaultValue != string.Empty)
				{
					string[] values = defaultValue.Split('|');
					if (values.Length == 2)
					{
						gridSizeHorizontal = values[0];
					}
				}
				return gridSizeHorizontal.ToString(CultureInfo.InvariantCulture);
			}
			set
			{
				// The raw text goes into the UI holder first, because ValidateGridSizeHorizontal
				// checks that holder rather than the stored entry.
				UiGridSizeHorizontal = value;
				SetPropertyState("GridSizeHorizontal");
				// Rebuilds the whole entry with the current vertical value so that half is kept:
				// with "100|80" stored, setting "150" writes "150|80". Unlike most setters here
				// there is no equality check, so each assignment writes and notifies.
				string saveGridentry = value + "|" + GridSizeVertical;//horizontal size + vertical size
				SetProfileValue(Constants.DesktopGridSize, saveGridentry, EProfileCategory.ClientSide);
				NotifyPropertyChanged("GridSizeHorizontal");
			}
		}

        [SettingEditionAttribute(EditionTypes.Desktop)]
		[SettingEditionAttribute(EditionTypes.Server)]
		public string GridSizeVertical {
			get {
				string defaultValue = GetProfileValue(Constants.DesktopGridSize);
				// Same parsing as GridSizeHorizontal, but takes the second part and defaults to
				// "80".
				string gridSizeVertical = "80";
				if (defaultValue != string.Empty)
				{
					string[] values = defaultValue.Split('|');
					if (values.Length == 2)
					{
						gridSizeVertical = values[1];
					}
				}
				return gridSizeVertical.ToString(CultureInfo.InvariantCulture);
			}
			set
			{
				UiGridSizeVertical = value;
				SetPropertyState("GridSizeVertical");
				// Keeps the stored horizontal half, so "100|80" with a new value of "60" becomes
				// "100|60".
				string saveGridentry = GridSizeHorizontal + "|" + value;
				SetProfileValue(Constants.DesktopGridSize, saveGridentry, EProfileCategory.ClientSide);
				NotifyPropertyChanged("GridSizeVertical");
			}
		}

		[SettingEditionAttribute(EditionTypes.Server)]
		public override bool IsActive
		{
			get {
				// Defaults to false when the profile has no value. This flag is not in
				// ValidatedProperties, so the setter marks no state.
				return GetDefaultBoolProfileValue(Constants.DesktopSettingIsActive, false);
			}
			set
			{
				// Returning early on an unchanged value avoids a redundant write and change
				// notification.
				if (value == IsActive)
				{
					return;
				}

				SetProfileValue(Constants.DesktopSettingIsActive, value.ToString(CultureInfo.InvariantCulture), EProfileCategory.ClientSide);
				NotifyPropertyChanged("IsActive");
			}
		}

		[SettingEditionAttribute(EditionTypes.Server)]
		public string NumberOfMessageItems
		{
			get {
				return GetCurrPropertyValue(UiNumberOfMessageItems, Constants.DesktopSettingNumberOfMessages);
			}
			set
			{
			    // The comparison goes through the getter. An equal value therefore leaves the
			    // state flag untouched, and GetValidationError will not check this property on
			    // account of this assignment.
			    if (value == NumberOfMessageItems)
			    {
			        return;
			    }
				// The holder is filled before the state is marked, so
				// ValidateNumberOfMessageItems, which reads the holder, sees the new text.
				UiNumberOfMessageItems = value;
				SetPropertyState("NumberOfMessageItems");
				SetProfileValue(Constants.DesktopSettingNumberOfMessages, value.ToString(CultureInfo.InvariantCulture), EProfileCategory.ClientSide);
				NotifyPropertyChanged("NumberOfMessageItems");
			}
		}

		[SettingEditionAttribute(EditionTypes.Desktop)]
		[SettingEditionAttribute(EditionTypes.Server)]
		public string NumberOfDocuments
		{
			get {
				return GetCurrPropertyValue(UiNumberOfDocuments, Constants.DesktopSettingNumberOfDocuments);
			}
			set
			{
			    if (value == NumberOfDocuments)
			    {
			        return;
			    }
				// Same order as NumberOfMessageItems: the holder is filled first for
				// ValidateNumberOfDocuments.
				UiNumberOfDocuments = value;
				SetPropertyState("NumberOfDocuments");
				SetProfileValue(Constants.DesktopSettingNumberOfDocuments, value.ToString(CultureInfo.InvariantCulture), EProfileCategory.ClientSide);
				NotifyPropertyChanged("NumberOfDocuments");
			}
		}

		[SettingEditionAttribute(EditionTypes.Server)]
		public string IntervalTime
		{
			get {
				return GetCurrPropertyValue(UiIntervalTime, Constants.DesktopSettingTimerInterval);
			}
			set
			{
			    if (value == IntervalTime)
			    {
			        return;
			    }
				// The holder is filled first because ValidateIntervalTime reads it.
				UiIntervalTime = value;
				SetPropertyState("IntervalTime");
				SetProfileValue(Constants.DesktopSettingTimerInterval, value.ToString(CultureInfo.InvariantCulture), EProfileCategory.ClientSide);
				NotifyPropertyChanged("IntervalTime");
			}
		}

		/// <summary>
		/// Profile key of the taskbar setting.
		/// </summary>
		const string showInTaskBar = "ShowInTaskBarKey";

		[SettingEditionAttribute(EditionTypes.Desktop)]
		[SettingEditionAttribute(EditionTypes.Server)]
		public bool ShowWindowsInTaskBar
		{
			get {
				// A missing or empty value means true. Otherwise bool.Parse accepts only "True" or
				// "False", ignoring case and surrounding spaces, and throws FormatException on
				// anything else. The setter writes value.ToString, which produces exactly those
				// words, so values written here read back.
				string result = GetProfileValue(showInTaskBar);
				if(string.IsNullOrEmpty(result))
				{
					return true;
				}
				return bool.Parse(result);
			}
			set
			{
			    if (value == ShowWindowsInTaskBar)
			    {
			        return; 
			    }
				SetProfileValue(showInTaskBar, value.ToString(CultureInfo.InvariantCulture), EProfileCategory.ClientSide);
				NotifyPropertyChanged("ShowWindowsInTaskBar");
			}
		}

		/// <summary>
		/// Profile key under which the chosen monitor is stored as raw text.
		/// </summary>
		private const string monitorKey = "DesktopSetting/Monitor";

		[SettingEditionAttribute(EditionTypes.Desktop)]
		[SettingEditionAttribute(EditionTypes.Server)]
		public string Monitor
		{
			get
			{
				return GetProfileValue(monitorKey);
			}
			set
			{
			    if (value == Monitor)
			    {
			        return;
			    }
				SetProfileValue(monitorKey, value, EProfileCategory.ClientSide);
				NotifyPropertyChanged("Monitor");
			}
		}

		public Screen[] Screens
		{
			get
			{
				// Queried from Windows Forms on each access, so the array reflects the displays
				// attached at that moment.
				return Screen.AllScreens;
			}
		}

		public override List<string> FilterableStrings
		{
			get {
				// Built once. The label texts read at that moment stay in the cached list.
				if (_filterableStrings == null)
				{
					_filterableStrings = new List<string>();
					_filterableStrings.AddRange(new[] { Resources.ClientWpf_ProfileDetailViewPanel_TXT_IsActive, Header, UILabel_NumberOfMessageItems, UILabel_NumberOfDocuments, UILabel_IntervalTime, UILabel_General, UILabel_ShowWindowsInTaskBar });
				}
				return _filterableStrings;
			}
		}

		#endregion Properties

		#region Methods

		public override EProfileCategory Category
		{
			get { return EProfileCategory.ClientSide; }
		}

		public override EProfileType EntryType
		{
			get { return EProfileType.Desktop; }
		}

		protected override string[] ValidatedProperties
		{
			// A new array on each call. The order matters because a property's position here is
			// its index into _propertyStates.
			get { return new[] { "NumberOfMessageItems", "NumberOfDocuments", "IntervalTime", "GridSizeHorizontal", "GridSizeVertical" }; }
		}

		protected override bool[] PropertyStates
		{
			get { return _propertyStates; }
		}

		protected override string GetValidationError(string propertyName)
		{
			// Names not in the list, such as "Monitor", yield no error. Listed names yield none
			// until their setter has marked their state.
			var propertyIndex = Array.IndexOf(ValidatedProperties, propertyName);
			if (propertyIndex < 0)
			{
				return null;
			}
			if (!PropertyStates[propertyIndex])
				return null;
			
			string error = null;

			switch (propertyName)
			{
				case "NumberOfMessageItems":
					error = ValidateNumberOfMessageItems();
					break;
				case "NumberOfDocuments":
					error = ValidateNumberOfDocuments();
					break;
				case "IntervalTime":
					error = ValidateIntervalTime();
					break;
				case "GridSizeHorizontal":
					error = ValidateGridSizeHorizontal();
					break;
				case "GridSizeVertical":
					error = ValidateGridSizeVertical();
					break;
			}

			return error;
		}

		private string ValidateIntervalTime()
		{
			// An empty holder is accepted. Otherwise the text must parse as an int greater than
			// zero, so "15" passes, while "0", "-3", "abc" or a number beyond int range return the
			// error text.
			if (String.IsNullOrEmpty(UiIntervalTime))
				return null;

			int intValue;
			return (!String.IsNullOrEmpty(UiIntervalTime) && int.TryParse(UiIntervalTime, out intValue) && intValue > 0) ? null : Resources.ClientLogic_DesktopProfile_ERR_IntervalTime; 
		}

		private string ValidateNumberOfDocuments()
		{
			// Same rule as ValidateIntervalTime, with its own message.
			if (String.IsNullOrEmpty(UiNumberOfDocuments))
				return null;

			int intValue;
			return (!String.IsNullOrEmpty(UiNumberOfDocuments) && int.TryParse(UiNumberOfDocuments, out intValue) && intValue > 0) ? null : Resources.ClientLogic_DesktopProfile_ERR_NumberofDocuments;
		}

		private string ValidateNumberOfMessageItems()
		{
			// Same rule as ValidateIntervalTime, with its own message.
			if (String.IsNullOrEmpty(UiNumberOfMessageItems))
				return null;

			int intValue;
			return (!String.IsNullOrEmpty(UiNumberOfMessageItems) && int.TryParse(UiNumberOfMessageItems, out intValue) && intValue > 0) ? null : Resources.ClientLogic_DesktopProfile_ERR_NumberOfMessageItems;
		}

		private string ValidateGridSizeHorizontal()
		{
			// Unlike the numeric settings, an empty grid size is an error.
			if (String.IsNullOrEmpty(UiGridSizeHorizontal))
				return Resources.ClientLogic_DesktopProfile_ERR_GridSize;
			int intValue;
			// int.TryParse already fails for text outside int range, so "3000000000" errors. "0"
			// also errors, while "120" passes.
			return int.TryParse(UiGridSizeHorizontal, out intValue) && intValue > 0 && intValue <= (Int32.MaxValue)? null : Resources.ClientLogic_DesktopProfile_ERR_GridSize;
		}

		private string ValidateGridSizeVertical()
		{
			if (String.IsNullOrEmpty(UiGridSizeVertical))
				return Resources.ClientLogic_DesktopProfile_ERR_GridSize;
			int intValue;
			return int.TryParse(UiGridSizeVertical, out intValue) && intValue > 0 && intValue <= (Int32.MaxValue) ? null : Resources.ClientLogic_DesktopProfile_ERR_GridSize;
		}

		#endregion Methods
	}
}
