using System;
using System.Collections.ObjectModel;
using System.Linq;
using QuariNex.Platform.Client.Common;
using QuariNex.Services.Platform.ServiceDomain;

namespace QuariNex.Services.Platform.Client.Logic.BusinessProxies
{
    /// <summary>
    /// Contains the acess rights for a given item (object that should be protected)
    /// </summary>
    public sealed class AccessObjectBP : BusinessProxyBase<AccessObjectData>
    {
        static int _creatorHintIdentifier;

        /// <summary>
        /// This property is required to set again the record ID if happen to a Save after
        /// save instead of a SaveAll.
        /// </summary>
        private AccessObjectBP _parentAccessObject;
        private ObservableCollection<AccessObjectRightBP> _accessObjectRightBPs;

        /// <summary>
        /// This is to store the actual CreatorHint value because WCF's serializer does not allow for
        /// the same value to be used twice. Hence the actual value is forgotten after serialization
        /// and we had to create a auto-increment number.
        /// </summary>
        private int? _creatorHint;

        /// <summary>
        /// Gets the creator hint identifier.
        /// </summary>
        /// <value>
        /// The creator hint identifier. It gets incremented by one, every time this property is queried.
        /// The increment is a global behaviour, so this value is shared between all AccessObjectBP instances
        /// in a given application domain
        /// </value>
        private int CreatorHintIdentifier
        {
            get { return --_creatorHintIdentifier; }
        }

        #region constructors

        /// <summary>
        /// Allows the creation of a AccessObject within the given context (different ownerTypes)
        /// </summary>
        /// <param name="baseDataContract">The base data contract.</param>
        /// <param name="creatorHint">
        /// Is a reference which also distinguish between AccessObjectBP instances, but has no relation to the data model
        /// </param>
        public AccessObjectBP(AccessObjectData baseDataContract, int creatorHint) : this(baseDataContract)
		{
			this._creatorHint = creatorHint;
		}
        /// <summary>
        /// Allows the creation of a AccessObject within the given context (different ownerTypes)
        /// </summary>
        /// <param name="baseDataContract">The base data contract.</param>
        public AccessObjectBP(AccessObjectData baseDataContract)
            : base(baseDataContract)
        {
            if (baseDataContract != null)
            {
                //convert the right in the data contract in a businessproxy
                if (baseDataContract.Rights != null)
                {
                    foreach (AccessObjectRightData right in baseDataContract.Rights)
                    {
                        accessObjectRightBPs.Add(new AccessObjectRightBP(right));
                    }
                }
            }
        }
        #endregion constructors

        #region Public Methods

        /// <summary>
        /// Allows to validate the AccessObjectBP itself.  This is used in ViewModel 
        /// as well as in model. (Inherited)
        /// </summary>
        /// <returns>should be true</returns>
        public override bool Validate()
        {
            return base.Validate();
        }
        #endregion Public Methods


        #region Properties

        #region Own BP specific -    

        /// <summary>
        /// Gets or sets the parent access object.
        /// Because all access objects are managed in the ui at the same level and 
        /// at save time the integrity needs to be ensured this property can be set with a selected value ObjectControl.
        /// </summary>
        /// <value>
        /// The parent access right object.
        /// </value>
        public AccessObjectBP ParentAccessObject
        {
            get { return _parentAccessObject; }
            set
            {
				        if (value != _parentAccessObject)
                {
                    _parentAccessObject = value;
                    //unfortunately after the save with savealls the id gets the actual and the datacontract Idproperty 
                    //updates to the actual id except the patentobject.id property.
                    if (_parentAccessObject == null)
                        AccessObjectParentId = 0;
                    else
                        AccessObjectParentId = _parentAccessObject.Id;
                    // inform subscriber about the change(s)
                    NotifyPropertyChanged("ParentAccessObject");
                }
            }
        }
        /// <summary>
        /// Gets the rights ids.
        /// </summary>
        /// <value>The rights ids.</value>
        private ObservableCollection<AccessObjectRightBP> accessObjectRightBPs
        {
            get
            {
                if (_accessObjectRightBPs == null)
                    _accessObjectRightBPs = new ObservableCollection<AccessObjectRightBP>();
                
                return _accessObjectRightBPs;
            }
        }
        /// <summary>
        /// Gets the rights ids.
        /// </summary>
        /// <value>The rights ids.</value>
        public ObservableCollection<AccessObjectRightBP> AccessObjectRightBPs
        {
            get { return accessObjectRightBPs; }
        }

        /// <summary>
        /// Gets the Creator hint. This is a reference which also distinguish between AccessObjectBP instances.
        /// The first request will return a unique value, further references will always return the first
        /// member of this family.
        /// </summary>
        /// <value>
        /// The creator hint. The increment is a global behaviour, 
        /// so this value is shared between all AccessObjectBP instances in a given application domain
        /// </value>
        public int CreatorHint
        {
            get
            {
                if (_creatorHint.HasValue)
                    return _creatorHint.Value;

                _creatorHint = CreatorHintIdentifier;

                return _creatorHint.Value;

            }
        }
        #endregion

        #region AccessObject Methods

