/*
 * Inserts one Tab row for a given file room and binder. The handler gets a data context from the
 * injected factory and asks it for the binder's connection. It then runs a parameterised INSERT
 * inside a transaction, which is committed on success or rolled back and rethrown on any failure.
 * The server's GETUTCDATE supplies both timestamps, and Version, DBFlag and deleted start at 0.
 */
using System;
using Galdalin.CommonLibrary.Infrastructure;
using Galdalin.CommonLibrary.Infrastructure.Requests;

namespace Galdalin.Engagement.Data.Commands.Tab
{
    public class TabAddDataRequestHandler : IRequestHandler<TabAddDataRequest>
    {
        /// <summary>
        /// The factory is called once per Handle call, so each request gets its own context, and
        /// the using block disposes it.
        /// </summary>
        private readonly Func<ISqlDataContext> _dataContextFactory;

        public TabAddDataRequestHandler(Func<ISqlDataContext> dataContextFactory)
        {
            _dataContextFactory = dataContextFactory;
        }

        public RequestResult Handle(object request)
        {
            // The as cast turns any object that is not a TabAddDataRequest into null, and that
            // null goes to the typed overload.
            return Handle(request as TabAddDataRequest);
        }

        public RequestResult Handle(TabAddDataRequest request)
        {
            using (var context = _dataContextFactory())
            {
                var connection = context.GetBinConnection(request.FileRoomGuid, request.BinderGuid);
                // Without a connection no transaction can be started, so the request stops before
                // any SQL runs.
                if (connection == null)
                {
                    throw new Exception("unable to acquire db connection");
                }

                using (var transaction = connection.BeginTransaction())
                {
                    try
                    {
                        using (var command = connection.CreateCommand())
                        {
                            command.Transaction = transaction;
                            command.CommandText =
                                @"
INSERT INTO	Tab 
		( 
		Tab, 
		ParentTab, 
		BID, 
		Name, 
		LfrGuid, 
		TabIndex, 
		Version, 
		DBFlag, 
		deleted, 
		createdby, 
		createddt, 
		changedby, 
		lastchangeddate 
		)
VALUES 
		( 
		@tab, 
		@parenttab, 
		@bid, 
		@name, 
		@LfrGuid, 
		@tabindex, 
		0, 
		0, 
		0, 
		@createdby, 
		GETUTCDATE(), 
		@changedby, 
		GETUTCDATE() 
		)";
                            // Each identifier is converted through EntityGuid to a plain Guid
                            // before it is bound.
                            command.Parameters.AddWithValue("@LfrGuid", (Guid)(EntityGuid)request.FileRoomGuid);
                            command.Parameters.AddWithValue("@bid", (Guid)(EntityGuid)request.BinderGuid);
                            command.Parameters.AddWithValue("@parenttab", (Guid)(EntityGuid)request.ParentTabGuid);
                            command.Parameters.AddWithValue("@tab", (Guid)(EntityGuid)request.TabGuid);
                            command.Parameters.AddWithValue("@tabindex", request.Index);
                            command.Parameters.AddWithValue("@name", request.Name);
                            // The creator's Guid fills both createdby and changedby for the new
                            // row.
                            command.Parameters.AddWithValue("@createdby", (Guid)(EntityGuid)request.CreatedByGuid);
                            command.Parameters.AddWithValue("@changedby", (Guid)(EntityGuid)request.CreatedByGuid);

                            command.ExecuteNonQuery();
                        }

                        transaction.Commit();
                    }
                    catch (Exception)
                    {
                        // Rollback undoes the partial insert, and the bare throw passes the
                        // original exception and its stack trace to the caller.
                        transaction.Rollback();
                        throw;
                    }
                }
            }

            return RequestResult.Completed;
        }
    }
}
