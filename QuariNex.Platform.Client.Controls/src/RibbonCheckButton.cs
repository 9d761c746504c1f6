/*
 * A checkable bar item that creates its own RibbonXMLButton when it is constructed and hands
 * itself and a command to that helper when Init is called.
 */
using System.Windows.Input;
using DevExpress.Xpf.Bars;
using QuariNex.Platform.Client.Core;

namespace QuariNex.Platform.Client.Controls
{
	public class RibbonCheckButton : BarCheckItem
	{
		#region ISetCommand Members

		private RibbonXMLButton _XMLItem;
		public RibbonXMLButton XMLItem
		{
			get { return _XMLItem; }
			set { _XMLItem = value; } 
		}

		/// <summary>
		/// Passes this button and the command to whatever XMLItem currently holds, so a replacement
		/// assigned through XMLItem before this call is the one initialized.
		/// </summary>
		public void Init(IRibbonCmdCommand command)
		{
			this._XMLItem.Init(this, command);
		}

		#endregion

		public RibbonCheckButton()
			: base()
		{ _XMLItem = new RibbonXMLButton(); }

		private void AutomaticCanExecute(object sender, CanExecuteRoutedEventArgs e)
		{
			e.CanExecute = true;
		}
	}
}
