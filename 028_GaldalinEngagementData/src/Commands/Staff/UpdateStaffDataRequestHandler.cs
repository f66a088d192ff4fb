/*
 * Updates one staff member inside a single transaction on the admin connection, in a fixed order:
 * name history, then the Staff row, then an optional phone upsert and an optional rights-group
 * change. The history step reads the stored names before the Staff update overwrites them, so it
 * must run first. A null phone or rights-group model only skips that step. Any exception rolls
 * back every step and is rethrown.
 */
using System.Data.SqlClient;
using System;

namespace Galdalin.Engagement.Data.Commands.Staff {
	public class UpdateStaffDataRequestHandler : Galdalin.CommonLibrary.Infrastructure.Requests.IRequestHandler<UpdateStaffDataRequest> {
		private readonly Func<ISqlDataContext> _dataContextFactory;

		public UpdateStaffDataRequestHandler(Func<ISqlDataContext> dataContextFactory) {
			this._dataContextFactory = dataContextFactory;
		}

		/// <summary>
		/// Untyped entry point; 'as' turns a request of any other type into null before it reaches
		/// the typed overload.
		/// </summary>
		public Galdalin.CommonLibrary.Infrastructure.Requests.RequestResult Handle(object request) => this.Handle(request as UpdateStaffDataRequest);

