namespace Galdalin.TrialBalance.BL.TaxGroupingUpdate.Data
{
    using System;
    using System.Collections.Generic;
    using System.Data.OleDb;
    using Galdalin.TrialBalance.Data.DataModels.Aoptx;
    using PostSharp.Patterns.Diagnostics;

    /// <summary>
    /// Reads the account classes of the AOPTX database clone. The class table is the Access
    /// layout's AccClass (UID, Abbrev, Name, Type), as 071 reads it from a trial balance .mdb;
    /// the AOPTX tax tables refer to its UID through their AccClassID column. Runs on the
    /// caller's open connection.
    /// </summary>
    class AoptxCloneMdbQueries
    {
        [Log]
        internal static List<AoptxAccountClassDataModel> GetAccountClassesFromAoptx(OleDbConnection aoptxCloneMdbConnection)
        {
            var accountClasses = new List<AoptxAccountClassDataModel>();

            using (OleDbCommand cmd = aoptxCloneMdbConnection.CreateCommand())
            {
                cmd.CommandText = "SELECT UID, Abbrev, Name, Type FROM AccClass ORDER BY UID";

                using (OleDbDataReader reader = cmd.ExecuteReader())
                {
                    while (reader != null && reader.Read())
                    {
                        accountClasses.Add(new AoptxAccountClassDataModel
                        {
                            Uid = Convert.ToInt32(reader["UID"]),
                            Abbrev = Convert.ToString(reader["Abbrev"]),
                            Name = Convert.ToString(reader["Name"]),
                            Type = Convert.ToString(reader["Type"])
                        });
                    }
                }
            }

            return accountClasses;
        }

        /// <summary>
        /// An empty class table gives 0.
        /// </summary>
        [Log]
        internal static int GetMaxClassUid(OleDbConnection aoptxCloneMdbConnection)
        {
            using (OleDbCommand cmd = aoptxCloneMdbConnection.CreateCommand())
            {
                cmd.CommandText = "SELECT MAX(UID) FROM AccClass";
                object maxUid = cmd.ExecuteScalar();
                return maxUid == null || maxUid == DBNull.Value ? 0 : Convert.ToInt32(maxUid);
            }
        }
    }
}
