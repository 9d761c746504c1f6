/*
 * Maps a context-tab description (label, symbolic name and color name) onto a ribbon
 * editing-context control. Init copies the label to the caption and the symbolic name to the
 * control name. It then matches the Color string against the RibbonCategoryColor names and, on a
 * match, parses that name into a WPF color for the control.
 */
using System.Windows;
using System.Windows.Media;
using System.Windows.Automation.Peers;

using DevExpress.Xpf.Ribbon;

namespace QuariNex.Platform.Client.Controls
{
    /// <summary>
    /// None marks a missing or unrecognised color; every other member's name is also a WPF named
    /// color, which is what lets Init convert it by name.
    /// </summary>
    public enum RibbonCategoryColor
    {
        None,
        Red,
        Orange,
        Yellow,
        Green,
        Blue,
        Indigo,
        Violet
    }

    public class RibbonXMLContextTabCommand
    {
        public string MfcSymName { get; set; }
        public string MfcResID { get; set; }
        public string Label { get; set; }
        public string Color { get; set; }
               
        /// <summary>
        /// A null control is ignored and nothing is set.
        /// </summary>
        public void Init(RibbonEditingContext control)
        {
            if (control != null)
            {
                control.Caption = Label;
                control.Name = MfcSymName;
                RibbonCategoryColor loColorActive = RibbonCategoryColor.None;

                // The comparison is exact and case-sensitive, so "red", an unknown name or a null
                // Color all fall through to None.
                if (Color == (RibbonCategoryColor.Red).ToString())
                {
                    loColorActive = RibbonCategoryColor.Red;
                }
                else if (Color == (RibbonCategoryColor.Orange).ToString())
                {
                    loColorActive = RibbonCategoryColor.Orange;
                }
                else if (Color == (RibbonCategoryColor.Yellow).ToString())
                {
                    loColorActive = RibbonCategoryColor.Yellow;
                }
                else if (Color == (RibbonCategoryColor.Green).ToString())
                {
                    loColorActive = RibbonCategoryColor.Green;
                }
                else if (Color == (RibbonCategoryColor.Blue).ToString())
                {
                    loColorActive = RibbonCategoryColor.Blue;
                }
                else if (Color == (RibbonCategoryColor.Indigo).ToString())
                {
                    loColorActive = RibbonCategoryColor.Indigo;
                }
                else if (Color == (RibbonCategoryColor.Violet).ToString())
                {
                    loColorActive = RibbonCategoryColor.Violet;
                }

                // With None the control keeps whatever color it already had; otherwise, for
                // example with Blue, the string "Blue" is converted to the matching named Color.
                if (loColorActive != RibbonCategoryColor.None)
                    control.Color = (System.Windows.Media.Color)ColorConverter.ConvertFromString(loColorActive.ToString());

            }
        }
    }
}
