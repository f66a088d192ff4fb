/*
 * Writes workpaper notes into the DocNote table. One path inserts a single note with a
 * parameterised command inside a transaction. The other path writes notes in bulk with
 * SqlBulkCopy. The bulk path uses the first note's file room and binder to pick one connection for
 * every note, and reads DocNote's column schema into a DataTable once. It then writes notes level
 * by level: first notes with an empty Response, then replies to the notes of the previous level,
 * recursing until a level adds nothing. The same DataTable is cleared and refilled for each level.
 */
using Galdalin.CommonLibrary.Data.SqlClient;
using Galdalin.CommonLibrary.Infrastructure;
using Galdalin.CommonLibrary.Infrastructure.Requests;
using Galdalin.Engagement.Data;
using Galdalin.Engagement.Infrastructure.Guids;
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Linq;

namespace Galdalin.Engagement.Data.Commands.Workpaper
{
    public class BulkWorkpaperNoteAddDataRequestHandler : IRequestHandler<BulkWorkpaperNoteAddDataRequest>
    {
        private readonly Func<ISqlDataContext> _dataContextFactory;

        public BulkWorkpaperNoteAddDataRequestHandler(Func<ISqlDataContext> dataContextFactory)
        {
            _dataContextFactory = dataContextFactory;
        }

        public RequestResult Handle(object request)
        {
            // The untyped entry point always dispatches to the bulk overload, never to the
            // single-note overload.
            return Handle(request as BulkWorkpaperNoteAddDataRequest);
        }
        /// <summary>
        /// Inserts one note using server-side GETUTCDATE timestamps. Version, dbflag and location
        /// are fixed at zero in this path.
        /// </summary>
        public RequestResult Handle(WorkpaperNoteAddDataRequest request)
        {
            using (var dbContext = _dataContextFactory())
            {
                var conn = dbContext.GetBinConnection(request.FileRoomGuid, request.BinderGuid);

                if (conn == null)
                {
                    throw new Exception("unable to acquire db connection");
                }

                SqlTransaction transaction = null;

                // Commit is reached only if ExecuteNonQuery succeeds. Otherwise the insert is
                // rolled back before the exception leaves the method.
                using (transaction = conn.BeginTransaction())
                {
                    try
                    {
                        using (var command = conn.CreateCommand())
                        {
                            // SqlClient refuses to execute a command on a connection with a
                            // pending local transaction unless the command is enlisted in it.
                            command.Transaction = transaction;

                            command.CommandText = @"
INSERT INTO	DocNote 
		( 
		  docnoteguid,
          bid,
          LfrGuid,
          did,
          response,
          docnotetypeid,
          subject,
          note,
          dtcreated,
          createdby,
          dtcleared,
          clearedby,
          version,
          dbflag,
          location,
          lastchangeddate
		)
VALUES 
		( 
		@docnoteGuid, 
		@bid, 
        @LfrGuid, 
		@docGuid, 
		@response, 
		@docnoteType, 
        @subject,
        @note,
        GETUTCDATE(),
        @createdby, 
		GETUTCDATE(),
        @cleareddby,
		0, 
		0, 
		0, 
		GETUTCDATE() 
		)";

                            command.Parameters.AddWithValue("@LfrGuid", (Guid)(EntityGuid)request.FileRoomGuid);
                            command.Parameters.AddWithValue("@bid", (Guid)(EntityGuid)request.BinderGuid);
                            command.Parameters.AddWithValue("@docGuid", (Guid)(EntityGuid)request.WorkpaperGuid);
                            command.Parameters.AddWithValue("@docnoteGuid", (Guid)(EntityGuid)request.WorkpaperNoteGuid);
                            command.Parameters.AddWithValue("@response", request.Response);
                            command.Parameters.AddWithValue("@docnoteType", request.DocNoteType);
                            command.Parameters.AddWithValue("@subject", request.Subject);
                            command.Parameters.AddWithValue("@note", request.Notes);
                            command.Parameters.AddWithValue("@createdby", (Guid)(EntityGuid)request.CreatedByGuid);
                            command.Parameters.AddWithValue("@cleareddby", (Guid)(EntityGuid)request.ClearedByGuid);

                            command.ExecuteNonQuery();
                        }

                        transaction.Commit();
                    }
                    catch (Exception)
                    {
                        transaction.Rollback();
                        // A bare throw rethrows the original exception with its stack trace
                        // intact.
                        throw;
                    }
                }

            }

            return RequestResult.Completed;
        }
        public RequestResult Handle(BulkWorkpaperNoteAddDataRequest request)
        {
            using (var dbContext = _dataContextFactory())
            {
                // A null or empty list skips all database work and still returns Completed.
                if (request.WorkpaperNotesDataList!=null && request.WorkpaperNotesDataList.Count>0)
                {
                    // Every note goes through the connection chosen by the first note's file room
                    // and binder, even a note that names a different binder.
                    var connection = dbContext.GetBinConnection(request.WorkpaperNotesDataList[0].FileRoomGuid, request.WorkpaperNotesDataList[0].BinderGuid);
                    DataTable bulkNoteDt = GetSchema("DocNote", connection);

                    try
                    {
                        // Notes with an empty Response are top level and are written first. The
                        // rest are grouped by the note they reply to: for example, two replies to
                        // note A become one entry A -> [r1, r2].
                        var parentNotes = request.WorkpaperNotesDataList.Where(n => n.Response == Guid.Empty).ToList();

                        var notesDataList = request.WorkpaperNotesDataList.Where(n => n.Response != Guid.Empty)
                                                                          .GroupBy(x => x.Response)
                                                                          .ToDictionary(d => d.Key, d => d.ToList());

                        CopyNotes(bulkNoteDt, connection, parentNotes);

                        // look for child notes
                        CreateNestedNotes(bulkNoteDt, connection, notesDataList, parentNotes.Select(n => n.WorkpaperNoteGuid).ToList());
                    }
                    catch (Exception ex)
                    {
                        throw ex;
                    }
                }
            }
            return RequestResult.Completed;
        }

