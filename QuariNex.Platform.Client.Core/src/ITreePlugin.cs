using System;
using System.Collections.Generic;
using System.Windows.Controls;
using QuariNex.Platform.Core;

namespace QuariNex.Platform.Client.Core
{
    /// <summary>
    /// Defines interface for Tree plugin
    /// </summary>
    /// <remarks>
    /// 
    /// Restrictions:
    /// 
    /// 1. One tree node is unique. It could not be defined in context and must
    /// unique by requested parameters, such as (User, Type). That means, tree node
    /// could not depend on context and changes depending on it. It must be one instance per requested parameters
    /// 
    /// 2. Tree node does not know about it's parent, but have a Text, Type property.
    /// 
    /// 3. Plugins does not depend on each other. 
    /// 
    /// 4. Tree node lifetime. Nodes, Context lifetime depends on one root node lifetime.
    /// Meaning:
    /// 
    ///     - tree does not change when user in that tree
    ///     - tree may change when plugin changed
    ///     
    /// 5. Plugins does not know about each other.
    /// 
    /// </remarks>
    public interface ITreePlugin : IPlugin
    {
        /// <summary>
        /// Gets content views for tree
        /// </summary>
        /// <returns></returns>
        Dictionary<string, IContentView> GetContentViews();

        /// <summary>
        /// Returns the tree which is consist by plugin parameters
        /// </summary>
        /// <remarks>
        /// Receives the context used to create a tree.
        /// Plugin knows about it's Context interface, but does not know about concrete implementation.
        /// And uses it's provider to download, or add data into tree.
        /// From one side plugin uses BusinessProxy instance.
        /// </remarks>
        /// <param name="context">Context</param>
        /// <returns>TreeViewItem</returns>
        ITreeViewItem GetTree(IBusinessProxy context);

        /// <summary>
        /// List of context menu items that available to tree for all working with it
        /// </summary>
        /// <remarks>
        /// Additional menuItems may be added by using GetTree() method
        /// and FormDataChange event. So, there may be two types of context menu,
        /// One, that depends on TreeNode.Type and  one that depends on all working with tree
        /// </remarks>
        /// <returns>
        /// List of context menu items.
        /// </returns>
        IList<object> GetContextMenu();

        void UpdateContextMenu(ITreeViewItem item);

        void PrepareDragDrop(TreeView tree);

        /// <summary>
        /// For import XML data. ...
        /// </summary>
        /// <param name="doc"></param>
        /// <param name="info"></param>
        /// <returns></returns>
        bool Import(object doc, out IList<IMessageInfo> info);

        /// <summary>
        /// For export data in XML
        /// </summary>
        /// <param name="context"></param>
        /// <returns></returns>
        object Export(object context);

        /// <summary>
        /// Updates the whole tree
        /// </summary>
        /// <param name="context"></param>
        bool UpdateTree(IBusinessProxy context);

        void IntegrateRibbonTab(IFrame frame);

        void CopyPluginContentFromContext(IBusinessProxy source);

        bool Save(IBusinessProxy context);

	    bool Delete(IBusinessProxy context);
    }
}
