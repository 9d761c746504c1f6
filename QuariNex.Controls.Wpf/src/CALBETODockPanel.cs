/*
 * Dock panel that collects its validating children and checks them together.
 */
using System.Collections.Generic;
using System.Windows.Controls;
using System.Windows;
using QuariNex.Controls.Wpf.Interfaces;

namespace QuariNex.Controls.Wpf
{
    public class CALBETODockPanel : DockPanel
    {
        private List<IDataDictionary> _validations = new List<IDataDictionary>();
        private List<IDataDictionary> Validations
        {
            get { return _validations; }
        }

        /// <summary>
        /// Stops at the first child that fails validation. With no collected children it returns
        /// true.
        /// </summary>
        public virtual bool IsValid()
        {
            foreach (IDataDictionary validation in Validations)
            {
                if (!validation.Validate())
                {
                    return false;
                }
            }

            return true;
        }

        protected override void OnVisualChildrenChanged(DependencyObject visualAdded, DependencyObject visualRemoved)
        {
            base.OnVisualChildrenChanged(visualAdded, visualRemoved);

            // Only children whose immediate base class is named DataDictionaryBase are collected.
            if (visualAdded != null && visualAdded.GetType().BaseType.Name == "DataDictionaryBase")
            {
                Validations.Add(visualAdded as IDataDictionary);
            }

            if (visualRemoved is IDataDictionary)
            {
                Validations.Remove((IDataDictionary)visualRemoved);
            }
        }

        public CALBETODockPanel()
        {
        }
    }
}
