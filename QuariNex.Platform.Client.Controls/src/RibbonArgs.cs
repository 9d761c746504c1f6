/*
 * Event argument types for the ribbon. The can-execute and execute wrappers carry a command id
 * next to the original WPF routed arguments. Cancelable arguments are raised before a popup opens
 * and before the ribbon loads from an XML file, and a separate type covers after loading. Further
 * types carry combo box text and selection, calendar dates and colors. All are plain property
 * bags; only the popup arguments copy state from another event's arguments.
 */
using System;
using System.Windows;
using System.Windows.Input;

namespace QuariNex.Platform.Client.Controls
{
    /// <summary>
    /// RibbonCommand事件
    /// </summary>
    public class RibbonCommandCanExecuteArgs : RoutedEventArgs
    {
        /// <summary>
        /// 命令标识
        /// </summary>
        public string CommandId { get; set; }

        /// <summary>
        /// 原始参数
        /// </summary>
        public CanExecuteRoutedEventArgs OriginalEvent { get; set; }

        /// <summary>
        /// 是否可执行
        /// </summary>
        /// <value>
        ///   <c>true</c> if this instance can execute; otherwise, <c>false</c>.
        /// </value>
        public bool CanExecute { get; set; }

    }

    /// <summary>
    /// RibbonCommand事件
    /// </summary>
    public class RibbonCommandExecuteArgs : RoutedEventArgs
    {
        /// <summary>
        /// 初始化 <see cref="RibbonCommandExecuteArgs"/> 类的新实例。
        /// </summary>
        public RibbonCommandExecuteArgs() : base()
        {
        }

        /// <summary>
        /// 命令标识
        /// </summary>
        public string CommandId { get; set; }

        /// <summary>
        /// 原始参数
        /// </summary>
        public ExecutedRoutedEventArgs OriginalEvent { get; set; }

        /// <summary>
        /// 执行的值
        /// </summary>
        public object Value { get; set; }

    }

    /// <summary>
    /// Ribbon弹出菜单之前的参数
    /// </summary>
    public class RibbonBeforePopupOpenEventArgs : System.ComponentModel.CancelEventArgs
    {
        /// <summary>
        /// 元素
        /// </summary>
        /// <value>The element.</value>
        public UIElement Element { get; set; }

        /// <summary>
        /// 弹出菜单
        /// </summary>
        public RibbonPopup Popup { get; set; }

        /// <summary>
        /// 命令标识
        /// </summary>
        public string CommandID { get; set; }

        /// <summary>
        /// Initializes a new instance of the <see cref="RibbonBeforePopupOpenEventArgs"/> class.
        /// </summary>
        public RibbonBeforePopupOpenEventArgs() : base()
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="RibbonBeforePopupOpenEventArgs"/> class.
        /// </summary>
        /// <param name="arg">The arg.</param>
        /// <param name="commandID">The command ID.</param>
        /// <param name="popup">The popup.</param>
        public RibbonBeforePopupOpenEventArgs(System.ComponentModel.CancelEventArgs arg,string commandID,RibbonPopup popup)
        {
            // Only Cancel is taken from arg, through Assign; Element is not set by this
            // constructor and stays null until a caller assigns it.
            this.Assign(arg);
            this.CommandID = commandID;
            this.Popup = popup;
        }

        /// <summary>
        /// Assigns the specified source.
        /// </summary>
        /// <param name="source">The source.</param>
        public void Assign(System.ComponentModel.CancelEventArgs source)
        {
            // Copies just the Cancel flag, so a cancellation already requested on the source
            // carries over; source must not be null.
            this.Cancel = source.Cancel;
        }
    }

    /// <summary>
    /// Ribbon加载之前参数
    /// </summary>
    public class RibbonBeforeLoadEventArgs : System.ComponentModel.CancelEventArgs
    {
        /// <summary>
        /// Gets or sets the ribbon.
        /// </summary>
        /// <value>The ribbon.</value>
        public RibbonControl Ribbon
        {
            // Null after the parameterless constructor, together with XMLFile; the two-argument
            // constructor fills both.
            get;
            set;
        }

