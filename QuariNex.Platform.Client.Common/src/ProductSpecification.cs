/*
 * Holds a product's module specifications, keyed by module name, and its widget specifications. It
 * provides lookups for the primary module and for a module by name, and both lookups return null
 * when nothing matches.
 */
using System.Collections.Generic;
using QuariNex.Platform.Client.Core;

namespace QuariNex.Platform.Client.Common
{
    public class ProductSpecification : IProductSpecification
    {
        private Dictionary<string, IModuleSpecification> _moduleSpecifications = new Dictionary<string, IModuleSpecification>();
        private List<IWidgetSpecification> _widgetSpecifications = new List<IWidgetSpecification>();

        public Dictionary<string, IModuleSpecification> ModuleSpecifications
        {
            get { return _moduleSpecifications; }
            set { _moduleSpecifications = value; }
        }

        public List<IWidgetSpecification> WidgetSpecifications
        {
            get { return _widgetSpecifications; }
            set { _widgetSpecifications = value; }
        }

        public IModuleSpecification GetPrimaryModule()
        {
            // The first Primary module found is returned; if several are Primary, which one comes
            // back depends on the dictionary's enumeration order.
            foreach (IModuleSpecification moduleSpecification in _moduleSpecifications.Values)
            {
                if(moduleSpecification.ModuleType == ModuleTypes.Primary)
                {
                    return moduleSpecification;
                }
            }
            return null;
        }

        public IModuleSpecification GetModuleSpecification(string moduleName)
        {
            // An unknown name gives null, but a null name makes ContainsKey throw
            // ArgumentNullException.
            if(_moduleSpecifications.ContainsKey(moduleName))
                return _moduleSpecifications[moduleName];
// ReSharper disable RedundantIfElseBlock
            else
// ReSharper restore RedundantIfElseBlock
                return null;
        }
    }
}
