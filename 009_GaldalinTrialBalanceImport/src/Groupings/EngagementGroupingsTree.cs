/*
 * Builds and maintains a tree of engagement groupings, with external groupings attached beneath
 * them to show how the two are mapped. PopulateTree creates group nodes and their subgroup nodes
 * for the grouping list chosen in the combo box. Mappings then hang external nodes under the
 * matching engagement node, either one at a time or as a batch. Engagement nodes are keyed by
 * their formatted engagement tag, and their DataKey holds the grouping index. External nodes carry
 * the ExternalGroupingNode marker in DataKey, which is how they are found and removed later.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using Infragistics.Win.UltraWinTree;
using Galdalin.TrialBalance.BL;
using Galdalin.TrialBalance.BL.Entities;
using Galdalin.TrialBalance.Infrastructure;
using Resources = Galdalin.TrialBalance.Import.Properties.Resources;

namespace Galdalin.TrialBalance.Import.Groupings
{
    internal class EngagementGroupingsTree
    {
        /// <summary>
        /// Marker stored in DataKey to tell external nodes apart from engagement nodes, whose
        /// DataKey is a grouping index.
        /// </summary>
        internal const string ExternalGroupingNode = "ExternalGroupingNode";

        internal EngagementGroupingsTree(UltraTree ultraTree)
        {
            UltraTree = ultraTree;
        }

        internal UltraTree UltraTree { get; private set; }

        /// <summary>
        /// The matches are copied with ToArray before any removal, because the lazy query walks the
        /// same collections that Remove changes.
        /// </summary>
        internal void ResetToUnmapped()
        {
            foreach (var node in GetExternalGroupingNodes().ToArray())
            {
                node.Remove();
            }
        }

        /// <summary>
        /// Searches every root depth-first for the node keyed by the mapping's engagement tag and
        /// returns false when none exists, leaving the tree unchanged.
        /// </summary>
        internal bool ReflectMappingInTree(IGroupingInfoMapping mapping)
        {
            var engagementGroupingTag = GroupingTag.FormatEngagementGroupingTag(mapping.EngagementGroupingInfo.Identity);
            var node = UltraTree.Nodes.Cast<UltraTreeNode>().Select(
                n => FindNode(n, engagementGroupingTag)).FirstOrDefault(n => n != null);
            if (node != null)
            {
                AddExternalGroupingNode(mapping.ExternalGroupingInfo, node.Nodes);
                return true;
            }

            return false;
        }

        /// <summary>
        /// Pre-order recursive search that returns the first node, at any depth, whose Key equals
        /// the given key, or null.
        /// </summary>
        private UltraTreeNode FindNode(UltraTreeNode thisNode, string key)
        {
            return (thisNode.Key == key) ? thisNode : thisNode.Nodes.Cast<UltraTreeNode>().Select(n => FindNode(n, key)).
                FirstOrDefault(n => n != null);
        }

        internal void PopulateTree(ITrialBalanceEntity trialBalanceEntity, ITrialBalanceLegacyConnection trialBalanceConnection,
            ComboBox engagementGroupingComboBox)
        {
            // The grouping list is chosen by the combo box's current text, so that text must be
            // set before this call. If several lists share that name, their groups are merged into
            // one sequence-ordered list.
            var groupingListName = engagementGroupingComboBox.Text;

            var groups = trialBalanceEntity.GroupingLists.Where(gl => gl.Name == groupingListName).SelectMany(
                gl => gl.Groups).OrderBy(g => g.Sequence);
            foreach (var group in groups)
            {
                var groupNode = AddEngagementGroupingNode(group.Name,
                    GroupingIdentity.CreateFromGroupIndex(group.FirstLevelIndex), UltraTree.Nodes);

                // Subgroups are ordered by Sequence within each group and become children of that
                // group's node.
                var subgroups = @group.Subgroups.OrderBy(sg => sg.Sequence);
                foreach (var subgroup in subgroups)
                {
                    AddEngagementGroupingNode(subgroup.Name,
                        GroupingIdentity.Create(@group.FirstLevelIndex, subgroup.SecondLevelIndex),
                        groupNode.Nodes);
                }
            }
        }

        internal UltraTreeNode AddEngagementGroupingNode(string groupingName, IGroupingIdentity groupingIdentity,
            TreeNodesCollection nodesCollection)
        {
            var node = nodesCollection.Add(GroupingTag.FormatEngagementGroupingTag(groupingIdentity),
                FormatEngagementGroupingNode(groupingName, groupingIdentity));
            node.DataKey = groupingIdentity.GroupingIndex;
            // The node is expanded as soon as it is created, so the external nodes added under it
            // later are visible.
            node.Expanded = true;
            node.Override.NodeAppearance.Image = ((Infragistics.Shared.DisposableObjectCollectionBase)node.Nodes).Count > 0
                ? Resources.bmpFolderOpen_bmp
                : Resources.bmpFolder_bmp;
            return node;
        }

        internal void AddExternalGroupingNode(IGroupingInfo externalGroupingInfo, TreeNodesCollection groupNodesCollection)
        {
            var node = groupNodesCollection.Add(externalGroupingInfo.ExternalGroupingTag,
                FormatExternalGroupingNode(externalGroupingInfo));
            node.DataKey = ExternalGroupingNode;
            // Group-level externals, whose subgroup index is empty, get one icon, and
            // subgroup-level externals get another.
            node.Override.NodeAppearance.Image = (externalGroupingInfo.Identity.SubgroupIndex == string.Empty)
                ? Resources.bmpAscii_bmp
                : Resources.bmpDocument_bmp;
        }

        /// <summary>
        /// Sets the tree-wide default icon to an open folder and expands everything when there are
        /// roots; an empty tree gets the closed folder.
        /// </summary>
        internal void ExpandTree()
        {
            if (UltraTree.Nodes != null)
            {
                if (((Infragistics.Shared.DisposableObjectCollectionBase)UltraTree.Nodes).Count > 0)
                {
                    UltraTree.Override.NodeAppearance.Image = Resources.bmpFolderOpen_bmp;
                    UltraTree.ExpandAll();
                }
                else
                {
                    UltraTree.Override.NodeAppearance.Image = Resources.bmpFolder_bmp;
                }
            }
        }

        internal void CollapseTree()
        {
            UltraTree.CollapseAll();
            UltraTree.Override.NodeAppearance.Image = Resources.bmpFolder_bmp;
            UltraTree.Nodes.Override.NodeAppearance.Image = Resources.bmpFolder_bmp;
        }

        internal static bool IsExternalGroupingNode(UltraTreeNode node)
        {
            // When DataKey is null, Convert.ToString gives an empty string, so such nodes count as
            // non-external.
            return Convert.ToString(node.DataKey) == ExternalGroupingNode;
        }

        internal IEnumerable<UltraTreeNode> GetExternalGroupingNodes()
        {
            return GetExternalGroupingNodes(UltraTree.Nodes.Cast<UltraTreeNode>());
        }

        internal IEnumerable<UltraTreeNode> GetExternalGroupingNodes(IEnumerable<UltraTreeNode> nodes)
        {
            return nodes.SelectMany(GetExternalGroupingNodes);
        }

        private IEnumerable<UltraTreeNode> GetExternalGroupingNodes(UltraTreeNode node)
        {
            // Recursion stops at an external node and does not search that node's own children.
            return IsExternalGroupingNode(node)
                ? new List<UltraTreeNode>(new[] { node })
                : GetExternalGroupingNodes(node.Nodes.Cast<UltraTreeNode>());
        }

        internal static string FormatExternalGroupingNode(IGroupingInfo externalGroupingInfo)
        {
            // Example: group "3" and name "Cash" give "3 Cash"; adding subgroup "2" gives "3 2
            // Cash".
            return string.IsNullOrEmpty(externalGroupingInfo.Identity.SubgroupIndex) ? 
                string.Format("{0} {1}", externalGroupingInfo.Identity.GroupIndex, externalGroupingInfo.Name) : 
                string.Format("{0} {1} {2}", externalGroupingInfo.Identity.GroupIndex, externalGroupingInfo.Identity.SubgroupIndex,
                    externalGroupingInfo.Name);
        }

        internal static string FormatEngagementGroupingNode(string groupingName, IGroupingIdentity groupingIdentity)
        {
            // A subgroup node shows only its subgroup index, not its group index. For example,
            // subgroup "02" named "Bank" gives "02 Bank".
            return string.Format("{0} {1}", string.IsNullOrEmpty(groupingIdentity.SubgroupIndex) ? groupingIdentity.GroupIndex : groupingIdentity.SubgroupIndex, groupingName);
        }

        internal void AddExternalGroupingNodes(List<IGroupingInfo> externalGroupings, UltraTreeNode engagementGroupingNode)
        {
            if (externalGroupings.Any())
            {
                // The node is expanded only when there is something to show, so an empty batch
                // does not change its expanded state.
                engagementGroupingNode.Expanded = true;
            }

            foreach (var externalGroup in externalGroupings)
            {
                AddExternalGroupingNode(externalGroup, engagementGroupingNode.Nodes);
            }

            // Refresh repaints the tree once, after the whole batch has been added.
            UltraTree.Refresh();
        }
    }
}
