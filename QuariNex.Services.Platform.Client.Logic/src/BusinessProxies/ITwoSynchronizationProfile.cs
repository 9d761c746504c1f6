/*
 * Exposes server-side settings for running an export program under a user account. Each property
 * reads its value from the profile model by key, writes changes back as server-side entries, and
 * raises a change notification. Setters mark the property's state by name. GetValidationError
 * looks the name up in ValidatedProperties and reads the flag at that index, so it checks only
 * edited properties. The timeout and program path also keep their edited text in the public Ui*
 * holders, which the timeout validator reads.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Globalization;
using System.IO;
using System.Windows;
using QuariNex.Services.Platform.Client.Core;
using QuariNex.Services.Platform.Client.Logic.Models;
using QuariNex.Services.Platform.Core;
using EditionTypes = QuariNex.Platform.Client.Core.EditionTypes;
using Resources = QuariNex.Services.Platform.Localization.Properties.Resources;

namespace QuariNex.Services.Platform.Client.Logic.BusinessProxies
{
	/// <summary>
	/// This class represents the USER account under which ITwo export progrom executes
	/// </summary>
    [SettingEditionAttribute(EditionTypes.Server)]
	public class ITwoSynchronizationProfile : EntryProfileBase
	{
		private List<string> _filterableStrings;
		//user Interface holders (for restore functionality)
		public string UiExportProgramTimeout;
		public string UiExporterProgramPath;
		/// <summary>
		/// Six flags, one per ValidatedProperties entry, in the same order.
		/// </summary>
		private readonly bool[] _propertyStates = new bool[6];

		#region Construction

		public ITwoSynchronizationProfile(ProfileModel model)
		{
			// Only stores the model; no profile load happens here.
			ProfileModel = model;
		}

		#endregion Construction

		#region Properties

		public override EProfileCategory Category { get{ return EProfileCategory.ServerSide; } }

		public override EProfileType EntryType { get { return EProfileType.ITwoSyncrhonization; } }

		/// <summary>
		/// A name's position here is its index into _propertyStates. UserAccount and IsActive are
		/// listed, but GetValidationError yields null for both: UserAccount has an explicit null
		/// case and IsActive has no case.
		/// </summary>
		protected override string[] ValidatedProperties { get { return new[] { "UserAccount", "ExporterProgramPath", "ProfileName", "FunctionProfileName" , "ExportProgramTimeout", "IsActive"}; } }

		protected override bool[] PropertyStates { get { return _propertyStates; } }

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
						UILabel_UserAccount,
						UILabel_ExporterPath,
						UILabel_ProfileName,
						UILabel_FunctionProfileName,
						UILabel_ExporterTimeout
					});
				}
				return _filterableStrings;
			}
		}

		#endregion Properties

		#region Methods

		public override Bitmap EntryIcon
		{
			get { return Resources.Synchronize; }
		}

        [SettingEditionAttribute(EditionTypes.Desktop)]
        [SettingEditionAttribute(EditionTypes.Server)]
		public override bool IsActive
		{
			get {
				// Defaults to false when no value is stored.
				return GetDefaultBoolProfileValue(Constants.ITwoSynchronizationSettingIsActive, false);
			}
			set
			{
				if (value == IsActive)
				{
					return;
				}
				SetProfileValue(Constants.ITwoSynchronizationSettingIsActive, value.ToString(CultureInfo.InvariantCulture), EProfileCategory.ServerSide);

				NotifyPropertyChanged("IsActive");
				SetPropertyState("IsActive");
			}
		}
		protected override string GetValidationError(string propertyName)
		{
			// Unknown names, and properties whose state has not been marked, return null before
			// the switch.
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
				case "UserAccount":
					error = null;
					break;
				case "ExporterProgramPath":
					error = ValidateExporterProgramPath();
					break;
				case "ProfileName":
					error = ValidateProfileName();
					break;
				case "FunctionProfileName":
					error = ValidateFunctionProfileName();
					break;
				case "ExportProgramTimeout":
					error = ValidateExportProgramTimeout();
					break;
			}

			return error;
		}

		public override string Header
		{
			get { return Resources.ClientLogic_ITwoSynchronizationProfile_TXT_ITwoSynchronizationHeader; }
		}
		public override string PropertyPageHeader
		{
			get { return Resources.ClientLogic_ITwoSynchronizationProfile_TXT_ITwoSynchronizationPropertyPageHeader; }
		}
		public string UILabel_UserAccount
		{
			get { return Resources.ClientLogic_ITwoSynchronizationProfile_TXT_UserAccount; }
		}
		public string UILabel_ExporterPath
		{
			get { return Resources.ClientLogic_ITwoSynchronizationProfile_TXT_ExporterPath; }
		}

		public string UILabel_ProfileName
		{
			get { return Resources.ClientLogic_ITwoSynchronizationProfile_TXT_ProfileName; }
		}
		public string UILabel_FunctionProfileName
		{
			get { return Resources.ClientLogic_ITwoSynchronizationProfile_TXT_FunctionProfileName; }

		}
		public string UILabel_ExporterTimeout
		{
			get { return Resources.ClientLogic_ITwoSynchronizationProfile_TXT_ExportTimeOut; }

		}

        [SettingEditionAttribute(EditionTypes.Server)]
		public string UserAccount
		{
			get {
				return GetProfileValue(Constants.ITwoSynchronizationSettingSchedulerUserAccount);	
			}
			set
			{
				if (value == UserAccount)
				{
					return;
				}
				// Stored as given, without a UI holder; validation for this name always returns
				// null.
				SetPropertyState("UserAccount");
				SetProfileValue(Constants.ITwoSynchronizationSettingSchedulerUserAccount, value, EProfileCategory.ServerSide);
				NotifyPropertyChanged("UserAccount");
			}
		}

        [SettingEditionAttribute(EditionTypes.Server)]
		public string ExporterProgramPath
		{
			get {
					return GetCurrPropertyValue(UiExporterProgramPath, Constants.ITwoSynchronizationSettingExporterPath);
			}
			set
			{
				if (value == ExporterProgramPath)
				{
					return;
				}
				// The holder is filled before the state is marked and the value stored.
				UiExporterProgramPath = value;
				SetPropertyState("ExporterProgramPath");
				SetProfileValue(Constants.ITwoSynchronizationSettingExporterPath, value, EProfileCategory.ServerSide);
				NotifyPropertyChanged("ExporterProgramPath");
			}
		}

        [SettingEditionAttribute(EditionTypes.Server)]
		public string ProfileName
		{
			get
			{
				return GetProfileValue(Constants.ITwoSynchronizationSettingProfileName);
			}

			set
			{
			    if (value == ProfileName)
			    {
			        return;
			    }
				SetPropertyState("ProfileName");
				SetProfileValue(Constants.ITwoSynchronizationSettingProfileName, value, EProfileCategory.ServerSide);
				NotifyPropertyChanged("ProfileName");
			}
		}

        [SettingEditionAttribute(EditionTypes.Server)]
		public string FunctionProfileName
		{
			get
			{
				return GetProfileValue(Constants.ITwoSynchronizationSettingFunctionProfileName);
			}

			set
			{
			    if(value == FunctionProfileName)
			    {
			        return;
			    }
				SetPropertyState("FunctionProfileName");
				SetProfileValue(Constants.ITwoSynchronizationSettingFunctionProfileName, value, EProfileCategory.ServerSide);
				NotifyPropertyChanged("FunctionProfileName");
			}
		}

        [SettingEditionAttribute(EditionTypes.Server)]
		public string ExportProgramTimeout
		{
			get
			{
                return GetCurrPropertyValue(UiExportProgramTimeout, Constants.ITwoSynchronizationSettingExportTimeout);
			}
			set
			{
			    if (value == ExportProgramTimeout)
			    {
			        return;
			    }
				// The holder is filled first because ValidateExportProgramTimeout tests it for
				// emptiness.
				UiExportProgramTimeout = value;
				SetPropertyState("ExportProgramTimeout");
				SetProfileValue(Constants.ITwoSynchronizationSettingExportTimeout, value, EProfileCategory.ServerSide);
				NotifyPropertyChanged("ExportProgramTimeout");
			}
		}

		/// <summary>
		/// Only checks that the path is rooted, not that the file exists: "C:\Tools\export.exe"
		/// passes, while "Tools\export.exe" returns the error text.
		/// </summary>
		private string ValidateExporterProgramPath()
		{
			// test for full path
			return Path.IsPathRooted(ExporterProgramPath) ? null : Resources.ClientLogic_ITwoSynchronizationProfile_ERR_InvalidExporterPath;
		}

		/// <summary>
		/// No rule applies, so both ProfileName and FunctionProfileName always validate.
		/// </summary>
		private string ValidateProfileName()
		{
			return null;
		}

		private string ValidateFunctionProfileName()
		{
			return null;
		}

		private string ValidateExportProgramTimeout()
		{
			// exportTimeout stays 0 when parsing fails. Text that is neither "0" nor empty yet
			// parsed to 0, such as "abc", gets the invalid-number message. Next, an empty UI
			// holder or a value of zero or less, such as "0" or "-5", gets the invalid-timeout
			// message, while "30" passes. Parsing and the "0" check use the ExportProgramTimeout
			// getter, but emptiness is judged from UiExportProgramTimeout.
			var exportTimeout = 0;
			
			Int32.TryParse(ExportProgramTimeout, out exportTimeout);

		    var isZero = ExportProgramTimeout.Equals("0");
		    var isNullOrEmpty = String.IsNullOrEmpty(UiExportProgramTimeout);
		    if (!isZero && !isNullOrEmpty && exportTimeout == 0)
			{
				return Resources.ClientLogic_ITwoSynchronizationProfile_ERR_InvalidNumberOfExportTimeout;
			}
			return (String.IsNullOrEmpty(UiExportProgramTimeout) || exportTimeout <= 0) ? Resources.ClientLogic_ITwoSynchronizationProfile_ERR_InvalidExportTimeout : null;
		}


		#endregion Methods
	}
}
