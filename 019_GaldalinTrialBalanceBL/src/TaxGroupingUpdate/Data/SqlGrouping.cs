/*
 * Wraps the stored procedures for a tax grouping update on one trial balance. They load groupings
 * and account mappings from tab-delimited files given by path, and merge grouping lists and rental
 * groups from temp tables. They also upper-case first-level grouping indexes and set do-not-modify
 * flags on a grouping list. Most methods read the open connection and trial balance id from a
 * shared TaxGroupingUpdateContext, while the two flag setters take them as arguments. Each call
 * builds a disposed stored-procedure command and runs ExecuteNonQuery, with no result read back.
 */
namespace Galdalin.TrialBalance.BL.TaxGroupingUpdate.Data
{
    using Galdalin.TrialBalance.Infrastructure.Enums;
    using System;
    using System.Data;
    using System.Data.SqlClient;
    using PostSharp.Patterns.Diagnostics;

    class SqlGrouping
    {
        [Log]
        internal static void SetGroupingFirstLevelIndexToUpperCase(TaxGroupingUpdateContext tguContext)
        {
            using (SqlCommand cmd = tguContext.TrialBalanceConnection.CreateCommand())
            {
                cmd.CommandText = "USP_TB_Bin_UpdateGroupingFirstLevelIndexToUpperCase";
                cmd.CommandType = CommandType.StoredProcedure;
                // Casting to long makes AddWithValue infer a bigint parameter.
                cmd.Parameters.AddWithValue("@i_iTrialBalanceIntID", (long)tguContext.TrialBalanceIntId);
                // The vendor type is always UltraTax and never comes from the context.
                cmd.Parameters.AddWithValue("@i_iVendorTypeIntID", Convert.ToInt32(TaxVendorType.UltraTax));
                cmd.ExecuteNonQuery();
            }
        }

        [Log]
        internal static void UpdateGroupDoNotModifyTrue(int groupingListIntId, long trialBalanceIntId, SqlConnection trialBalanceConnection)
        {
            using (SqlCommand cmd = trialBalanceConnection.CreateCommand())
            {
                cmd.CommandText = "USP_TB_BIN_GroupingUpdByGListIdGLevel";
                cmd.CommandType = System.Data.CommandType.StoredProcedure;
                cmd.Parameters.AddWithValue("@i_iTrialBalanceIntID", trialBalanceIntId);
                cmd.Parameters.AddWithValue("@i_iGroupingListIntID", groupingListIntId);
                // This is the same procedure as UpdateSubgroupDoNotModifyFalse, which passes level
                // 2 with flag 'F', whereas this call passes level 1 with 'T'.
                cmd.Parameters.AddWithValue("@i_iGroupingLevel", 1);
                cmd.Parameters.AddWithValue("@i_cDoNotModifyFlag", 'T');
                // The change flag accompanies the value, the same pattern UpdateAccountClass uses
                // for its fields.
                cmd.Parameters.AddWithValue("@i_cDoNotModifyFlag_ChgFlg", 'T');
                cmd.ExecuteNonQuery();
            }
        }

        [Log]
        internal static void UpdateGroupingListsFromTempTables(int taxYear, TaxGroupingUpdateContext tguContext)
        {
            using (SqlCommand cmd = tguContext.TrialBalanceConnection.CreateCommand())
            {
                cmd.CommandType = System.Data.CommandType.StoredProcedure;
                cmd.CommandText = "USP_TB_Bin_TaxGroupingUpdate";
                // This timeout is shorter than the 600 seconds given to the file-based update.
                cmd.CommandTimeout = 180; // 3 minutes
                cmd.Parameters.AddWithValue("@i_iTrialBalanceIntID", tguContext.TrialBalanceIntId);
                cmd.Parameters.AddWithValue("@i_iBinderYear", taxYear);
                // A US country sends 1, and every other country sends 0.
                cmd.Parameters.AddWithValue("@i_iProductID", tguContext.TaxCountry == TaxCountry.US ? 1 : 0);
                // Convert.ToInt32 sends the enum's underlying integer, so reordering or
                // renumbering AccountClassOption changes what the procedure receives.
                cmd.Parameters.AddWithValue("@i_iSynchOption", Convert.ToInt32(tguContext.AccountClassOption));
                cmd.ExecuteNonQuery();
            }
        }

        [Log]
        internal static void UpdateGroupingsViaTempFiles(string groupingsTempFilePath, string accountMappingsTempFilePath, TaxGroupingUpdateContext tguContext)
        {
            using (SqlCommand cmd = tguContext.TrialBalanceConnection.CreateCommand())
            {
                cmd.CommandText = "USP_TB_Bin_ASCIIUpdateSubGroups";
                cmd.CommandType = CommandType.StoredProcedure;
                cmd.CommandTimeout = 600; // 10 minutes
                cmd.Parameters.AddWithValue("@i_iTrialBalanceIntID", tguContext.TrialBalanceIntId);
                // The procedure receives only the two paths, not the file contents, so the files
                // must exist where the procedure reads them.
                cmd.Parameters.AddWithValue("@i_sFilePath", groupingsTempFilePath);
                cmd.Parameters.AddWithValue("@i_sMapGrpsFilePath", accountMappingsTempFilePath);
                // This flag is fixed at 'T' for every call.
                cmd.Parameters.AddWithValue("@i_cTabDelimiterFlg", 'T');
                cmd.ExecuteNonQuery();
            }
        }

        [Log]
        internal static void UpdateRentalGroupsFromTempTables(TaxGroupingUpdateContext tguContext)
        {
            using (SqlCommand cmd = tguContext.TrialBalanceConnection.CreateCommand())
            {
                cmd.CommandType = System.Data.CommandType.StoredProcedure;
                cmd.CommandText = "USP_TB_Bin_TGRentalGroupsUpdate";
                cmd.CommandTimeout = 180; // 3 minutes
                cmd.Parameters.AddWithValue("@i_iTrialBalanceIntID", tguContext.TrialBalanceIntId);
                cmd.ExecuteNonQuery();
            }
        }

        [Log]
        internal static void UpdateSubgroupDoNotModifyFalse(int groupingListIntId, long trialBalanceIntId, SqlConnection trialBalanceConnection)
        {
            using (SqlCommand cmd = trialBalanceConnection.CreateCommand())
            {
                cmd.CommandText = "USP_TB_BIN_GroupingUpdByGListIdGLevel";
                cmd.CommandType = System.Data.CommandType.StoredProcedure;
                cmd.Parameters.AddWithValue("@i_iTrialBalanceIntID", trialBalanceIntId);
                cmd.Parameters.AddWithValue("@i_iGroupingListIntID", groupingListIntId);
                // Level 2 together with 'F' clears the flag for the second level, where
                // UpdateGroupDoNotModifyTrue sets it on level 1.
                cmd.Parameters.AddWithValue("@i_iGroupingLevel", 2);
                cmd.Parameters.AddWithValue("@i_cDoNotModifyFlag", 'F');
                cmd.Parameters.AddWithValue("@i_cDoNotModifyFlag_ChgFlg", 'T');
                cmd.ExecuteNonQuery();
            }
        }
    }
}
