/*
 * Serves one user's settings from the current-user registry hive under
 * Software\CALBETO\<product>\<version>, layered over a parent profile. GetValue asks the parent
 * first. If the parent's key lists the value name as locked, it returns the parent's value
 * unchanged. Otherwise a non-empty registry value overrides it. SetValue and Delete write and
 * remove under the same path, while GetFunctionProfiles walks a numbered list of file paths in the
 * registry and builds a SettingsProfile from each XML file's Name and Desc elements. The
 * sub-profile, lock and save members return false or do nothing.
 */
using QuariNex.Platform.Core;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using Microsoft.Win32;
using System.Xml;
using System.Xml.Serialization;
namespace QuariNex.Platform.Common
{
	public class SettingsUserProfile : ISettingsProfile
	{
		/// <summary>
		/// Backs ProfileNames; the constructor does not set it, so it stays null until assigned.
		/// </summary>
		private Dictionary<string, KeyValuePair<string, string>> _names;

		public string ProfileName
		{
			get;
			set;
		}
		[XmlArray()]
		public Dictionary<string, KeyValuePair<string, string>> ProfileNames
		{
			get
			{
				return _names;
			}
			set
			{
				_names = value;
			}
		}

		public string Id
		{
			get
			{
				return ProfileName;
			}
		}


		public ISettingsProfile Parent
		{
			get;
			set;
		}

		public string Product
		{
			get;
			set;
		}

		public string Desc
		{
			get;
			set;
		}

		public string Description
		{
			get
			{
				return Desc;
			}
		}

		public Dictionary<string, ISettingsKey> Keys
		{
			get;
			set;
		}

		public bool LastProfilePart
		{
			get;
			set;
		}

		public bool IsConfigData
		{
			get;
			set;
		}

		public string ProfilePath
		{
			get;
			set;
		}

		public string Path
		{
			get
			{
				return ProfilePath;
			}
		}

		public List<string> SubConfigs
		{
			get;
			set;
		}

		/// <summary>
		/// Names the profile after the current Windows user, the same name GetFilePath returns;
		/// ProfilePath, Product and Desc stay null until set.
		/// </summary>
		public SettingsUserProfile(SettingsProfile parent)
		{
			Keys = new Dictionary<string, ISettingsKey>();
			SubConfigs = new List<string>();

			IsConfigData = false;

			ProfileName = Environment.UserName;

			Parent = parent;
		}

		public ISettingsValue GetValue(string keyName, string valueName)
		{
			bool isLocked;
			bool fromParent;

			return GetValue(keyName, valueName, out isLocked, out fromParent);
		}

		public ISettingsValue GetValue(string keyName, string valueName, out bool isLocked, out bool fromParent)
		{
			// The path starts with the hive name because the static Registry.GetValue takes a full
			// key name including the root; Delete instead uses a path relative to
			// Registry.CurrentUser.
			string regPath = "HKEY_CURRENT_USER" + '\\' + "Software\\CALBETO\\" + SettingsManager.ProductName +
				"\\" + SettingsManager.ProductVersion + '\\';
			isLocked = false;
			fromParent = false;

			SettingsValue value = new SettingsValue();

			if (Parent != null)
			{

				bool foo;
				// Only a SettingsValue result is kept; null or any other ISettingsValue leaves
				// value null. fromParent becomes true whenever the parent returned a
				// SettingsValue, even if the registry later overrides its fields.
				value = Parent.GetValue(keyName, valueName, out foo, out foo) as SettingsValue;

				if (value != null)
				{
					fromParent = true;
				}

				//Profil gelocked --> aus Parent auslesen
				if (IsLockedForSubProfile(keyName, valueName))
				{
					// A locked value is returned exactly as the parent gave it, possibly null,
					// without reading the registry.
					isLocked = true;
					return value;
				}

				if (value == null)
				{
					value = new SettingsValue();
				}

				try
				{
					// With a default of "", a missing value yields "", which the empty check below
					// skips, keeping the parent's value; a missing key yields null.
					object result = Microsoft.Win32.Registry.GetValue(regPath + keyName, valueName, "");

					if (result != null)
					{
						if (!string.IsNullOrEmpty(result.ToString()))
						{
							value.Type = result.GetType().ToString();

							if (value.Type.Equals("System.Byte[]"))
							{
								// REG_BINARY data comes back as byte[] and is decoded as ASCII,
								// the inverse of the Binary branch in SetValue.
								value.Value = ByteArrayToString((byte[])result);
							}
							else
							{
								value.Value = result.ToString();
							}
							value.ValueName = valueName;
						}
					}
				}
				catch (Exception ex)
				{
					throw ex;
				}
				return (ISettingsValue)value;
			}
			else
			{
				// Without a parent, every non-null result is stored, so a missing value gives
				// Value "" with Type System.String rather than a null Value.
				object result = Microsoft.Win32.Registry.GetValue(regPath + keyName, valueName, "");

				if (result != null)
				{
					value.Value = result.ToString();
					value.Type = result.GetType().ToString();
					value.ValueName = valueName;
				}

				return value;
			}
		}

