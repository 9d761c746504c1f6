/*
 * Walks the item containers of a CALBETOTree to expand, collapse, select, select all or hide nodes,
 * creating containers as it goes because a virtualizing panel may not have made them yet. Every
 * walker applies the container template and finds its ItemsPresenter, by the part name "ItemsHost"
 * or by a visual-tree search. It takes the presenter's first child as the items panel and maps
 * each child to a CALBETOTreeItem, directly or through the ItemContainerGenerator, calling
 * CALBETOTreeItem.LoadItemIntoView when none exists. The tree's CancelExpanding flag is shared:
 * ExpandAll and CollapseAll clear it at start and in finally, and most loops check it between
 * items.
 */
using QuariNex.Controls.Wpf.Common;
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Threading;

namespace QuariNex.Controls.Wpf {

    /// <summary>
    /// Extension methods that take the CALBETOTree as the root ItemsControl; each search starts from
    /// the tree itself and recurses into child containers.
    /// </summary>
    public static class CALBETOTreeHelper {


        /// <summary>
        /// Expands from the given node, or else from the selected containers, or else from every
        /// root container that already exists. Each start node goes through ExpandSubContainers
        /// with the same recursively flag. The Windows Forms cursor is set to wait for the run, and
        /// the finally block restores the arrow and clears CancelExpanding even when a step throws.
        /// </summary>
        internal static void ExpandAll(this CALBETOTree treeView, System.Windows.Controls.ItemsControl node, bool recursively) {

            System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.WaitCursor;

            try {

                //Despleagostramos hija a hija hasta el final
                treeView.CancelExpanding = false;

                // Entries may be containers or plain data items; data items are turned into
                // containers in the loop below through CALBETOTreeItem.GetTreeViewItem.
                List<object> nodes = new List<object>();
                if (node != null) {
                    nodes.Add(node);

                } else if (treeView.SelectedItems.Count > 0 || treeView.SelectedItem != null) {
                    // Only entries that are already CALBETOTreeItem containers are taken from
                    // SelectedItems; bound data items in it are passed over here.
                    foreach (object item in treeView.SelectedItems) {

                        CALBETOTreeItem treeItem = item as CALBETOTreeItem;
                        if (treeItem != null) {
                            nodes.Add(treeItem);
                        }
                    }

                    // Fallback when SelectedItems gave no containers: SelectedItem is tried as a
                    // container, then mapped through the root generator, which only knows
                    // root-level items.
                    if (nodes.Count == 0) {
                        CALBETOTreeItem treeItem = treeView.SelectedItem as CALBETOTreeItem;
                        if (treeItem == null) {
                            treeItem = treeView.ItemContainerGenerator.ContainerFromItem(treeView.SelectedItem) as CALBETOTreeItem;
                        }
                        if (treeItem != null) {
                            nodes.Add(treeItem);
                        } else {
                            // Otherwise the raw SelectedItem is queued; the loop resolves non-container
                            // entries through CALBETOTreeItem.GetTreeViewItem.
                            nodes.Add(treeView.SelectedItem);
                        }
                    }

                } else {
                    // Nothing given and nothing selected: start from the root items. A root item
                    // whose container has not been generated yet maps to null and is not expanded.
                    foreach (object item in treeView.Items) {
                        CALBETOTreeItem rTreeItem = item as CALBETOTreeItem;
                        if (rTreeItem == null) {
                            rTreeItem = treeView.ItemContainerGenerator.ContainerFromItem(item) as CALBETOTreeItem;
                        }

                        if (rTreeItem != null) {
                            nodes.Add(rTreeItem);
                        }

                    }



                }

                // Keeps the container returned by the latest ExpandSubContainers call, so after
                // the loop it belongs to the final start node.
                CALBETOTreeItem last = null;
                foreach (object itemExpand in nodes) {

                    // Checked between start nodes, so a cancel request set during a long expansion
                    // stops the walk before the next subtree.
                    if (treeView.CancelExpanding) {
                        break;
                    }
                    CALBETOTreeItem itemSel = itemExpand as CALBETOTreeItem;
                    if (itemSel == null) {
                        itemSel = CALBETOTreeItem.GetTreeViewItem(treeView, itemExpand);
                    }

                    if (itemSel != null) {
                        last = ExpandSubContainers(treeView, itemSel, recursively);
                    }
                }

                // Only after a recursive expansion is the last container reached loaded and
                // scrolled to, which leaves the view at the end of the expanded region.
                if (recursively && last != null) {
                    last.LoadItemIntoView();
                    last.BringIntoView();
                }

                // Forces a layout pass so newly expanded containers are measured before control
                // returns.
                treeView.UpdateLayout();
            } finally {

                // Runs before the cursor reset, so queued dispatcher work such as rendering of the
                // new containers is done while the wait cursor is still set.
                DoEvents();
                System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.Arrow;
                treeView.CancelExpanding = false;

            }
        }


