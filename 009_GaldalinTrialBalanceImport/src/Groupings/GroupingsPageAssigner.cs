/*
 * Moves external groupings between an unmapped list and an engagement grouping tree on the
 * groupings page. ApplyMappingFile clears both views and reapplies the mappings saved in the
 * default import mapping file. MoveRight and MoveLeft map or unmap the user's current selection.
 * The list and the tree are always changed together, because the list marks each item as mapped to
 * an engagement tag while the tree gains or loses the matching node.
 */
namespace Galdalin.TrialBalance.Import.Groupings
{
    using PostSharp.Patterns.Diagnostics;
    using Infragistics.Win.UltraWinTree;
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Windows.Forms;

    internal class GroupingsPageAssigner
    {
        internal static void ApplyMappingFile( ExternalGroupingsListView externalGroupingsListView, EngagementGroupingsTree engagementGroupingsTree )
        {
            try
            {
                // Both views are reset first, so the file's mappings are applied to a clean state
                // and no mappings from earlier edits remain.
                externalGroupingsListView.ResetToUnmapped();
                engagementGroupingsTree.ResetToUnmapped();
                List< IGroupingInfoMapping > groupMappings = GroupingInfoMappingMdbFile.ReadMappings( BL.Misc.Paths.DefaultImportMappingFilePath );
                ApplyGroupMappings( groupMappings, externalGroupingsListView, engagementGroupingsTree );
                externalGroupingsListView.ListView.Refresh();
                engagementGroupingsTree.ExpandTree();
            }
            catch ( System.Exception e )
            {
                throw;
            }
        }

        private static void ApplyGroupMappings( List< IGroupingInfoMapping > groupMappings, ExternalGroupingsListView externalGroupingsListView, EngagementGroupingsTree engagementGroupingsTree )
        {
            // The join drops any mapping whose external tag matches no list item Name. The
            // description shown in the list replaces the one read from the file.
            try
            {
                // For each mapping in the file, find the corresponding list item and mark it as mapped.
                var matches = groupMappings.Join( externalGroupingsListView.ListView.Items.Cast< ListViewItem >(), m => GroupingTag.FormatExternalGroupingTag( m.ExternalGroupingInfo.Identity ), item => item.Name,
                ( m, item ) => new
                    {
                        GroupMapping = GroupingInfoMapping.Create( m.EngagementGroupingInfo, GroupingInfo.Create( m.ExternalGroupingInfo.Identity, ExternalGroupingsListView.GetDescriptionSubItem( item ).Text ) ),
                        Item = item,
                        EngagementGroupingTag = GroupingTag.FormatEngagementGroupingTag( m.EngagementGroupingInfo.Identity )
                    } );

                // From the matches to file, find mappings that match a corresponding engagement grouping... these mappings are to be applied
                var matchesToApply = matches.Where( match => engagementGroupingsTree.ReflectMappingInTree( match.GroupMapping ) );
                // Because Where is lazy, ReflectMappingInTree runs for each match inside this
                // loop, just before that item is marked, and only matches the tree accepts change
                // the list.
                foreach ( var match in matchesToApply )
                {
                    externalGroupingsListView.SetToMapped( match.Item, match.EngagementGroupingTag );
                }
            }
            catch ( System.Exception exception )
            {
                throw;
            }
        }

        /// <summary>
        /// Move selected external groupings to the selected engagement parent groupings
        /// </summary>
        internal static bool MoveRight( ExternalGroupingsListView externalGroupingsListView, EngagementGroupingsTree engagementGroupingsTree )
        {
            try
            {
                // Only the first selected node is used as the target. With nothing selected, no
                // mapping takes place and false is returned.
                UltraTreeNode parentNode = engagementGroupingsTree.UltraTree.SelectedNodes.Cast< UltraTreeNode >().FirstOrDefault();
                if ( parentNode != null && EngagementGroupingsTree.IsExternalGroupingNode( parentNode ) )
                {
                    // Selecting an already mapped external grouping node targets its parent
                    // engagement grouping instead.
                    parentNode = parentNode.Parent;
                }
                if ( parentNode != null )
                {
                    // The target node's key becomes the tag stored on each newly mapped list item.
                    string tb1StagingGroupIntId = ( ( Infragistics.Shared.KeyedSubObjectBase )parentNode ).Key;
                    var groupings = externalGroupingsListView.SetUnmappedSelectedToMapped( tb1StagingGroupIntId );
                    engagementGroupingsTree.AddExternalGroupingNodes( groupings, parentNode );
                }
                // The result reports whether a target node was found, not how many groupings
                // moved.
                return parentNode != null;
            }
            catch ( System.Exception exception )
            {
                throw;
            }
        }

        /// <summary>
        /// Removes selected mapped external groups and their corresponding engagement group nodes from the engagement tree; restores mapped external groupings to the unmapped list
        /// Returns true if any groups were removed 
        internal static bool MoveLeft( ExternalGroupingsListView externalGroupingsListView, EngagementGroupingsTree engagementGroupingsTree )
        {
            try
            {
                var parentNodes = engagementGroupingsTree.UltraTree.SelectedNodes.Cast< UltraTreeNode >();
                // The external nodes are copied to a list before any are removed, so removing them
                // does not change the sequence being enumerated.
                var selectedNodes = engagementGroupingsTree.GetExternalGroupingNodes( parentNodes ).ToList();

                if ( selectedNodes.Any() )
                {
                    // Each node's key identifies the list item to return to the unmapped state.
                    externalGroupingsListView.ResetToUnmapped( selectedNodes.Select( ( node ) => ( ( Infragistics.Shared.KeyedSubObjectBase )node ).Key	 ) );
                    foreach ( var node in selectedNodes )
                    {
                        node.Remove();
                    }
                    return true;
                }
            }
            catch ( System.Exception exception )
            {               
                throw;
            }
            // Reached when GetExternalGroupingNodes finds no nodes for the current selection.
            return false;
        }
    }
}