		public string GetExpandString(string keyName, string valueName)
		{
			bool isLocked;
			bool fromParent;
			return GetExpandString(keyName, valueName, out isLocked, out fromParent);
		}

		public string GetExpandString(string keyName, string valueName, out bool isLocked, out bool fromParent)
		{
			ISettingsValue value = GetValue(keyName, valueName, out isLocked, out fromParent);

			if (value != null && value.Value != null)
			{
				// Expands %NAME% references, e.g. %TEMP%\x becomes the temp folder path followed
				// by \x; unknown names stay as written.
				return Environment.ExpandEnvironmentVariables(value.Value);
			}
			//Kein Registryeintrag vorhanden
			return "";
		}

		public ISettingsKey GetKey(string keyName)
		{
			throw new NotSupportedException();
		}

		public string GetFilePath()
		{
			return Environment.UserName;
		}

		public void SetValue(string keyName, ISettingsValue value)
		{
			string regPath = "HKEY_CURRENT_USER" + '\\' + "Software\\CALBETO\\" + SettingsManager.ProductName +
				"\\" + SettingsManager.ProductVersion + '\\';

			// Only these four Type strings write anything; any other Type value is ignored and
			// nothing is stored.
			switch (value.Type)
			{
				case "String":
					Microsoft.Win32.Registry.SetValue(regPath + keyName, value.ValueName, value.Value);
					break;
				case "ExpandString":
					Microsoft.Win32.Registry.SetValue(regPath + keyName, value.ValueName, value.Value, RegistryValueKind.ExpandString);
					break;
				case "Binary":
					Microsoft.Win32.Registry.SetValue(regPath + keyName, value.ValueName, StringToByteArray(value.Value), RegistryValueKind.Binary);
					break;
				case "DWord":
					Microsoft.Win32.Registry.SetValue(regPath + keyName, value.ValueName, value.Value, RegistryValueKind.DWord);
					break;
			}
		}

		public void SetLock(string keyName, List<string> locks)
		{
		}

		public void Save()
		{
		}

		public void Delete(string keyName, string valueName)
		{
			// CreateSubKey opens the key, creating it if absent, before deleting. DeleteValue on a
			// missing value and DeleteSubKey on a missing key throw ArgumentException, which
			// reaches the caller; DeleteSubKey also refuses a key that still has subkeys.
			string regPath = "Software\\CALBETO\\" + SettingsManager.ProductName + "\\" + SettingsManager.ProductVersion + '\\';

			try
			{
				// A null valueName deletes the whole key keyName instead of one value.
				if (valueName != null)
				{
					using (RegistryKey key = Microsoft.Win32.Registry.CurrentUser.CreateSubKey(regPath + keyName))
					if (key != null)
					{
						key.DeleteValue(valueName);
					}
				}
				else
				{
					using (RegistryKey rootKey = Microsoft.Win32.Registry.CurrentUser.CreateSubKey(regPath))
					if (rootKey != null)
					{
						rootKey.DeleteSubKey(keyName);
					}
				}
			}
			catch (ArgumentException ex)
			{
				throw ex;
			}
		}

		/// <summary>
		/// Reads the lock list from the parent's in-memory Keys, not from the registry; Parent must
		/// be non-null, which GetValue checks before calling.
		/// </summary>
		public bool IsLockedForSubProfile(string keyName, string valueName)
		{
			ISettingsKey key;
			if (Parent.Keys.TryGetValue(keyName, out key))
			{
				if (key.Locks.Contains(valueName))
				{
					return true;
				}
				return false;
			}
			return false;
		}

		#region not used

		public bool ChangeSubProfileName(string oldName, string newName)
		{
			return false;
		}

		public bool CheckSubProfileName(string name)
		{
			return false;
		}

		public bool HasSubProfiles()
		{
			return false;
		}

		public bool AddSubProfile(string name, string desc)
		{
			return false;
		}

