/*
 * Holds a file link as a full path, a link value and a state, and ExcelLinkModel adds a sheet and
 * a cell. Setting FullFilePath derives the file name, folder and lower-case extension, and every
 * changed property sets IsDirty and raises PropertyChanged. XML serialization writes FullFilePath,
 * LinkValue, State as text and the Excel fields. The derived parts are therefore rebuilt by the
 * FullFilePath setter when the model is loaded.
 */
using System;
using System.ComponentModel;
using System.IO;
using System.Text;
using System.Xml.Serialization;

namespace QuariNex.Controls.Wpf
{
	/// <summary>
	/// 链接数据基类
	/// </summary>
	public class LinkDataModel : ILinkDataModel, INotifyPropertyChanged
	{
		#region constants
		private const string Default_FileType = ".*";
		#endregion

		#region fields

		private string _filePath;
		private string _fileName;
		private string _fileType = Default_FileType;
		private string _linkValue = "0.00";
		private string _fullFilePath;
		private ELinkState _state = ELinkState.eInitial;

		private bool _isDirty;
		private bool _canDirtyCheck = true;
		#endregion

		public LinkDataModel()
		{
		}

		[XmlIgnore]
		public string FilePath
		{
			get
			{
				return _filePath;
			}
			// Private, so only FullFilePath and Reset set the parts, which keeps them consistent
			// with the full path.
			private set
			{
				if (_filePath != value)
				{
					_filePath = value;
					this.IsDirty = true;
					RaisePropertyChanged("FilePath");
				}
			}
		}

		[XmlIgnore]
		public string FileType
		{
			get
			{
				return _fileType;
			}
			private set
			{
				if (_fileType != value)
				{
					_fileType = value;
					this.IsDirty = true;
					RaisePropertyChanged("FileType");
				}
			}
		}

		[XmlIgnore]
		public string FileName
		{
			get
			{
				return _fileName;
			}
			private set
			{
				if (_fileName != value)
				{
					_fileName = value;
					this.IsDirty = true;
					RaisePropertyChanged("FileName");
				}
			}
		}

		[XmlElement(IsNullable = false)]
		public string LinkValue
		{
			get
			{
				return _linkValue;
			}
			set
			{
				if (_linkValue != value)
				{
					_linkValue = value;
					this.IsDirty = true;
					RaisePropertyChanged("LinkValue");
				}
			}
		}

		[XmlElement(IsNullable = false)]
		public string FullFilePath
		{
			get
			{
				return _fullFilePath;
			}
			set
			{
				if (_fullFilePath != value)
				{
					_fullFilePath = value;
					// An empty or null path leaves the old name, folder and type untouched. For
					// "C:\data\Book1.XLSX" the parts become "Book1.XLSX", "C:\data" and ".xlsx".
					if (!string.IsNullOrEmpty(_fullFilePath))
					{
						//设置链接的内部属性
						this.FileName = Path.GetFileName(_fullFilePath);
						this.FilePath = Path.GetDirectoryName(_fullFilePath);
						this.FileType = Path.GetExtension(_fullFilePath).ToLower();
					}
					this.IsDirty = true;
					RaisePropertyChanged("FullFilePath");
				}
			}
		}

		[XmlIgnore]
		public ELinkState State
		{
			get
			{
				return _state;
			}
			set
			{
				if (_state != value)
				{
					_state = value;
					this.IsDirty = true;
					RaisePropertyChanged("State");
				}
			}
		}

		/// <summary>
		/// Serialized in place of State under the element name "State", converting the enum to and
		/// from text through Enum2StringConverter.
		/// </summary>
		[XmlElement("State")]
		public string StateAsString
		{
			get
			{
				return Enum2StringConverter.Convert<ELinkState>(this.State);
			}
			set
			{
				this.State = Enum2StringConverter.ConvertBack<ELinkState >(value);
			}
		}

		/// <summary>
		/// 重置链接状态
		/// </summary>
		public virtual void Reset()
		{
			// Clears the parts before FullFilePath because its setter does not split an empty
			// path. Each change still marks the model dirty while dirty checking is enabled.
			this.State = ELinkState.eInitial;
			this.FilePath = string.Empty;
			this.FileName = string.Empty;
			this.FileType = Default_FileType;
			this.FullFilePath = string.Empty;
			this.LinkValue = "0.00";
		}

		/// <summary>
		/// 是否能进行脏检测
		/// </summary>
		public bool CanDirtyCheck()
		{
			return _canDirtyCheck;
		}

		/// <summary>
		/// 设置脏检测的状态
		/// </summary>
		public void EnableDirtyCheck(bool bEnable)
		{
			_canDirtyCheck = bEnable;
		}

		[XmlIgnore]
		public bool IsDirty
		{
			get
			{
				return _isDirty;
			}
			set
			{
				// While dirty checking is disabled, every assignment is ignored, including
				// clearing the flag, so changes made in that time leave IsDirty as it was.
				if (this.CanDirtyCheck() && _isDirty != value)
				{
					_isDirty = value;
					RaisePropertyChanged("IsDirty");
				}
			}
		}

		#region PropertyChange
		public event PropertyChangedEventHandler PropertyChanged;

		protected void RaisePropertyChanged(string propertyName)
		{
			// Copied to a local so a handler removed concurrently cannot become null between the
			// check and the call.
			PropertyChangedEventHandler handler = this.PropertyChanged;
			if (handler != null)
			{
				handler(this, new PropertyChangedEventArgs(propertyName));
			}
		}
		#endregion
	}

	[XmlRoot(Namespace="")]
	public class ExcelLinkModel : LinkDataModel
	{
		private string _sheet;
		private string _cell;

		[XmlElement(IsNullable = false)]
		public string Sheet
		{
			get
			{
				return _sheet;
			}
			set
			{
				if (_sheet != value)
				{
					_sheet = value;
					this.IsDirty = true;
					RaisePropertyChanged("Sheet");
				}
			}
		}

		[XmlElement(IsNullable = false)]
		public string Cell
		{
			get
			{
				return _cell;
			}
			set
			{
				if (_cell != value)
				{
					_cell = value;
					this.IsDirty = true;
					RaisePropertyChanged("Cell");
				}
			}
		}

		/// <summary>
		/// Clears the sheet and cell after the base fields, and each change sets IsDirty like the
		/// others.
		/// </summary>
		public override void Reset()
		{
			base.Reset();
			this.Sheet = string.Empty;
			this.Cell = string.Empty;
		}


	}
}
