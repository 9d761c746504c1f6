/*
 * Ribbon bar item that edits a check box through DevExpress CheckEditSettings. Setting Command
 * passes its CmdCommand to Init, which lets XMLItem write the label onto the bar item. Init then
 * moves that label into the settings' Content and clears the bar item's own, so the text shows
 * inside the check edit.
 */
using System.Windows;
using DevExpress.Xpf.Editors.Settings;
using DevExpress.Xpf.Bars;
using System.Windows.Input;
using ICommand = System.Windows.Input.ICommand;
using QuariNex.Platform.Client.Core;

namespace QuariNex.Platform.Client.Controls
{
    /// <summary>
    /// 多功能复选框
    /// </summary>
    public class RibbonCheckBox : BarEditItem
    {
        private RibbonXMLCheckBox _xmlItem;
        /// <summary>
        /// Gets or sets the XML item.
        /// </summary>
        /// <value>The XML item.</value>
        public RibbonXMLCheckBox XMLItem
        {
            get
            {
                return _xmlItem;
            }
            set
            {
                _xmlItem = value;
            }
        }

        /// <summary>
        /// 勾选设置
        /// </summary>
        private CheckEditSettings _checkSettings = new CheckEditSettings();

        /// <summary>
        /// Initializes a new instance of the <see cref="RibbonCheckBox"/> class.
        /// </summary>
        public RibbonCheckBox()
        {
            //设置checkedit的属性

            _checkSettings.AllowNullInput = false;
            this.EditSettings = _checkSettings;
            //默认靠左
            this.EditHorizontalAlignment = HorizontalAlignment.Left;
            //设置编辑行高度
            this.EditHeight = 21;
            _xmlItem = new RibbonXMLCheckBox();
        }

		/// <summary>
		/// Inits the specified command.
		/// </summary>
		/// <param name="command">The command.</param>
		private void Init(IRibbonCmdCommand command)
        {
            // The argument is typed IRibbonCmdCommand, so C# cannot bind this call to
            // RibbonXMLCheckBox.Init(RibbonCheckBox, RibbonCmdCommand), which needs the concrete
            // class; it resolves to an inherited overload taking IRibbonCmdCommand.
            this._xmlItem.Init(this, command);
            this.Name = command.CommandId;
            // this.Content is the hiding property over _checkSettings.Content, while base.Content
            // is the bar item's caption.
            this.Content = base.Content;
            base.Content = string.Empty;
        }

        #region 参数属性
        /// <summary>
        /// 获取或设置命令( <see cref="DevExpress.Xpf.Bars.BarItem.Command" />)
        /// </summary>
        /// <value>
        /// 默认值： <c>null</c>.
        /// </value>
        public new ICommand Command
        {
            get
            {
                return base.Command;
            }
            set
            {
                base.Command = value;
                IRibbonCommand ribbonCommand = base.Command as IRibbonCommand;
                if (ribbonCommand != null)
                    this.Init(ribbonCommand.CmdCommand);
            }
        }
        /// <summary>
        /// 获取或设置内容(Gets or sets the content.)
        /// </summary>
        /// <value>The content.</value>
        public new object Content
        {
            get
            {
                return _checkSettings.Content;
            }
            set
            {
                _checkSettings.Content = value;
            }
        }
        #endregion
    }
}
