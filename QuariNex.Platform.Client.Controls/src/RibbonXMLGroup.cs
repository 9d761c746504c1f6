/*
 * Holds a ribbon group's configured attributes as strings and applies them to a DevExpress
 * RibbonGroup. The one-argument Init sets the caption button from HasDialogLauncher and the
 * caption from AltLabelTitle. The two-argument Init runs that first, then records the command's
 * id, falls back to the command's label when no title is configured, and adds a SuperTip and a
 * large glyph taken from the command.
 */
using System;
using System.Windows.Controls;
using DevExpress.Xpf.Bars;
using DevExpress.Xpf.Core;
using QuariNex.Platform.Client.Core;

namespace QuariNex.Platform.Client.Controls
{
    /// <summary>
    /// Извлекает атрибуты групп и команд рибботона из конфигурационного файла
    /// </summary>
    public class RibbonXMLGroup
    {
        // Элемент рибботона
        /// <summary>
        /// XKey элемента рибботона
        /// </summary>
        public string XKey { get; set; }

        /// <summary>
        /// Название элемента рибботона
        /// </summary>
        public string AltLabelTitle { get; set; }

        /// <summary>
        /// Имя команды
        /// </summary>
        public string CommandName { get; set; }

        /// <summary>
        /// Наличие правого нижнего угла (Dialog launcher) у группы
        /// </summary>
        public string HasDialogLauncher { get; set; }

        /// <summary>
        /// Настроить группу
        /// </summary>
        /// <param name="control">Группа рибботона</param>
        public void Init(RibbonGroup control)
        {
            if (control != null)
            {
                // Convert.ToBoolean accepts only "True" or "False", in any letter case. Null or
                // empty hides the caption button, while other text such as "1" or "yes" throws
                // FormatException, which is not caught here.
                if (!string.IsNullOrEmpty(HasDialogLauncher) && Convert.ToBoolean(HasDialogLauncher))
                    control.ShowCaptionButton = true;
                else
                    control.ShowCaptionButton = false;

                // Assigned even when AltLabelTitle is null, which leaves the caption null until
                // the command overload supplies a label.
                control.Caption = this.AltLabelTitle;
            }
        }

        /// <summary>
        /// Настроить группу
        /// </summary>
        /// <param name="control">Группа рибботона</param>
        /// <param name="command">Команда</param>
        public void Init(RibbonGroup control, IRibbonCmdCommand command)
        {
            Init(control);

            if (control != null && command != null)
            {
                // Overwrites any configured CommandName, so the property holds the id of the last
                // command applied.
                CommandName = command.CommandId;
                if (string.IsNullOrEmpty(AltLabelTitle))
                    control.Caption = command.LabelTitle;
                
                //Описание
                if (!string.IsNullOrEmpty(command.ToolTipDescription))
                {
                    // The SuperTip is built only when the command has a description, and it stays
                    // visible while the group is disabled. The header item is added only for a
                    // non-null title, and the small image becomes the glyph of the description
                    // item.
                    ToolTipService.SetShowOnDisabled(control, true);

                    SuperTip tooltip = new SuperTip();

                    SuperTipItem content = new SuperTipItem();

                    if (command.ToolTipTitle != null)
                    {
                        SuperTipHeaderItem superTipHeaderItem = new SuperTipHeaderItem();
                        superTipHeaderItem.Content = command.ToolTipTitle;
                        tooltip.Items.Add(superTipHeaderItem);
                    }

                    if (command.ToolTipDescription != null)
                    {
                        content.Content = command.ToolTipDescription;

                        if (command.SmallImageSource != null)
                            content.Glyph = command.SmallImageSource;

                        tooltip.Items.Add(content);
                    }
                    control.SuperTip = tooltip;
                }
                // The large image is applied whether or not a tooltip was built.
                if (command.LargeImageSource != null)
                    control.Glyph = command.LargeImageSource;
            }
        }
    }
}
