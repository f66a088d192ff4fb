/*
 * Renames and re-indexes one tab in a binder's database and records who changed it and when. The
 * handler opens a context and gets the binder's connection. It runs one UPDATE in a transaction,
 * and it rolls back and rethrows on failure.
 */
using Galdalin.Engagement.Infrastructure.Guids;
using System;
using System.Data.SqlClient;
using Common.Core;
using Common.Core.Collections;
using Galdalin.CommonLibrary.Infrastructure;
using Galdalin.CommonLibrary.Infrastructure.Requests;

namespace Galdalin.Engagement.Data.Commands.Tab 
{
    /// <summary>
    /// Identifies the tab by file room, binder and tab id, and carries its new index text, new name
    /// and the editing staff member.
    /// </summary>
    public class TabUpdateDataRequest {
        public FileRoomGuid FileRoomGuid { get; set; }
        public BinderGuid BinderGuid { get; set; }
        public TabGuid TabGuid { get; set; }
        public string Index { get; set; }
        public string Name { get; set; }
        public StaffGuid ChangedByGuid { get; set; }
    }

    public class TabUpdateDataRequestHandler : IRequestHandler<TabUpdateDataRequest>
    {
        private readonly Func<ISqlDataContext> _dataContextFactory;

        public TabUpdateDataRequestHandler(Func<ISqlDataContext> dataContextFactory) => _dataContextFactory = dataContextFactory;

        public RequestResult Handle(object request) => Handle(request as TabUpdateDataRequest);

        public RequestResult Handle(TabUpdateDataRequest request)
        {
            using (ISqlDataContext context = _dataContextFactory())
            {
                SqlConnection sqlConnection = context.GetBinConnection(request.FileRoomGuid, request.BinderGuid);
                if (sqlConnection == null) throw new Exception("unable to acquire db connection");

                using (var sqlt = sqlConnection.BeginTransaction())
                {
                    try
                    {
                        using (var command = sqlConnection.CreateCommand())
                        {
                            command.Transaction = sqlt;
                            // If dbflag has bit 4 set, version rises by 0.00001, and (dbflag | 4)
                            // ^ 4 then clears that bit. For example, dbflag 5 raises version and
                            // becomes 1, while dbflag 1 keeps both values unchanged.
                            command.CommandText = @"
UPDATE Tab
SET 
	name		= @name, 
	tabindex	= @tabindex, 
	changedby	= @changedby, 
	lastchangeddate = GETUTCDATE(), 
	version		= CASE dbflag & 4 WHEN 4 THEN version + 0.00001 ELSE version END, 
	dbflag		= (dbflag | 4) ^ 4 
WHERE 
    tab = @tab AND 
	bid = @bid AND 
	LfrGuid = @LfrGuid";
                            command.Parameters.AddWithValue("@LfrGuid", (Guid)(EntityGuid)request.FileRoomGuid);
                            command.Parameters.AddWithValue("@bid", (Guid)(EntityGuid)request.BinderGuid);
                            command.Parameters.AddWithValue("@tab", (Guid)(EntityGuid)request.TabGuid);
                            command.Parameters.AddWithValue("@tabindex", request.Index);
                            command.Parameters.AddWithValue("@name", request.Name);
                            command.Parameters.AddWithValue("@changedby", (Guid)(EntityGuid)request.ChangedByGuid);

                            command.ExecuteNonQuery();
                        }

                        sqlt.Commit();
                    }
                    catch (Exception)
                    {
                        // The rollback undoes the update before the exception reaches the caller.
                        sqlt.Rollback();
                        throw;
                    }
                }
            }
            return RequestResult.Completed;
        }
    }
}
