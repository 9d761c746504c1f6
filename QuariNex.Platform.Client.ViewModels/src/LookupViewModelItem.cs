/*
 * Wraps a dynamic model as a lookup entry whose display text and identifier live under member
 * names chosen at construction. Every property goes through the model cast to IDynamicModel:
 * getters call TryGetMember, and setters call TrySetMember and then raise a change notification.
 * The IsDelete, IsDirty and IsNew flags use fixed member names instead of the constructor's names.
 */
using QuariNex.Platform.Client.Common;
using QuariNex.Platform.Client.Core;

namespace QuariNex.Platform.Client.ViewModels
{
    public class LookupViewModelItem<TID> : DynamicViewModelItemBase, ISourceItem
    {
        #region Constructor

        /// <summary>
        /// Member name read and written for DisplayText.
        /// </summary>
        private string _propertyName;
        /// <summary>
        /// Member name read and written for Id.
        /// </summary>
        private string _propertyID;

        public LookupViewModelItem(IDynamicModel model, string propertyName, string propertyID) 
            : base(model) 
        {
            _propertyName = propertyName;
            _propertyID = propertyID;
        }

        #endregion Constructor

        #region Properties

        public string DisplayText
        {
            get
            {
                // When TryGetMember yields null, the getter returns an empty string instead of
                // calling ToString on null.
                return ((ModelObject as IDynamicModel).TryGetMember(_propertyName) ?? string.Empty).ToString();
            }
            // The notification is raised after every assignment, even when the value is unchanged.
            set
            {
                (ModelObject as IDynamicModel).TrySetMember(_propertyName, value);
                RaisePropertyChanged(() => DisplayText);
            }
        }

        public TID Id
        {
            get
            {
                // The member value is cast directly to TID. Unlike DisplayText, there is no
                // fallback for null.
                return (TID)((ModelObject as IDynamicModel).TryGetMember(_propertyID));
            }
            set
            {
                (ModelObject as IDynamicModel).TrySetMember(_propertyID, value);
                RaisePropertyChanged(() => Id);
            }
        }

        public bool IsDelete
        {
            get
            {
                // The value is unboxed to bool, so the model must hold a bool under this name.
                // IsDirty and IsNew follow the same rule.
                return (bool)((ModelObject as IDynamicModel).TryGetMember("IsDelete"));
            }
            set
            {
                (ModelObject as IDynamicModel).TrySetMember("IsDelete", value);
                RaisePropertyChanged(() => IsDelete);
            }
        }

        public bool IsDirty
        {
            get
            {
                return (bool)((ModelObject as IDynamicModel).TryGetMember("IsDirty"));
            }
            set
            {
                (ModelObject as IDynamicModel).TrySetMember("IsDirty", value);
                RaisePropertyChanged(() => IsDirty);
            }
        }

        public bool IsNew
        {
            get
            {
                return (bool)((ModelObject as IDynamicModel).TryGetMember("IsNew"));
            }
            set
            {
                (ModelObject as IDynamicModel).TrySetMember("IsNew", value);
                RaisePropertyChanged(() => IsNew);
            }
        }

        #endregion Properties
    }
}
