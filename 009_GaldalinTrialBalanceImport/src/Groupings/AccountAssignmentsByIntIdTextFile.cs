/*
 * Writes tab-separated rows that pair an engagement grouping id with an account id, one row for
 * each account mapping that can be resolved in the loaded trial balance. WriteFile passes each
 * mapping to WriteRow. WriteRow resolves the grouping through GetEngagementTaxGroupIntId and the
 * account by its number, and writes a line via FormatRow only when both ids are positive. Mappings
 * that resolve to no grouping or no account are skipped without notice.
 */
namespace Galdalin.TrialBalance.Import.Groupings
{
    using PostSharp.Patterns.Diagnostics;
    using Galdalin.CommonLibrary;
    using Galdalin.TrialBalance.BL;
    using Galdalin.TrialBalance.BL.Entities;
    using Galdalin.TrialBalance.BL.Misc;
    using System.Linq;
    using Galdalin.TrialBalance.Import.AoConvert;
    using Galdalin.TrialBalance.Infrastructure;
    using Galdalin.TrialBalance.Data.DataCommands.TbBin;
    using System;
    using System.Collections.Generic;
    using System.IO;

    internal class AccountAssignmentsByIntIdTextFile : SelfDeletingTempFile
    {
        internal AccountAssignmentsByIntIdTextFile( string dir )
            : base( dir )
        {
            try
            {
            }
            catch ( System.Exception e )
            {
                throw;
            }
        }

        internal void WriteFile( int groupingListId, List< IAccountMapping > accountTaxMappings, ITrialBalanceLegacyConnection trialBalanceConnection, List< ITaxGroupingConversionEntity > taxConversions, bool checkSubgroups, ITrialBalanceEntity trialBalanceEntity )
        {
            try
            {
                // The writer opens in append mode, so the file is created if it is absent, and
                // rows from repeated WriteFile calls accumulate instead of replacing each other.
                using ( TextWriter tw = new StreamWriter( this.Path, true ) )
                {
                    foreach ( IAccountMapping accountMapping in accountTaxMappings )
                    {
                        WriteRow( groupingListId, trialBalanceConnection, trialBalanceEntity, taxConversions, checkSubgroups, accountMapping, tw );
                    }
                }
            }
            catch ( System.Exception e )
            {
                throw;
            }
        }

        internal bool WriteRow( int groupingListId, ITrialBalanceLegacyConnection trialBalanceConnection, ITrialBalanceEntity trialBalanceEntity, List< ITaxGroupingConversionEntity > taxConversions, bool checkSubgroups, IAccountMapping accountMapping, TextWriter tw )
        {
            try
            {
                int accountIntId = 0;
                // The account lookup runs only when a grouping id was found, so an unresolved
                // grouping costs no account search.
                int taxGroupingIntId = GetEngagementTaxGroupIntId( groupingListId, trialBalanceConnection, trialBalanceEntity, accountMapping.Grouping, taxConversions, checkSubgroups );
                if ( taxGroupingIntId > 0 )
                {
                    // Accounts are matched by their number string. No match yields 0, and two
                    // accounts with the same number make SingleOrDefault throw
                    // InvalidOperationException.
                    accountIntId = trialBalanceEntity.Accounts.Where( a => a.AccountCharNo == accountMapping.AccountNumber ).Select( a => a.AccountIntId ).SingleOrDefault();
                }

                var wroteRow = false;
                if ( accountIntId > 0 && taxGroupingIntId > 0 )
                {
                    tw.Write( FormatRow( taxGroupingIntId, accountIntId ) );
                    wroteRow = true;
                }
                return wroteRow;
            }
            catch ( System.Exception e )
            {
                throw;
            }
        }

        internal static string FormatRow( int groupingIntId, int accountIntId )
        {
            try
            {
                // For example, groupingIntId 12 and accountIntId 345 give "12", a tab, "345" and
                // the platform line break.
                return string.Format( "{0}\t{1}{2}", groupingIntId, accountIntId, Environment.NewLine );
            }
            catch ( System.Exception e )
            {
                throw;
            }
        }

        /// <summary>
        /// Resolves an external grouping to the id of a group or subgroup in the given grouping
        /// list, and returns 0 when there is no mapping or no matching group.
        /// </summary>
        internal static int GetEngagementTaxGroupIntId( int groupingListId, ITrialBalanceLegacyConnection trialBalanceConnection, ITrialBalanceEntity trialBalanceEntity, IGroupingIdentity externalGrouping, List< ITaxGroupingConversionEntity > taxConversions, bool checkSubgroups )
        {
            try
            {
                var engagementTaxGroupIntId = 0;
                AoConvert aoConvert = new AoConvert();
                IGroupingIdentity engagementGrouping = aoConvert.LookupMappedEngagementGrouping( taxConversions, externalGrouping.GroupingIndex );
                if ( engagementGrouping != null )
                {
                    // A direct mapping on the external grouping's own index gives the id of the
                    // first group in the list whose first-level index equals the mapped group
                    // index, or 0 if no group matches.
                    engagementTaxGroupIntId =
                        trialBalanceEntity.GroupingLists.Where( gl => gl.Id == groupingListId )
                        .SelectMany( gl => gl.Groups )
                        .Where( g => g.FirstLevelIndex == engagementGrouping.GroupIndex )
                        .Select( g => g.Id ).FirstOrDefault();
                }
                else if ( checkSubgroups && externalGrouping.IsSubgroup )
                {
                    // Without a direct mapping, a subgroup is tried through its parent by looking
                    // up the external GroupIndex instead, but only when checkSubgroups is set.
                    engagementGrouping = aoConvert.LookupMappedEngagementGrouping( taxConversions, externalGrouping.GroupIndex );
                    if ( engagementGrouping != null )
                    {
                        IGroupEntity groupEntity =
                            trialBalanceEntity.GroupingLists.Where( gl => gl.Id == groupingListId )
                            .SelectMany( gl => gl.Groups )
                            .Where( g => g.FirstLevelIndex == engagementGrouping.GroupIndex )
                            .FirstOrDefault();
                        if ( groupEntity == null )
                        {
                            return 0;
                        }
                        // The subgroup named by the mapping is preferred.
                        var subGroup = groupEntity.Subgroups.FirstOrDefault( sg => sg.SecondLevelIndex == engagementGrouping.SubgroupIndex );
                        if ( subGroup != null )
                        {
                            return subGroup.Id;
                        }
                        // Failing that, a subgroup whose second-level index equals the external
                        // grouping's own index is used. If both fail, the parent group's id is
                        // returned, so an external subgroup still lands on its mapped parent
                        // group.
                        subGroup = groupEntity.Subgroups.FirstOrDefault( sg => sg.SecondLevelIndex == externalGrouping.GroupingIndex );
                        if ( subGroup != null )
                        {
                            return subGroup.Id;
                        }
                        return groupEntity.Id;
                    }
                }

                return engagementTaxGroupIntId;
            }
            catch ( System.Exception e )
            {
                throw;
            }
        }
    }
}