        /// <summary>
        /// Provides a way to force the application to process the current 
        /// set of items in the Dispatcher queue. This method will cause the 
        /// current thread to block while the queue is processed, and will 
        /// return once the Dispatcher queue is empty. 
        /// </summary>
        /// <param name="priority"></param>
        public static void DoEvents(DispatcherPriority priority = DispatcherPriority.Background) {
            // The frame runs a nested message loop on the current thread; PushFrame below returns
            // once ExitFrame sets Continue to false.
            DispatcherFrame frame = new DispatcherFrame();

            // Add an item at the end of the Dispatcher queue that will let us
            // know that we've processed all of the items in the queue 
            // before the background priority.
            DispatcherOperation exitOp =
               Dispatcher.CurrentDispatcher.BeginInvoke(
                  DispatcherPriority.ApplicationIdle, exitFrameCallback, frame);

            // PushFrame will block until the frame enter is exited.
            Dispatcher.PushFrame(frame);

            // If the exit operation didn't complete, abort it.
            if (exitOp.Status != DispatcherOperationStatus.Completed) {
                // Removes the idle callback from the queue when the frame ended before it ran, so
                // it cannot fire later against a frame that is no longer pushed.
                exitOp.Abort();
            }
        }


        /// <summary>
        /// One cached delegate shared by every DoEvents call, so no new delegate is created per
        /// call.
        /// </summary>
        static DispatcherOperationCallback exitFrameCallback =
           new DispatcherOperationCallback(ExitFrame);

        /// <summary>
        /// state is always the DispatcherFrame that DoEvents passed to BeginInvoke. Clearing
        /// Continue makes the PushFrame call in DoEvents return.
        /// </summary>
        private static object ExitFrame(object state) {
            DispatcherFrame frame = state as DispatcherFrame;
            frame.Continue = false;
            return null;
        }




        /// <summary>
        /// Method to expand the TreeViewItem that holds the given item.
        /// </summary>
        /// <param name="treeView">The parent TreeView.</param>
        public static void ExpandNode(this CALBETOTree treeView, object item) {
            // Searches depth-first from the tree root and expands only the container that holds
            // item; ExpandAndSelectItem shows which branches stay open.
            ExpandAndSelectItem(treeView, treeView, item, QuariNex.Controls.Wpf.Common.ETreeAction.Expand);
        }

        /// <summary>
        /// Method to collapse the TreeViewItem that holds the given item, through all levels of its children.
        /// </summary>
        /// <param name="treeView">The parent TreeView.</param>
        public static void ContractNode(this CALBETOTree treeView, object item) {
            // Finds the container that holds item, closes it and then runs
            // CollapseAllTreeViewItems from it.
            ExpandAndSelectItem(treeView, treeView, item, QuariNex.Controls.Wpf.Common.ETreeAction.Contract);
        }

