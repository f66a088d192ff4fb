/*
 * Runs single stored-procedure calls that change a grouping list, or the groupings under it, for
 * one trial balance; each call identifies its target by the trial balance id and the grouping list
 * id. Every method takes an already open SqlConnection from the caller and creates one command on
 * it. It runs the command with ExecuteNonQuery, then disposes the command and leaves the
 * connection open, and no transaction is set on the command. Three methods share the list update
 * procedure, each sending one new value with its matching change-flag parameter set to 'T'.
 */
namespace Galdalin.TrialBalance.BL.TaxGroupingUpdate.Data
{
	using Galdalin.TrialBalance.Infrastructure.Enums;

	using System;
	using System.Data;
	using System.Data.SqlClient;

	using PostSharp.Patterns.Diagnostics;

	/// <summary>
	/// Holds only static methods and no state, so the calls are independent and their order is up
	/// to the caller.
	/// </summary>
	internal class SqlGroupingList
    {
        /// <summary>
        /// Runs USP_TB_Bin_TGUWResortGrouping for one grouping list, passing both ids as typed
        /// parameters; the row count returned by ExecuteNonQuery is discarded.
        /// </summary>
        internal static void ResortGrouping(int groupingListIntId, long trialBalanceIntId,
            SqlConnection trialBalanceConnection)
        {
            string strSQL;

            using (var trialBalanceCommand = trialBalanceConnection.CreateCommand())
            {
                // The server receives the call built from CommandText and the Parameters
                // collection below; this string only spells out the same call as text.
                strSQL = "EXEC USP_TB_Bin_TGUWResortGrouping  @i_iTrialBalanceIntID = " + trialBalanceIntId +
                         " ,@i_iGroupingListIntID = " + groupingListIntId;

                // With CommandType.StoredProcedure the CommandText is just the procedure name, and
                // the values travel only as the named parameters added next.
                trialBalanceCommand.CommandType = CommandType.StoredProcedure;
                trialBalanceCommand.CommandText = "USP_TB_Bin_TGUWResortGrouping";
                trialBalanceCommand.Parameters.AddWithValue("@i_iTrialBalanceIntID", trialBalanceIntId);
                trialBalanceCommand.Parameters.AddWithValue("@i_iGroupingListIntID", groupingListIntId);
                trialBalanceCommand.ExecuteNonQuery();
            }
        }

        internal static void UpdateGroupingListName(int groupingListIntId, string groupingListName,
            long trialBalanceIntId,
            SqlConnection trialBalanceConnection)
        {
            string strSQL;

            using (var trialBalanceCommand = trialBalanceConnection.CreateCommand())
            {
                strSQL = "EXEC USP_TB_Bin_GroupingListUpd @i_iTrialBalanceIntID = " + trialBalanceIntId +
                         ", @i_iGroupingListIntID = " + groupingListIntId +
                         ", @i_sName = '" + groupingListName + "', @i_cName_ChgFlg = 'T'";

                trialBalanceCommand.CommandType = CommandType.StoredProcedure;
                trialBalanceCommand.CommandText = "USP_TB_Bin_GroupingListUpd";
                trialBalanceCommand.Parameters.AddWithValue("@i_iTrialBalanceIntID", trialBalanceIntId);
                trialBalanceCommand.Parameters.AddWithValue("@i_iGroupingListIntID", groupingListIntId);
                // The name goes in as a parameter value, so quotes or other characters in it reach
                // the procedure as data.
                trialBalanceCommand.Parameters.AddWithValue("@i_sName", groupingListName);
                trialBalanceCommand.Parameters.AddWithValue("@i_cName_ChgFlg", 'T');
                trialBalanceCommand.ExecuteNonQuery();
            }
        }