        /// <summary>
        /// Adds the AccessObjectRight to the collection for this accessObject.
        /// </summary>
        /// <param name="newAORight">The new access right.</param>
        public void AddAccessObjectRight(AccessObjectRightBP newAORight)
        {


            // first always initialize the ERManager reference because this is normaly done within
            // New methods.
            newAORight.OwnerAccessObject = this;


            // add to the accessObjectRightBPs
            accessObjectRightBPs.Add(newAORight);

            // add item to the array too.
            if (DataContract.Rights == null)
                DataContract.Rights = new AccessObjectRightData[1];
            else
            {
                AccessObjectRightData[] array = DataContract.Rights;
                DataContract.Rights = new AccessObjectRightData[DataContract.Rights.Length + 1];
                array.CopyTo(DataContract.Rights, 0);
            }
            DataContract.Rights[DataContract.Rights.Length - 1] = newAORight.DataContract;
        }

        /// <summary>
        /// Removes the access right.
        /// </summary>
        /// <param name="deletionAORight">The deletion access right.</param>
        public void RemoveAccessObjectRight(AccessObjectRightBP deletionAORight)
        {
            //remove that accessright

            // remove from the ObservableCollection    	
            accessObjectRightBPs.Remove(deletionAORight);

            // remove from the rights array of the dataContactclass
            if (DataContract.Rights != null)
            {
                //first remove the old dataContract Array and reinitialize is new with the string ids
                int index = 0;
                DataContract.Rights = new AccessObjectRightData[accessObjectRightBPs.Count];

                foreach (AccessObjectRightBP item in accessObjectRightBPs)
                {
                    DataContract.Rights[index] = item.DataContract;
                    index++;
                }
            }
        }

        /// <summary>
        /// Updates the access right.
        /// </summary>
        /// <param name="updateAORight">The update access right. - not used</param>
        public void UpdateAccessObjectRight(AccessObjectRightBP updateAORight)
        {
            throw new NotImplementedException("will not be implemented, instead modify the AccessObjectRightBP itself.");
        }

        #endregion

        #endregion

        #region properties to override
        /// <summary>
        /// Gets the text that is used for editing.
        /// 
        /// </summary>
        /// <value>
        /// The editing text.
        /// </value>
        public override string DisplayText
        {
            get { return string.Empty; }
        }
       
        public override string ToolTipText
        {
            get { return string.Empty; }
        }

        #endregion

        #region Delegated Properties

        /// <summary>
        /// Gets or sets the AccessObjectId
        /// </summary>
        public int Id
        {
            get { return DataContract.Id; }
            set
            {
				if (value != DataContract.Id)
                {
                    DataContract.Id = value;
                    NotifyPropertyChanged("Id");
                }
            }
        }

        /// <summary>
        /// Gets or sets the Version
        /// </summary>
        public int Version
        {
            get { return DataContract.Version; }
            set
            {
				if (value != DataContract.Version)
                {
                    DataContract.Version = value;
                    NotifyPropertyChanged("Version");
                }
            }
        }
        /// <summary>
        /// Gets or sets the AccessObjectParentId
        /// </summary>
        public int AccessObjectParentId
        {
            get { return DataContract.AccessObjectParentId; }
            set
            {
				if (value != DataContract.AccessObjectParentId)
                {
                    DataContract.AccessObjectParentId = value;
                    NotifyPropertyChanged("AccessObjectParentId");
                }
            }
        }
        /// <summary>
        /// Gets or sets the domain type of the asset which needs to be protected.
        /// This can be any type. 
        /// </summary>
        /// <example>CONTRACTLINEITEM</example>
        public string OwnerItemType
        {
            get { return DataContract.OwnerItemType; }
            set
            {
				if (value != DataContract.OwnerItemType)
                {
                    DataContract.OwnerItemType = value;
                    NotifyPropertyChanged("OwnerItemType");
                }
            }
        }

        /// <summary>
        /// Gets or sets the domain object id.
        /// A reference to the asset which needs to be protected
        /// </summary>
        public int? OwnerObjectId
        {
            get { return DataContract.OwnerObjectId; ; }
            set
            {
				if (value != DataContract.OwnerObjectId)
                {
                    DataContract.OwnerObjectId = value;
                    NotifyPropertyChanged("OwnerObjectId");
                }
            }
        }

        /// <summary>
        /// Gets or sets the domain object id which is a string.
        /// A reference to the asset which needs to be protected.
        /// </summary>
        public string OwnerObjectIdStr
        {
            get { return DataContract.OwnerObjectIdStr; }
            set
            {
				if (value != DataContract.OwnerObjectIdStr)
                {
                    DataContract.OwnerObjectIdStr = value;
                    NotifyPropertyChanged("OwnerObjectIdStr");
                }
            }
        }
        /// <summary>
        /// Gets or sets the Rights
        /// </summary>
        public AccessObjectRightData[] Rights
        {
            get { return DataContract.Rights; }
            set
            {
				if (value != DataContract.Rights)
                {
                    DataContract.Rights = value;
                    NotifyPropertyChanged("Rights");
                }
            }
        }
        #endregion Delegated Properties

    }
}
