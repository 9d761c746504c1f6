using QuariNex.Platform.Client.Common;
using QuariNex.Services.Platform.ServiceDomain;
using System;
using QuariNex.Services.Platform.Core;

namespace QuariNex.Services.Platform.Client.Logic.BusinessProxies
{
    /// <summary>
    /// Gets or sets the access right BP.
    /// </summary>
    public sealed class AccessObjectRightBP : BusinessProxyBase<AccessObjectRightData>
    {
        /// <summary>
        /// The access right type
        /// </summary>
        private Constants.EAccessRightType _accessRightType = Constants.EAccessRightType.NoRight;

        /// <summary>
        /// the owner name
        /// </summary>
        private string _ownername;

        /// <summary>
        /// The owner access object
        /// </summary>
        private AccessObjectBP _ownerAccessObject;

        /// <summary>
        /// Gets or sets the type of the access right.
        /// </summary>
        /// <value>The type of the access right.</value>
        public Constants.EAccessRightType AccessRightType
        {
            get
            {
                if (ExternalCreated)
                {
                    return Constants.EAccessRightType.FullRight;
                }

                return this._accessRightType;
            }

            set
            {
                var isDirty = IsDirty;
                this._accessRightType = value;
                this.NotifyPropertyChanged("AccessRightType");
                IsDirty = isDirty;
            }
        }

        /// <summary>
        /// Gets or sets the name of the owner.
        /// </summary>
        /// <value>The name of the owner.</value>
        public string OwnerName
        {
            get
            {
                return this._ownername;
            }
            set
            {
                var idDirty = IsDirty;
                this._ownername = value;
                this.NotifyPropertyChanged("OwnerName");
                IsDirty = idDirty;
            }
        }

        /// <summary>
        /// Gets the type.
        /// </summary>
        /// <value>The type.</value>
        public string Type
        {
            get
            {
                if (UserId != null)
                {
                    return Constants.TypeUser;
                }
                else
                {
                    return Constants.TypeGroup;
                }
            }
        }

