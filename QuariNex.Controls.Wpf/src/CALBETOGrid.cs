/*
 * Grid that collects certain child elements as IDataDictionary validators as they are added, and
 * reports valid only when every one of them passes.
 */
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using QuariNex.Controls.Wpf.Interfaces;

namespace QuariNex.Controls.Wpf
{
    public class CALBETOGrid : Grid
    {
        private List<IDataDictionary> _validations = new List<IDataDictionary>();

        private List<IDataDictionary> Validations
        {
            get { return _validations; }
        }

        #region IHasValidation Members

        /// <summary>
        /// Make validaton for child data dictionaries on this grid.
        /// </summary>
        /// <returns></returns>
        public virtual bool IsValid()
        {
            // Checks validators in the order their children were added and stops at the first
            // failure; a grid with no validators is valid.
            foreach (var validation in Validations)
            {
                if (validation.Validate() == false)
                    return false;
            }

            return true;
        }

        #endregion

        protected override void OnVisualChildrenChanged(DependencyObject visualAdded, DependencyObject visualRemoved)
        {
            base.OnVisualChildrenChanged(visualAdded, visualRemoved);

            // Only children whose immediate base type is named DataDictionaryBase are collected;
            // deeper subclasses or other IDataDictionary implementations are not.
            if(visualAdded != null && visualAdded.GetType().BaseType.Name == "DataDictionaryBase")
            {
                Validations.Add((visualAdded as IDataDictionary));
            }

            var removedValidation = visualRemoved as IDataDictionary;
            if (removedValidation != null)
            {
                Validations.Remove(removedValidation);
            }
        }
    }
}