        /// <summary>
        /// Method to expand all of the TreeViewItems through all levels of children and their children.
        /// </summary>
        /// <param name="treeView">The parent TreeView.</param>
        private static CALBETOTreeItem ExpandSubContainers(CALBETOTree treeCtrl, ItemsControl parentContainer, bool recusively) {
            // Returns the last container reached, which ExpandAll scrolls to. With recusively
            // true, every child that has items is expanded and walked. With false, a collapsed
            // parent is only opened, while an open parent has each child with items expanded, and
            // only the children that were already open are walked.
            bool needRefresh = false;
            CALBETOTreeItem last = parentContainer as CALBETOTreeItem;

            // Returning early on cancel still hands the caller the last container reached so far.
            if (treeCtrl.CancelExpanding) {
                return last;
            }

            //Si no es recursivo, despleogamos manualemnte el primer nivel por que no lo hará el BringItemToView
            if (!recusively && last != null && !last.IsExpanded) {
                last.IsExpanded = true;
                needRefresh = true;
            }

            // The template must be applied before FindName can return the ItemsHost part. If the
            // template has no part of that name, the visual tree is searched, and a layout pass is
            // forced first when the presenter has not been built yet.
            parentContainer.ApplyTemplate();

            ItemsPresenter itemsPresenter = null;
            itemsPresenter = (ItemsPresenter)parentContainer.Template.FindName("ItemsHost", parentContainer);
            if (itemsPresenter != null) {
                itemsPresenter.ApplyTemplate();
            } else {
                itemsPresenter = CALBETOTree.FindVisualChild<ItemsPresenter>(parentContainer);
                if (itemsPresenter == null) {
                    parentContainer.UpdateLayout();
                    itemsPresenter = CALBETOTree.FindVisualChild<ItemsPresenter>(parentContainer);
                }
            }
            // The presenter's first visual child is the items panel; the cast gives null when the
            // panel is not a CalbetoVirtualizingStackPanel.
            Panel virtualPanel = (Panel)VisualTreeHelper.GetChild(itemsPresenter, 0);
            UIElementCollection itemElem = virtualPanel.Children;
            CalbetoVirtualizingStackPanel rVirtualPanel = virtualPanel as CalbetoVirtualizingStackPanel;


            int lmt = parentContainer.Items.Count;
            // Worked case: a collapsed parent with recusively false sets needRefresh, so with 5
            // children idxChld starts at 4 and only the last child is visited, loaded and returned
            // as last without being expanded. With needRefresh false, every child from index 0 is
            // visited.
            for (int idxChld = needRefresh && lmt > 0 ? lmt - 1 : 0; idxChld < lmt; idxChld++) {
                if (treeCtrl.CancelExpanding) {
                    return last;
                }

                //el items count es el del inicio de la iteracion por lo que si 
                //pasa ha 0, el array de items puede desbordarse al añadir los otros
                if (idxChld >= parentContainer.Items.Count) {
                    return last;
                }

                object item = parentContainer.Items[idxChld];

                if (item == null) {
                    //** hay casos en los que las variables en ejecucion no apuntan al items donde nos encontramos **
                    rVirtualPanel.BringIntoView(idxChld);
                    item = parentContainer.Items[idxChld];
                }

                // An item that is itself a CALBETOTreeItem is its own container; otherwise the
                // generator maps the data item to its container, or to null if none has been
                // generated.
                CALBETOTreeItem subContainer = item as CALBETOTreeItem;
                if (subContainer == null) {
                    subContainer = parentContainer.ItemContainerGenerator.ContainerFromItem(item) as CALBETOTreeItem;
                }

                // No container yet: LoadItemIntoView is asked to realise the child at idxChld, and
                // then the lookup is tried again.
                if (subContainer == null) {
                    CALBETOTreeItem.LoadItemIntoView(null, parentContainer, idxChld, rVirtualPanel);

                    subContainer = item as CALBETOTreeItem;
                    if (subContainer == null) {
                        subContainer = parentContainer.ItemContainerGenerator.ContainerFromItem(item) as CALBETOTreeItem;
                    }
                }

                if (subContainer != null) {
                    int subContainerChildrenCount = subContainer.Items.Count;
                    // Children with items are loaded and expanded, and walked when the call is
                    // recursive or they were already open; in the needRefresh pass they are never
                    // expanded.
                    if (subContainerChildrenCount > 0 && !needRefresh) {

                        CALBETOTreeItem.LoadItemIntoView(subContainer, parentContainer, idxChld, rVirtualPanel);

                        bool isExpanded = subContainer.IsExpanded;
                        if (!isExpanded) {
                            subContainer.IsExpanded = true;
                        }

                        //we need this to find things (not all tabs are loaded)
                        if (recusively || isExpanded) {
                            last = ExpandSubContainers(treeCtrl, subContainer, recusively);
                        }
                    } else if (idxChld == lmt - 1) {
                        last = subContainer;
                    }
                }
            }
            return last;
        }

        /// <summary>
        /// Method to collapse all the TreeViewItems through all levels of children and their children.
        /// </summary>
        /// <param name="treeView">The parent TreeView.</param>
        public static void ContractAll(this CALBETOTree treeView) {
            // Collapses every root container that already exists, together with its open
            // descendants, in repeated passes.
            CollapseAll(treeView, null, true);
        }

