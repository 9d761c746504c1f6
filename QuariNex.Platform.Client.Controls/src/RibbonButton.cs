/*
 * A ribbon bar button that owns a RibbonXMLButton and, in Init, passes it this button and a
 * command so that object does the binding.
 */
using DevExpress.Xpf.Bars;
using QuariNex.Platform.Client.Core;
using System.Windows;
using System.Windows.Input;

namespace QuariNex.Platform.Client.Controls
{
    public class RibbonButton : BarButtonItem
    {
        private RibbonXMLButton _xmlItem = null;
        public RibbonXMLButton XMLItem
        {
            get { return _xmlItem; }
            set { _xmlItem = value; }
        }

        public RibbonButton()
        {
            // Created here so Init works without XMLItem being set first; setting XMLItem later
            // swaps in another object.
            _xmlItem = new RibbonXMLButton();
        }

        public void Init(IRibbonCmdCommand command)
        {
            _xmlItem.Init(this, command);
        }

        private void AutomaticCanExecute(object sender, CanExecuteRoutedEventArgs e)
        {
            e.CanExecute = true;
        }
    }
}
