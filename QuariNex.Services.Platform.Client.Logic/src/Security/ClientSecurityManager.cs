using QuariNex.Platform.Client.Common;
using QuariNex.Platform.Core;
using QuariNex.Services.Platform.Client.Logic.BusinessProxies;
using QuariNex.Services.Platform.Client.Logic.Models;
using QuariNex.Services.Platform.ServiceDomain;
using System;
using System.Collections.Generic;
using QuariNex.Platform.Security;
using QuariNex.Platform.OperationalManagement;

namespace QuariNex.Services.Platform.Client.Logic.Security
{
    public class ClientSecurityManager : IClientSecurityManager
    {

        #region Public Properties
        /// <summary>
        /// Gets or sets the model.
        /// </summary>
        /// <value>The model.</value>
        public SecurityManagerModel TheModel { get; private set; }

        #endregion Public Properties

        #region Constructor

        /// <summary>
        /// Initializes a new instance of the SecurityManager class
        /// and must be called once in the beginning of the application.
        /// Creates its own instance of the SecurityManagerModel.
        /// </summary>
        /// <example>Default</example>
        public ClientSecurityManager()
        {
            this.TheModel = new SecurityManagerModel();
        }

        #endregion Constructor

        #region Client Methods

        /// <summary>
        /// Checks the access.
        /// </summary>
        /// <param name="accessRightID">The access right ID.</param>
        /// <param name="accessRightMask">The access right mask.</param>
        /// <param name="withException">if set to <c>true</c> [with exception].</param>
        /// <returns></returns>
        public bool CheckAccess(string accessRightID, int accessRightMask, bool withException)
        {
            bool result;
            string caption = accessRightID.Replace("-", "").ToLowerInvariant();
            if (!(result = CheckAccess(accessRightID, accessRightMask)) && withException)
            {
                throw new SecurityException(string.Format("Access denied on {0}, requested right {1:x} not available"
                    , caption
                    , accessRightMask)
                    );
            }

            return result;
        }

        /// <summary>
        /// Checks the access.
        /// For those classes which need to be checked which are not connected to a given DocumentObject.
        /// Eg. access to client
        /// </summary>
        /// <param name="accessRightID">The access right ID.</param>
        /// <param name="accessRightMask">The access right mask.</param>
        /// <returns></returns>
        public bool CheckAccess(string accessRightID, int accessRightMask)
        {
            string caption = accessRightID.Replace("-", "").ToLowerInvariant();

            var right = (Permissions)((accessRightMask & 19)
                | ((accessRightMask & AccessLevelMask.Create) != 0 ? (int)Permissions.Create : 0))
                | ((accessRightMask & AccessLevelMask.Delete) != 0 ? Permissions.Delete : 0);

            return ClientEnvironment.Instance.Principal.HasPermission(caption, right);
        }

        public bool OffLineState { get; set; }

        /// <summary>
        /// Gets or sets offline state behaviour.
        /// </summary>
        /// <value>
        /// Behaviour of methods into offline state
        /// </value>
        public OffLineStateBehaviourMode OffLineStateBehaviour { get; set; }



        /// <summary>
        /// Creates the access object BP.
        /// </summary>
        /// <param name="itemType">Type of the item.</param>
        /// <param name="itemObjectIdAsStr">The item object id as STR.</param>
        /// <param name="parentAccessObject">The parent access object.</param>
        /// <returns></returns>
        public AccessObjectBP CreateAccessObjectBP(string itemType, string itemObjectIdAsStr, AccessObjectBP parentAccessObject)
        {
            var newAO = new AccessObjectBP(new AccessObjectData()) {
                OwnerItemType = itemType, 
                OwnerObjectId = null, 
                OwnerObjectIdStr = itemObjectIdAsStr, 
                ParentAccessObject = parentAccessObject
            };
            return newAO;
        }



        /// <summary>
        /// Creates the access object BP.
        /// </summary>
        /// <param name="itemType">Type of the item.</param>
        /// <param name="itemObjectId">The item object id.</param>
        /// <param name="parentAccessObject">The parent access object.</param>
        /// <returns></returns>
        public AccessObjectBP CreateAccessObjectBP(string itemType, int itemObjectId, AccessObjectBP parentAccessObject)
        {
            var newAO = new AccessObjectBP(new AccessObjectData()) {
                OwnerItemType = itemType, 
                OwnerObjectId = itemObjectId, 
                OwnerObjectIdStr = null, 
                ParentAccessObject = parentAccessObject
            };
            return newAO;
        }
        public AccessObjectBP CreateAccessObject(string itemType, int itemObjectId, AccessObjectBP parentAccessObject, IList<AccessObjectRightBP> accessRight2OwnerList)
        {
			      AccessObjectBP newAO = new AccessObjectBP(new AccessObjectData());
			      newAO.OwnerItemType = itemType;
			      newAO.OwnerObjectId = new int?(itemObjectId);
			      newAO.OwnerObjectIdStr = null;
			      newAO.ParentAccessObject = parentAccessObject;
			      return this.CreateAccessObject(newAO, parentAccessObject, accessRight2OwnerList);
        }

