// Stand-in for the RibbonControlsLibrary type of the same name: the resource keys of the ribbon skin brushes.
using System.Windows;

namespace Microsoft.Windows.Controls.Ribbon
{
    /// <summary>
    /// Keys of the skin brushes; PopularApplicationSkins fills each skin with a brush for every key.
    /// </summary>
    public static class RibbonSkinResources
    {
        public static ResourceKey RibbonBackgroundBrushKey { get; } = new ComponentResourceKey(typeof(RibbonSkinResources), "RibbonBackgroundBrushKey");
        public static ResourceKey RibbonGroupLabelFontColorBrushKey { get; } = new ComponentResourceKey(typeof(RibbonSkinResources), "RibbonGroupLabelFontColorBrushKey");
        public static ResourceKey RibbonTextBoxBackgroundBrushKey { get; } = new ComponentResourceKey(typeof(RibbonSkinResources), "RibbonTextBoxBackgroundBrushKey");
    }
}