        /// <summary>
        /// Collapses node or, when node is null, every root container already generated. With
        /// recursively false, only start nodes that are open are processed, and
        /// CollapseAllTreeViewItems runs a single pass on each.
        /// </summary>
        internal static void CollapseAll(CALBETOTree treeCtrl, ItemsControl node, bool recursively) {

            List<object> nodes = new List<object>();
            try {
                //Colapsamos hija a hija hasta el final
                treeCtrl.CancelExpanding = false;

                if (node != null) {
                    nodes.Add(node);
                } else {
                    foreach (object item in treeCtrl.Items) {
                        CALBETOTreeItem rTreeItem = item as CALBETOTreeItem;
                        if (rTreeItem == null) {
                            rTreeItem = treeCtrl.ItemContainerGenerator.ContainerFromItem(item) as CALBETOTreeItem;
                        }

                        if (rTreeItem != null) {
                            nodes.Add(rTreeItem);
                        }
                    }
                }

                foreach (object itemCollapse in nodes) {

                    if (treeCtrl.CancelExpanding) {
                        break;
                    }


                    CALBETOTreeItem itemSel = itemCollapse as CALBETOTreeItem;
                    if (itemSel == null) {
                        itemSel = CALBETOTreeItem.GetTreeViewItem(treeCtrl, itemCollapse);
                    }

                    if (itemSel != null) {
                        // A collapsed node needs no work in a single pass, since nothing open
                        // below it would be reached.
                        if (recursively || itemSel.IsExpanded) {
                            CollapseAllTreeViewItems(treeCtrl, itemSel, recursively);
                        }
                    }
                }
            } finally {
                //nos aseguramos que ahora se puede expandir
                treeCtrl.CancelExpanding = false;

            }
        }

        /// <summary>
        /// Method to collapse all the TreeViewItems through all levels of children and their children.
        /// Methodology: Depth-first, child-first traversal.
        /// </summary>
        /// <param name="treeView">The parent TreeView.</param>
        /// <param name="rootTreeViewItem">The root TreeViewItem of the collapse operation.</param>
        /// <param name="recursively">Specifies whether to recursively collapse.</param>
        internal static void CollapseAllTreeViewItems(CALBETOTree treeCtrl, TreeViewItem rootTreeViewItem, bool recursively) {
            // Each pass closes only items that have no open child, so one pass shuts the deepest
            // open level. With recursively true the passes repeat until the root itself closes.
            // Worked case: root, then A open, then B open with no open children: pass 1 closes B,
            // pass 2 closes A, pass 3 closes root, and the loop ends.
            Stack<TreeViewItem> treeViewItems = new Stack<TreeViewItem>();

            do {

                if (treeCtrl.CancelExpanding) {
                    return;
                }

                treeViewItems.Push(rootTreeViewItem);

                // First drill down and record each item, exploring the more recently recorded items first.
                // Once an item has been explored, we pop it and then collapse it.
                while (treeViewItems.Count != 0) {
                    if (treeCtrl.CancelExpanding) {
                        return;
                    }

                    TreeViewItem treeViewItem = treeViewItems.Pop();
                    if (treeViewItem != null) {

                        bool hasChildren = false;


                        //Propiedades internas del control:
                        treeViewItem.ApplyTemplate();
                        // Same lookup of the ItemsHost presenter and its panel as in
                        // ExpandSubContainers, so that containers can be realised by index.
                        ItemsPresenter itemsPresenter = (ItemsPresenter)treeViewItem.Template.FindName("ItemsHost", treeViewItem);
                        if (itemsPresenter != null) {
                            itemsPresenter.ApplyTemplate();
                        } else {
                            itemsPresenter = CALBETOTree.FindVisualChild<ItemsPresenter>(treeViewItem);
                            if (itemsPresenter == null) {
                                treeViewItem.UpdateLayout();
                                itemsPresenter = CALBETOTree.FindVisualChild<ItemsPresenter>(treeViewItem);
                            }
                        }
                        Panel virtualPanel = (Panel)VisualTreeHelper.GetChild(itemsPresenter, 0);
                        UIElementCollection itemElem = virtualPanel.Children;
                        CalbetoVirtualizingStackPanel rVirtualPanel = virtualPanel as CalbetoVirtualizingStackPanel;

                        for (int idxChld = 0; idxChld < treeViewItem.Items.Count; idxChld++) {
                            if (treeCtrl.CancelExpanding) {
                                return;
                            }


                            // Children are looked up here by index in the generator, rather than
                            // read from Items and mapped by item as in the other walkers.
                            object item = treeViewItem.ItemContainerGenerator.ContainerFromIndex(idxChld);
                            TreeViewItem subContainer = item as System.Windows.Controls.TreeViewItem;
                            if (subContainer == null) {
                                subContainer = treeViewItem.ItemContainerGenerator.ContainerFromItem(item) as CALBETOTreeItem;
                            }
                            if (subContainer == null) {
                                CALBETOTreeItem.LoadItemIntoView(null, treeViewItem, idxChld, rVirtualPanel);

                                item = treeViewItem.ItemContainerGenerator.ContainerFromIndex(idxChld);
                                subContainer = item as System.Windows.Controls.TreeViewItem;
                                if (subContainer == null) {
                                    subContainer = treeViewItem.ItemContainerGenerator.ContainerFromItem(item) as CALBETOTreeItem;
                                }

                            }
                            // Only open children are pushed, so collapsed branches are never
                            // visited again. hasChildren ends up true when any open child found
                            // has items.
                            if (subContainer != null && subContainer.IsExpanded) {
                                // We found a TreeViewItem.
                                treeViewItems.Push(subContainer);
                                hasChildren = hasChildren || subContainer.HasItems;
                            }
                        }

                        // We have drilled down to the bottom.
                        if (!hasChildren) {
                            // Now we can begin collapsing.
                            treeViewItem.IsExpanded = false;
                        }
                    }

                }
            } while (recursively && rootTreeViewItem.IsExpanded);
        }

