/*
 * Inserts a new staff member and its related rows in one SQL transaction on the admin connection.
 * The typed Handle opens a data context from the injected factory and writes the Staff row. It
 * then writes an optional StaffPhone row and an optional Staff_RightsGroup row, then a
 * StaffInfoHistory row, and finally links the staff to a fixed team in Staff_Team. Every command
 * is enlisted in the same transaction, so either all rows are committed together or any exception
 * rolls them all back and is rethrown. The untyped Handle only forwards to the typed one.
 */
using System;
using System.Data.SqlClient;
using Galdalin.CommonLibrary.Data.SqlClient;
using Galdalin.CommonLibrary.Infrastructure.Requests;
using Galdalin.Engagement.Data.Helpers;
using Galdalin.Engagement.Data.Models;
using Galdalin.Engagement.Infrastructure.Guids;

namespace Galdalin.Engagement.Data.Commands.Staff
{
    /// <summary>
    /// Typed request handler for creating Staff Data
    /// </summary>
    public class CreateStaffDataRequestHandler : IRequestHandler<CreateStaffDataRequest>
    {
        /// <summary>
        /// Each Handle call gets a context from this factory and disposes it at the end, so the
        /// factory has to hand out a fresh instance every time rather than a shared one.
        /// </summary>
        private readonly Func<ISqlDataContext> _dataContextFactory;

        /// <summary>
        /// Constructor for CreateStaffDataRequest handler
        /// </summary>
        /// <param name="dataContextFactory"></param>
        public CreateStaffDataRequestHandler(Func<ISqlDataContext> dataContextFactory)
        {
            _dataContextFactory = dataContextFactory;
        }

        /// <inheritdoc />
        public RequestResult Handle(object request)
        {
            // Non-generic entry point; the as cast turns a request of any other type into null
            // before it reaches the typed overload.
            return Handle(request as CreateStaffDataRequest);
        }

        #region IRequestHandler<CreateStaffDataRequest> Members