		public void RemoveSubProfile(string name, bool delete)
		{
		}

		public void RemoveSubProfiles(bool delete)
		{
		}
		#endregion

		public FunctionProfileMode GetFunctionProfileMode(out bool isLocked, out bool fromParent)
		{
			ISettingsValue value = GetValue("FunctionProfiles", "Mode", out isLocked, out fromParent);
			// Parses the stored number: "1" gives (FunctionProfileMode)1 and "5" gives
			// NotSpecified. A missing or non-numeric value makes Int32.Parse throw.
			if (Int32.Parse(value.Value) > 2)
			{
				return FunctionProfileMode.NotSpecified;
			}
			else
			{
				return (FunctionProfileMode)Int32.Parse(value.Value);
			}
		}

		private byte[] StringToByteArray(string str)
		{
			// ASCII turns each character outside 0-127 into '?', so such text does not survive a
			// Binary round trip.
			ASCIIEncoding encoding = new ASCIIEncoding();
			return encoding.GetBytes(str);
		}

		private string ByteArrayToString(byte[] arr)
		{
			ASCIIEncoding enc = new ASCIIEncoding();
			return enc.GetString(arr);
		}

		public IEnumerable<ISettingsProfile> GetFunctionProfiles()
		{
			List<ISettingsProfile> colFunctionProfiles = new List<ISettingsProfile>();
			SettingsParser settingsParser = new SettingsParser();
			bool isLocked;
			bool fromParent;


			ISettingsValue countValue = GetValue("FunctionProfiles\\List", "Count", out isLocked, out fromParent);

			// The list is used only when this profile itself supplies Count. If the parent
			// returned a value or locked it, the result is empty.
			if ((!string.IsNullOrEmpty(countValue.Value)) && (!isLocked) && (!fromParent))
			{
				// Count "3" reads FP0, FP1 and FP2; each path is environment-expanded, and locked
				// or empty entries are skipped.
				for (int i = 0; i < Int32.Parse(countValue.Value); i++)
				{
					string filePath = GetExpandString("FunctionProfiles\\List", "FP" + i, out isLocked, out fromParent);
					
					if (!isLocked && !string.IsNullOrEmpty(filePath))
					{
						colFunctionProfiles.Add(GetFunctionProfile(filePath));
					}
				}
			}

			return colFunctionProfiles;
		}

		private ISettingsProfile GetFunctionProfile(string filePath)
		{
			// A leading $$ConfigDir\$$ marker is replaced by the ConfigDir value from the
			// machine-wide Setup key; Replace also swaps any later occurrences.
			if (filePath.StartsWith("$$ConfigDir\\$$"))
			{
				//HKLM\Software\CALBETO\<Product>\<Version>\Setup\ConfigDir
				string configDir = SettingsManager.GetRegValue("HKEY_LOCAL_MACHINE", 
					"Software\\CALBETO\\" + SettingsManager.ProductName + '\\' + SettingsManager.ProductVersion + "\\Setup", 
					"ConfigDir");

				filePath = filePath.Replace("$$ConfigDir\\$$", configDir);
			}
			SettingsProfile functionProfile = new SettingsProfile();
			functionProfile.Keys = new Dictionary<string, ISettingsKey>();
			functionProfile.SubConfigs = new List<string>();

			functionProfile.ProfilePath = filePath;

			// XmlReader.Create throws if the file cannot be opened; the using block disposes the
			// reader even when parsing fails.
			using (XmlReader reader = XmlReader.Create(filePath))
			{
				try
				{
					while (reader.Read())
					{
						ReadElement(reader, functionProfile);
					}
				}
				catch (XmlException ex)
				{
					throw ex;
				}
			}
			return functionProfile;
		}

		private void ReadElement(XmlReader xmlReader, ISettingsProfile profile)
		{

			// Called for every node. The element name matches at any depth, so a later Name or
			// Desc overwrites an earlier one; end-element nodes fail IsStartElement and are
			// ignored.
			switch (xmlReader.Name)
			{
				case "CALBETOFunctionProfile":
					break;
				case "Name":
					if (xmlReader.IsStartElement())
					{
						profile.ProfileName = xmlReader.ReadElementContentAsString();
						ReadElement(xmlReader, profile);
						break;
					}
					break;
				case "Desc":
					if (xmlReader.IsStartElement())
					{
						profile.Desc = xmlReader.ReadElementContentAsString();
					}
					break;
				default:
					break;
			}
		}
	}

}
