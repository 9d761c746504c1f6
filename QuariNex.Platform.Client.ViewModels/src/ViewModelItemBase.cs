/*
 * Base for view models that wrap one IModel object. GetModel<T> casts the stored object to the
 * requested type, so callers must ask for a type the model actually is.
 */
using QuariNex.Platform.Client.Core;

namespace QuariNex.Platform.Client.ViewModels
{
    public class ViewModelItemBase : ViewModelBase
    {
        #region Constructors

        public ViewModelItemBase(IModel modelObject)
        {
            ModelObject = modelObject;
        }

        #endregion

        #region Protected properties

        /// <summary>
        /// Virtual, so a derived override runs even for the assignment made in the base
        /// constructor, before the derived constructor body.
        /// </summary>
        protected virtual IModel ModelObject { get; set; }


        #endregion

        #region Public accessors

        public T GetModel<T>() where T : IModel
        {
            // A direct cast: asking for a type the model is not throws InvalidCastException.
            return (T)ModelObject;
        } 
        #endregion
    }
}
