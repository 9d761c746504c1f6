/*
 * A WPF Button that also stores a command id string, given at construction and settable later;
 * nothing in this class ties the id to a command object.
 */
using System.Windows.Controls;

namespace QuariNex.Platform.Client.Controls
{
    /// <summary>
    /// Ribbon底部按钮
    /// </summary>
    public class RibbonFooterButton : Button
    {
        /// <summary>
        /// 初始化 <see cref="RibbonFooterButton"/> 类的新实例。
        /// </summary>
        /// <param name="commandId">命令标识</param>
        public RibbonFooterButton(string commandId)
        {
            this.CommandId = commandId;
        }

        /// <summary>
        /// 获取或设置命令标识
        /// </summary>
        /// <value></value>
        public string CommandId { get; set; }
    }
}
