/*
 * Wraps an IProcessstepLayoutData instance and exposes its fields as model properties. Each getter
 * and setter reads or writes straight through to Value, so the model stores no field data of its
 * own. Value must be assigned before any other property is used, because every accessor
 * dereferences it.
 */
using QuariNex.Platform.Core;

namespace QuariNex.Platform.Client.Logic
{
    public class ScreenLayoutModel : ModelBase
    {

        #region Public Constructor

        public ScreenLayoutModel()
        {
        }

        #endregion



        #region Public Property

        /// <summary>
        /// This is the backing object for all the properties below. The parameterless constructor
        /// leaves it null.
        /// </summary>
        public IProcessstepLayoutData Value { get; set; }

        public int Id
        {
            get
            {
                return Value.ID;
            }

            set
            {
                Value.ID = value;
            }
        }

        public int? UserId
        {
            get
            {
                // A missing user id is returned as null; otherwise the stored id is returned as
                // int?.
                if (Value.UserId != null)
                {
                    return (int?)Value.UserId.Value;
                }
                return null;
            }

            set
            {
                Value.UserId = value;
            }
        }

        /// <summary>
        /// Text is mapped onto the wrapped Description field.
        /// </summary>
        public string Text
        {
            get
            {
                return Value.Description;
            }

            set
            {
                Value.Description = value;
            }
        }

        public bool IsNew
        {
            get
            {
                return Value.IsNew;
            }

            set
            {
                Value.IsNew = value;
            }
        }

        public bool IsDirty
        {
            get
            {
                return Value.IsDirty;
            }

            set
            {
                Value.IsDirty = value;
            }
        }

        public bool IsDelete
        {
            get
            {
                return Value.IsDelete;
            }

            set
            {
                Value.IsDelete = value;
            }
        }

        public int Version
        {
            get
            {
                // This reads through VersionInfoData, so that object must also be non-null.
                return Value.VersionInfoData.Version;
            }

            set
            {
                Value.VersionInfoData.Version = value;
            }
        }


        #endregion

    }
}
