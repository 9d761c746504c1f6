namespace QuariNex.Platform.Client.ViewModels
{
    using QuariNex.Platform.Client.Common;

    /// <summary>
    /// 这是用于显示显示过程步骤对话框，消息类.
    /// </summary>
    public class ShowProcessStepDialogMessage : Message<ProcessBarViewModel>
    {
        /// <summary>
        /// 构造消息参数实体类.
        /// </summary>
        /// <param name="viewmodel">过程条表现模型</param>
        public ShowProcessStepDialogMessage(ProcessBarViewModel viewmodel)
            : base(viewmodel)
        {
        }

        /// <summary>
        /// 对话结果
        /// </summary>
        public bool DialogResult { get; set; }
    }
}
