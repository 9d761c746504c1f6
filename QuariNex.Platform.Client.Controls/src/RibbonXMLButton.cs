/*
 * Applies XML-style settings to a ribbon bar item. After the base initialisation, the item's name
 * is set to the command id, and the glyph size and ribbon style are chosen from ImageSize and
 * IsLabelVisible.
 */
using QuariNex.Platform.Client.Core;
using DevExpress.Xpf.Bars;
using System.Windows;

namespace QuariNex.Platform.Client.Controls
{
    public class RibbonXMLButton : RibbonXMLControlItem
    {
        public string RibbonQuickAccessToolBarPlacement
        {
            get;
            set;
        }

        public override void Init(FrameworkContentElement control, IRibbonCmdCommand command)
        {
            base.Init(control, command);
            // Only a BarItem with a non-null command is styled; otherwise only the base
            // initialisation runs.
            if (command != null && control != null && control is BarItem)
            {
                BarItem item = control as BarItem;
                item.BarItemName = command.CommandId;
                // The comparison is case-sensitive, so "large" falls through to the default small
                // style.
                if (this.ImageSize == "Large")
                {
                    item.GlyphSize = GlyphSize.Large;
                    item.RibbonStyle = RibbonItemStyles.Large;
                }
                else if (this.ImageSize == "Small")
                {
                    item.GlyphSize = GlyphSize.Small;
                    // An empty or null IsLabelVisible means the label is shown. Otherwise
                    // bool.Parse accepts only "true" or "false" in any letter case and throws a
                    // FormatException for anything else.
                    if (!string.IsNullOrEmpty(IsLabelVisible))
                    {
                        if (bool.Parse(IsLabelVisible))
                        {
                            item.RibbonStyle = RibbonItemStyles.SmallWithText;
                        }
                        else
                        {
                            item.RibbonStyle = RibbonItemStyles.SmallWithoutText;
                        }
                    }
                    else
                    {
                        item.RibbonStyle = RibbonItemStyles.SmallWithText;
                    }

                }
                else
                {
                    // Any other ImageSize, including null, gives a small glyph with text, the same
                    // as Small with no label setting.
                    item.GlyphSize = GlyphSize.Small;
                    item.RibbonStyle = RibbonItemStyles.SmallWithText;
                }
            }
        }
    }
}
