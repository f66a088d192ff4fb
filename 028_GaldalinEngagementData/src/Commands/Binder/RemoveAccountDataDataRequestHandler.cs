/*
 * Deletes the account balances of one trial balance. The typed Handle first reads the trial
 * balance's integer id and bin id from the TrialBalance table of the admin database. It then
 * resolves that bin to its own database name through the bin queries. Finally it deletes the
 * matching rows from ClientBalance, OtherBalance and CommonBalance in that database. Every SQL
 * command runs on the one admin connection taken from a single data context, and that context is
 * disposed when Handle returns or throws.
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
    ///    DataRequest Model for RemoveAccountDataDataRequest
    /// </summary>
    public class RemoveAccountDataDataRequest
    {
        /// <summary>
        /// The only value the handler reads; it is the key for finding the trial balance row in the
        /// admin database.
        /// </summary>
        private TrialBalanceGuid _trialBalanceGuid;
        public TrialBalanceGuid TrialBalanceGuid
        {
            get { return _trialBalanceGuid; }
            set { _trialBalanceGuid = value; }
        }
    }

    /// <summary>
    ///     Handles RemoveAccountDataDataRequest
    /// </summary>
    public class RemoveAccountDataDataRequestHandler : IRequestHandler<RemoveAccountDataDataRequest>
    {
        // Function that returns our DataContext
        private readonly Func<ISqlDataContext> _dataContextFactory;
        /// <summary>
        /// Maps an integer bin id to the bin's data model, which carries the name of the database
        /// that holds the balance tables.
        /// </summary>
        private readonly ITBbinDataQueries _tbBinDataQueries;

        /// <summary>
        ///     Initialize the RemoveAccountDataDataRequestHandler with the data context factory
        /// </summary>
        /// <param name="dataContextFactory"></param>
        public RemoveAccountDataDataRequestHandler(Func<ISqlDataContext> dataContextFactory)
        {
            _dataContextFactory = dataContextFactory;
            // The bin queries get their context from DataContext.Instance rather than from the
            // factory passed into this constructor.
            _tbBinDataQueries = new TBbinDataQueries(() => DataContext.Instance);
        }

        /// <summary>
        ///     Publishes a RequestInstance request, your repositories should subscribe to this IRequest in order to execute data retrieval
        /// </summary>
        /// <param name="request"> Should be an instance of  RemoveAccountDataDataRequest </param>
        /// <returns> RequestResult enum value indicating the execution result </returns>
        public RequestResult Handle(object request)
        {
            // The as-cast turns an object of any other type into null, so it ends at the null
            // check in the typed overload rather than at a cast error.
            return Handle(request as RemoveAccountDataDataRequest);
        }

        /// <summary>
        ///     Publishes a RequestInstance request, your repositories should subscribe to this IRequest in order to execute data retrieval
        /// </summary>
        /// <param name="dataRequest"> Should be an instance of  RemoveAccountDataDataRequest </param>
        /// <returns> RequestResult enum value indicating the execution result </returns>
        public RequestResult Handle(RemoveAccountDataDataRequest dataRequest)
        {
            if (dataRequest == null)
            {
                // Thrown explicitly rather than left to the first member access, so the message
                // says which model was missing.
                throw new NullReferenceException("RemoveChartOfAccountsDataRequest Model was null");
            }

            using (var dataContext = _dataContextFactory())
            {
                var conn = dataContext.GetAdminConnection();
                if (conn == null)
                    throw new Exception("unable to acquire db connection");

                // Chooses the admin database that the lookup reads: a central context reads
                // TB_CentralAdmin, anything else reads TB_LocalAdmin.
                var adminDBName = dataContext.IsCentral ? "TB_CentralAdmin" : "TB_LocalAdmin";
                // Both ids stay 0 when no TrialBalance row matches, and those zeros are then
                // passed to the bin lookup and to the deletes.
                long iTrialBalanceIntId = 0;
                int iBinId = 0;

                using (SqlCommand selectCmd = conn.CreateCommand())
                {
                    // Only a fixed database name is spliced into the text; the GUID goes in as a
                    // parameter, sent as its string form.
                    String query1 = "SELECT TrialBalanceIntID, BinIntID FROM [" + adminDBName + "]..TrialBalance WHERE TrialBalanceGuid = @TrialBalanceGuid";
                    selectCmd.CommandText = query1;
                    selectCmd.Parameters.AddWithValue("@TrialBalanceGuid", dataRequest.TrialBalanceGuid.ToString());

                    using (SqlDataReader reader = selectCmd.ExecuteReader())
                    {
                        // If several rows matched, each pass overwrites the ids, so the values
                        // from the last row read are the ones kept.
                        while (reader.Read())
                        {
                            iTrialBalanceIntId = reader.GetLong("TrialBalanceIntID");
                            iBinId = reader.GetInt("BinIntId");
                        }
                    }
                }

                TBbinDataModel tbBnin = _tbBinDataQueries.GetBin(iBinId);
                // The bin's database name is spliced into the DELETE statements, so any ']' in it
                // is doubled first to keep it inside the brackets.
                var binDbName = EscapeIdentifier(tbBnin.BinDbName);

                // The three deletes share one pattern: a table in the bin database, filtered on
                // trialbalanceIntID, with the id passed as its decimal string.
                using (SqlCommand deleteCmd1 = conn.CreateCommand())
                {
                    String query1 = "DELETE [" + binDbName + "]..ClientBalance WHERE trialbalanceIntID = @iTrialBalanceIntId";
                    deleteCmd1.CommandText = query1;
                    deleteCmd1.Parameters.AddWithValue("@iTrialBalanceIntId", iTrialBalanceIntId.ToString());
                    deleteCmd1.ExecuteNonQuery();
                }

                using (SqlCommand deleteCmd2 = conn.CreateCommand())
                {
                    String query2 = "DELETE [" + binDbName + "]..OtherBalance WHERE trialbalanceIntID = @iTrialBalanceIntId";
                    deleteCmd2.CommandText = query2;
                    deleteCmd2.Parameters.AddWithValue("@iTrialBalanceIntId", iTrialBalanceIntId.ToString());
                    deleteCmd2.ExecuteNonQuery();
                }

                using (SqlCommand deleteCmd3 = conn.CreateCommand())
                {
                    String query3 = "DELETE [" + binDbName + "]..CommonBalance WHERE trialbalanceIntID = @iTrialBalanceIntId";
                    deleteCmd3.CommandText = query3;
                    deleteCmd3.Parameters.AddWithValue("@iTrialBalanceIntId", iTrialBalanceIntId.ToString());
                    deleteCmd3.ExecuteNonQuery();
                }

                // Completed is reached only after all three deletes have run; an exception from
                // any command propagates out of Handle instead.
                return RequestResult.Completed;
            }
        }

        /// <summary>
        /// Doubles each ']' so the name can sit inside [ ] in T-SQL; for example "Bin]1" becomes
        /// "Bin]]1", and null comes back as null.
        /// </summary>
        private static string EscapeIdentifier(string name)
        {
            return name == null ? null : name.Replace("]", "]]");
        }
    }
}
