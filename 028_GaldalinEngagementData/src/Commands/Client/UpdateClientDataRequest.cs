/*
 * Updates an existing client and, when supplied, its address, phone and fax rows, each found by
 * its own guid, in one SQL transaction on the admin connection. The update request adds nothing to
 * the create request, so it carries the same data models. Every statement forces dbflag to 0 and
 * sets lastchangeddate from the server's UTC clock. The transaction is declared outside the try so
 * the catch can roll it back before rethrowing; Completed is returned only after a commit.
 */
using Galdalin.CommonLibrary.Infrastructure.Requests;
using Galdalin.Engagement.Infrastructure.Guids;
using System;
using System.Data.SqlClient;

namespace Galdalin.Engagement.Data.Commands.Client
{
    /// <summary>
    /// As a subclass it is also accepted by the untyped Handle of CreateClientDataRequestHandler,
    /// which would insert it instead of updating.
    /// </summary>
    public class UpdateClientDataRequest 
        : CreateClientDataRequest
    {
    }

    public class UpdateClientDataRequestHandler : IRequestHandler<UpdateClientDataRequest>
    {
        private readonly Func<ISqlDataContext> _dataContextFactory;

        public UpdateClientDataRequestHandler(Func<ISqlDataContext> dataContextFactory)
        {
            _dataContextFactory = dataContextFactory;
        }

        public RequestResult Handle(object request)
        {
            // Null or another request type becomes null here, and the typed overload throws
            // NullReferenceException on its first read of DataModel, after the transaction has
            // begun.
            return Handle(request as UpdateClientDataRequest);
        }