        /// <summary>
        /// Method to expand and select item.
        /// </summary>
        /// <param name="item">The item to select and expand.</param>
        public static void SelectItem(this CALBETOTree treeView, object item) {
            // Searches depth-first from the tree root and, on a match, scrolls to the container,
            // selects it, focuses it and adds it to the selection.
            ExpandAndSelectItem(treeView, treeView, item, QuariNex.Controls.Wpf.Common.ETreeAction.Select);
        }

        public static void SelectAll(this CALBETOTree treeView) {
            // Starts from the tree itself, so every item in every level is selected.
            SelectAllItems(treeView);
        }

        /// <summary>
        /// Walks every child of parentContainer recursively and realises containers as it goes.
        /// Each container whose item is itemToSelect by reference gets IsHidden set and is added to
        /// hiddenItemsList. Every match is hidden, not only the first. A matched container is not
        /// searched further, and other containers with children are walked without their IsExpanded
        /// being changed.
        /// </summary>
        public static void FindAndHideItem(ItemsControl parentContainer, object itemToSelect, IList<CALBETOTreeItem> hiddenItemsList) {

            parentContainer.ApplyTemplate();
            ItemsPresenter itemsPresenter = null;

            itemsPresenter = (ItemsPresenter)parentContainer.Template.FindName("ItemsHost", parentContainer);
            if (itemsPresenter != null) {
                itemsPresenter.ApplyTemplate();
            } else {
                itemsPresenter = CALBETOTree.FindVisualChild<ItemsPresenter>(parentContainer);
                if (itemsPresenter == null) {
                    parentContainer.UpdateLayout();
                    itemsPresenter = CALBETOTree.FindVisualChild<ItemsPresenter>(parentContainer);
                }
            }
            Panel virtualPanel = (Panel)VisualTreeHelper.GetChild(itemsPresenter, 0);
            UIElementCollection itemElem = virtualPanel.Children;
            CalbetoVirtualizingStackPanel rVirtualPanel = virtualPanel as CalbetoVirtualizingStackPanel;

            for (int idxChld = 0, lmt = parentContainer.Items.Count; idxChld < lmt; idxChld++) {


                object item = parentContainer.Items[idxChld];

                CALBETOTreeItem subContainer = item as CALBETOTreeItem;
                if (subContainer == null) {
                    subContainer = parentContainer.ItemContainerGenerator.ContainerFromItem(item) as CALBETOTreeItem;
                }

                if (subContainer == null) {
                    CALBETOTreeItem.LoadItemIntoView(null, parentContainer, idxChld, rVirtualPanel);

                    subContainer = item as CALBETOTreeItem;
                    if (subContainer == null) {
                        subContainer = parentContainer.ItemContainerGenerator.ContainerFromItem(item) as CALBETOTreeItem;
                    }
                }


                // == on object compares references, so an equal but distinct data item is not
                // matched.
                if (item == itemToSelect && subContainer != null) {
                    subContainer.IsHidden = true;
                    hiddenItemsList.Add(subContainer);
                } else if (subContainer != null && subContainer.Items.Count > 0) {
                    FindAndHideItem(subContainer, itemToSelect, hiddenItemsList);
                }
            }

        }


