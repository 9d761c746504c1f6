/*
 * Holds a module identifier and a string key as plain get/set properties that satisfy
 * IModuleContent, with no validation or logic.
 */
using QuariNex.Platform.Client.Core;

namespace QuariNex.Platform.Client.Logic
{
    public class ModuleContent : IModuleContent
    {


        #region Public Constructor

        public ModuleContent()
        {
        }

        #endregion

        #region Public Property

        public short ModuleId
        {
            get; set;
        }

        public string Key
        {
            get; set;
        }

        #endregion
    }
}
