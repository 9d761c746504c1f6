/*
 * A ribbon page group that carries a RibbonXMLGroup helper and initializes it either with no
 * command or from a command. Assigning Command always stores the value, and when the value is an
 * IRibbonCommand it also initializes the helper from its CmdCommand. Cloning builds a new group,
 * assigns the command first and then the source's XMLItem, and finally copies the DevExpress
 * properties and links.
 */
using System;
using System.Windows;
using System.Windows.Markup;
using System.Windows.Input;
using ICommand = System.Windows.Input.ICommand;
using QuariNex.Platform.Client.Core;
using DevExpress.Xpf.Ribbon;

namespace QuariNex.Platform.Client.Controls
{
	public class RibbonGroup : RibbonPageGroup, ICloneable
	{
		private RibbonXMLGroup _xmlItem;

		public RibbonXMLGroup XMLItem
		{
			get { return _xmlItem; }
			set { _xmlItem = value; }
		}

		public RibbonGroup()
		{
			_xmlItem = new RibbonXMLGroup(); 
		}

		private void Init(IRibbonCmdCommand command)
		{
			_xmlItem.Init(this, command);
		}

		public void Init()
		{
			_xmlItem.Init(this);
		}

		private ICommand _iCommand = null;
		public ICommand Command
		{
			get { return _iCommand; }
			set
			{
				_iCommand = value;
				IRibbonCommand ribbonCommand = _iCommand as IRibbonCommand;
				if (ribbonCommand != null)
					Init(ribbonCommand.CmdCommand);
			}
		}

		#region ICloneable Members

		object ICloneable.Clone()
		{
			RibbonGroup target = new RibbonGroup();
			target.Command = Command;
			// Replaces the XML item that the Command setter on the line above has just initialized
			// with the source group's XMLItem.
			target.XMLItem = XMLItem;
			target.AssignPropertiesFromSource(this);
			target.CloneLinksFromSource(this);
			return target;
		}
		#endregion
	}
}
