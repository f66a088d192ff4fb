/*
 * Inserts a new client row, plus optional address, phone and fax rows, inside one SQL transaction
 * on the admin connection of a data context created for this call. The untyped Handle casts the
 * request and passes it to the typed one, which runs each insert on its own command bound to the
 * shared transaction. Any exception rolls every insert back and is rethrown; otherwise the
 * transaction commits and Completed is returned. All change and creation timestamps come from the
 * server clock through GETUTCDATE rather than from the models.
 */
using Galdalin.CommonLibrary.Infrastructure.Requests;
using Galdalin.Engagement.Data.DataModels.WmAdmin;
using System;
using System.Data.SqlClient;

namespace Galdalin.Engagement.Data.Commands.Client
{
    public class CreateClientDataRequestHandler : IRequestHandler<CreateClientDataRequest>
    {
        /// <summary>
        /// Called once per Handle call, so each request works on a fresh context that is disposed
        /// when the call ends.
        /// </summary>
        private readonly Func<ISqlDataContext> _dataContextFactory;

        public CreateClientDataRequestHandler(Func<ISqlDataContext> dataContextFactory)
        {
            _dataContextFactory = dataContextFactory;
        }

        public RequestResult Handle(object request)
        {
            // The as cast yields null for null or for a request of another type, and the typed
            // overload then throws NullReferenceException when it first reads DataModel, inside
            // the try, so the rollback path runs. Because UpdateClientDataRequest derives from
            // CreateClientDataRequest, an update request passed here is accepted and inserted as a
            // new client.
            return Handle(request as CreateClientDataRequest);
        }

