/*
 * Wraps the stored procedures that insert, update and resequence account classes for one trial
 * balance. Each method runs on a connection the caller supplies, and that connection must already
 * be open for ExecuteNonQuery. Each method builds a command of stored procedure type, binds its
 * arguments with AddWithValue, runs ExecuteNonQuery and disposes the command. Nothing is returned,
 * and the class keeps no state between calls.
 */
namespace Galdalin.TrialBalance.BL.TaxGroupingUpdate.Data
{
    using System;
    using System.Data.SqlClient;
    using PostSharp.Patterns.Diagnostics;

    class SqlAccountClass
    {

        [Log]
        internal static void InsertAccountClass(string abbrev, string name, int iSequence, int iAccountTypeIntId, long trialBalanceIntId, SqlConnection trialBalanceConnection)
        {
            using (SqlCommand cmd = trialBalanceConnection.CreateCommand())
            {
                cmd.CommandType = System.Data.CommandType.StoredProcedure;
                cmd.CommandText = "USP_TB_BIN_AccountClassIns";
                cmd.Parameters.AddWithValue("@i_iTrialBalanceIntId", trialBalanceIntId);
                cmd.Parameters.AddWithValue("@i_sAbbreviation", abbrev);
                cmd.Parameters.AddWithValue("@i_sDescription", name);
                cmd.Parameters.AddWithValue("@i_iAccountTypeIntId", iAccountTypeIntId);
                cmd.Parameters.AddWithValue("@i_iSequence", iSequence);
                // AddWithValue leaves this parameter as an input with value 0, and the method
                // never reads back the new account class id.
                cmd.Parameters.AddWithValue("@o_iAccountClassIntID", 0);
                cmd.ExecuteNonQuery();
            }
        }

        [Log]
        internal static void ReSequenceAccountClass(SqlConnection trialBalanceConnection, long trialBalanceIntId)
        {
            string spName = "USP_TB_Bin_AccountClassResequence";

            // Only the trial balance id is passed, so the procedure is scoped to that one trial
            // balance.
            using (SqlCommand cmd = trialBalanceConnection.CreateCommand())
            {
                cmd.CommandType = System.Data.CommandType.StoredProcedure;
                cmd.CommandText = spName;
                // This is well above SqlCommand's 30-second default, and a run that passes it ends
                // in a SqlException.
                cmd.CommandTimeout = 600; // 10 minutes
                cmd.Parameters.AddWithValue("@i_iTrialBalanceIntID", trialBalanceIntId);
                cmd.ExecuteNonQuery();
            }
        }

        [Log]
        internal static void UpdateAccountClass(int accountClassIntId, string accountClassDescription, int accountTypeIntId, long trialBalanceIntId, SqlConnection trialBalanceConnection)
        {
            using (SqlCommand cmd = trialBalanceConnection.CreateCommand())
            {
                cmd.CommandType = System.Data.CommandType.StoredProcedure;
                cmd.CommandText = "USP_TB_Bin_AccountClassUpd";
                cmd.Parameters.AddWithValue("@i_iTrialBalanceIntID", trialBalanceIntId);
                cmd.Parameters.AddWithValue("@i_iAccountClassIntID", accountClassIntId);
                // Zero or negative ids send NULL instead of a number, so 0 becomes DBNull.Value
                // while 5 is sent as 5.
                if (accountTypeIntId > 0)
                {
                    cmd.Parameters.AddWithValue("@i_iAccountTypeIntID", accountTypeIntId);
                }
                else
                {
                    cmd.Parameters.AddWithValue("@i_iAccountTypeIntID", DBNull.Value);
                }
                // Both change flags are sent as 'T' on every call, so type and description are
                // flagged together even when the type is NULL.
                cmd.Parameters.AddWithValue("@i_cAccountTypeIntID_ChgFlg", 'T');
                cmd.Parameters.AddWithValue("@i_sDescription", accountClassDescription);
                cmd.Parameters.AddWithValue("@i_cDescription_ChgFlg", 'T');
                cmd.ExecuteNonQuery();
            }
        }
    }
}
