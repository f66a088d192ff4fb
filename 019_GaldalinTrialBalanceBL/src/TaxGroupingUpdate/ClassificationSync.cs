/*
 * Brings the trial balance's account classes into line with those in the AOPTX clone database,
 * matching them by abbreviation. The trial balance classes are resequenced first. Then each clone
 * class either updates the matching trial balance class's name and type, or, when the option is
 * All, is inserted as a new class. Where the trial balance id differs from the clone's uid, the
 * clone row and its tax-table references are rewritten to the trial balance id. The trial balance
 * entity is Reset after each SQL write so that later lookups in the loop see the changed rows.
 */
using System;
using System.Data.OleDb;
using System.Data.SqlClient;
using System.Linq;

using Galdalin.TrialBalance.BL.Entities;
using Galdalin.TrialBalance.BL.Entities.Support;
using Galdalin.TrialBalance.BL.TaxGroupingUpdate.Data;
using Galdalin.TrialBalance.Data.DataModels.Aoptx;
using Galdalin.TrialBalance.Data.DataModels.Tb;

using PostSharp.Patterns.Diagnostics;



namespace Galdalin.TrialBalance.BL.TaxGroupingUpdate
{
    internal static class ClassificationSync
    {
        [FullTrace(typeof(LogLevels), LogLevels.Trace, normalLevel: LogLevels.Trace)]
        [ExcludeFromTrace]
        public static bool SyncClassifications(TaxGroupingUpdateContext tguContext)
        {
            SqlAccountClass.ReSequenceAccountClass(tguContext.TrialBalanceConnection, tguContext.TrialBalanceIntId);

            // The Reset comes after the resequence so the entity does not keep class data from
            // before the renumbering.
            tguContext.TrialBalance!.Reset();

            var aoptxAccountClasses = AoptxCloneMdbQueries.GetAccountClassesFromAoptx(tguContext.AoptxMdbConnection!);

            foreach (var aoptxAccountClass in aoptxAccountClasses)
            {
                IAccountClassEntity? accountClass = tguContext.TrialBalance!.AccountClasses.FirstOrDefault(ac => ac.Abbreviation == aoptxAccountClass.Abbrev);

                // A value of 0 means no trial balance class has this abbreviation; unless a class
                // is inserted below, it stays 0 and the clone update at the end is skipped.
                int trialBalanceAccountClassIntId = accountClass?.AccountClassIntId ?? 0;

                int aoptxAccountClassIntId = aoptxAccountClass.Uid;

                if (accountClass != null)
                {
                    // If no account type has the clone's type name, FirstOrDefault yields 0 as the
                    // type id.
                    short accountTypeIntId = tguContext.TrialBalance!.AccountTypes.Where(at => at.Name == aoptxAccountClass.Type).Select(at => at.Id).FirstOrDefault();

                    SqlAccountClass.UpdateAccountClass(trialBalanceAccountClassIntId, aoptxAccountClass.Name, accountTypeIntId, tguContext.TrialBalance!.DataModel!.TrialBalanceIntId, tguContext.TrialBalanceConnection);
                    // Reset so the abbreviation lookup for the next clone class reads the updated
                    // data.
                    tguContext.TrialBalance!.Reset();
                }
                else if (tguContext.AccountClassOption == TaxGroupingUpdateAccountClassOption.All)
                {
                    short accountTypeIntId = tguContext.TrialBalance!.AccountTypes.Where(at => at.Name == aoptxAccountClass.Type).Select(at => at.Id).FirstOrDefault();

                    InsertAccountClass(tguContext.TrialBalance!.DataModel!.TrialBalanceIntId, aoptxAccountClass.Abbrev, aoptxAccountClass.Name, accountTypeIntId, tguContext.TrialBalance!, tguContext.TrialBalanceConnection);
                    tguContext.TrialBalance!.Reset();

                    // First throws if the newly inserted class cannot be found by its abbreviation
                    // after the Reset.
                    trialBalanceAccountClassIntId = tguContext.TrialBalance!.AccountClasses.First(ac => ac.Abbreviation == aoptxAccountClass.Abbrev).AccountClassIntId;
                }

                // For example, trial balance id 12 and clone uid 7 rewrite the clone class to 12
                // and change tax-table references from 7 to 12; equal ids need no change.
                if (trialBalanceAccountClassIntId > 0 && trialBalanceAccountClassIntId != aoptxAccountClassIntId)
                {
                    UpdateAoptxCloneAccountClass(AoptxTableNameHelper.GetAoptxTableName(tguContext.TaxCountry!, tguContext.TaxYear!),
                        aoptxAccountClass.Abbrev, trialBalanceAccountClassIntId, aoptxAccountClass.Uid,
                        tguContext.AoptxMdbConnection!);
                }
            }

            // Every path that reaches the end returns true.
            return true;
        }

        private static void UpdateAoptxCloneAccountClass(string taxTableName, string abbrev, int sharedAccountClassIntId, int existingAoptxAccountClassIntId, OleDbConnection aoptxCloneMdbConnection)
        {
            // The class row is found by abbreviation, while the tax-table rows are found by the
            // old uid passed in, so the two updates do not depend on each other's results.
            AoptxCloneMdbCommands.UpdateAccountClassUidByAbbrev(aoptxCloneMdbConnection, sharedAccountClassIntId, abbrev);
            AoptxCloneMdbCommands.UpdateAccountClassIntIdInTaxTable(aoptxCloneMdbConnection, sharedAccountClassIntId, existingAoptxAccountClassIntId, taxTableName);
        }

        private static void InsertAccountClass(long trialBalanceIntId, string abbrev, string name, int accountTypeIntId, ITrialBalanceEntity trialBalanceEntity, SqlConnection trialBalanceConnection)
        {
            // The new class goes one past the highest existing sequence; for example, a maximum of
            // 9 gives 10.
            var maxSequence = trialBalanceEntity.AccountClasses.Select(ac => ac.Sequence).Max();

            SqlAccountClass.InsertAccountClass(abbrev, name, maxSequence + 1, accountTypeIntId, trialBalanceIntId, trialBalanceConnection);
        }

        private static int GetNextAvailableSharedAccountClassIntId(ITrialBalanceEntity trialBalanceEntity, OleDbConnection aoptxCloneMdbConnection)
        {
            return 1 + Math.Max(trialBalanceEntity.AccountClasses.Select(ac => ac.AccountClassIntId).Max(), AoptxCloneMdbQueries.GetMaxClassUid(aoptxCloneMdbConnection));
        }
    }
}
