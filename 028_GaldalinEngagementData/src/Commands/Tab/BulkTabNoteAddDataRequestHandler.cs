using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Linq;
using Galdalin.CommonLibrary.Infrastructure.Exceptions;
using Galdalin.CommonLibrary.Infrastructure.Requests;

namespace Galdalin.Engagement.Data.Commands.Tab
{
    /// <summary>
    /// Inserts a batch of notes onto one binder: top-level notes first, then replies one nesting
    /// level at a time, so a reply is written only after the note it answers.
    /// </summary>
    public class BulkTabNoteAddDataRequestHandler : IRequestHandler<BulkTabNoteAddDataRequest>, IRequestHandler
    {
        private readonly Func<ISqlDataContext> _dataContextFactory;

        public BulkTabNoteAddDataRequestHandler(Func<ISqlDataContext> dataContextFactory)
        {
            _dataContextFactory = dataContextFactory;
        }

        public RequestResult Handle(object request)
        {
            return Handle(request as BulkTabNoteAddDataRequest);
        }

        public RequestResult Handle(BulkTabNoteAddDataRequest request)
        {
            using (var unitOfWork = _dataContextFactory())
            {
                // The connection is chosen from the first note's file room and binder, so every
                // note in the batch is written through that one binder's connection; an empty
                // batch throws here.
                var connection = unitOfWork.GetBinConnection(request.TabNoteDataRequests.First().FileRoomGuid, request.TabNoteDataRequests.First().BinderGuid);
                if (connection == null)
                {
                    throw new Exception("unable to acquire db connection");
                }

                // An empty result with key info gives a DataTable whose columns match TabNote, so
                // rows built below line up with the bulk copy destination.
                var bulkNoteDataTable = GetSchema("TabNote", connection);

                try
                {
                    // A reply-to value of Guid.Empty marks a top-level note; the rest are grouped
                    // by the note they answer.
                    var parentNotesData = request.TabNoteDataRequests.Where(n => n.ResponseToNoteGuid == Guid.Empty).ToList();
                    var notesDataDictionary = request.TabNoteDataRequests
                        .Where(n => n.ResponseToNoteGuid != Guid.Empty)
                        .GroupBy(x => x.ResponseToNoteGuid)
                        .ToDictionary(d => d.Key, d => d.ToList());

                    CopyNotes(bulkNoteDataTable, connection, parentNotesData);
                    CreateNestedNotes(bulkNoteDataTable, connection, notesDataDictionary, parentNotesData.Select(n => n.NoteGuid).ToList());
                }
                catch (Exception exception)
                {
                    CommonLibrary.Tracing.GaldalinTrace.WriteException(exception);
                    throw;
                }
            }

            return RequestResult.Completed;
        }

        /// <summary>
        /// Each call writes the replies to the notes inserted in the previous round, then recurses
        /// with the new reply ids. Replies whose parent is never reached from a top-level note are
        /// never written.
        /// </summary>
        private void CreateNestedNotes(DataTable bulkNoteDataTable, SqlConnection connection, Dictionary<Infrastructure.Guids.TabNoteGuid, List<TabNoteAddDataRequest>> notesDataDictionary, List<Infrastructure.Guids.TabNoteGuid> tabNoteGuids)
        {
            if (notesDataDictionary != null)
            {
                var childNotesGuids = new List<Infrastructure.Guids.TabNoteGuid>();
                // Each parent group goes out as its own bulk copy, so one level may take several
                // round trips.
                notesDataDictionary.Where(d => tabNoteGuids.Contains(d.Key)).ToList().ForEach(pair =>
                {
                    CopyNotes(bulkNoteDataTable, connection, pair.Value);
                    childNotesGuids.AddRange(pair.Value.Select(i => i.NoteGuid));
                });

                // Recursion stops when a level adds no new notes.
                if (childNotesGuids != null && childNotesGuids.Any())
                {
                    CreateNestedNotes(bulkNoteDataTable, connection, notesDataDictionary, childNotesGuids);
                }
            }
        }

        private void CopyNotes(DataTable bulkNoteDataTable, SqlConnection connection, List<TabNoteAddDataRequest> parentNotes)
        {
            // The same table is reused for every batch, so earlier rows are cleared to avoid
            // inserting them twice.
            bulkNoteDataTable.Rows.Clear();
            foreach (var note in parentNotes)
            {
                var row = bulkNoteDataTable.NewRow();
                row["tabnoteguid"] = note.NoteGuid.ToString();
                row["Bid"] = note.BinderGuid.ToString();
                row["Tab"] = note.TabGuid.ToString();
                row["LfrGuid"] = note.FileRoomGuid.ToString();
                row["createdby"] = note.CreatedBy.ToString();
                row["response"] = note.ResponseToNoteGuid.ToString();
                row["dtcreated"] = note.CreatedDate;
                row["tabnotetypeid"] = note.TabNoteTypeId;
                row["subject"] = note.Subject;
                row["note"] = note.Note;
                // New notes start uncleared, with flag and version zero.
                row["clearedby"] = Guid.Empty.ToString();
                row["dbflag"] = Convert.ToInt16(0);
                row["version"] = Convert.ToInt16(0);
                row["lastchangeddate"] = DateTime.UtcNow;
                bulkNoteDataTable.Rows.Add(row);
            }
            // Rows are marked unchanged before the bulk copy.
            bulkNoteDataTable.AcceptChanges();
            using (var bulkInsert = new SqlBulkCopy(connection))
            {
                bulkInsert.DestinationTableName = "TabNote";
                bulkInsert.WriteToServer(bulkNoteDataTable);
            }
        }

        private DataTable GetSchema(string tableName, SqlConnection connection)
        {
            // TOP 0 returns no rows, only the column layout.
            using (var command = new SqlCommand("SELECT TOP 0 * FROM " + tableName + " (NOLOCK)", connection))
            {
                var storyTable = new DataTable(tableName);
                using (var cursor = command.ExecuteReader(CommandBehavior.KeyInfo))
                {
                    storyTable.Load(cursor);
                    return storyTable;
                }
            }
        }
    }
}