        public RequestResult Handle(UpdateClientDataRequest request)
        {
            // Stays null when the factory, the connection lookup or BeginTransaction fails, so the
            // catch skips the rollback on those paths.
            SqlTransaction trans = null;
            try
            {
                using (var context = _dataContextFactory())
                {
                    var conn = context.GetAdminConnection();
                    if (conn == null)
                    {
                        throw new Exception("unable to acquire db connection");
                    }

                    // The using assigns the outer variable; because this block and the context's
                    // using both dispose before the catch runs, a failing transaction has already
                    // been disposed, which rolls back uncommitted work, by the time the catch
                    // checks it.
                    using (trans = conn.BeginTransaction())
                    {
                        using (SqlCommand command = conn.CreateCommand())
                        {
                            command.Transaction = trans;
                            // Only the listed Client columns change; other model values such as
                            // sortname or createdby are ignored. The row is matched by clientguid,
                            // and an unknown guid updates zero rows without an error because the
                            // affected count is not checked.
                            command.CommandText = @"
UPDATE [Client] SET 
		 [clientid]	        = @clientid,
		 [entitytypeid]	    = @entitytypeid,
		 [prospect]	        = @prospect,
		 [name]	            = @name,
		 [name2]	        = @name2,
		 [primaryemail]	    = @primaryemail,
		 [secondaryemail]   = @secondaryemail,
		 [url]	            = @url,
		 [credithold]	    = @credithold,
		 [industrytypeid]	= @industrytypeid,
		 [fedempid]	        = @fedempid,
		 [stateid]	        = @stateid,
        dbflag              = 0,
		 [lastchangeddate]	= GETUTCDATE(),
         [lastchangedby]    = @lastchangedby
WHERE    
        [clientguid]	    = @clientguid";

                            command.Parameters.AddWithValue("@lastchangedby", request.DataModel.lastchangedby);
                            command.Parameters.AddWithValue("@clientguid", request.DataModel.clientguid);
                            command.Parameters.AddWithValue("@clientid", request.DataModel.clientid);
                            command.Parameters.AddWithValue("@entitytypeid", request.DataModel.entitytypeid);
                            // Unlike the insert, most optional fields here map null to DBNull;
                            // clientguid, clientid, entitytypeid, industrytypeid and lastchangedby
                            // are bound directly and must not be null, or SQL Server reports the
                            // parameter as not supplied.
                            command.Parameters.AddWithValue("@name", (object)request.DataModel.name ?? DBNull.Value);
                            command.Parameters.AddWithValue("@name2", (object)request.DataModel.name2 ?? DBNull.Value);
                            command.Parameters.AddWithValue("@industrytypeid", request.DataModel.industrytypeid);
                            command.Parameters.AddWithValue("@url", (object)request.DataModel.url ?? DBNull.Value);
                            command.Parameters.AddWithValue("@primaryemail", (object)request.DataModel.primaryemail ?? DBNull.Value);
                            command.Parameters.AddWithValue("@secondaryemail", (object)request.DataModel.secondaryemail ?? DBNull.Value);
                            command.Parameters.AddWithValue("@stateid", (object)request.DataModel.stateid ?? DBNull.Value);
                            command.Parameters.AddWithValue("@fedempid", (object)request.DataModel.fedempid ?? DBNull.Value);
                            command.Parameters.AddWithValue("@credithold", (object)request.DataModel.credithold ?? DBNull.Value);
                            command.Parameters.AddWithValue("@prospect", (object)request.DataModel.prospect ?? DBNull.Value);

                            command.ExecuteNonQuery();
                        }

                        if (request.AddressDataModel != null)
                        {
                            using (SqlCommand command2 = conn.CreateCommand())
                            {
                                command2.Transaction = trans;
                                // The address row is located by clientaddressguid alone; the
                                // model's clientguid and dbflag are not used, and dbflag is reset
                                // to 0.
                                command2.CommandText = @"
UPDATE [ClientAddress] SET
	   	addresstypeid   = @addresstypeid,
		street1         = @street1,
		street2         = @street2,
		aptnum          = @aptnum,
		city            = @city,
		province        = @province,
		state           = @state,
		zip             = @zip,
		country         = @country,
		defaultflag     = @defaultflag,
        dbflag          = 0,
		lastchangeddate = GETUTCDATE()
WHERE clientaddressguid = @clientaddressguid";

                                command2.Parameters.AddWithValue("@addresstypeid", request.AddressDataModel.addresstypeid);
                                command2.Parameters.AddWithValue("@street1", request.AddressDataModel.street1);
                                command2.Parameters.AddWithValue("@street2", (object)request.AddressDataModel.street2 ?? DBNull.Value);
                                command2.Parameters.AddWithValue("@aptnum", (object)request.AddressDataModel.aptnum ?? DBNull.Value);
                                command2.Parameters.AddWithValue("@city", request.AddressDataModel.city);
                                command2.Parameters.AddWithValue("@province", (object)request.AddressDataModel.province ?? DBNull.Value);
                                command2.Parameters.AddWithValue("@state", request.AddressDataModel.state);
                                command2.Parameters.AddWithValue("@zip", request.AddressDataModel.zip);
                                command2.Parameters.AddWithValue("@country", request.AddressDataModel.country);
                                command2.Parameters.AddWithValue("@defaultflag", request.AddressDataModel.defaultflag);
                                command2.Parameters.AddWithValue("@clientaddressguid", request.AddressDataModel.clientaddressguid);
                                command2.ExecuteNonQuery();
                            }
                        }

                        if (request.PhoneDataModel != null)
                        {
                            using (SqlCommand command3 = conn.CreateCommand())
                            {
                                command3.Transaction = trans;
                                // Number and extension are trimmed on the server, so ' 555 ' is
                                // stored as '555'; LTRIM and RTRIM of NULL give NULL, so a missing
                                // extension stays NULL.
                                command3.CommandText = @"
UPDATE [ClientPhone] SET
		phonetypeid     = @phonetypeid,
		phonenumber     = Rtrim(Ltrim(@phonenumber)),
		extension       = Rtrim(Ltrim(@extension)),
		bdefault        = @bdefault,
        dbflag          = 0,
		lastchangeddate = GETUTCDATE()
WHERE phoneguid = @phoneguid";

                                command3.Parameters.AddWithValue("@phonetypeid", request.PhoneDataModel.phonetypeid);
                                command3.Parameters.AddWithValue("@phonenumber", request.PhoneDataModel.phonenumber);
                                command3.Parameters.AddWithValue("@extension", (object)request.PhoneDataModel.extension ?? DBNull.Value);
                                command3.Parameters.AddWithValue("@bdefault", request.PhoneDataModel.bdefault ? 1 : 0);
                                // The phone row is matched by phoneguid only, and this statement
                                // never changes its clientguid.
                                command3.Parameters.AddWithValue("@phoneguid", request.PhoneDataModel.phoneguid);

                                command3.ExecuteNonQuery();
                            }
                        }

                        // Fax
                        if (request.FaxDataModel != null)
                        {
                            using (SqlCommand command3 = conn.CreateCommand())
                            {
                                command3.Transaction = trans;
                                // Same statement as the phone block, applied to the fax's
                                // ClientPhone row through its own phoneguid.
                                command3.CommandText = @"
UPDATE [ClientPhone] SET
		phonetypeid     = @phonetypeid,
		phonenumber     = Rtrim(Ltrim(@phonenumber)),
		extension       = Rtrim(Ltrim(@extension)),
		bdefault        = @bdefault,
        dbflag          = 0,
		lastchangeddate = GETUTCDATE()
WHERE phoneguid = @phoneguid";

                                command3.Parameters.AddWithValue("@phonetypeid", request.FaxDataModel.phonetypeid);
                                command3.Parameters.AddWithValue("@phonenumber", request.FaxDataModel.phonenumber);
                                command3.Parameters.AddWithValue("@extension", (object)request.FaxDataModel.extension ?? DBNull.Value);
                                command3.Parameters.AddWithValue("@bdefault", request.FaxDataModel.bdefault ? 1 : 0);
                                command3.Parameters.AddWithValue("@phoneguid", request.FaxDataModel.phoneguid);

                                command3.ExecuteNonQuery();
                            }
                        }

                        // Commits only after every present update ran; an exception before this
                        // point skips it.
                        trans.Commit();
                    }
                }
            }
            catch (Exception)
            {
                // Rollback runs only if BeginTransaction succeeded and the transaction still has a
                // live connection; once it has ended, its Connection is null and the explicit
                // Rollback is skipped.
                if (trans != null && trans.Connection != null)
                {
                    trans.Rollback();
                }

                // Rethrows the original exception with its stack trace.
                throw;
            }
            // Reached only when the transaction committed.
            return RequestResult.Completed;
        }
    }
}
