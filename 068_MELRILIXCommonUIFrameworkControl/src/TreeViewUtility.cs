using System;
using System.Collections.ObjectModel;
using System.Diagnostics.CodeAnalysis;
using System.Windows.Controls;

namespace MELRILIX.CommonUIFramework.Controls
{
    /// <summary>
    /// Sets the expander column width of tree items so that leaves and branch items line up.
    /// </summary>
    internal static class TreeViewUtility
    {
        /// <summary>
        /// This function will align all the child items and root items to perfect postion
        /// </summary>
        /// <param name="ItemCollection"></param>
        /// <param name="rootItemCollection"></param>
        internal static void AlignTreeViewItems(ItemCollection ItemCollection, ItemCollection rootItemCollection)
        {
            AlignTreeViewItems(ItemCollection, rootItemCollection, 0);
        }

        /// <summary>
        /// Aligns the items of ItemCollection, which lies level levels below rootItemCollection
        /// (0 for the root), and recurses into their children one level deeper.
        /// </summary>
        [
          SuppressMessage("MELRILIX.NextGen.Correctness", "NG1002:DirectRecursion",
              Justification = "TODO: Review suppression.")]
        private static void AlignTreeViewItems(ItemCollection ItemCollection, ItemCollection rootItemCollection, int level)
        {
            int iLevel = level - 1;
            bool bIsChildFd = false;
            // check If child items and increment the level, if no child items set their column width to zero
            foreach (Object obj in ItemCollection)
            {
                GALDALINTreeViewItem child = obj as GALDALINTreeViewItem;
                if (child != null)
                {
                    // The scan stops at the first item with children, so iLevel becomes the depth of
                    // this collection (at least 0); leaves found before it get a width of zero until
                    // the alignment below sets every item of that depth.
                    if (child.Items.Count > 0)
                    {
                        bIsChildFd = true;
                        iLevel++;
                        break;
                    }
                    else
                        child.GridColumnWidth = 0;

                }
            }
            //alignment will be done if child items are present
            if (bIsChildFd)
            {
                //align root items and all the child items with perfect alignment
                AlignTreeViewItemsForLevel(iLevel, rootItemCollection);

                //get all the grid not null and count >0 and call recursion
                foreach (Object obj in ItemCollection)
                {
                    GALDALINTreeViewItem child = obj as GALDALINTreeViewItem;
                    if (child != null)
                    {
                        if (child.Items.Count > 0)
                        {
                            //recursion for all child items
                            AlignTreeViewItems(child.Items, rootItemCollection, level + 1);
                        }
                    }
                }



            }

        }

        /// <summary>
        /// This function is the heart of "the alignment of all items in a TREEVIEW", it will
        /// culculate the level of the tree and based on that calculation it will traverse the 
        /// tree to generate a alignment.
        /// </summary>
        /// <param name="levelCount"></param>
        /// <param name="rootItemCollection"></param>
        private static void AlignTreeViewItemsForLevel(int levelCount, ItemCollection rootItemCollection)
        {
            Collection<System.Windows.Controls.TreeViewItem> itemCollection = new Collection<System.Windows.Controls.TreeViewItem>();

            //align the root items, with min width
            foreach (System.Windows.Controls.TreeViewItem item in rootItemCollection)
            {
                itemCollection.Add(item);
                ((GALDALINTreeViewItem)item).GridColumnWidth = 14;
            }

            //get further child items to align and align them with the specified width
            for (int i = 0; i < levelCount; i++)
            {
                // Each step goes one level deeper, e.g. levelCount 1 gives the root items' direct
                // children.
                itemCollection = getTheChildItems(itemCollection);
            }

            //align all the child items
            foreach (System.Windows.Controls.TreeViewItem item in itemCollection)
            {
                ((GALDALINTreeViewItem)item).GridColumnWidth = 14;
            }
        }

        /// <summary>
        /// This function will get the child items for a specific treeview item
        /// </summary>
        /// <param name="itemCollection"></param>
        /// <returns></returns>
        private static Collection<System.Windows.Controls.TreeViewItem> getTheChildItems(Collection<System.Windows.Controls.TreeViewItem> itemCollection)
        {
            Collection<System.Windows.Controls.TreeViewItem> childItemCollection = new Collection<System.Windows.Controls.TreeViewItem>();
            foreach (System.Windows.Controls.TreeViewItem item in itemCollection)
            {
                // Items that are not GALDALINTreeViewItem, such as data objects, are skipped.
                foreach (Object obj in ((GALDALINTreeViewItem)item).Items)
                {
                    GALDALINTreeViewItem childeItem = obj as GALDALINTreeViewItem;
                    if (childeItem != null)
                    {
                        childItemCollection.Add(childeItem);
                    }
                }
            }
            return childItemCollection;
        }


    }
}