        /// <summary>
        /// The enum goes through Convert.ToInt32, so the procedure receives its underlying number;
        /// for example, a member defined as 2 is sent as 2.
        /// </summary>
        internal static void UpdateGroupingListTaxVendor(int groupingListIntId, TaxVendorType taxVendor,
            long trialBalanceIntId, SqlConnection trialBalanceConnection)
        {
            string strSQL;

            using (var trialBalanceCommand = trialBalanceConnection.CreateCommand())
            {
                strSQL = "EXEC USP_TB_Bin_GroupingListUpd   @i_iTrialBalanceIntID = " +
                         trialBalanceIntId +
                         ", @i_iGroupingListIntID = " + groupingListIntId +
                         ", @i_iVendorTypeIntID = " + Convert.ToInt32(taxVendor) +
                         ", @i_cVendorTypeIntID_ChgFlg = 'T'";
                trialBalanceCommand.CommandType = CommandType.StoredProcedure;
                trialBalanceCommand.CommandText = "USP_TB_Bin_GroupingListUpd";
                trialBalanceCommand.Parameters.AddWithValue("@i_iTrialBalanceIntID", trialBalanceIntId);
                trialBalanceCommand.Parameters.AddWithValue("@i_iGroupingListIntID", groupingListIntId);
                trialBalanceCommand.Parameters.AddWithValue("@i_iVendorTypeIntID", Convert.ToInt32(taxVendor));
                trialBalanceCommand.Parameters.AddWithValue("@i_cVendorTypeIntID_ChgFlg", 'T');
                trialBalanceCommand.ExecuteNonQuery();
            }
        }

        /// <summary>
        /// Calls a different procedure, keyed by the grouping list id, that sets two fields at
        /// once: the sequence, always 0 here, and the vendor type, each with its flag 'T'. Unlike
        /// UpdateGroupingListTaxVendor, the vendor type arrives as a raw int, so no enum conversion
        /// happens.
        /// </summary>
        internal static void UpdateGroupingListTaxVendorAndSequence(int groupingListIntId, int taxVendorIntId,
            long trialBalanceIntId, SqlConnection trialBalanceConnection)
        {
            string strSQL;
            strSQL = "EXEC USP_TB_Bin_GroupingUpdByGroupingListIntId   @i_iTrialBalanceIntID = " +
                     trialBalanceIntId +
                     ", @i_iGroupingListIntID = " + groupingListIntId +
                     ", @i_iSequence = 0 , @i_cSequence_ChgFlg = 'T', @i_iVendorTypeIntID = " + taxVendorIntId +
                     ", @i_cVendorTypeIntID_ChgFlg = 'T'";
            using (var trialBalanceCommand = trialBalanceConnection.CreateCommand())
            {
                trialBalanceCommand.CommandType = CommandType.StoredProcedure;
                trialBalanceCommand.CommandText = "USP_TB_Bin_GroupingUpdByGroupingListIntId";
                trialBalanceCommand.Parameters.AddWithValue("@i_iTrialBalanceIntID", trialBalanceIntId);
                trialBalanceCommand.Parameters.AddWithValue("@i_iGroupingListIntID", groupingListIntId);
                trialBalanceCommand.Parameters.AddWithValue("@i_iSequence", 0);
                trialBalanceCommand.Parameters.AddWithValue("@i_cSequence_ChgFlg", 'T');
                trialBalanceCommand.Parameters.AddWithValue("@i_iVendorTypeIntID", taxVendorIntId);
                trialBalanceCommand.Parameters.AddWithValue("@i_cVendorTypeIntID_ChgFlg", 'T');
                trialBalanceCommand.ExecuteNonQuery();
            }
        }

        internal static void UpdateGroupingListTaxYear(int groupingListIntId, int iYear, long trialBalanceIntId,
            SqlConnection trialBalanceConnection)
        {
            string strSQL;

            using (var trialBalanceCommand = trialBalanceConnection.CreateCommand())
            {
                strSQL = "EXEC USP_TB_Bin_GroupingListUpd  " +
                         "@i_iTrialBalanceIntID = " + trialBalanceIntId +
                         ",@i_iGroupingListIntID = " + groupingListIntId +
                         ",@i_iCreationIntYear = " + iYear +
                         ",@i_cCreationIntYear_ChgFlg = 'T'";
                trialBalanceCommand.CommandType = CommandType.StoredProcedure;
                trialBalanceCommand.CommandText = "USP_TB_Bin_GroupingListUpd";
                trialBalanceCommand.Parameters.AddWithValue("@i_iTrialBalanceIntID", trialBalanceIntId);
                trialBalanceCommand.Parameters.AddWithValue("@i_iGroupingListIntID", groupingListIntId);
                trialBalanceCommand.Parameters.AddWithValue("@i_iCreationIntYear", iYear);
                trialBalanceCommand.Parameters.AddWithValue("@i_cCreationIntYear_ChgFlg", 'T');
                trialBalanceCommand.ExecuteNonQuery();
            }
        }
    }
}