		public Galdalin.CommonLibrary.Infrastructure.Requests.RequestResult Handle(Galdalin.Engagement.Data.Commands.Staff.UpdateStaffDataRequest request) {
			using(var dbContext = this._dataContextFactory()) {
				var connection = dbContext.GetAdminConnection();
				// This check runs before any transaction starts, so nothing needs rolling back
				// here.
				if(connection == null) throw new Exception("unable to acquire db connection");
				using(var transaction = connection.BeginTransaction()) {
					try {
						using(var cmdInfoHist = connection.CreateCommand()) {
							// SqlClient refuses to run a command on a connection with a pending
							// local transaction unless the command's Transaction is set, so every
							// command below sets it.
							cmdInfoHist.Transaction = transaction;

							// When any of the four names differs from the stored value, the open
							// history row is closed at the current time and a new open row
							// starting at that same time is inserted. Example: changing the first
							// name from A to B ends the A row and starts a B row. If no Staff row
							// matches, the variables stay NULL and no history is written. Under
							// standard NULL comparison, a NULL on either side of <> does not count
							// as a difference.
							cmdInfoHist.CommandText = @"
DECLARE 
    @last varchar(64)
    ,@middle  varchar(64)
    ,@first       varchar(64)
    ,@initial	    varchar(6)

SELECT 
    @last    = lastname, 
    @middle  = middlename, 
    @first   = firstname, 
    @initial = staffinitial 
FROM 
    Staff 
WHERE 
    Staffguid = @StaffGuid 

IF (@last<>@lastname) OR (@first<>@firstname) OR (@middle<>@middlename) OR (@initial<>@staffinitial)
BEGIN
    DECLARE @enddate datetime,  @staffinfoguid uniqueidentifier 
    SELECT @enddate = GETUTCDate() 

    UPDATE [StaffinfoHistory] 
    SET 
        enddate = @enddate 
    WHERE 
        Staffguid = @StaffGuid AND enddate IS NULL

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
        NEWID(), 
        @StaffGuid, 
        @lastname, 
        @staffinitial, 
        @firstname, 
        @middlename,
        @enddate, 
        NULL
    ) 
END
";
							cmdInfoHist.Parameters.AddWithValue("@StaffGuid", request.DataModel.staffguid);
							// A C# null would leave the parameter with no value, so each null name
							// is sent as DBNull.
							cmdInfoHist.Parameters.AddWithValue("@lastname", (object)request.DataModel.lastname ?? System.DBNull.Value);
							cmdInfoHist.Parameters.AddWithValue("@staffinitial", (object)request.DataModel.staffinitial ?? System.DBNull.Value);
							cmdInfoHist.Parameters.AddWithValue("@firstname", (object)request.DataModel.firstname ?? System.DBNull.Value);
							cmdInfoHist.Parameters.AddWithValue("@middlename", (object)request.DataModel.middlename ?? System.DBNull.Value);
							cmdInfoHist.ExecuteNonQuery();
						}
						using(var cmdUpdateStaff = connection.CreateCommand()) {
							cmdUpdateStaff.Transaction = transaction;
							cmdUpdateStaff.CommandText = @"
UPDATE [Staff] SET
	[stafftitleid]  = @stafftitleid,
	[departmentid]  = @departmentid,
	[login]         = @login,
	[lastname]      = @lastname,
	[firstname]     = @firstname,
	[middlename]    = @middlename,
	[staffinitial]  = @staffinitial,
	[personaltitle] = @personaltitle,
	[jobtitle]      = @jobtitle,
	[workemail]     = @workemail,
	[homeemail]     = @homeemail,
	[active]        = @active,
	[machinename]   = @machinename,
	[archive]       = @archive,
	[lastchangedby] = @lastchangedby,
	[lastchangeddate] = GETUTCDATE()
	,[HomeCFRServer]  = @HomeCFRServer    
WHERE	[staffguid]   = @staffguid";
							// This statement sets lastchangeddate from the server's UTC clock
							// rather than from the data model.
							cmdUpdateStaff.Parameters.AddWithValue("@staffguid", request.DataModel.staffguid);
							cmdUpdateStaff.Parameters.AddWithValue("@stafftitleid", request.DataModel.stafftitleid);
							cmdUpdateStaff.Parameters.AddWithValue("@departmentid", request.DataModel.departmentid);
							cmdUpdateStaff.Parameters.AddWithValue("@login", request.DataModel.login);
							cmdUpdateStaff.Parameters.AddWithValue("@lastname", request.DataModel.lastname);
							cmdUpdateStaff.Parameters.AddWithValue("@firstname", request.DataModel.firstname);
							cmdUpdateStaff.Parameters.AddWithValue("@middlename", (object)request.DataModel.middlename ?? System.DBNull.Value);
							cmdUpdateStaff.Parameters.AddWithValue("@staffinitial", request.DataModel.staffinitial);
							cmdUpdateStaff.Parameters.AddWithValue("@personaltitle", request.DataModel.personaltitle);
							cmdUpdateStaff.Parameters.AddWithValue("@jobtitle", request.DataModel.jobtitle);
							cmdUpdateStaff.Parameters.AddWithValue("@workemail", request.DataModel.workemail);
							cmdUpdateStaff.Parameters.AddWithValue("@homeemail", request.DataModel.homeemail);
							cmdUpdateStaff.Parameters.AddWithValue("@active", request.DataModel.active);
							// A null machine name is stored as an empty string, not as NULL.
							cmdUpdateStaff.Parameters.AddWithValue("@machinename", request.DataModel.machinename ?? string.Empty);
							cmdUpdateStaff.Parameters.AddWithValue("@archive", request.DataModel.archive);
							cmdUpdateStaff.Parameters.AddWithValue("@lastchangedby", request.DataModel.lastchangedby);
							// HomeCFRServer is sent as its Value when present and as DBNull when
							// missing.
							cmdUpdateStaff.Parameters.AddWithValue("@HomeCFRServer", request.DataModel.HomeCFRServer != null ? (object)request.DataModel.HomeCFRServer.Value : System.DBNull.Value);
							cmdUpdateStaff.ExecuteNonQuery();

							// Upserts on staffguid plus phonetypeid: an existing row's number,
							// extension and default flag are overwritten, and otherwise a new row
							// is inserted with a fresh phoneguid. The staff key comes from
							// PhoneDataModel, not from DataModel.
							if(request.PhoneDataModel != null) {
								using(var cmd = connection.CreateCommand()) {
									cmd.Transaction = transaction;
									cmd.CommandText = @"
If (EXISTS(SELECT * FROM STAFFPHONE 
    WHERE [staffguid] = @staffguid
    AND   [phonetypeid] = @phonetypeid))
    UPDATE	[StaffPhone] SET
	        [phonenumber]   = @phonenumber
	    ,[extension]     = @extension
	    ,[defaultflag]   = @defaultflag
	    ,lastchangedDate = GETUTCDATE()
    WHERE [staffguid]   = @staffguid
    AND   [phonetypeid] = @phonetypeid
ELSE
    INSERT INTO [StaffPhone](
	    phoneguid       ,phonetypeid    ,staffguid
	    ,phonenumber    ,extension      ,defaultflag
	    ,lastchangeddate, dbflag)
    VALUES(
	    NEWID()      ,@phonetypeid   ,@staffguid
	    ,@phonenumber   ,@extension     ,@defaultflag
	    ,GETUTCDATE()   ,64)
";
									cmd.Parameters.AddWithValue("@phonetypeid", request.PhoneDataModel.phonetypeid);
									cmd.Parameters.AddWithValue("@phonenumber", request.PhoneDataModel.phonenumber);
									cmd.Parameters.AddWithValue("@extension", request.PhoneDataModel.extension);
									// True becomes 1; any other value becomes 0.
									cmd.Parameters.AddWithValue("@defaultflag", request.PhoneDataModel.defaultflag == true ? 1 : 0);
									cmd.Parameters.AddWithValue("@phoneguid", request.PhoneDataModel.phoneguid);
									cmd.Parameters.AddWithValue("@staffguid", request.PhoneDataModel.staffguid);
									cmd.Parameters.AddWithValue("@count", 0);
									cmd.ExecuteNonQuery();
								}
							}
							// This step only updates an existing row matched on staffguid and
							// rights_no. If no row matches, nothing is inserted and nothing
							// changes.
							if(request.StaffRRightsGroupDataModel != null) {
								using(var cmd = connection.CreateCommand()) {
									cmd.Transaction = transaction;
									cmd.CommandText = @"
UPDATE	[Staff_RightsGroup] SET
	  [rightsgroupid]   = @newrightsgroupid
	 ,[lastchangeddate] = GETUTCDATE()
WHERE [staffguid]       = @staffguid 
AND   [rights_no]       = @rights_no";
									cmd.Parameters.AddWithValue("@staffguid", request.StaffRRightsGroupDataModel.staffguid);
									cmd.Parameters.AddWithValue("@newrightsgroupid", request.StaffRRightsGroupDataModel.rightsgroupid);
									cmd.Parameters.AddWithValue("@rights_no", request.StaffRRightsGroupDataModel.rights_no);
									cmd.ExecuteNonQuery();
								}
							}
						}
						// Commit happens only after every included step has succeeded, so a
						// failure in any step leaves no partial update.
						transaction.Commit();
					} catch(Exception) {
						// The bare throw rethrows the original exception with its stack trace
						// after the rollback.
						transaction.Rollback();
						throw;
					}
				}
				// Failures surface as exceptions, so reaching this line always means the
				// transaction committed.
				return Galdalin.CommonLibrary.Infrastructure.Requests.RequestResult.Completed;
			}
		}
	}
}