        /// <summary>
        /// Gets or sets the XML file.
        /// </summary>
        /// <value>The XML file.</value>
        public string XMLFile
        {
            get;
            set;
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="RibbonBeforeLoadEventArgs"/> class.
        /// </summary>
        public RibbonBeforeLoadEventArgs() : base()
        { }

        /// <summary>
        /// Initializes a new instance of the <see cref="RibbonBeforeLoadEventArgs"/> class.
        /// </summary>
        /// <param name="ribbon">The ribbon.</param>
        /// <param name="xmlFile">The XML file.</param>
        public RibbonBeforeLoadEventArgs(RibbonControl ribbon,string xmlFile)
        {
            // Cancel stays false, as set by the implicit CancelEventArgs base constructor, until a
            // handler changes it.
            this.Ribbon = ribbon;
            this.XMLFile = xmlFile;
        }
    }

    /// <summary>
    /// Ribbon加载之后参数
    /// </summary>
    public class RibbonAfterLoadEventArgs : EventArgs
    {
        /// <summary>
        /// Gets or sets the ribbon.
        /// </summary>
        /// <value>The ribbon.</value>
        public RibbonControl Ribbon
        {
            // Unlike the before-load arguments, these derive from EventArgs and carry no Cancel
            // flag.
            get;
            set;
        }

        /// <summary>
        /// Gets or sets the XML file.
        /// </summary>
        /// <value>The XML file.</value>
        public string XMLFile
        {
            get;
            set;
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="RibbonAfterLoadEventArgs"/> class.
        /// </summary>
        public RibbonAfterLoadEventArgs()
            : base()
        { }

        /// <summary>
        /// Initializes a new instance of the <see cref="RibbonAfterLoadEventArgs"/> class.
        /// </summary>
        /// <param name="ribbon">The ribbon.</param>
        /// <param name="xmlFile">The XML file.</param>
        public RibbonAfterLoadEventArgs(RibbonControl ribbon, string xmlFile)
        {
            this.Ribbon = ribbon;
            this.XMLFile = xmlFile;
        }
    }

    /// <summary>
    /// 适用于ComboBox的ValueChanged事件
    /// </summary>
    public class RibbonComboBoxTextChangedEventArgs : EventArgs 
    {
        /// <summary>
        /// Gets or sets the text.
        /// </summary>
        /// <value>The text.</value>
        public string Text
        {
            // Also inherited by RibbonComboBoxSelectionChangedEventArgs, so selection arguments
            // carry Text and CommandId as well.
            get;
            set;
        }

        /// <summary>
        /// Gets or sets the name of the command.
        /// </summary>
        /// <value>The name of the command.</value>
        public string CommandId
        {
            get;
            set;
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="RibbonComboBoxTextChangedEventArgs"/> class.
        /// </summary>
        public RibbonComboBoxTextChangedEventArgs() : base()
        { }
    }
    
    /// <summary>
    /// ribbon下拉列表索引发生改变时触发的事件参数
    /// </summary>
    public class RibbonComboBoxSelectionChangedEventArgs : RibbonComboBoxTextChangedEventArgs
    {
        /// <summary>
        /// Gets or sets the selected item.
        /// </summary>
        /// <value>The selected item.</value>
        public object SelectedItem
        {
            // Typed object, so readers must cast it to whatever type the combo box items have.
            get;
            set;
        }

        /// <summary>
        /// Gets or sets the index of the selected.
        /// </summary>
        /// <value>The index of the selected.</value>
        public object SelectedIndex
        {
            // Also typed object, so an index must be unboxed, for example (int)args.SelectedIndex;
            // unboxing null or a non-int value throws.
            get;
            set;
        }
    }

    /// <summary>
    /// 适用于Calender控件DateChanged事件
    /// </summary>
    public class RibbonCalendarDateChangedEventArgs : EventArgs
    {
        /// <summary>
        /// Gets or sets the date time.
        /// </summary>
        /// <value>The date time.</value>
        public DateTime? DateTime
        {
            // Nullable: readers must test HasValue before using Value.
            get;
            set;
        }

        /// <summary>
        /// Gets or sets the name of the command.
        /// </summary>
        /// <value>The name of the command.</value>
        public string CommandId
        {
            // The class has no constructor of its own, so this and the date stay null until the
            // raiser sets them.
            get;
            set;
        }
    }

	/// <summary>
	/// 颜色事件参数类
	/// </summary>
	public class RibbonColorEventArgs : EventArgs
 {
		/// <summary>
		/// Gets or sets the color.
		/// </summary>
		/// <value>The color.</value>
		public System.Windows.Media.Color Color { get; set; }
 }
}
