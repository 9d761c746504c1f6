/*
 * Provides a menu with a WhiteSmoke background that can be filled item by item and handed to the
 * error provider. It reports null content, so validation treats it as empty.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using QuariNex.Controls.Wpf.Interfaces;

namespace QuariNex.Controls.Wpf
{
    public class CALBETOMenu : Menu, IRIBControl
    {
        #region Constructor

        public CALBETOMenu()
        {
                
            // Set as a local value, so it takes precedence over a Background set by a style.
            Background = Brushes.WhiteSmoke;
        }

        #endregion

        #region private method

        public void AddMenuItem(CALBETOMenuItem objectItem)
        {
            Items.Add(objectItem);
        }
        #endregion

        #region IRIBControl

        /// <summary>
        /// 获取控件内容
        /// </summary>
        public object ControlContent
        {
            get { return null; }
        }

        /// <summary>
        /// 获取对应控件
        /// </summary>
        public Control CALBETOControl
        {
            get { return this; }
        }
        #endregion
    }
}
