namespace Galdalin.TrialBalance.BL.TaxGroupingUpdate.Data
{
    using System.Data.OleDb;
    using PostSharp.Patterns.Diagnostics;

    /// <summary>
    /// Rewrites account class ids in the AOPTX database clone: the AccClass table (see
    /// AoptxCloneMdbQueries) and the AccClassID column of a tax table. Runs on the caller's open
    /// connection. OleDb binds the question marks by position, so the parameters are added in
    /// the order of the placeholders.
    /// </summary>
    class AoptxCloneMdbCommands
    {
        [Log]
        internal static void UpdateAccountClassUidByAbbrev(OleDbConnection aoptxCloneMdbConnection, int accountClassUid, string abbrev)
        {
            using (OleDbCommand cmd = aoptxCloneMdbConnection.CreateCommand())
            {
                cmd.CommandText = "UPDATE AccClass SET UID = ? WHERE Abbrev = ?";
                cmd.Parameters.AddWithValue("@UID", accountClassUid);
                cmd.Parameters.AddWithValue("@Abbrev", abbrev);
                cmd.ExecuteNonQuery();
            }
        }

        /// <summary>
        /// The table name is joined into the text, bracketed, since OleDb parameters cannot stand
        /// in for a table name; it comes from AoptxTableNameHelper.
        /// </summary>
        [Log]
        internal static void UpdateAccountClassIntIdInTaxTable(OleDbConnection aoptxCloneMdbConnection, int newAccountClassIntId, int oldAccountClassIntId, string taxTableName)
        {
            using (OleDbCommand cmd = aoptxCloneMdbConnection.CreateCommand())
            {
                cmd.CommandText = "UPDATE [" + taxTableName.Replace("]", "]]") + "] SET AccClassID = ? WHERE AccClassID = ?";
                cmd.Parameters.AddWithValue("@NewAccClassID", newAccountClassIntId);
                cmd.Parameters.AddWithValue("@OldAccClassID", oldAccountClassIntId);
                cmd.ExecuteNonQuery();
            }
        }
    }
}
