/*
 * Supplies static helpers for colors and themes: one builds a solid brush from a hash-prefixed
 * eight-digit hex string, one assigns the application-wide default theme, and one picks a named
 * Office 2007 theme for a single element from the current value of another theme setting.
 */
using System;

using System.Windows;
using System.Windows.Controls;

using DevExpress.Xpf.Core;
using QuariNex.Platform.Client.ViewModels;
using QuariNex.Platform.Client.Core;
using QuariNex.Platform.Client.Common;
using QuariNex.Platform.Localization;
using System.Windows.Media;

namespace QuariNex.Platform.Client.Views
{
    #region Class: BrushHelper

    class BrushHelper
    {
        /// <summary>
        /// Reads the string as #AARRGGBB, taking two hex digits from offsets 1, 3, 5 and 7 for
        /// alpha, red, green and blue, so "#FFBBBBBB" gives 255, 187, 187, 187. The first character
        /// is never read, and a shorter string makes Substring throw.
        /// </summary>
        public static SolidColorBrush GetBrushFromHexColor(string hexColor)
        {
            return new SolidColorBrush(
                Color.FromArgb(
                    Convert.ToByte(hexColor.Substring(1, 2), 16),
                    Convert.ToByte(hexColor.Substring(3, 2), 16),
                    Convert.ToByte(hexColor.Substring(5, 2), 16),
                    Convert.ToByte(hexColor.Substring(7, 2), 16)));
        }

    }

    #endregion

    #region Class: ThemeHelper

    class ThemeHelper
    {
        public static Theme DefaultTheme
        {
            get{return Theme.Office2013;}
        }

        public static Theme iTWOCloudTheme
        {
            get{return new Theme("DevExpress.Xpf.Themes.iTWOCloud") { IsStandard = false };}
        }

        public static void SetDefaultTheme()
        {
            // Assigns only when the name differs, so repeated calls cost just a comparison.
            if (ThemeManager.ApplicationThemeName != DefaultTheme.Name)
            {
                ThemeManager.ApplicationThemeName = DefaultTheme.Name;
            }
        }

        public static void SetTheme(DependencyObject target)
        {
            Theme theme;
            switch (QuariNex.Controls.Common.ThemeHelper.CurrentTheme)
            {
                case QuariNex.Controls.Common.EnumThemes.SilverTheme:
                    theme = Theme.FindTheme("Office2007Blue");
                    break;
                case QuariNex.Controls.Common.EnumThemes.BlackTheme:
                    theme = Theme.FindTheme("Office2007Black");
                    break;
                case QuariNex.Controls.Common.EnumThemes.BlueTheme:
                    theme = Theme.FindTheme("Office2007Silver");
                    break;
                default:
                    theme = Theme.FindTheme("Office2007Silver");
                    break;
            }
            // When no theme of that name is registered, the element keeps its current theme.
            if (theme != null)
            {
                ThemeManager.SetTheme(target, theme);
            }
        }
    }
    #endregion
}
