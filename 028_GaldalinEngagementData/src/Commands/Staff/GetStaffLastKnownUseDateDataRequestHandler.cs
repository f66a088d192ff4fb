/*
 * Finds the most recent recorded activity of one staff member across the admin database and every
 * bin database, then writes that activity's label and date back onto the request. Handle opens one
 * data context and collects candidate entries into a shared list, first through CheckAdmin and
 * then through CheckBin. It keeps the entry with the latest date. Each Check method reuses one
 * SqlCommand per connection, whose @staffguid parameter is set once, and swaps only CommandText.
 * Every query is a TOP 1 ordered newest first, so each result set adds at most one entry.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Data.SqlClient;

using Galdalin.Engagement.Data.DataModels;
using Galdalin.Engagement.Data.DataModels.WmAdmin;

using Galdalin.CommonLibrary.Data;
using Galdalin.CommonLibrary.Infrastructure.Requests;

namespace Galdalin.Engagement.Data.Commands.Staff
{
    /// <summary>
    /// Handles GetStaffLastKnownUseDateDataRequest by filling its Action and DateOfAction in place;
    /// the returned RequestResult carries no data of its own.
    /// </summary>
    public class GetStaffLastKnownUseDateDataRequestHandler : IRequestHandler<GetStaffLastKnownUseDateDataRequest>
    {
        /// <summary>
        /// Called once per Handle call; the context it returns is disposed when Handle finishes, so
        /// every connection taken from it is used only inside that call.
        /// </summary>
        private readonly Func<ISqlDataContext> _dataContextFactory;

        public GetStaffLastKnownUseDateDataRequestHandler(Func<ISqlDataContext> dataContextFactory)
        {
            _dataContextFactory = dataContextFactory;
        }

        /// <summary>
        /// Callers must pass a GetStaffLastKnownUseDateDataRequest: for any other object the as
        /// cast yields null, and the handler throws once it reads StaffGuid.
        /// </summary>
        public RequestResult Handle(object request)
        {
            return Handle(request as GetStaffLastKnownUseDateDataRequest);
        }

        public RequestResult Handle(GetStaffLastKnownUseDateDataRequest request)
        {
            using (var dataContext = _dataContextFactory())
            {
                // Shared accumulator that every Check method appends to and none removes from, so
                // its order is admin entries first, then bin entries in GetAllBins order.
                var lastKnownUseDates = new List<LastKnownUseDateDataModel>();

                // Admin checks run before bin checks. This order matters only for ties, because
                // the stable sort below keeps the earlier-added entry first among equal dates.
                CheckAdmin(request, dataContext, lastKnownUseDates);
                CheckBin(request, dataContext, lastKnownUseDates);

                // Picks the newest entry: given an admin entry at 09:00 and a bin entry at 11:00
                // on the same day, the bin entry wins. When no query returned a row the list is
                // empty, FirstOrDefault gives null, and a fresh model supplies whatever defaults
                // it has.
                var lastKnownUseDateDataModel = lastKnownUseDates.OrderByDescending(a => a.DateOfAction).FirstOrDefault() ?? new LastKnownUseDateDataModel();

                // Results go back on the request object itself rather than in the return value.
                request.Action = lastKnownUseDateDataModel.Action;
                request.DateOfAction = lastKnownUseDateDataModel.DateOfAction;
            }

            return RequestResult.Completed;
        }

        private static void CheckAdmin(GetStaffLastKnownUseDateDataRequest request, ISqlDataContext dataContext, List<LastKnownUseDateDataModel> lastKnownUseDates)
        {
            // Unlike bin connections, which are skipped when null, a missing admin connection
            // aborts the whole request with an exception.
            SqlConnection adminConnection = dataContext.GetAdminConnection();

            if (adminConnection == null)
            {
                throw new Exception("unable to acquire db connection");
            }

            // Only the command is disposed here; the connection came from the data context and is
            // not closed by this method.
            using (SqlCommand command = adminConnection.CreateCommand())
            {
                // Added once and reused by every query below, because each Check method only
                // replaces CommandText on this same command.
                command.Parameters.AddWithValue("@staffguid", request.StaffGuid);
                // Each call runs ExecuteReader and disposes its reader before returning, which
                // lets the next call execute on the same command and connection.
                CheckBinders(lastKnownUseDates, command);
                CheckBinderStaffSignOffs(lastKnownUseDates, command);
                CheckBinderHistory(lastKnownUseDates, command);
                CheckClients(lastKnownUseDates, command);
                CheckFirms(lastKnownUseDates, command);
                CheckLfr(request, lastKnownUseDates, command);
                CheckStaff(request, lastKnownUseDates, command);
            }
        }

        /// <summary>
        /// Three batched SELECTs give three result sets, read in order: the newest binder this
        /// member created, archived and finalized. The if blocks must keep the same order as the
        /// SELECTs, since NextResult only moves forward.
        /// </summary>
        private static void CheckBinders(List<LastKnownUseDateDataModel> lastKnownUseDates, SqlCommand command)
        {
            string sql = @"
SELECT TOP 1 
    dtcreated,
    createdby
FROM 
    Binder
WHERE 
    createdby   = @staffguid 
ORDER BY 
    dtcreated DESC


SELECT TOP 1 
    dtarchived,
    archivedby
FROM 
    Binder
WHERE 
    archivedby  = @staffguid 
ORDER BY 
    dtarchived DESC


SELECT TOP 1 
    dtfinalized,
    finalizedby
FROM 
    Binder
WHERE 
    finalizedby = @staffguid
ORDER BY 
    dtfinalized DESC;";

            command.CommandText = sql;

            using (var reader = command.ExecuteReader())
            {
                // Read returns false when the member has no matching row, so that action adds
                // nothing, and NextResult is still called to reach the next set.
                if (reader.Read())
                {
                    var lastKnownUseDateDataModel = new LastKnownUseDateDataModel
                    {
                        Action = "Created a binder",
                        DateOfAction = reader.GetDateTime("dtcreated")
                    };

                    lastKnownUseDates.Add(lastKnownUseDateDataModel);
                }

                // Advances to the archived-binder result set whether or not the first set had a
                // row.
                reader.NextResult();

                if (reader.Read())
                {
                    var lastKnownUseDateDataModel = new LastKnownUseDateDataModel
                    {
                        Action = "Archived a binder",
                        DateOfAction = reader.GetDateTime("dtarchived")
                    };

                    lastKnownUseDates.Add(lastKnownUseDateDataModel);
                }

                reader.NextResult();

                if (reader.Read())
                {
                    var lastKnownUseDateDataModel = new LastKnownUseDateDataModel
                    {
                        Action = "Finalized a binder",
                        DateOfAction = reader.GetDateTime("dtfinalized")
                    };

                    lastKnownUseDates.Add(lastKnownUseDateDataModel);
                }
            }
        }

        /// <summary>
        /// One result set: the newest binder sign-off by this staff member, if there is one.
        /// </summary>
        private static void CheckBinderStaffSignOffs(List<LastKnownUseDateDataModel> lastKnownUseDates, SqlCommand command)
        {
            string sql = @"
SELECT TOP 1 
    dtsignoff,
    StaffGuid
FROM 
    Binder_Staff_SignOff
WHERE 
    StaffGuid = @staffguid
ORDER BY 
    dtsignoff DESC;";
            command.CommandText = sql;

            using (var reader = command.ExecuteReader())
            {
                if (reader.Read())
                {
                    var lastKnownUseDateDataModel = new LastKnownUseDateDataModel
                    {
                        Action = "Signed off on binder",
                        DateOfAction = reader.GetDateTime("dtsignoff")
                    };

                    lastKnownUseDates.Add(lastKnownUseDateDataModel);
                }
            }
        }

        /// <summary>
        /// The LEFT JOIN keeps a history row even when its TranType has no match in the lookup
        /// table, so such a transaction still counts toward the latest date.
        /// </summary>
        private static void CheckBinderHistory(List<LastKnownUseDateDataModel> lastKnownUseDates, SqlCommand command)
        {
            string sql = @"
SELECT TOP 1 
    BH.dtTran,
    TT.Name
FROM 
    BinderHist BH
LEFT JOIN
    LU_BinderTransactionType TT
ON
    BH.TranType = TT.BinderTransactionTypeID
WHERE 
    BH.PerformedBy = @staffguid
ORDER BY 
    BH.dtTran DESC;";

            command.CommandText = sql;

            using (var reader = command.ExecuteReader())
            {
                if (reader.Read())
                {
                    var lastKnownUseDateDataModel = new LastKnownUseDateDataModel
                    {
                        Action = $"Binder History: {reader["Name"]}",
                        DateOfAction = reader.GetDateTime("dtTran")
                    };

                    lastKnownUseDates.Add(lastKnownUseDateDataModel);
                }
            }
        }

        /// <summary>
        /// Two result sets over Client, the newest client this member created and the newest one
        /// they last changed, read in the same order as the SELECTs.
        /// </summary>
        private static void CheckClients(List<LastKnownUseDateDataModel> lastKnownUseDates, SqlCommand command)
        {
            string sql = @"
SELECT TOP 1
    createddate,
    createdby
FROM 
    Client
WHERE 
    createdby     = @staffguid 
ORDER BY 
    createddate DESC;


SELECT TOP 1
    lastchangeddate,
    lastchangedby
FROM 
    Client
WHERE 
    lastchangedby = @staffguid
ORDER BY 
    lastchangeddate DESC;";

            command.CommandText = sql;

            using (var reader = command.ExecuteReader())
            {
                if (reader.Read())
                {
                    var lastKnownUseDateDataModel = new LastKnownUseDateDataModel
                    {
                        Action = "Created a client",
                        DateOfAction = reader.GetDateTime("createddate")
                    };

                    lastKnownUseDates.Add(lastKnownUseDateDataModel);
                }

                reader.NextResult();

                if (reader.Read())
                {
                    var lastKnownUseDateDataModel = new LastKnownUseDateDataModel
                    {
                        Action = "Made a change to a client",
                        DateOfAction = reader.GetDateTime("lastchangeddate")
                    };

                    lastKnownUseDates.Add(lastKnownUseDateDataModel);
                }
            }
        }

        /// <summary>
        /// TOP 1 limits the result to one row, so this while loop adds at most one entry, just like
        /// the if-based readers elsewhere.
        /// </summary>
        private static void CheckFirms(List<LastKnownUseDateDataModel> lastKnownUseDates, SqlCommand command)
        {
            string sql = @"
SELECT TOP 1 
    modifiedby,
    dtcreated
FROM 
    Firm
WHERE 
    modifiedby = @staffguid
ORDER BY 
    dtcreated DESC;";
            command.CommandText = sql;

            using (var reader = command.ExecuteReader())
            {
                while (reader.Read())
                {
                    var lastKnownUseDateDataModel = new LastKnownUseDateDataModel
                    {
                        Action = "Modified firm",
                        DateOfAction = reader.GetDateTime("dtcreated")
                    };

                    lastKnownUseDates.Add(lastKnownUseDateDataModel);
                }
            }
        }

        /// <summary>
        /// One result set: the newest LFR row for this staff guid, ordered by lastchangeddate.
        /// </summary>
        private static void CheckLfr(GetStaffLastKnownUseDateDataRequest request, List<LastKnownUseDateDataModel> lastKnownUseDates, SqlCommand command)
        {
            string sql = @"
SELECT TOP 1
    staffguid,
    lastchangeddate
FROM 
    LFR
WHERE 
    staffguid = @staffguid
ORDER BY 
    lastchangeddate DESC;";
            command.CommandText = sql;

            using (var reader = command.ExecuteReader())
            {
                if (reader.Read())
                {
                    var lastKnownUseDateDataModel = new LastKnownUseDateDataModel
                    {
                        Action = "Created a local file room",
                        DateOfAction = reader.GetDateTime("lastchangeddate")
                    };

                    lastKnownUseDates.Add(lastKnownUseDateDataModel);
                }
            }
        }

        /// <summary>
        /// Two result sets over Staff: the newest row this member created and the newest row they
        /// last changed. The if blocks follow the SELECT order.
        /// </summary>
        private static void CheckStaff(GetStaffLastKnownUseDateDataRequest request, List<LastKnownUseDateDataModel> lastKnownUseDates, SqlCommand command)
        {
            string sql = @"
SELECT TOP 1 
    createddate,
    createdby
FROM 
    Staff
WHERE 
    createdby     = @staffguid
ORDER BY 
    createddate DESC;


SELECT TOP 1 
    lastchangeddate,
    lastchangedby
FROM 
    Staff
WHERE 
    lastchangedby = @staffguid
ORDER BY 
    lastchangeddate DESC;";

            command.CommandText = sql;

            using (var reader = command.ExecuteReader())
            {
                if (reader.Read())
                {
                    var lastKnownUseDateDataModel = new LastKnownUseDateDataModel
                    {
                        Action = "Created a staff",
                        DateOfAction = reader.GetDateTime("createddate")
                    };

                    lastKnownUseDates.Add(lastKnownUseDateDataModel);
                }

                reader.NextResult();

                if (reader.Read())
                {
                    var lastKnownUseDateDataModel = new LastKnownUseDateDataModel
                    {
                        Action = "Made a change to a staff",
                        DateOfAction = reader.GetDateTime("lastchangeddate")
                    };

                    lastKnownUseDates.Add(lastKnownUseDateDataModel);
                }
            }
        }

        private static void CheckBin(GetStaffLastKnownUseDateDataRequest request, ISqlDataContext dataContext, List<LastKnownUseDateDataModel> lastKnownUseDates)
        {
            foreach (BinDataModel bin in dataContext.GetAllBins())
            {
                SqlConnection binConnection = dataContext.GetBinConnection(bin.BinDBName);

                if (binConnection != null)
                {
                    using (SqlCommand command = binConnection.CreateCommand())
                    {
                        command.Parameters.AddWithValue("@staffguid", request.StaffGuid);
                        CheckDocs(lastKnownUseDates, command);
                        // Takes the data context as well, because the query must know which admin
                        // database holds the document transaction type lookup.
                        CheckDocHistory(dataContext, lastKnownUseDates, command);
                        CheckDocNotes(lastKnownUseDates, command);
                        CheckDocSignOffs(lastKnownUseDates, command);
                        CheckTabs(lastKnownUseDates, command);
                        CheckTabNotes(lastKnownUseDates, command);
                    }
                }
            }
        }

        /// <summary>
        /// Three result sets over Doc, covering created, deleted and modified. Each SELECT filters
        /// out rows whose date column is null, so any row returned carries a timestamp for that
        /// action.
        /// </summary>
        private static void CheckDocs(List<LastKnownUseDateDataModel> lastKnownUseDates, SqlCommand command)
        {
            string sql = @"
SELECT TOP 1 
    dtcreated,
    createdby
FROM 
    Doc
WHERE 
    createdby  = @staffguid 
  AND dtcreated IS NOT NULL
ORDER BY 
    dtcreated DESC;


SELECT TOP 1 
    dtdeleted,
    deletedby
FROM 
    Doc
WHERE 
    deletedby  = @staffguid 
  AND dtdeleted IS NOT NULL
ORDER BY 
    dtdeleted DESC;


SELECT TOP 1 
    dtmodified,
    modifiedby
FROM 
    Doc
WHERE 
    modifiedby = @staffguid 
  AND dtmodified IS NOT NULL
ORDER BY 
    dtmodified DESC;";

            command.CommandText = sql;

            using (var reader = command.ExecuteReader())
            {
                if (reader.Read())
                {
                    var lastKnownUseDateDataModel = new LastKnownUseDateDataModel
                    {
                        Action = "Created a workpaper",
                        DateOfAction = reader.GetDateTime("dtcreated")
                    };

                    lastKnownUseDates.Add(lastKnownUseDateDataModel);
                }

                // Moves to the deleted-workpaper set; the three if blocks must stay in SELECT
                // order.
                reader.NextResult();

                if (reader.Read())
                {
                    var lastKnownUseDateDataModel = new LastKnownUseDateDataModel
                    {
                        Action = "Deleted a workpaper",
                        DateOfAction = reader.GetDateTime("dtdeleted")
                    };

                    lastKnownUseDates.Add(lastKnownUseDateDataModel);
                }

                reader.NextResult();

                if (reader.Read())
                {
                    var lastKnownUseDateDataModel = new LastKnownUseDateDataModel
                    {
                        Action = "Modified a workpaper",
                        DateOfAction = reader.GetDateTime("dtmodified")
                    };

                    lastKnownUseDates.Add(lastKnownUseDateDataModel);
                }
            }
        }

        /// <summary>
        /// The lookup table lives in an admin database, so the query names it across databases with
        /// a three-part name.
        /// </summary>
        private static void CheckDocHistory(ISqlDataContext dataContext, List<LastKnownUseDateDataModel> lastKnownUseDates, SqlCommand command)
        {
            // CentralAdmin when the context IsCentral, LocalAdmin otherwise. Only these two
            // constant names reach the interpolated SQL; the staff guid still goes through the
            // parameter.
            string databaseType = dataContext.IsCentral ? "CentralAdmin" : "LocalAdmin";

            string sql = $@"
SELECT 
    TOP 1
    DH.trantype,
    DH.dttran,
    DH.performedby,
    TT.name
FROM 
    DocHist DH
LEFT JOIN
    {databaseType}.dbo.LU_DocTransactionType TT
ON
    DH.TranType = TT.DocTransactionTypeid
WHERE 
    DH.performedby = @staffguid
ORDER BY 
    DH.dttran DESC;";

            command.CommandText = sql;

            using (var reader = command.ExecuteReader())
            {
                // TOP 1 with descending dttran means the single row read is the newest history
                // entry, and its label is "Doc History: " followed by the joined lookup name.
                if (reader.Read())
                {
                    var lastKnownUseDateDataModel = new LastKnownUseDateDataModel
                    {
                        Action = $"Doc History: {reader["name"]}",
                        DateOfAction = reader.GetDateTime("dttran")
                    };

                    lastKnownUseDates.Add(lastKnownUseDateDataModel);
                }
            }
        }

        /// <summary>
        /// Two result sets over DocNote: the newest note this member created and the newest one
        /// they cleared, each skipping rows with a null date.
        /// </summary>
        private static void CheckDocNotes(List<LastKnownUseDateDataModel> lastKnownUseDates, SqlCommand command)
        {
            string sql = @"
SELECT TOP 1 
    dtcreated,
    createdby
FROM 
    DocNote
WHERE 
    createdby = @staffguid 
  AND dtcreated IS NOT NULL
ORDER BY 
    dtcreated DESC;


SELECT TOP 1 
    dtcleared,
    clearedby
FROM 
    DocNote
WHERE 
    clearedby = @staffguid
  AND dtcleared IS NOT NULL
ORDER BY 
    dtcleared DESC;";

            command.CommandText = sql;

            using (var reader = command.ExecuteReader())
            {
                if (reader.Read())
                {
                    var lastKnownUseDateDataModel = new LastKnownUseDateDataModel
                    {
                        Action = "Created a workpaper note",
                        DateOfAction = reader.GetDateTime("dtcreated")
                    };

                    lastKnownUseDates.Add(lastKnownUseDateDataModel);
                }

                reader.NextResult();

                if (reader.Read())
                {
                    var lastKnownUseDateDataModel = new LastKnownUseDateDataModel
                    {
                        Action = "Cleared a workpaper note",
                        DateOfAction = reader.GetDateTime("dtcleared")
                    };

                    lastKnownUseDates.Add(lastKnownUseDateDataModel);
                }
            }
        }

        /// <summary>
        /// One result set: the newest document sign-off by this staff member.
        /// </summary>
        private static void CheckDocSignOffs(List<LastKnownUseDateDataModel> lastKnownUseDates, SqlCommand command)
        {
            string sql = @"
SELECT TOP 1 
    dtsignoff,
    signoffby
FROM 
    DocSignOff
WHERE 
    signoffby = @staffguid
ORDER BY 
    dtsignoff DESC;";
            command.CommandText = sql;

            using (var reader = command.ExecuteReader())
            {
                if (reader.Read())
                {
                    var lastKnownUseDateDataModel = new LastKnownUseDateDataModel
                    {
                        Action = "Document sign off",
                        DateOfAction = reader.GetDateTime("dtsignoff")
                    };

                    lastKnownUseDates.Add(lastKnownUseDateDataModel);
                }
            }
        }

        /// <summary>
        /// Two result sets over Tab, created (createddt) and changed (lastchangeddate), both
        /// excluding null dates. The column names differ from the Doc queries, so the GetDateTime
        /// names must match these.
        /// </summary>
        private static void CheckTabs(List<LastKnownUseDateDataModel> lastKnownUseDates, SqlCommand command)
        {
            string sql = @"
SELECT TOP 1 
    createddt,
    createdby
FROM 
    Tab
WHERE 
    createdby = @staffguid 
  AND createddt IS NOT NULL
ORDER BY 
    createddt DESC;


SELECT TOP 1 
    lastchangeddate,
    changedby
FROM 
    Tab
WHERE 
    changedby = @staffguid
  AND lastchangeddate IS NOT NULL
ORDER BY 
    lastchangeddate DESC;";

            command.CommandText = sql;

            using (var reader = command.ExecuteReader())
            {
                if (reader.Read())
                {
                    var lastKnownUseDateDataModel = new LastKnownUseDateDataModel
                    {
                        Action = "Created a tab",
                        DateOfAction = reader.GetDateTime("createddt")
                    };

                    lastKnownUseDates.Add(lastKnownUseDateDataModel);
                }

                reader.NextResult();

                if (reader.Read())
                {
                    var lastKnownUseDateDataModel = new LastKnownUseDateDataModel
                    {
                        Action = "Changed a tab",
                        DateOfAction = reader.GetDateTime("lastchangeddate")
                    };

                    lastKnownUseDates.Add(lastKnownUseDateDataModel);
                }
            }
        }

        /// <summary>
        /// Two result sets over TabNote: the newest note created by this member, and the newest
        /// note cleared by them with a non-null dtcleared. This is the last check on a bin's
        /// command; after it the command is disposed and the loop moves to the next bin.
        /// </summary>
        private static void CheckTabNotes(List<LastKnownUseDateDataModel> lastKnownUseDates, SqlCommand command)
        {
            string sql = @"
SELECT TOP 1
    dtcreated,
    createdby,
    dtcleared
FROM 
    TabNote
WHERE 
    createdby = @staffguid 
ORDER BY 
    dtcreated DESC;


SELECT TOP 1
    dtcleared,
    clearedby
FROM 
    TabNote
WHERE 
      clearedby = @staffguid
  AND dtcleared is NOT NULL
ORDER BY 
    dtcleared DESC;";
            command.CommandText = sql;

            using (var reader = command.ExecuteReader())
            {
                if (reader.Read())
                {
                    var lastKnownUseDateDataModel = new LastKnownUseDateDataModel
                    {
                        Action = "Created a tab note",
                        DateOfAction = reader.GetDateTime("dtcreated")
                    };

                    lastKnownUseDates.Add(lastKnownUseDateDataModel);
                }

                // Advances to the cleared-note set whether or not the member created any tab note.
                reader.NextResult();

                if (reader.Read())
                {
                    var lastKnownUseDateDataModel = new LastKnownUseDateDataModel
                    {
                        Action = "Cleared a tab note",
                        DateOfAction = reader.GetDateTime("dtcleared")
                    };

                    lastKnownUseDates.Add(lastKnownUseDateDataModel);
                }
            }
        }
    }
}
