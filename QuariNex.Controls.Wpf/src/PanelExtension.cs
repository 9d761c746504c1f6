/*
 * Extension methods over a panel's direct children that implement IDataDictionary.
 * CancelValidation marks every such child valid, and HasErrors reports whether any of them is
 * invalid. Nested children and children of other types are not visited.
 */
using System.Windows;
using System.Windows.Controls.Primitives;
using System.Windows.Controls;
using QuariNex.Controls.Wpf.Interfaces;

namespace QuariNex.Controls.Wpf
{
    public static class PanelExtension
    {
        public static void CancelValidation( this Panel panel )
        {
            foreach (UIElement element in panel.Children)
            {
                IDataDictionary dataDictionary = element as IDataDictionary;

                if (dataDictionary != null)
                {
                    dataDictionary.IsValid = true;
                }
            }
        }

        public static bool HasErrors(this Panel panel)
        {
            bool bHasError = false;

            foreach (UIElement element in panel.Children)
            {
                IDataDictionary dataDictionary = element as IDataDictionary;

                if (dataDictionary != null)
                {
                    if (!dataDictionary.IsValid)
                    {
                        bHasError = true;
                        // The first invalid child settles the answer, so the loop stops there.
                        break;
                    }
                }
            }

            return bHasError;
        }
    }
}