        /// <summary>
        /// Method to expand and select item.
        /// </summary>
        /// <param name="parentContainer">The parent container.</param>
        /// <param name="itemToSelect">The node to select and expand.</param>
        /// <param name="action">The action to apply to the found item.</param>
        private static bool ExpandAndSelectItem(CALBETOTree treeCtrl, ItemsControl parentContainer, object itemToSelect, QuariNex.Controls.Wpf.Common.ETreeAction action) {

            // Depth-first search for itemToSelect under parentContainer that applies action to its
            // container and returns true once the item is found. Each level first scans its direct
            // children. Only if the target is not among them does it go down into children that
            // have items, opening each one so its containers can be generated. When a subtree does
            // not hold the target, that child's former IsExpanded state is restored.
            if (treeCtrl.CancelExpanding) {
                return false;
            }

            parentContainer.ApplyTemplate();
            ItemsPresenter itemsPresenter = null;

            itemsPresenter = (ItemsPresenter)parentContainer.Template.FindName("ItemsHost", parentContainer);
            if (itemsPresenter != null) {
                itemsPresenter.ApplyTemplate();
            } else {
                itemsPresenter = CALBETOTree.FindVisualChild<ItemsPresenter>(parentContainer);
                if (itemsPresenter == null) {
                    parentContainer.UpdateLayout();
                    itemsPresenter = CALBETOTree.FindVisualChild<ItemsPresenter>(parentContainer);
                }
            }
            Panel virtualPanel = (Panel)VisualTreeHelper.GetChild(itemsPresenter, 0);
            UIElementCollection itemElem = virtualPanel.Children;
            CalbetoVirtualizingStackPanel rVirtualPanel = virtualPanel as CalbetoVirtualizingStackPanel;

            for (int idxChld = 0, lmt = parentContainer.Items.Count; idxChld < lmt; idxChld++) {
                if (treeCtrl.CancelExpanding) {
                    return false;
                }

                object item = parentContainer.Items[idxChld];

                CALBETOTreeItem subContainer = item as CALBETOTreeItem;
                if (subContainer == null) {
                    subContainer = parentContainer.ItemContainerGenerator.ContainerFromItem(item) as CALBETOTreeItem;
                }

                if (subContainer == null) {
                    CALBETOTreeItem.LoadItemIntoView(null, parentContainer, idxChld, rVirtualPanel);

                    subContainer = item as CALBETOTreeItem;
                    if (subContainer == null) {
                        subContainer = parentContainer.ItemContainerGenerator.ContainerFromItem(item) as CALBETOTreeItem;
                    }
                }

                // Every child on this level is passed to LoadItemIntoView during the scan,
                // including those that are not the target.
                CALBETOTreeItem.LoadItemIntoView(subContainer, parentContainer, idxChld, rVirtualPanel);


                // The match is by reference; with duplicates, the first occurrence in this level's
                // order wins.
                if (item == itemToSelect && subContainer != null) {

                    if (action == ETreeAction.Select) {

                        // Scrolling goes by index through the virtualizing panel when there is
                        // one, and through the container otherwise.
                        if (rVirtualPanel != null) {
                            rVirtualPanel.BringIntoView(idxChld);
                        } else {
                            subContainer.BringIntoView();
                        }

                        subContainer.IsSelected = true;
                        subContainer.IsItemSelected = true;
                        subContainer.Focus();
                        subContainer.AddToSelected();
                    } else if (action == ETreeAction.Expand || action == ETreeAction.ExpandCascade) {
                        if (!subContainer.IsExpanded) {
                            subContainer.IsExpanded = true;
                        }

                        // ExpandCascade also opens the whole subtree below the found item through
                        // a recursive ExpandSubContainers.
                        if (action == ETreeAction.ExpandCascade) {
                            ExpandSubContainers(treeCtrl, subContainer, true);
                        }


                    } else if (action == ETreeAction.Contract) {
                        // Runs before the item itself is closed, so the do-while in
                        // CollapseAllTreeViewItems repeats passes until the root closes.
                        CollapseAllTreeViewItems(treeCtrl, subContainer, true);

                        if (subContainer.IsExpanded) {
                            subContainer.IsExpanded = false;
                        }
                    }
                    return true;

                }
            }

            // Second scan: the target is not a direct child, so each child that has items is
            // searched in turn.
            for (int idxChld = 0, lmt = parentContainer.Items.Count; idxChld < lmt; idxChld++) {
                if (treeCtrl.CancelExpanding) {
                    return false;
                }

                object item = parentContainer.Items[idxChld];

                CALBETOTreeItem subContainer = item as CALBETOTreeItem;
                if (subContainer == null) {
                    subContainer = parentContainer.ItemContainerGenerator.ContainerFromItem(item) as CALBETOTreeItem;
                }

                if (subContainer == null) {
                    CALBETOTreeItem.LoadItemIntoView(null, parentContainer, idxChld, rVirtualPanel);

                    subContainer = item as CALBETOTreeItem;
                    if (subContainer == null) {
                        subContainer = parentContainer.ItemContainerGenerator.ContainerFromItem(item) as CALBETOTreeItem;
                    }
                }

                if (subContainer != null && subContainer.Items.Count > 0) {
                    // The original state is saved so that a branch opened only for the search can
                    // be closed again.
                    bool isExpanded = subContainer.IsExpanded;

                    if (!subContainer.IsExpanded) {
                        subContainer.IsExpanded = true;
                    }

                    // On a miss the branch is put back as it was; on a hit the search stops,
                    // leaving the path to the item open.
                    if (!ExpandAndSelectItem(treeCtrl, subContainer, itemToSelect, action)) {
                        if (subContainer.IsExpanded != isExpanded) {
                            subContainer.IsExpanded = isExpanded;
                        }
                    } else {
                        return true;
                    }
                }
            }
            // false tells the calling level to restore its own branch.
            return false;
        }


