/*
 * Reads and writes binder records in a SQL Server admin database, local or central, using the
 * connection and transaction that SqlDataAccessLayer supplies. A new binder row takes its bin from
 * the ActiveBinIntID of BinConfiguration. A binder's bin database name comes from a stored
 * procedure and is memoized per instance, and deleting a binder drops its memo entry.
 * GetBinDalByDatabaseName turns that name into a bin-level layer on the same computer.
 */
using System;
using System.Collections.Generic;
using Galdalin.CommonLibrary.Infrastructure.Logging;
using Galdalin.CommonLibrary.Infrastructure.Sync.DataAccessLayer;
using Galdalin.CommonLibrary.Infrastructure.Sync.Pattern;
using System.Data.SqlClient;
using System.Data;
using Galdalin.CommonLibrary.Infrastructure.Sync;

namespace Galdalin.KnowledgeCoach.Sync.DataAccessLayer
{
    internal class SqlKcAdminDataAccessLayer : SqlDataAccessLayer, IKcAdminDataAccessLayer
    {
        /// <summary>
        /// Maps a binder guid to its bin database name. Only non-empty lookup results are stored,
        /// and entries are removed when their binder is deleted.
        /// </summary>
        readonly Dictionary<Guid, string> _binderBinDatabaseNameCache;

        public SqlKcAdminDataAccessLayer(string computerName, bool isLocalOrCentral)
        {
            _binderBinDatabaseNameCache = new Dictionary<Guid, string>();
            ComputerName = computerName;
            // True selects the local admin database and false the central one.
            DatabaseName = isLocalOrCentral ? "KC_LocalAdmin" : "KC_CentralAdmin";
            ConnectionString = GetConnectionString(false);
        }

        #region implementation of IKcAdminDataAccessLayer


        protected override string VersionCompatibilityKey
        {
            get { return "Kc_Admin_Sync"; }
        }

        public void CreateBinderAdminRecord(Guid binder)
        {
            // INSERT ... SELECT writes one Binder row per BinConfiguration row, each with that
            // row's ActiveBinIntID. If BinConfiguration is empty, nothing is inserted and no error
            // is raised.
            using (var cmd = new SqlCommand("INSERT INTO Binder (KCBinderGuid, BinIntID, CreatedDtTm, LastUpdatedDtTm) " +
                                            "SELECT @1, ActiveBinIntID, GETUTCDATE(), GETUTCDATE() FROM BinConfiguration", Connection, Transaction))
            {
                cmd.Parameters.AddWithValue("@1", binder);
                cmd.ExecuteNonQuery();
            }
        }

        public void DeleteBinderAdminRecord(Guid binder)
        {
            // The memo entry is removed first, so a later lookup for this guid queries again
            // instead of returning the name of a deleted binder.
            if (_binderBinDatabaseNameCache.ContainsKey(binder))
                _binderBinDatabaseNameCache.Remove(binder);

            using (var cmd = new SqlCommand("DELETE Binder WHERE KCBinderGuid = @1", Connection, Transaction))
            {
                cmd.Parameters.AddWithValue("@1", binder);
                cmd.ExecuteNonQuery();
            }
        }

        public string GetBinDatabaseNameForBinder(Guid binder)
        {
            // The empty guid returns an empty string without a round trip to the server.
            if (binder == Guid.Empty)
                return string.Empty;

            if (_binderBinDatabaseNameCache.ContainsKey(binder))
                return _binderBinDatabaseNameCache[binder];

            using (var cmd = new SqlCommand("dbo.USP_KC_Admin_GetBinDBNameByBinderGuid", Connection, Transaction))
            {
                cmd.CommandType = CommandType.StoredProcedure;
                cmd.Parameters.AddWithValue("@i_uKCBinderGuid", binder);
                var sqlParameterOut = cmd.Parameters.Add("@o_sDatabaseName", SqlDbType.Char, 100);
                sqlParameterOut.Direction = ParameterDirection.Output;

                cmd.ExecuteNonQuery();

                // A NULL output arrives as DBNull, whose ToString is empty. Such a result is
                // returned as empty and not memoized, so the next call queries again.
                var value = sqlParameterOut.Value.ToString();
                if (!string.IsNullOrEmpty(value))
                    _binderBinDatabaseNameCache.Add(binder, value);

                return value;
            }
        }

        public IKcBinDataAccessLayer GetBinDalByDatabaseName(string databaseName)
        {
            return new SqlKcBinDataAccessLayer(ComputerName, databaseName);
        }

        bool IKcAdminDataAccessLayer.CheckMinimumVersionsForSync(out string errorMessage)
        {
            return CheckMinimumVersionsForSync(out errorMessage);
        }


        #endregion
    }
}
