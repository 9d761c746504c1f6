/*
 * A DevExpress ribbon page category for contextual tabs that hands its setup to a
 * RibbonXMLContextTabCommand created in the constructor. Init passes this category to XMLItem's
 * Init, so assigning a different XMLItem before Init changes which object performs the setup.
 */
using DevExpress.Xpf.Ribbon;
using DevExpress.Xpf.Bars;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using QuariNex.Platform.Client.Core;
using QuariNex.Platform.Client.Common;

namespace QuariNex.Platform.Client.Controls
{
    public class RibbonEditingContext : RibbonPageCategory
    {
        #region class members
        
        private RibbonXMLContextTabCommand _XMLItem;
        #endregion

        #region Public members

        public RibbonXMLContextTabCommand XMLItem
        {
            get { return _XMLItem; }
            set { _XMLItem = value; }
        }

        #endregion

        #region constructors

        public RibbonEditingContext()
            : base()
        {
            _XMLItem = new RibbonXMLContextTabCommand();
        }

        #endregion

        public void Init()
        {
            _XMLItem.Init(this);
        }
    }
}
