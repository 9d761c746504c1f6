namespace QuariNex.Controls.WpfEditors.CALBETOAdvancedEditControl.Configuration
{
    #region using

    using System.Collections.ObjectModel;
    using System.ComponentModel;
    using System.Windows;
    using System.Windows.Input;
    using System.Windows.Media;

    #endregion

    /// <summary>
    /// 定义配置视图的接口
    /// </summary>
    public interface IConfigurationView
    {
        /// <summary>
        /// 获取或设置视图中显示的Token类型
        /// </summary>
        ObservableCollection<TokenTypeSettingEntry> TokenTypes { get; set; }

        /// <summary>
        /// 获取或设置错误波浪线显示颜色
        /// </summary>
        Brush ErrorWaveColor { get; set; }

        /// <summary>
        /// 获取或设置系统中已安装的字体列表
        /// </summary>
        ObservableCollection<FontFamily> SystemFontFamilies { get; set; }

        /// <summary>
        /// 获取或设置字体风格列表
        /// </summary>
        ObservableCollection<FontStyle> FontSytles { get; set; }

        /// <summary>
        /// 当加载配置视图时发生
        /// </summary>
        event RoutedEventHandler Loaded;

        /// <summary>
        /// 当保存配置设置时发生
        /// </summary>
        event System.EventHandler Save;

        /// <summary>
        /// 当取消配置设置时发生
        /// </summary>
        event System.EventHandler Cancel;

        /// <summary>
        /// 当配置窗体获得焦点时按键所发生的事件
        /// </summary>
        event KeyEventHandler KeyDown;

        /// <summary>
        /// 关闭配置界面
        /// </summary>
        void Close();

        /// <summary>
        /// 配置界面关闭时的事件
        /// </summary>
        event CancelEventHandler Closing;
    }
}
