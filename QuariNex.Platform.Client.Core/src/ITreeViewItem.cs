/*
 * A node in a plugin tree, as returned by ITreePlugin.GetTree. It holds display text, icon bytes
 * and a type string, expansion and selection state, and child nodes in an ObservableCollection. It
 * also carries deleted and save-needed flags and read-only access to the model and business proxy
 * context behind the node.
 */
using System;
using System.Collections.ObjectModel;

namespace QuariNex.Platform.Client.Core
{
    public interface ITreeViewItem
    {
        byte[] Icon
	  {
		get;set;
	  }

        string Text
	  {
		get;set;
	  }

        bool IsExpanded
	  {
		get;set;
	  }

        bool IsSelected
	  {
		get;set;
	  }

        bool IsPlugin
	  {
		get;
	  }

        string Type
        {
            get;set;
        }

        IModel Model
        {
            get;
        }

        ObservableCollection<ITreeViewItem> Children
        {
            get;
        }
          
        bool HasChildren
        {
            get;
        }

        bool IsDeleted
        {
            get;set;
        }

        bool IsSaveNeeded
        {
            get;set;
        }

        IBusinessProxy Context 
        {
            get;
        }
    }
}
