/*
 * Adds one note to a tab inside a binder's own database. Handle(object) picks the single-request
 * overload for a TabNoteAddDataRequest; any other object goes to a list overload as a list of
 * requests. The single overload opens a context, gets the binder's connection, and runs one INSERT
 * inside a transaction. It commits on success, and on failure it rolls back and rethrows.
 */
using System;
using System.Data.SqlClient;
using Common.Core;
using Galdalin.CommonLibrary.Infrastructure;
using Galdalin.CommonLibrary.Infrastructure.Requests;

namespace Galdalin.Engagement.Data.Commands.Tab
{
    public class TabNoteAddDataRequestHandler : IRequestHandler<TabNoteAddDataRequest>
    {
        /// <summary>
        /// Called once per Handle call, so each insert gets its own context, which is disposed when
        /// the call ends.
        /// </summary>
        private readonly Func<ISqlDataContext> _dataContextFactory;

        public TabNoteAddDataRequestHandler(Func<ISqlDataContext> dataContextFactory) => _dataContextFactory = dataContextFactory;

        public RequestResult Handle(object request)
        {
            // If the object is not a TabNoteAddDataRequest, the `as` cast passes either the list
            // or null on to the list overload.
            return request is TabNoteAddDataRequest tabNoteAddDataRequest ? Handle(tabNoteAddDataRequest) : Handle(request as System.Collections.Generic.List<TabNoteAddDataRequest>);
        }

        public RequestResult Handle(TabNoteAddDataRequest request)
        {
            using (ISqlDataContext context = _dataContextFactory())
            {
                // The connection is chosen by file room and binder, so the note is written to that
                // binder's database.
                SqlConnection sqlConnection = context.GetBinConnection(request.FileRoomGuid, request.BinderGuid);
                if (sqlConnection == null) throw new Exception("unable to acquire db connection");

                // The INSERT is enlisted in this transaction, so a failure leaves no partial row
                // behind.
                using (SqlTransaction sqlt = sqlConnection.BeginTransaction())
                {
                    try
                    {
                        using (SqlCommand command = sqlConnection.CreateCommand())
                        {
                            command.Transaction = sqlt;
                            // Both timestamps come from the server clock in UTC, and version and
                            // dbflag start at 0 for a new note.
                            command.CommandText = @"
INSERT INTO	TabNote
        (
        tabnoteguid,
        Bid,
        LfrGuid,
        Tab,
        response,
        tabnotetypeid,
        subject,
        note,
        dtcreated,
        createdby,
        version,
        dbflag,
        location,
        lastchangeddate
        )
VALUES
        (
        @tabnoteguid,
        @bid,
        @lfrguid,
        @tab,
        @response,
        @tabnotetypeid,
        @subject,
        @note,
        GETUTCDATE(),
        @createdby,
        0,
        0,
        @location,
        GETUTCDATE()
        )";
                            // Each typed id is cast through EntityGuid to a plain Guid so that
                            // ADO.NET can bind it as a uniqueidentifier parameter.
                            command.Parameters.AddWithValue("@tabnoteguid", (Guid)(EntityGuid)request.NoteGuid);
                            command.Parameters.AddWithValue("@bid", (Guid)(EntityGuid)request.BinderGuid);
                            command.Parameters.AddWithValue("@lfrguid", (Guid)(EntityGuid)request.FileRoomGuid);
                            command.Parameters.AddWithValue("@tab", (Guid)(EntityGuid)request.TabGuid);
                            command.Parameters.AddWithValue("@response", (Guid)(EntityGuid)request.ResponseToNoteGuid);
                            command.Parameters.AddWithValue("@tabnotetypeid", request.TabNoteTypeId);
                            command.Parameters.AddWithValue("@subject", request.Subject);
                            command.Parameters.AddWithValue("@note", request.Note);
                            command.Parameters.AddWithValue("@createdby", (Guid)(EntityGuid)request.CreatedBy);
                            // LocationId is optional, so a request without a location
                            // stores a database null here.
                            command.Parameters.AddWithValue("@location", (object)request.LocationId ?? DBNull.Value);

                            command.ExecuteNonQuery();
                        }

                        sqlt.Commit();
                    }
                    catch (Exception)
                    {
                        // The exception is rethrown after the rollback, so the caller sees the
                        // failure instead of a result.
                        sqlt.Rollback();
                        throw;
                    }
                }
            }
            // Completed is returned only after a commit, because every failure leaves the method
            // by rethrowing.
            return RequestResult.Completed;
        }
    }
}
