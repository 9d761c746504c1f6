/*
 * A ribbon check item that owns a RibbonXMLControlItem, created in the constructor and replaceable
 * through XMLItem. Init hands this item and a ribbon command to it for setup.
 */
using DevExpress.Xpf.Bars;
using QuariNex.Platform.Client.Common;
using System.Windows;


namespace QuariNex.Platform.Client.Controls
{
    public class RibbonCheckMenuItem : BarCheckItem
    {
        #region Properties
        
        private RibbonXMLControlItem _XMLItem;

        public RibbonXMLControlItem XMLItem
        {
            get
            {
                return _XMLItem;
            }

            set
            {
                _XMLItem = value;
            }
        }

        #endregion
        #region Methods

        public RibbonCheckMenuItem()
        {
            _XMLItem = new RibbonXMLControlItem();
        }

        /// <summary>
        /// Uses whatever item XMLItem holds at call time, so a null XMLItem makes this call throw.
        /// </summary>
        protected virtual void Init(RibbonCmdCommand command)
        {
            _XMLItem.Init(this, command);
        }

        #endregion

    }
}
