using PostSharp.Aspects;
using PostSharp.Reflection;
using Galdalin.CommonLibrary.Infrastructure;
using Galdalin.CommonLibrary.Infrastructure.Requests;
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

namespace Galdalin.Engagement.Data.Commands.Binder
{
    /// <summary>
    ///    DataRequest Model for InsertTrialBalanceDataRequest
    /// </summary>
    public class InsertTrialBalanceDataRequest
    {
        private BinderGuid _bid;
        private FileRoomGuid _lfrGuid; 
        private WorkpaperGuid _did;
        private TrialBalanceGuid _trialBalanceGuid; 

        /// <summary>
        ///     Gets or sets the Binder Guid 
        /// </summary>
        public BinderGuid BinderId
        {
            get { return _bid; }
            set { _bid = value; }
        }

        /// <summary>
        ///     Gets or sets the Lfr Guid 
        /// </summary>
        public FileRoomGuid LfrGuid
        {
            get { return _lfrGuid; }
            set { _lfrGuid = value; }
        }

        /// <summary>
        ///     Gets or sets the Workpaper Guid 
        /// </summary>
        public WorkpaperGuid WorkpaperId
        {
            get { return _did; }
            set { _did = value; }
        }

        /// <summary>
        ///     Gets or sets the Trial Balance Guid 
        /// </summary>
        public TrialBalanceGuid TrialBalanceGuid
        {
            get { return _trialBalanceGuid; }
            set { _trialBalanceGuid = value; }
        }
    }

    /// <summary>
    ///     Handles InsertTrialBalanceDataRequest
    /// </summary>
    public class InsertTrialBalanceDataRequestHandler : IRequestHandler<InsertTrialBalanceDataRequest>
    {
        // Function that returns our DataContext
        private readonly Func<ISqlDataContext> _dataContextFactory;

        /// <summary>
        ///     Initialize the InsertTrialBalanceDataRequestHandler with the data context factory
        /// </summary>
        /// <param name="dataContextFactory"></param>
        public InsertTrialBalanceDataRequestHandler(Func<ISqlDataContext> dataContextFactory)
        {
            _dataContextFactory = dataContextFactory;
        }

        /// <summary>
        ///     Publishes a RequestInstance request, your repositories should subscribe to this IRequest in order to execute data retrieval
        /// </summary>
        /// <param name="request"> Should be an instance of  InsertTrialBalanceDataRequest</param>
        /// <returns> RequestResult enum value indicating the execution result </returns>
        public RequestResult Handle(object request)
        {
            // A request of the wrong type becomes null here, and the typed overload does not check
            // for null, so it fails on the first property access with NullReferenceException.
            return Handle(request as InsertTrialBalanceDataRequest);
        }

        /// <summary>
        ///     Publishes a RequestInstance request, your repositories should subscribe to this IRequest in order to execute data retrieval
        /// </summary>
        /// <param name="request"> Should be an instance of  InsertTrialBalanceDataRequest </param>
        /// <returns> RequestResult enum value indicating the execution result </returns>
        public RequestResult Handle(InsertTrialBalanceDataRequest request)
        {
            // Allocate a datacontext which can be reused in the operation
            using (var dataContext = _dataContextFactory())
            {
                // The connection is for the binder's own database, found from the file room and
                // binder ids, not the admin database, so the row lands in that binder's
                // TrialBalance table.
                var binConnection = dataContext.GetBinConnection(request.LfrGuid, request.BinderId);
                using (var insertCmd = binConnection.CreateCommand())
                {
                    // Plain insert with no existence check; a second call with the same ids adds a
                    // duplicate row unless the table's keys reject it, in which case
                    // ExecuteNonQuery throws SqlException.
                    insertCmd.CommandText = @"
INSERT INTO dbo.TrialBalance (Bid, LfrGuid, Did, TrialBalanceGuid) 
VALUES(@Bid, @LfrGuid, @Did, @TrialBalanceGuid)";

                    // Each typed id is cast to Guid so the parameters go as uniqueidentifier
                    // values, matching the order of the columns in the statement.
                    insertCmd.Parameters.AddWithValue("@Bid", (Guid)request.BinderId);
                    insertCmd.Parameters.AddWithValue("@LfrGuid", (Guid)request.LfrGuid);
                    insertCmd.Parameters.AddWithValue("@Did", (Guid)request.WorkpaperId);
                    insertCmd.Parameters.AddWithValue("@TrialBalanceGuid", (Guid)request.TrialBalanceGuid);

                    insertCmd.ExecuteNonQuery();
                }
            }

            // Success is returned whenever no exception was thrown; the affected row count is not
            // checked.
            return RequestResult.Completed;
        }
    }
}