        /// <summary>
        /// Writes one reply level per call. Each group whose parent Guid is in workpaperNoteGuids
        /// is bulk copied, and its note Guids become the parents for the next call. Example: A is
        /// top level, B replies to A and C replies to B. The first call writes B, the second writes
        /// C, and the third finds no matches and stops. A reply whose parent never appears at any
        /// level is never written.
        /// </summary>
        private void CreateNestedNotes(DataTable bulkNoteDt, SqlConnection connection, Dictionary<Guid, List<WorkpaperNoteAddDataRequest>> notesDataList, List<WorkpaperNoteGuid> workpaperNoteGuids)
        {
            if (notesDataList != null)
            {
                var childNotesGuids = new List<WorkpaperNoteGuid>();
                notesDataList.Where(d => workpaperNoteGuids.Contains((WorkpaperNoteGuid)d.Key))
                             .ToList()
                             .ForEach(pair =>
                                      {
                                          CopyNotes(bulkNoteDt, connection, pair.Value);

                                          childNotesGuids.AddRange(pair.Value.Select(i => i.WorkpaperNoteGuid));
                                      });

                if (childNotesGuids != null && childNotesGuids.Any())
                {
                    CreateNestedNotes(bulkNoteDt, connection, notesDataList, childNotesGuids);
                }
            }
        }

        private void CopyNotes(DataTable bulkNoteDt, SqlConnection connection, List<WorkpaperNoteAddDataRequest> workpaperNoteAddDataRequests)
        {
            // The shared table is cleared first, so each call copies only its own batch and not
            // rows from earlier levels.
            bulkNoteDt.Rows.Clear();

            foreach (var parentNote in workpaperNoteAddDataRequests)
            {
                var row = bulkNoteDt.NewRow();

                row["docnoteGuid"] = parentNote.WorkpaperNoteGuid.ToString();
                row["bid"] = parentNote.BinderGuid.ToString();
                row["LfrGuid"] = parentNote.FileRoomGuid.ToString();
                row["did"] = parentNote.WorkpaperGuid.ToString();
                row["response"] = parentNote.Response.ToString();
                // DocNoteType is narrowed to a 16-bit integer for docnotetypeid. Version and
                // dbflag get fixed zeros.
                row["docnoteTypeid"] = Convert.ToInt16(parentNote.DocNoteType);
                row["subject"] = parentNote.Subject;
                row["note"] = parentNote.Notes;
                // These timestamps come from the client clock in UTC, unlike the single-note path,
                // which uses the server's GETUTCDATE.
                row["dtcreated"] = DateTime.UtcNow;
                row["createdby"] = parentNote.CreatedByGuid.ToString();
                row["dtcleared"] = DateTime.UtcNow;
                row["clearedby"] = parentNote.ClearedByGuid.ToString();
                row["version"] = Convert.ToDouble(0);
                row["dbflag"] = Convert.ToInt16(0);
                row["location"] = parentNote.Location.ToString();
                row["lastchangeddate"] = DateTime.UtcNow;

                bulkNoteDt.Rows.Add(row);
            }

            bulkNoteDt.AcceptChanges();

            // No transaction is passed to SqlBulkCopy, so each level commits on its own. A failure
            // at a later level leaves the earlier levels written. Columns map by ordinal, and they
            // line up because the table was built from DocNote itself.
            using (var bulkCopy = new SqlBulkCopy(connection))
            {
                bulkCopy.DestinationTableName = "DocNote";
                bulkCopy.WriteToServer(bulkNoteDt);
            }
        }

        public DataTable GetSchema(string tableName, SqlConnection connection)
        {
            // TOP 0 returns the full column set with no rows. QuoteIdentifier brackets the table
            // name before it is joined into the SQL.
            using (var command = new SqlCommand("SELECT TOP 0 * FROM " + new SqlCommandBuilder().QuoteIdentifier(tableName) + " (NOLOCK)", connection))
            {
                var dt = new DataTable(tableName);

                using (var sdr = command.ExecuteReader(CommandBehavior.KeyInfo))
                {
                    // Load builds the columns from the reader's schema, so CopyNotes fills rows
                    // with DocNote's own column names and types.
                    dt.Load(sdr);

                    return dt;
                }
            }
        }
    }
}
