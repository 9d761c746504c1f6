/*
 * A DevExpress split button for the ribbon that hands its configuration to a RibbonXMLButton
 * created in the constructor. Init passes this button and the given command to that object's Init.
 * It uses whatever XMLItem holds at the moment of the call, so a replacement assigned earlier does
 * the setup instead.
 */
using DevExpress.Xpf.Bars;
using QuariNex.Platform.Client.Core;
using System.Windows;
using System.Windows.Input;

namespace QuariNex.Platform.Client.Controls
{
    public class RibbonDropDownButton : BarSplitButtonItem
    {
        #region class members
        
        private RibbonXMLButton _XMLItem;
        #endregion

        #region Public members

        public RibbonXMLButton XMLItem
        {
            get { return _XMLItem; }
            set { _XMLItem = value; }
        }

        #endregion

        #region constructors

        public RibbonDropDownButton()
            : base()
        {
            _XMLItem = new RibbonXMLButton();
        }

        #endregion

        public void Init(IRibbonCmdCommand command)
        {
            _XMLItem.Init(this,command);
        }
        private void AutomaticCanExecute(object sender, CanExecuteRoutedEventArgs e)
        {
            e.CanExecute = true;
        }   
    }
}