        /// <summary>
        /// Selects every container under parentContainer in depth-first order. Each node with items
        /// is opened and loaded into view so that its children get containers, and these expansions
        /// are left open afterwards.
        /// </summary>
        private static void SelectAllItems(ItemsControl parentContainer) {

            parentContainer.ApplyTemplate();
            ItemsPresenter itemsPresenter = null;

            itemsPresenter = (ItemsPresenter)parentContainer.Template.FindName("ItemsHost", parentContainer);
            if (itemsPresenter != null) {
                itemsPresenter.ApplyTemplate();
            } else {
                itemsPresenter = CALBETOTree.FindVisualChild<ItemsPresenter>(parentContainer);
                if (itemsPresenter == null) {
                    parentContainer.UpdateLayout();
                    itemsPresenter = CALBETOTree.FindVisualChild<ItemsPresenter>(parentContainer);
                }
            }
            Panel virtualPanel = (Panel)VisualTreeHelper.GetChild(itemsPresenter, 0);
            UIElementCollection itemElem = virtualPanel.Children;
            CalbetoVirtualizingStackPanel rVirtualPanel = virtualPanel as CalbetoVirtualizingStackPanel;

            for (int idxChld = 0, lmt = parentContainer.Items.Count; idxChld < lmt; idxChld++) {

                object item = parentContainer.Items[idxChld];

                CALBETOTreeItem subContainer = item as CALBETOTreeItem;
                if (subContainer == null) {
                    subContainer = parentContainer.ItemContainerGenerator.ContainerFromItem(item) as CALBETOTreeItem;
                }

                if (subContainer == null) {
                    CALBETOTreeItem.LoadItemIntoView(null, parentContainer, idxChld, rVirtualPanel);
                    subContainer = item as CALBETOTreeItem;
                    if (subContainer == null) {
                        subContainer = parentContainer.ItemContainerGenerator.ContainerFromItem(item) as CALBETOTreeItem;
                    }
                }

                if (subContainer != null) {

                    subContainer.IsSelected = true;
                    subContainer.IsItemSelected = true;
                    subContainer.AddToSelected();

                    // Children are reached only through their parent's container, so the parent is
                    // opened and realised before the recursive call.
                    if (subContainer.Items.Count > 0) {
                        if (!subContainer.IsExpanded) {
                            subContainer.IsExpanded = true;
                        }

                        subContainer.LoadItemIntoView();

                        SelectAllItems(subContainer);

                    }
                }

            }
        }
    }
}
