/*
 * Removes the journal entries of one trial balance. The typed Handle looks up the trial balance's
 * integer id and bin id in the admin database, choosing the central or local admin database from
 * the data context. It then gets the bin's database name from the bin queries. Next it deletes
 * that trial balance's rows from JournalEntryDetail, JournalEntryHeader and WriteUpJournalEntry in
 * the bin database. Last, it calls that database's USP_TB_Bin_BalanceDelJournalEntries procedure
 * with the same id. The lookup, all the deletes and the procedure call run in sequence on a single
 * admin connection inside one data context.
 */
using PostSharp.Aspects;
using PostSharp.Reflection;
using Galdalin.CommonLibrary.Infrastructure;
using Galdalin.CommonLibrary.Infrastructure.Requests;
using Galdalin.Engagement.Data.DataModels.WmAdmin;
using Galdalin.Engagement.Data.Queries.WmAdmin;
using Galdalin.Engagement.Data.Queries.WmAdmin.impl;
using Galdalin.Engagement.Infrastructure.Guids;
using System;
using System.Data;
using System.Data.SqlClient;
using System.Runtime.CompilerServices;
using Galdalin.CommonLibrary.Infrastructure.ApplicationFramework;
using Galdalin.CommonLibrary.Infrastructure.EventSourcing;
using Galdalin.CommonLibrary.Infrastructure.Cache;
using Galdalin.CommonLibrary.Infrastructure.OData;
using Galdalin.CommonLibrary.Infrastructure.Subscriptions;
using Galdalin.CommonLibrary.Infrastructure.Summary;
using Galdalin.CommonLibrary.Infrastructure.Sql;
using FastMember;
using Galdalin.CommonLibrary.Data;

namespace Galdalin.Engagement.Data.Commands.Binder
{
    /// <summary>
    ///    DataRequest Model for RemoveJournalEntriesDataRequest
    /// </summary>
    public class RemoveJournalEntriesDataRequest
    {
        /// <summary>
        /// Identifies the trial balance whose journal entries are removed; it is the handler's only
        /// input.
        /// </summary>
        private TrialBalanceGuid _trialBalanceGuid;
        public TrialBalanceGuid TrialBalanceGuid
        {
            get { return _trialBalanceGuid; }
            set { _trialBalanceGuid = value; }
        }
    }

    /// <summary>
    ///     Handles RemoveJournalEntriesDataRequest
    /// </summary>
    public class RemoveJournalEntriesDataRequestHandler : IRequestHandler<RemoveJournalEntriesDataRequest>
    {
        // Function that returns our DataContext
        private readonly Func<ISqlDataContext> _dataContextFactory;
        /// <summary>
        /// Resolves a bin id into the data model whose BinDbName names the bin's database.
        /// </summary>
        private readonly ITBbinDataQueries _tbBinDataQueries;

        /// <summary>
        ///     Initialize the RemoveJournalEntriesDataRequestHandler with the data context factory
        /// </summary>
        /// <param name="dataContextFactory"></param>
        public RemoveJournalEntriesDataRequestHandler(Func<ISqlDataContext> dataContextFactory)
        {
            _dataContextFactory = dataContextFactory;
            // The bin lookups go through DataContext.Instance, not through the injected factory
            // that supplies the connection for the deletes.
            _tbBinDataQueries = new TBbinDataQueries(() => DataContext.Instance);
        }

        /// <summary>
        ///     Publishes a RequestInstance request, your repositories should subscribe to this IRequest in order to execute data retrieval
        /// </summary>
        /// <param name="request"> Should be an instance of  RemoveJournalEntriesDataRequest </param>
        /// <returns> RequestResult enum value indicating the execution result </returns>
        public RequestResult Handle(object request)
        {
            // A request of the wrong type becomes null here and is rejected by the typed
            // overload's null check.
            return Handle(request as RemoveJournalEntriesDataRequest);
        }