        /// <inheritdoc />
        public RequestResult Handle(CreateStaffDataRequest request)
        {
            // The context is disposed when this block ends, after the transaction has either
            // committed or rolled back.
            using (var ctx = _dataContextFactory.Invoke())
            {
                var conn = ctx.GetAdminConnection();

                // Fails before any transaction is opened, so nothing is written when no admin
                // connection is available.
                if (conn == null)
                {
                    throw new Exception("unable to acquire db connection");
                }

                // Gets the new SqlTransaction from the SqlConnection object.
                using (var tran = conn.BeginTransaction())
                {
                    try
                    {
                        using (var comm = conn.CreateCommand())
                        {
                            // Enlist the command in the current transaction.
                            comm.Transaction = tran;

                            // Both createddate and lastchangeddate come from the server's UTC
                            // clock here, so any createddate on the model is not used for the
                            // Staff row itself.
                            comm.CommandText = @"
INSERT INTO [Staff] (
    staffguid           ,stafftitleid       ,departmentid
	,login                                  ,lastname
	,firstname          ,middlename         ,staffinitial
	,personaltitle      ,jobtitle           ,ssn
	,workemail          ,homeemail          ,active
	,builtin            ,machinename        ,createdby
	,createddate        ,archive            ,lastchangedby
	,lastchangeddate    ,HomeCFRServer      ,ARMLoginID
	,ARMPassword        ,PortalLoginID      ,PortalPassword
	,NextGenSSOLoginID  ,NextGenSSOPassword ,NextGenSSOAccountNo)
VALUES(
    @staffguid          ,@stafftitleid      ,@departmentid
	,@login                                 ,@lastname
	,@firstname         ,@middlename        ,@staffinitial
	,@personaltitle     ,@jobtitle          ,@ssn
	,@workemail         ,@homeemail         ,@active
	,@builtin           ,@machinename       ,@createdby
	,GETUTCDATE()       ,@archive           ,@lastchangedby
	,GETUTCDATE()      ,@HomeCFRServer     ,@ARMLoginID
	,@ARMPassword       ,@portalLoginID     ,@portalPwd
	,@NextGenSSOLoginID ,@NextGenSSOPassword,@NextGenSSOAccountNo
)";

                            // Ids, flags and audit users are passed directly, while the text
                            // columns below go through ToDb. Parameter names must match the
                            // placeholders in the SQL above, including the lower-case
                            // @portalLoginID and @portalPwd.
                            comm.Parameters.AddWithValue("@staffguid", request.DataModel.staffguid);
                            comm.Parameters.AddWithValue("@stafftitleid", request.DataModel.stafftitleid);
                            comm.Parameters.AddWithValue("@departmentid", request.DataModel.departmentid);
                            comm.Parameters.AddWithValue("@login", SqlCommandExtentions.ToDb(request.DataModel.login));
                            comm.Parameters.AddWithValue("@lastname", SqlCommandExtentions.ToDb(request.DataModel.lastname));
                            comm.Parameters.AddWithValue("@firstname", SqlCommandExtentions.ToDb(request.DataModel.firstname));
                            comm.Parameters.AddWithValue("@middlename", SqlCommandExtentions.ToDb(request.DataModel.middlename));
                            comm.Parameters.AddWithValue("@staffinitial", SqlCommandExtentions.ToDb(request.DataModel.staffinitial));
                            comm.Parameters.AddWithValue("@personaltitle", SqlCommandExtentions.ToDb(request.DataModel.personaltitle));
                            comm.Parameters.AddWithValue("@jobtitle", SqlCommandExtentions.ToDb(request.DataModel.jobtitle));
                            comm.Parameters.AddWithValue("@ssn", SqlCommandExtentions.ToDb(request.DataModel.ssn));
                            comm.Parameters.AddWithValue("@workemail", SqlCommandExtentions.ToDb(request.DataModel.workemail));
                            comm.Parameters.AddWithValue("@homeemail", SqlCommandExtentions.ToDb(request.DataModel.homeemail));
                            comm.Parameters.AddWithValue("@active", request.DataModel.active);
                            comm.Parameters.AddWithValue("@builtin", request.DataModel.builtin);
                            comm.Parameters.AddWithValue("@machinename", SqlCommandExtentions.ToDb(request.DataModel.machinename));
                            comm.Parameters.AddWithValue("@createdby", request.DataModel.createdby);
                            comm.Parameters.AddWithValue("@archive", request.DataModel.archive);
                            comm.Parameters.AddWithValue("@lastchangedby", request.DataModel.lastchangedby);
                            // Optional values are mapped to DBNull when null.
                            comm.Parameters.AddWithValue("@HomeCFRServer", request.DataModel.HomeCFRServer ?? Convert.DBNull);
                            comm.Parameters.AddWithValue("@ARMLoginID", SqlCommandExtentions.ToDb(request.DataModel.ARMLoginID));
                            comm.Parameters.AddWithValue("@ARMPassword", SqlCommandExtentions.ToDb(request.DataModel.ARMPassword));
                            comm.Parameters.AddWithValue("@portalLoginID", SqlCommandExtentions.ToDb(request.DataModel.PortalLoginID));
                            comm.Parameters.AddWithValue("@portalPwd", SqlCommandExtentions.ToDb(request.DataModel.PortalPassword));
                            comm.Parameters.AddWithValue("@NextGenSSOLoginID", SqlCommandExtentions.ToDb(request.DataModel.NextGenSSOLoginID));
                            comm.Parameters.AddWithValue("@NextGenSSOPassword", SqlCommandExtentions.ToDb(request.DataModel.NextGenSSOPassword));
                            comm.Parameters.AddWithValue("@NextGenSSOAccountNo", SqlCommandExtentions.ToDb(request.DataModel.NextGenSSOAccountNo));

                            // Runs first; the phone, rights-group, history and team rows below are
                            // all written after it within the same transaction.
                            comm.ExecuteNonQuery();

                            #region - StaffPhone

                            // The phone row is optional; when PhoneDataModel is null no StaffPhone
                            // row is written and the handler moves on.
                            if (request.PhoneDataModel != null)
                            {
                                using (var comm2 = conn.CreateCommand())
                                {
                                    // Enlist the command in the current transaction.
                                    comm2.Transaction = tran;

                                    // lastchangeddate comes from the server UTC clock, and dbflag
                                    // is fixed at 64 for every phone row this handler creates.
                                    comm2.CommandText = @"
INSERT INTO [StaffPhone](
	phoneguid       ,phonetypeid    ,staffguid
	,phonenumber    ,extension      ,defaultflag
	,lastchangeddate, dbflag
)
VALUES(
	@phoneguid      ,@phonetypeid   ,@staffguid
	,@phonenumber   ,@extension     ,@defaultflag
	,GETUTCDATE()   ,64
)";

                                    comm2.Parameters.AddWithValue("@phoneguid", request.PhoneDataModel.phoneguid);
                                    comm2.Parameters.AddWithValue("@phonetypeid", request.PhoneDataModel.phonetypeid);
                                    // The phone row's staffguid is taken from the phone model, not
                                    // from DataModel, so the caller has to set both to the same
                                    // value for the phone to belong to the new staff.
                                    comm2.Parameters.AddWithValue("@staffguid", request.PhoneDataModel.staffguid);
                                    comm2.Parameters.AddWithValue("@phonenumber", request.PhoneDataModel.phonenumber);
                                    comm2.Parameters.AddWithValue("@extension", request.PhoneDataModel.extension);
                                    comm2.Parameters.AddWithValue("@defaultflag", request.PhoneDataModel.defaultflag);

                                    comm2.ExecuteNonQuery();
                                }
                            }

                            #endregion

                            #region - Staff_RightsGroup

                            // Same optional pattern as the phone: a null
                            // StaffRRightsGroupDataModel skips the rights-group insert.
                            if (request.StaffRRightsGroupDataModel != null)
                            {
                                using (var comm3 = conn.CreateCommand())
                                {
                                    // Enlist the command in the current transaction.
                                    comm3.Transaction = tran;

                                    comm3.CommandText = @"
INSERT INTO [Staff_RightsGroup](
	staffguid   ,rightsgroupid
	,rights_no  ,lastchangeddate
    ,dbflag
)
VALUES(
	@staffguid  ,@rightsgroupid
	,@rights_no ,GETUTCDATE()
    ,64
)";

                                    // As with the phone, staffguid comes from the rights-group
                                    // model itself rather than from DataModel.
                                    comm3.Parameters.AddWithValue("@staffguid", request.StaffRRightsGroupDataModel.staffguid);
                                    comm3.Parameters.AddWithValue("@rightsgroupid", request.StaffRRightsGroupDataModel.rightsgroupid);
                                    comm3.Parameters.AddWithValue("@rights_no", request.StaffRRightsGroupDataModel.rights_no);

                                    comm3.ExecuteNonQuery();
                                }
                            }

                            #endregion
                        }

                        #region StaffInfoHistory

                        // A new command is created here because the previous one was disposed at
                        // the end of its using block; it joins the same transaction.
                        using (var comm = conn.CreateCommand())
                        {
                            // Enlist the command in the current transaction.
                            comm.Transaction = tran;

                            // @StaffGuid fills both StaffInfoGuid and StaffGuid, so the first
                            // history row of a staff shares the staff's guid. enddate is NULL,
                            // leaving this history entry open.
                            comm.CommandText = @"
INSERT INTO [StaffInfoHistory] (
    StaffInfoGuid, 
    StaffGuid, 
    lastname, 
    staffinitial, 
    firstname, 
    middlename, 
    startdate, 
    enddate
) 		
VALUES(
    @StaffGuid, 
    @StaffGuid, 
    @lastname, 
    @staffinitial, 
    @firstname, 
    @middlename,
    @createddate, 
    NULL
) 
";

                            comm.Parameters.AddWithValue("@StaffGuid", request.DataModel.staffguid);
                            // Last and first names are passed as they are, while staffinitial and
                            // middlename go through ToDb as in the Staff insert.
                            comm.Parameters.AddWithValue("@lastname", request.DataModel.lastname);
                            comm.Parameters.AddWithValue("@staffinitial", SqlCommandExtentions.ToDb(request.DataModel.staffinitial));
                            comm.Parameters.AddWithValue("@firstname", request.DataModel.firstname);
                            comm.Parameters.AddWithValue("@middlename", SqlCommandExtentions.ToDb(request.DataModel.middlename));
                            // Unlike the Staff row, the history startdate takes createddate from
                            // the model instead of GETUTCDATE().
                            comm.Parameters.AddWithValue("@createddate", request.DataModel.createddate);

                            comm.ExecuteNonQuery();
                        }

                        #endregion

                        #region - GRP_TEAM_BDM

                        using (var comm = conn.CreateCommand())
                        {
                            // Enlist the command in the current transaction.
                            comm.Transaction = tran;

                            // Upsert for the staff-team link. If the pair exists, DBFlag ^ (DBFlag
                            // & 1) clears only its lowest bit: 5 becomes 5 ^ 1 = 4, while 4 stays
                            // 4 ^ 0 = 4. lastchangeddate is also refreshed. Otherwise a new link
                            // is inserted with dbflag 0.
                            comm.CommandText = @"
IF EXISTS ( 
    SELECT 1 
    FROM 
        Staff_Team 
    WHERE 
        teamguid = @teamguid AND staffguid = @staffguid
    ) 
    UPDATE Staff_Team 
        SET DBFlag = DBFlag ^ (DBFlag & 1), 
        lastchangeddate = GETUTCDATE()
    WHERE 
        teamguid = @teamguid AND staffguid = @staffguid 
ELSE 
    INSERT INTO [Staff_Team] ( 
	    [teamguid], 
	    [staffguid], 
	    [lastchangeddate],
        [dbflag]
    )
    VALUES ( 
	    @teamguid, 
	    @staffguid, 
	    GETUTCDATE(),
        0
    )
";

                            // The team guid is a fixed value, so every staff created through this
                            // handler is linked to the same team.
                            comm.Parameters.AddWithValue("@teamguid", Guid.Parse("8a62eed1-1e3e-44fb-9352-e4ec5d7092f2"));
                            comm.Parameters.AddWithValue("@staffguid", request.DataModel.staffguid);

                            comm.ExecuteNonQuery();
                        }

                        #endregion

                        // Attempt to commit the transaction.
                        tran.Commit();
                    }
                    catch (Exception)
                    {
                        // Undoes every insert made so far in this call; the original exception is
                        // then rethrown to the caller.
                        tran.Rollback();
                        throw;
                    }
                }

                // Reached only after a successful commit; any failure leaves through the rethrow
                // instead.
                return RequestResult.Completed;
            }
        }

        #endregion
    }
}
