/*
 * Combo box that uses reflection to check each item of a newly assigned items source for ID,
 * CountryCode and Name properties. It throws an ArgumentException with a localized message at the
 * first item that lacks one. After the check it selects the first item when the list has items and
 * nothing is selected, then hands the change to the base ComboBox, and it exposes the selection as
 * ControlContent.
 */
using QuariNex.Controls.Wpf.Interfaces;
using QuariNex.Controls.Localization.Properties;
using System;
using System.Collections;
using System.Windows;
using System.Windows.Controls;

namespace QuariNex.Controls.Wpf
{
    /// <summary>
    /// Interaction logic for CALBETOCountryComboBox.xaml
    /// </summary>
    public partial class CALBETOCountryComboBox : ComboBox, IRIBControl
    {
        public CALBETOCountryComboBox()
        {
            InitializeComponent();
        }

        /// <summary>
        /// A null source skips the property checks. The checks run in the order ID, CountryCode,
        /// Name, so an item missing several properties reports only the first.
        /// </summary>
        protected override void OnItemsSourceChanged(IEnumerable oldValue, IEnumerable newValue)
        {
            if (newValue != null)
            {
                foreach (object item in newValue)
                {
                    if (item.GetType().GetProperty("ID") == null)
                    {
                        throw new ArgumentException(QuariNex.Controls.Localization.Properties.Resources.ControlGallery_Wpf_ERR_CALBETOCountryComboBox_ContainID);
                    }

                    if (item.GetType().GetProperty("CountryCode") == null)
                    {
                        throw new ArgumentException(QuariNex.Controls.Localization.Properties.Resources.ControlGallery_Wpf_ERR_CALBETOCountryComboBox_ContainCountryCode);
                    }

                    if (item.GetType().GetProperty("Name") == null)
                    {
                        throw new ArgumentException(QuariNex.Controls.Localization.Properties.Resources.ControlGallery_Wpf_ERR_CALBETOCountryComboBox_ContainName);
                    }
                }
            }

            // This runs before the base call, so an existing selection is kept and only a
            // non-empty list with nothing selected is moved to index 0.
            if (Items.Count > 0 && SelectedIndex == -1)
            {
                SelectedIndex = 0;
            }

            base.OnItemsSourceChanged(oldValue, newValue);
        }

        public object ControlContent
        {
            get
            {
                return SelectedItem;
            }
        }

        public Control CALBETOControl
        {
            get
            {
                return this;
            }
        }
    }
}