        /// <summary>
        ///     Publishes a RequestInstance request, your repositories should subscribe to this IRequest in order to execute data retrieval
        /// </summary>
        /// <param name="dataRequest"> Should be an instance of  RemoveJournalEntriesDataRequest </param>
        /// <returns> RequestResult enum value indicating the execution result </returns>
        public RequestResult Handle(RemoveJournalEntriesDataRequest dataRequest)
        {
            if (dataRequest == null)
            {
                // Throws when the model is missing, before any data context or connection is
                // opened.
                throw new NullReferenceException("RemoveJournalEntriesDataRequest Model was null");
            }

            using (var dataContext = _dataContextFactory())
            {
                var conn = dataContext.GetAdminConnection();
                // A null connection stops the handler before any SQL runs, so no partial delete
                // can occur at this point.
                if (conn == null)
                    throw new Exception("unable to acquire db connection");

                // The admin database name comes from a fixed pair of literals chosen by IsCentral,
                // and it is the only text spliced into the lookup query.
                var adminDBName = dataContext.IsCentral ? "TB_CentralAdmin" : "TB_LocalAdmin";
                long iTrialBalanceIntId = 0;
                // These defaults of 0 stay in place when the lookup finds no row, and they feed
                // GetBin and every statement below.
                int iBinId = 0;

                using (SqlCommand selectCmd = conn.CreateCommand())
                {
                    // The '..' form names a database and uses its default schema, so the admin
                    // database picked above decides where TrialBalance is read.
                    String query1 = "SELECT TrialBalanceIntID, BinIntID FROM [" + adminDBName + "]..TrialBalance WHERE TrialBalanceGuid = @TrialBalanceGuid";
                    selectCmd.CommandText = query1;
                    selectCmd.Parameters.AddWithValue("@TrialBalanceGuid", dataRequest.TrialBalanceGuid.ToString());

                    using (SqlDataReader reader = selectCmd.ExecuteReader())
                    {
                        // Each row read overwrites both ids, so with more than one match the last
                        // row's values are used.
                        while (reader.Read())
                        {
                            iTrialBalanceIntId = reader.GetLong("TrialBalanceIntID");
                            iBinId = reader.GetInt("BinIntId");
                        }
                    }
                }

                TBbinDataModel tbBnin = _tbBinDataQueries.GetBin(iBinId);
                // The escaped name is spliced into three DELETE statements and into the procedure
                // name below.
                var binDbName = EscapeIdentifier(tbBnin.BinDbName);

                // clear JournalEntryDetail
                using (SqlCommand deleteCmd1 = conn.CreateCommand())
                {
                    String query1 = "DELETE FROM [" + binDbName + "]..[JournalEntryDetail] WHERE trialbalanceIntID = @iTrialBalanceIntId";
                    deleteCmd1.CommandText = query1;
                    // The long id is passed as text, and SQL Server compares it against the
                    // trialbalanceIntID column.
                    deleteCmd1.Parameters.AddWithValue("@iTrialBalanceIntId", iTrialBalanceIntId.ToString());
                    deleteCmd1.ExecuteNonQuery();
                }

                // clear JournalEntryHeader
                using (SqlCommand deleteCmd2 = conn.CreateCommand())
                {
                    String query2 = "DELETE FROM [" + binDbName + "]..[JournalEntryHeader] WHERE trialbalanceIntID = @iTrialBalanceIntId";
                    deleteCmd2.CommandText = query2;
                    deleteCmd2.Parameters.AddWithValue("@iTrialBalanceIntId", iTrialBalanceIntId.ToString());
                    deleteCmd2.ExecuteNonQuery();
                }

                // clear WriteUpJournalEntry
                using (SqlCommand deleteCmd3 = conn.CreateCommand())
                {
                    String query3 = "DELETE FROM [" + binDbName + "]..[WriteUpJournalEntry] WHERE trialbalanceIntID = @iTrialBalanceIntId";
                    deleteCmd3.CommandText = query3;
                    deleteCmd3.Parameters.AddWithValue("@iTrialBalanceIntId", iTrialBalanceIntId.ToString());
                    deleteCmd3.ExecuteNonQuery();
                }

                // Update the consolidated balance table
                using (SqlCommand deleteCmd4 = new SqlCommand("[" + binDbName + "]..USP_TB_Bin_BalanceDelJournalEntries", conn))
                {
                    deleteCmd4.CommandType = CommandType.StoredProcedure;
                    // Receives the same trial balance id as the three deletes.
                    deleteCmd4.Parameters.AddWithValue("@i_iTrialBalanceIntId", iTrialBalanceIntId.ToString());
                    deleteCmd4.ExecuteNonQuery();
                }

                // Reaching this point means all four commands finished; a failure in any of them
                // throws out of Handle instead of returning a result.
                return RequestResult.Completed;
            }
        }

        /// <summary>
        /// Doubles ']' to fit a name inside bracket quoting; for example "TB]Bin" becomes
        /// "TB]]Bin", and null is returned unchanged.
        /// </summary>
        private static string EscapeIdentifier(string name)
        {
            return name == null ? null : name.Replace("]", "]]");
        }
    }
}
