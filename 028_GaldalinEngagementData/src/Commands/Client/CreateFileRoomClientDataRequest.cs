/*
 * Ensures that a link row between a file room and a client exists, choosing the table by whether
 * the data context reports itself as central. On a central context an existing CFR_Client link has
 * the low bit of its dbflag cleared and its timestamp refreshed, and a missing one is inserted
 * with dbflag 64 and version 0. On any other context an LFR_Client row holding just the two guids
 * is inserted if absent. Each branch is a single batch run without an explicit transaction.
 */
using Galdalin.CommonLibrary.Infrastructure;
using Galdalin.CommonLibrary.Infrastructure.Requests;
using Galdalin.Engagement.Infrastructure.Guids;
using System;
using System.Data.SqlClient;

namespace Galdalin.Engagement.Data.Commands.Client
{

    public class CreateFileRoomClientDataRequest
    {
        public FileRoomGuid FileRoomGuid { get; set; }
        public ClientGuid ClientGuid { get; set; }
    }

    public class CreateFileRoomClientDataRequestHandler : IRequestHandler<CreateFileRoomClientDataRequest>
    {
        private readonly Func<ISqlDataContext> _dataContextFactory;

        public CreateFileRoomClientDataRequestHandler(Func<ISqlDataContext> dataContextFactory)
        {
            _dataContextFactory = dataContextFactory;
        }

        public RequestResult Handle(object request)
        {
            return Handle(request as CreateFileRoomClientDataRequest);
        }

        public RequestResult Handle(CreateFileRoomClientDataRequest request)
        {
            using (var context = _dataContextFactory())
            {
                var conn = context.GetAdminConnection();
                if (conn == null)
                {
                    throw new Exception("unable to acquire db connection");
                }

                if (context.IsCentral)
                {
                    using (SqlCommand command = conn.CreateCommand())
                    {
                        // (dbflag | 1) ^ 1 clears only bit 0 and keeps all other bits: 65 becomes
                        // 65 then 64, and 64 becomes 65 then 64.
                        command.CommandText = @"
IF (EXISTS(SELECT * FROM CFR_Client WHERE cfrguid = @cfrguid AND clientguid = @clientguid))
    UPDATE CFR_Client
    SET 
        dbflag = (dbflag | 1) ^ 1,
        lastchangeddate = GETUTCDATE()
    WHERE cfrguid = @cfrguid
      AND clientguid = @clientguid
ELSE
    INSERT INTO [CFR_Client](
        cfrguid,  clientguid, dbflag,
	    version,   lastchangeddate)
    VALUES(	
        @cfrguid,     @clientguid,    @dbflag,
	    @version,     GETUTCDATE())";

                        command.Parameters.AddWithValue("@cfrguid", (Guid)request.FileRoomGuid);
                        command.Parameters.AddWithValue("@clientguid", (Guid)request.ClientGuid);
                        // Both values are bound as strings, so the server converts them to the
                        // column types when inserting; they go unused when the row already exists.
                        command.Parameters.AddWithValue("@dbflag", "64");
                        command.Parameters.AddWithValue("@version", "0");
                        command.ExecuteNonQuery();
                    }
                }
                else
                {
                    using (SqlCommand command = conn.CreateCommand())
                    {
                        // The UPDATE branch writes back the same two values it matched on, so an
                        // existing row is left unchanged and the net effect is insert-if-missing.
                        command.CommandText = @"
IF (EXISTS(SELECT * FROM LFR_Client WHERE lfrguid = @lfrguid AND clientguid = @clientguid))
    UPDATE LFR_Client 
    SET
        lfrguid = @lfrguid,
        clientguid = @clientguid
    WHERE lfrguid = @lfrguid
      AND clientguid = @clientguid
ELSE
    INSERT INTO [LFR_Client](lfrguid, clientguid)
    VALUES(@lfrguid, @clientguid)";

                        command.Parameters.AddWithValue("@lfrguid", (Guid)request.FileRoomGuid);
                        command.Parameters.AddWithValue("@clientguid", (Guid)request.ClientGuid);
                        command.ExecuteNonQuery();
                    }
                }
                return RequestResult.Completed;
            }
        }
    }
}
