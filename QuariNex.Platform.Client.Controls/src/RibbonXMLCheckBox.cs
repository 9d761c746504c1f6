/*
 * Applies a ribbon command to a RibbonCheckBox. It records the command id as CommandName and as
 * the control's Name, and uses the command's LabelTitle as content unless AltLabelTitle is set.
 * When the command has a tooltip description, it builds a DevExpress SuperTip from the tooltip
 * title, description and small image.
 */
using QuariNex.Platform.Client.Core;
using System.Windows;
using System.Windows.Controls;
using QuariNex.Platform.Client.Common;
using DevExpress.Xpf.Core;

namespace QuariNex.Platform.Client.Controls
{
    /// <summary>
    /// XMLCheckBox
    /// </summary>
    public class RibbonXMLCheckBox : RibbonXMLControlItem
    {
        /// <summary>
        /// Gets or sets the content.
        /// </summary>
        /// <value>The content.</value>
        public string Content
        {
            get;
            set;
        }

        /// <summary>
        /// Inits the specified control.
        /// </summary>
        /// <param name="control">The control.</param>
        /// <param name="command">The command.</param>
        public void Init(RibbonCheckBox control, RibbonCmdCommand command)
        {
            if (control != null && command != null)
            {
                this.CommandName = command.CommandId;
                control.Name = this.CommandName;

                // With AltLabelTitle set, nothing is written to Content here; this method does not
                // apply the alternative label itself.
                if (string.IsNullOrEmpty(AltLabelTitle))
                {
                    control.Content = command.LabelTitle;
                }

                // A tooltip is built only when the description is non-empty, so a title alone
                // produces none; ShowOnDisabled lets it appear while the check box is disabled.
                if (!string.IsNullOrEmpty(command.ToolTipDescription))
                {
                    ToolTipService.SetShowOnDisabled(control,true);
                    SuperTip st = new SuperTip();
                    SuperTipItem si = new SuperTipItem();

                    // A non-null but empty title still adds a header item.
                    if (command.ToolTipTitle != null)
                    {
                        SuperTipHeaderItem sh = new SuperTipHeaderItem();
                        sh.Content = command.ToolTipTitle;
                        st.Items.Add(sh);
                    }

                    if (command.ToolTipDescription != null)
                    {
                        si.Content = command.ToolTipDescription;
                        if (command.SmallImageSource != null)
                        {
                            si.Glyph = command.SmallImageSource;
                        }
                        st.Items.Add(si);
                    }


                    control.SuperTip = st;
                }
            }
        }
    }
}