        public AccessObjectBP CreateAccessObject(string itemType, string itemObjectIdAsStr, AccessObjectBP parentAccessObject, IList<AccessObjectRightBP> accessRight2OwnerList)
        {
			      AccessObjectBP newAO = new AccessObjectBP(new AccessObjectData());
			      newAO.OwnerItemType = itemType;
			      newAO.OwnerObjectId = null;
			      newAO.OwnerObjectIdStr = itemObjectIdAsStr;
			      newAO.ParentAccessObject = parentAccessObject;
			      return this.CreateAccessObject(newAO, parentAccessObject, accessRight2OwnerList);
        }

        public AccessObjectBP CreateAccessObject(AccessObjectBP ownerAccessObject, AccessObjectBP parentAccessObject, IList<AccessObjectRightBP> accessRight2OwnerList)
        {
            throw new NotImplementedException();
        }

        /// <summary>
        /// Currently only for one External Company User for one AccessObject. Rights on other external companies 
        /// are overwriten by the new rights, in this case only the read right rule.
        /// </summary>
        /// <param name="externalCreated">Indicator that this rights is created for external clients</param>
        /// <param name="readAccess"> right</param>
        /// <param name="writeAccess"> right</param>
        /// <param name="readDeny"> right</param>
        /// <param name="writeDeny"> right</param>
        /// <param name="userId">The user id.</param>
        /// <param name="accessgroupId">The accessgroup id.</param>
        /// <returns></returns>
        public AccessObjectRightBP CreateAccessObjectRight(bool externalCreated, bool readAccess, bool writeAccess, bool readDeny, bool writeDeny, int? userId, int? accessgroupId)
        {
            var newAO = new AccessObjectRightBP(new AccessObjectRightData()) { 
                AccessGroupId = accessgroupId, 
                UserId = userId, 
                ExternalCreated = externalCreated,
                Read = readAccess, 
                Write = writeAccess, 
                ReadDeny = readDeny, 
                WriteDeny = writeDeny 
            };
            return newAO;
        }
        public void RemoveAccessObject(AccessObjectBP accessObject)
        {
            throw new NotImplementedException("Obsolete, use IPrincipal instead");

        }
        public AccessObjectBP UpdateAccessObject(AccessObjectBP accessObject)
        {
            throw new NotImplementedException("Obsolete, use IPrincipal instead");
        }

        public void AddAccessObjectRight(AccessObjectBP accessObjectOwner, AccessObjectRightBP rightToBeAdded)
        {
            throw new NotImplementedException("Obsolete, use IPrincipal instead");
        }

        public void RemoveAccessObjectRight(AccessObjectBP accessObjectOwner, AccessObjectRightBP accessObjectRight)
        {
            throw new NotImplementedException("Obsolete, use IPrincipal instead");
        }

        public void RemoveAccessObjectRights(AccessObjectBP accessObjectOwner, IList<AccessObjectRightBP> accessRightList)
        {
            throw new NotImplementedException("Obsolete, use IPrincipal instead");
        }

        /// <summary>
        /// Sets the dynamicly assigned AccessObjects to the passed ItemObjects.
        /// </summary>
        /// <param name="clearRightsListAfterSave">if set to <c>true</c> [clear rights list after save].</param>
        public void StartAssignDynamicAccessObject2ItemObjects(bool clearRightsListAfterSave)
        {
            throw new NotImplementedException("Obsolete, use IPrincipal instead");
        }
        public void ClearAssignDynamicAccessObject2ItemObjects()
        {
            throw new NotImplementedException("Obsolete, use IPrincipal instead");
        }
        public void SaveAssignDynamicAccessObject2ItemObjects(bool clearRightsListAfterSave)
        {
            throw new NotImplementedException("Obsolete, use IPrincipal instead");
        }
        /// <summary>
        /// Assigns the dynamic access object (to ItemObject) is not usded.
        /// </summary>
        /// <param name="accessObject">The access object.</param>
        public void AssignDynamicAccessObject2ItemObject(AccessObjectBP accessObject)
        {
            throw new NotImplementedException("Obsolete, use IPrincipal instead");
        }

        /// <summary>
        /// Assigns the dynamic access object (to ItemObject) is not usded.
        /// </summary>
        /// <param name="itemType">Type of the item.</param>
        /// <param name="itemObjectIdAsStr">The item object id as STR.</param>
        /// <param name="itemObjectId">The item object id.</param>
        /// <param name="accessObject">The access object.</param>
        public void AssignDynamicAccessObject2ItemObject(string itemType, string itemObjectIdAsStr, int? itemObjectId, AccessObjectBP accessObject)
        {
            throw new NotImplementedException("Obsolete, use IPrincipal instead");
        }

        /// <summary>
        /// Determines whether this instance [can access] the specified item type.
        /// Never used!
        /// </summary>
        /// <param name="itemType">Type of the item.</param>
        /// <param name="itemObjectId">The item object id.</param>
        /// <param name="accessObjectId">The access object id.</param>
        /// <returns>
        ///   <c>true</c> if this instance can access the specified item type; otherwise, <c>false</c>.
        /// </returns>
        public DynamicAccessInfo CheckDynamicAccess(string itemType, int itemObjectId, int accessObjectId)
        {
            return new DynamicAccessInfo();
        }
        public DynamicAccessInfo CheckDynamicAccess(string itemType, string itemObjectIdAsStr, int accessObjectId)
        {
            return new DynamicAccessInfo();
        }
        public bool IsReadOnly(DynamicAccessInfo accessInfo)
        {
            return false;
        }
        public bool HasDynamicAccess(DynamicAccessInfo accessInfo)
        {
            return false;
        }
        #endregion Client Methods
    }
}
