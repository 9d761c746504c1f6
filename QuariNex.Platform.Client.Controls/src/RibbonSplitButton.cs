/*
 * A ribbon split button that carries a RibbonXMLButton. Init passes this button and the command to
 * it, which names the item after the command id and sets its glyph size and ribbon style.
 */
using DevExpress.Xpf.Bars;
using System.Windows.Input;
using QuariNex.Platform.Client.Core;

namespace QuariNex.Platform.Client.Controls
{
    public class RibbonSplitButton : BarSplitButtonItem
    {
        private RibbonXMLButton _XMLItem;

        public RibbonXMLButton XMLItem
        {
            get
            {
                return this._XMLItem;
            }
            set
            {
                this._XMLItem = value;
            }
        }


        public RibbonSplitButton()
        {
            // Created in the constructor so Init can be called at once.
            this._XMLItem = new RibbonXMLButton();
        }

        public void Init(IRibbonCmdCommand command)
        {
            this._XMLItem.Init(this, command);
        }

        private void AutomaticCanExecute(object sender, CanExecuteRoutedEventArgs e)
        {
            e.CanExecute = true;
        }
    }

}