        public RequestResult Handle(CreateClientDataRequest request)
        {
            using (var context = _dataContextFactory())
            {
                // A null connection is rejected before any transaction starts, so nothing needs
                // rolling back on that path.
                var conn = context.GetAdminConnection();
                if (conn == null)
                {
                    throw new Exception("unable to acquire db connection");
                }

                // One transaction covers all inserts, so a client is never left half-written; each
                // command below must be given this transaction explicitly, because SqlClient
                // refuses to execute a command on a connection with a pending local transaction
                // unless the command is enlisted in it.
                using (var trans = conn.BeginTransaction())
                {
                    try
                    {
                        using (SqlCommand command = conn.CreateCommand())
                        {
                            command.Transaction = trans;

                            // The three timestamp columns are filled by GETUTCDATE on the server,
                            // and every other column is bound to a same-named parameter below, so
                            // adding a column means editing the column list, the VALUES list and
                            // the parameter calls together.
                            command.CommandText = @"
INSERT INTO [Client] ( [clientguid], [clientid], [accams_acctnum], [entitytypeid], [busactivitycode],
    [name], [name2], [sortname], [fiscalyearend], [industrytypeid], [url],
    [primaryemail], [secondaryemail], [stateid],
    [fedempid], [acquireddate], [termdate], [lastchangeddate],
    [systemmodifieddate], [createddate], [prospect],
    [credithold], [createdby], [lastchangedby],
    [staffpartner], [staffmanager], [userid], [password], [dbflag], [alternatetaxid])
VALUES(@clientguid, @clientid, @accams_acctnum, @entitytypeid, @busactivitycode,
    @name, @name2, @sortname, @fiscalyearend, @industrytypeid, @url,
    @primaryemail, @secondaryemail, @stateid,
    @fedempid, @acquireddate, @termdate, GETUTCDATE(),
    GETUTCDATE(), GETUTCDATE(), @prospect, 
    @credithold, @createdby, @lastchangedby, 
    @staffpartner, @staffmanager, @userid, @password, @dbflag, @alternatetaxid)";

                            command.Parameters.AddWithValue("@clientguid", request.DataModel.clientguid);
                            command.Parameters.AddWithValue("@clientid", request.DataModel.clientid);
                            command.Parameters.AddWithValue("@accams_acctnum", request.DataModel.accams_acctnum);
                            command.Parameters.AddWithValue("@entitytypeid", request.DataModel.entitytypeid);
                            command.Parameters.AddWithValue("@busactivitycode", request.DataModel.busactivitycode);
                            command.Parameters.AddWithValue("@name", request.DataModel.name);
                            // Only name2, url and secondaryemail are converted from null to DBNull
                            // in this statement; a C# null in any other bound property leaves its
                            // parameter without a value, which SQL Server rejects as not supplied,
                            // so the insert throws and the transaction rolls back.
                            command.Parameters.AddWithValue("@name2", (object)request.DataModel.name2 ?? DBNull.Value);
                            command.Parameters.AddWithValue("@sortname", request.DataModel.sortname);
                            command.Parameters.AddWithValue("@fiscalyearend", request.DataModel.fiscalyearend);
                            command.Parameters.AddWithValue("@industrytypeid", request.DataModel.industrytypeid);
                            command.Parameters.AddWithValue("@url", (object)request.DataModel.url ?? DBNull.Value);
                            command.Parameters.AddWithValue("@primaryemail", request.DataModel.primaryemail);
                            command.Parameters.AddWithValue("@secondaryemail", (object)request.DataModel.secondaryemail ?? DBNull.Value);
                            command.Parameters.AddWithValue("@stateid", request.DataModel.stateid);
                            command.Parameters.AddWithValue("@fedempid", request.DataModel.fedempid);
                            command.Parameters.AddWithValue("@acquireddate", request.DataModel.acquireddate);
                            command.Parameters.AddWithValue("@termdate", request.DataModel.termdate);
                            command.Parameters.AddWithValue("@credithold", request.DataModel.credithold);
                            command.Parameters.AddWithValue("@prospect", request.DataModel.prospect);
                            command.Parameters.AddWithValue("@createdby", request.DataModel.createdby);
                            command.Parameters.AddWithValue("@lastchangedby", request.DataModel.lastchangedby);
                            command.Parameters.AddWithValue("@staffpartner", request.DataModel.staffpartner);
                            command.Parameters.AddWithValue("@staffmanager", request.DataModel.staffmanager);
                            command.Parameters.AddWithValue("@userid", request.DataModel.userid);
                            command.Parameters.AddWithValue("@password", request.DataModel.password);
                            command.Parameters.AddWithValue("@dbflag", request.DataModel.dbflag);
                            command.Parameters.AddWithValue("@alternatetaxid", request.DataModel.alternatetaxid);
                            // The client row goes in first; the optional rows after it share the
                            // transaction, so a failure in any of them also undoes this insert.
                            command.ExecuteNonQuery();
                        }

                        //need a lastchangeddate so can send to wm central
                        if (request.AddressDataModel != null)
                        {
                            // The address row takes its clientguid from the address model itself,
                            // not from DataModel, so the caller must set it to the new client's
                            // guid for the two rows to belong together.
                            using (SqlCommand command = conn.CreateCommand())
                            {
                                command.Transaction = trans;
                                command.CommandText = @"
INSERT INTO [ClientAddress](
    clientaddressguid,  clientguid, street1,
	street2,            aptnum,     city,
	province,           state,      zip,
	country,            lastchangeddate,
    defaultflag,        dbflag,     addresstypeid)
VALUES(	
    @clientaddressguid, @clientguid, @street1,
	@street2,           @aptnum,    @city,
	@province,          @state,     @zip,
	@country,           GETUTCDATE(),
    @defaultflag,       @dbflag,    @addresstypeid)";

                                command.Parameters.AddWithValue("@clientaddressguid", request.AddressDataModel.clientaddressguid);
                                command.Parameters.AddWithValue("@clientguid", request.AddressDataModel.clientguid);
                                command.Parameters.AddWithValue("@street1", request.AddressDataModel.street1);
                                command.Parameters.AddWithValue("@street2", (object)request.AddressDataModel.street2 ?? DBNull.Value);
                                command.Parameters.AddWithValue("@aptnum", (object)request.AddressDataModel.aptnum ?? DBNull.Value);
                                command.Parameters.AddWithValue("@city", request.AddressDataModel.city);
                                command.Parameters.AddWithValue("@province", (object)request.AddressDataModel.province ?? DBNull.Value);
                                command.Parameters.AddWithValue("@state", request.AddressDataModel.state);
                                command.Parameters.AddWithValue("@zip", request.AddressDataModel.zip);
                                command.Parameters.AddWithValue("@country", request.AddressDataModel.country);
                                command.Parameters.AddWithValue("@defaultflag", request.AddressDataModel.defaultflag);
                                command.Parameters.AddWithValue("@dbflag", request.AddressDataModel.dbflag);
                                command.Parameters.AddWithValue("@addresstypeid", request.AddressDataModel.addresstypeid);

                                command.ExecuteNonQuery();
                            }
                        }

                        //need a lastchangeddate so can send to wm central
                        if (request.PhoneDataModel != null)
                        {
                            // Phone and fax run identical SQL against ClientPhone and differ only
                            // in the source model, so a fax is just another ClientPhone row, told
                            // apart by the phonetypeid and phoneguid the caller supplies.
                            using (SqlCommand command2 = conn.CreateCommand())
                            {
                                command2.Transaction = trans;

                                command2.CommandText = @"
INSERT INTO [ClientPhone](
    phoneguid,  clientguid, phonenumber,
	extension,  bdefault,   phonetypeid,
    dbflag,     lastchangeddate)
VALUES(	
    @phoneguid,     @clientguid,    @phonenumber,
	@extension,     @bdefault,      @phonetypeid,   
    @dbflag,        GETUTCDATE())";

                                command2.Parameters.AddWithValue("@phoneguid", request.PhoneDataModel.phoneguid);
                                command2.Parameters.AddWithValue("@clientguid", request.PhoneDataModel.clientguid);
                                command2.Parameters.AddWithValue("@phonenumber", request.PhoneDataModel.phonenumber);
                                command2.Parameters.AddWithValue("@extension", (object)request.PhoneDataModel.extension ?? DBNull.Value);
                                // The bool is bound as the int 1 or 0, so the parameter is sent as
                                // an integer rather than a bit; true becomes 1, false becomes 0.
                                command2.Parameters.AddWithValue("@bdefault", request.PhoneDataModel.bdefault ? 1 : 0);
                                command2.Parameters.AddWithValue("@phonetypeid", request.PhoneDataModel.phonetypeid);
                                command2.Parameters.AddWithValue("@dbflag", request.PhoneDataModel.dbflag);
                                command2.ExecuteNonQuery();
                            }
                        }

                        //need a lastchangeddate so can send to wm central
                        if (request.FaxDataModel != null)
                        {
                            // Same insert as the phone block, fed from FaxDataModel; its
                            // clientguid likewise comes from that model rather than from
                            // DataModel.
                            using (SqlCommand command2 = conn.CreateCommand())
                            {
                                command2.Transaction = trans;

                                command2.CommandText = @"
INSERT INTO [ClientPhone](
    phoneguid,  clientguid, phonenumber,
	extension,  bdefault,   phonetypeid,
    dbflag,     lastchangeddate)
VALUES(	
    @phoneguid,     @clientguid,    @phonenumber,
	@extension,     @bdefault,      @phonetypeid,   
    @dbflag,        GETUTCDATE())";

                                command2.Parameters.AddWithValue("@phoneguid", request.FaxDataModel.phoneguid);
                                command2.Parameters.AddWithValue("@clientguid", request.FaxDataModel.clientguid);
                                command2.Parameters.AddWithValue("@phonenumber", request.FaxDataModel.phonenumber);
                                command2.Parameters.AddWithValue("@extension", (object)request.FaxDataModel.extension ?? DBNull.Value);
                                command2.Parameters.AddWithValue("@bdefault", request.FaxDataModel.bdefault ? 1 : 0);
                                command2.Parameters.AddWithValue("@phonetypeid", request.FaxDataModel.phonetypeid);
                                command2.Parameters.AddWithValue("@dbflag", request.FaxDataModel.dbflag);
                                command2.ExecuteNonQuery();
                            }
                        }

                        // Reached only when every insert that ran succeeded.
                        trans.Commit();
                    }
                    catch (Exception)
                    {
                        // Undoes all inserts done so far, then the bare throw rethrows so the
                        // caller sees the original exception and stack trace.
                        trans.Rollback();
                        throw;
                    }
                }
                // Returned only after a commit; every failure path leaves by an exception instead.
                return RequestResult.Completed;
            }
        }
    }
}
