/*
 * Carries the name of a selected colour as a string; the parameterless constructor leaves it null.
 */
using System;

namespace QuariNex.Controls.Wpf.Controls {
    public class ColorSelectedEventArgs {
        public ColorSelectedEventArgs() {
        }

        public ColorSelectedEventArgs(String brush) {
            SelectedColor = brush;
        }


        public String SelectedColor {
            get;
            set;
        }
    }
}
