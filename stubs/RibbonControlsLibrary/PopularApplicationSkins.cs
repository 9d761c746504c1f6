// Stand-in for the RibbonControlsLibrary type of the same name: the Office 2007 skins as resource dictionaries.
using System.Windows;
using System.Windows.Media;

namespace Microsoft.Windows.Controls.Ribbon
{
    /// <summary>
    /// The popular application skins (Office 2007 blue, black and silver), each a resource dictionary.
    /// </summary>
    public class PopularApplicationSkins
    {
        public static ResourceDictionary Office2007Blue { get; } = Skin("#FFBFDBFF", "#FF15428B", "#FFFFFFFF");
        public static ResourceDictionary Office2007Black { get; } = Skin("#FF535353", "#FFFFFFFF", "#FFEFEFEF");
        public static ResourceDictionary Office2007Silver { get; } = Skin("#FFE3E7EF", "#FF4C535C", "#FFFFFFFF");

        // Each skin holds a brush for every key of RibbonSkinResources.
        private static ResourceDictionary Skin(string background, string groupLabel, string textBoxBackground)
        {
            var skin = new ResourceDictionary();
            skin[RibbonSkinResources.RibbonBackgroundBrushKey] = new SolidColorBrush((Color)ColorConverter.ConvertFromString(background));
            skin[RibbonSkinResources.RibbonGroupLabelFontColorBrushKey] = new SolidColorBrush((Color)ColorConverter.ConvertFromString(groupLabel));
            skin[RibbonSkinResources.RibbonTextBoxBackgroundBrushKey] = new SolidColorBrush((Color)ColorConverter.ConvertFromString(textBoxBackground));
            return skin;
        }
    }
}
