/*
 * Holds text settings for a ribbon edit item and applies them, with a ribbon command, to a
 * BarEditItem in Init. Init sets the name, label and glyph, and builds a SuperTip from the
 * command's tooltip texts.
 */
using System.Windows.Controls;
using QuariNex.Platform.Client.Core;
using QuariNex.Platform.Client.Common;
using DevExpress.Xpf.Bars;
using DevExpress.Xpf.Core;
using System.Windows;

namespace QuariNex.Platform.Client.Controls
{
    public class RibbonXMLComboBox
    {
        // EditBox mit Sprache oder Value füllen...
        public string HasEditBox
        {
            get;
            set;
        }

        public string Width
        {
            get;
            set;
        }

        public string CommandName
        {
            get;
            set;
        }

        // Ist das Label sichtbar?
        public string IsLabelVisible
        {
            get;
            set;
        }

        // Ist das Bild sichtbar?
        public string IsImageVisible
        {
            get;
            set;
        }

        /// <summary>
        /// Does nothing unless both arguments are non-null. The flags are strings read with
        /// bool.Parse. A null or empty flag keeps the defaults: label shown and no glyph. True or
        /// False in any case switches a flag, and other text throws FormatException. CommandName is
        /// overwritten with the command id, which also becomes the control's Name.
        /// </summary>
        public void Init(BarEditItem control, IRibbonCmdCommand command)
        {
            if (control != null && command != null)
            {
                CommandName = command.CommandId;
                control.Name = CommandName;
                control.Content = command.LabelTitle;

                if (!string.IsNullOrEmpty(IsLabelVisible) && bool.Parse(IsLabelVisible) == false)
                {
                    control.Content = string.Empty;
                }

                if (!string.IsNullOrEmpty(IsImageVisible) && bool.Parse(IsImageVisible) == true)
                {
                    control.Glyph = command.SmallImageSource;
                }

                // A SuperTip is built only when there is a description. A header is added when
                // ToolTipTitle is non-null, and the description item carries the small image when
                // one exists. SetShowOnDisabled lets the tip appear while the item is disabled.
                if (!string.IsNullOrEmpty(command.ToolTipDescription))
                {
                    ToolTipService.SetShowOnDisabled(control, true);
                    SuperTip superTip = new SuperTip();
                    SuperTipItem superTipItem = new SuperTipItem();

                    if (command.ToolTipTitle != null)
                    {
                        SuperTipHeaderItem superTipHeaderItem = new SuperTipHeaderItem();
                        superTipHeaderItem.Content = command.ToolTipTitle;
                        superTip.Items.Add(superTipHeaderItem);
                    }

                    if (command.ToolTipDescription != null)
                    {
                        superTipItem.Content = command.ToolTipDescription;

                        if (command.SmallImageSource != null)
                        {
                            superTipItem.Glyph = command.SmallImageSource;
                        }

                        superTip.Items.Add(superTipItem);
                    }

                    control.SuperTip = superTip;
                }
            }
        }
    }
}
