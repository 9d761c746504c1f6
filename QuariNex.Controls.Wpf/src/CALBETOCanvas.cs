/*
 * Keeps a list of the canvas's child controls that act as validators, and treats the canvas as
 * valid only when every one of them passes. The list is kept up to date from visual child add and
 * remove notifications, so no separate registration call is needed.
 */
using QuariNex.Controls.Wpf.Interfaces;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;

namespace QuariNex.Controls.Wpf
{
    public class CALBETOCanvas : System.Windows.Controls.Canvas
    {
        private List<IDataDictionary> _validations = new List<IDataDictionary>();

        private List<IDataDictionary> Validations
        {
            get { return _validations; }
        }

        /// <summary>
        /// Stops at the first validator that fails. With no validators, the canvas counts as valid.
        /// </summary>
        public virtual bool IsValid()
        {
            foreach (IDataDictionary validationItem in Validations)
            {
                if (!validationItem.Validate())
                {
                    return false;
                }
            }
            return true;
        }

        protected override void OnVisualChildrenChanged(DependencyObject visualAdded, DependencyObject visualRemoved)
        {
            base.OnVisualChildrenChanged(visualAdded, visualRemoved);

            // A child is added only when its immediate base class is named DataDictionaryBase,
            // while removal accepts any IDataDictionary.
            if (visualAdded != null && visualAdded.GetType().BaseType.Name == "DataDictionaryBase")
            {
                Validations.Add(visualAdded as IDataDictionary);
            }

            if (visualRemoved is IDataDictionary)
            {
                Validations.Remove((IDataDictionary)visualRemoved);
            }
        }
    }
}