        /// <summary>
        /// Notifications the property changed.
        /// </summary>
        /// <param name="info">The info.</param>
        protected override void NotifyPropertyChanged(string info)
        {
            if (info.ToUpper() != "ISDIRTY")
            {
                IsDirty = true;
            }
            base.NotifyPropertyChanged(info);
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="AccessObjectRightBP" /> class.
        /// </summary>
        /// <param name="baseDataContract">The base data contract.</param>
        public AccessObjectRightBP(AccessObjectRightData baseDataContract)
            : base(baseDataContract)
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="AccessObjectRightBP" /> class.
        /// </summary>
        public AccessObjectRightBP()
        {
        }

        /// <summary>
        /// Gets or sets the owner access object.
        /// </summary>
        /// <value>The owner access object.</value>
        public AccessObjectBP OwnerAccessObject
        {
            get
            {
                return this._ownerAccessObject;
            }
            set
            {
                if (value != this._ownerAccessObject)
                {
                    this._ownerAccessObject = value;
                    this.NotifyPropertyChanged("OwnerAccessObject");
                }
            }
        }

        /// <summary>
        /// Validate the data structure
        /// </summary>
        /// <returns>Returns true if no errors found</returns>
        public override bool Validate()
        {
            return base.Validate();
        }

        /// <summary>
        /// Gets the text to show in UI controls as the visual representation
        /// of this instance.
        /// </summary>
        public override string DisplayText
        {
            get
            {
                return string.Empty;
            }
        }

        /// <summary>
        /// Gets the text to show in UI controls as tooltip
        /// </summary>
        public override string ToolTipText
        {
            get
            {
                return string.Empty;
            }
        }

        /// <summary>
        /// Gets or sets the access object to role id.
        /// </summary>
        public int AccessObject2RoleId
        {
            get
            {
                return base.DataContract.AccessObject2RoleId;
            }
            set
            {
                if (value != base.DataContract.AccessObject2RoleId)
                {
                    base.DataContract.AccessObject2RoleId = value;
                    NotifyPropertyChanged("AccessObject2RoleId");
                }
            }
        }

        /// <summary>
        /// Gets or sets the version.
        /// </summary>
        /// <value>
        /// The version.
        /// </value>
        public int Version
        {
            get
            {
                return base.DataContract.Version;
            }
            set
            {
                if (value != base.DataContract.Version)
                {
                    base.DataContract.Version = value;
                    NotifyPropertyChanged("Version");
                }
            }
        }

        /// <summary>
        /// Gets or sets the access object id.
        /// </summary>
        /// <value>
        /// The access object id.
        /// </value>
        public int AccessObjectId
        {
            get
            {
                return base.DataContract.AccessObjectId;
            }
            set
            {
                if (value != base.DataContract.AccessObjectId)
                {
                    base.DataContract.AccessObjectId = value;
                    NotifyPropertyChanged("AccessObjectId");
                }
            }
        }

        /// <summary>
        /// The users id.
        /// </summary>
        public int? UserId
        {
            get
            {
                return base.DataContract.UserId;
            }
            set
            {
                if (value != base.DataContract.UserId)
                {
                    base.DataContract.UserId = value;
                    NotifyPropertyChanged("UserId");
                }
            }
        }

        /// <summary>
        /// A reference to the User Group. 
        /// </summary>
        public int? AccessGroupId
        {
            get
            {
                return base.DataContract.AccessGroupId;
            }
            set
            {
                if (value != base.DataContract.AccessGroupId)
                {
                    base.DataContract.AccessGroupId = value;
                    NotifyPropertyChanged("AccessGroupId");
                }
            }
        }

        /// <summary>
        /// Gets or sets a value indicating whether [external created].
        /// </summary>
        /// <value>
        /// 	<c>true</c> if [external created]; otherwise, <c>false</c>.
        /// </value>
        public bool ExternalCreated
        {
            get
            {
                return base.DataContract.ExternalCreated;
            }
            set
            {
                if (value != base.DataContract.ExternalCreated)
                {
                    base.DataContract.ExternalCreated = value;
                    NotifyPropertyChanged("ExternalCreated");
                }
            }
        }

        /// <summary>
        /// The read right for this touple.
        /// </summary>
        public bool Read
        {
            get
            {
                return base.DataContract.Read;
            }
            set
            {
                if (value != base.DataContract.Read)
                {
                    base.DataContract.Read = value;
                    NotifyPropertyChanged("Read");
                }
            }
        }

        /// <summary>
        /// The write right for this touple.
        /// </summary>
        public bool Write
        {
            get
            {
                return base.DataContract.Write;
            }
            set
            {
                if (value != base.DataContract.Write)
                {
                    base.DataContract.Write = value;
                    NotifyPropertyChanged("Write");
                }
            }
        }

        /// <summary>
        /// The Deny of the Read access right for this touple.
        /// </summary>
        public bool ReadDeny
        {
            get
            {
                return base.DataContract.ReadDeny;
            }
            set
            {
                if (value != base.DataContract.ReadDeny)
                {
                    base.DataContract.ReadDeny = value;
                    NotifyPropertyChanged("ReadDeny");
                }
            }
        }

        /// <summary>
        /// The Deny of the Write access right for this touple.
        /// </summary>
        public bool WriteDeny
        {
            get
            {
                return base.DataContract.WriteDeny;
            }
            set
            {
                if (value != base.DataContract.WriteDeny)
                {
                    base.DataContract.WriteDeny = value;
                    NotifyPropertyChanged("WriteDeny");
                }
            }
        }

        /// <summary>
        /// Hint for internal state of object.
        /// </summary>
        public byte StateHint
        {
            get
            {
                return base.DataContract.StateHint;
            }
            set
            {
                if (value != base.DataContract.StateHint)
                {
                    base.DataContract.StateHint = value;
                    NotifyPropertyChanged("StateHint");
                }
            }
        }
    }
}
