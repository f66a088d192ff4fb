/*
 * Assigns license types to staff members in SQL Server by staging the requested pairs in a session
 * temp table and then merging them into License in one batch. Handle opens a data context, takes
 * its admin connection, and passes that same connection to three steps in a fixed order: create
 * the temp table, bulk-copy the rows into it, then run the merge. The temp table only exists for
 * that connection's session. A staff/type pair already in License gets dbflag 0 and a new
 * lastchangeddate. A pair not yet in License is inserted with a fresh licenseguid.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using Galdalin.CommonLibrary.Infrastructure.Requests;

namespace Galdalin.Engagement.Data.Commands.Staff.LicenseAssignment;

public class AssignLicenseToStaffDataRequestHandler : IRequestHandler<AssignLicenseToStaffDataRequest>
{
    /// <summary>
    /// Called once per Handle; the returned context is disposed when Handle returns.
    /// </summary>
    private readonly Func<ISqlDataContext> _dataContextFactory;

    public AssignLicenseToStaffDataRequestHandler(Func<ISqlDataContext> dataContextFactory)
    {
        _dataContextFactory = dataContextFactory;
    }

    public RequestResult Handle(Object request)
    {
        // The cast uses as, so an object of any other type is passed on as null.
        return Handle(request as AssignLicenseToStaffDataRequest);
    }

    private void CreateTempTable(SqlConnection connection)
    {
        // A previous call on the same session can leave this table behind, for example when it
        // fails before the final DROP. Dropping it first keeps CREATE TABLE from failing.
        using (var command = new SqlCommand(@"
IF EXISTS (SELECT * FROM tempdb.sys.objects WHERE object_id = object_id('tempdb..#assign_license_to_staff'))
BEGIN
    DROP TABLE #assign_license_to_staff
END

CREATE TABLE #assign_license_to_staff (licenseguid UNIQUEIDENTIFIER NOT NULL, staffguid UNIQUEIDENTIFIER NOT NULL, licensetypeid UNIQUEIDENTIFIER NOT NULL)", connection))
        {
            command.ExecuteNonQuery();
        }
    }

    private void PopulateTempTable(SqlConnection connection, AssignLicenseToStaffDataRequest request)
    {
        var dataTable = new DataTable();

        var licenseGuid = dataTable.Columns.Add("licenseguid", typeof(Guid));
        licenseGuid.AllowDBNull = false;
        // Each row gets a new Guid, so the unique constraint holds even when the same pair is
        // listed twice.
        licenseGuid.Unique = true;

        var userStaffGuid = dataTable.Columns.Add("staffguid", typeof(Guid));
        userStaffGuid.AllowDBNull = false;
        userStaffGuid.Unique = false;

        var licenseTypeId = dataTable.Columns.Add("licensetypeid", typeof(Guid));
        licenseTypeId.AllowDBNull = false;
        licenseTypeId.Unique = false;

        // Item1 fills licensetypeid and Item2 fills staffguid. An empty list leaves the temp table
        // empty, so the merge changes nothing.
        foreach (var item in request.Licenses)
        {
            var row = dataTable.NewRow();
            row["licenseguid"] = Guid.NewGuid().ToString();
            row["staffguid"] = item.Item2.ToString();
            row["licensetypeid"] = item.Item1.ToString();
            dataTable.Rows.Add(row);
        }

        using (var bulkCopy = new SqlBulkCopy(connection))
        {
            // The name starts with #, so it refers to the session temp table created on this same
            // connection.
            bulkCopy.DestinationTableName = "#assign_license_to_staff";
            bulkCopy.WriteToServer(dataTable);
        }

    }

    private void UpdateDatabase(SqlConnection connection)
    {
        // The UPDATE runs first, so only rows that existed before this call are touched. The
        // INSERT then skips any pair already in License. A pair listed twice in the request and
        // not yet in License is inserted twice. Every changed row gets the same UTC timestamp.
        using (var command = new SqlCommand(@"
DECLARE @lastchangeddate DATETIME
SET @lastchangeddate = GETUTCDATE()

UPDATE License
SET 
    dbflag = 0,
    lastchangeddate = @lastchangeddate
FROM License
INNER JOIN #assign_license_to_staff lsa
    ON (License.staffguid     = lsa.staffguid 
    AND License.licensetypeid = lsa.licensetypeid)

INSERT INTO License(licenseguid, staffguid, licensetypeid, lastchangeddate, dbflag)
SELECT 
    lsa.licenseguid,
    lsa.staffguid, 
    lsa.licensetypeid, 
    @lastchangeddate,
    0 
FROM #assign_license_to_staff lsa
LEFT OUTER JOIN License
    ON (lsa.staffguid     = License.staffguid 
    AND lsa.licensetypeid = License.licensetypeid)
WHERE License.staffguid IS NULL;

DROP TABLE #assign_license_to_staff
", connection))
        {
            command.ExecuteNonQuery();
        }
    }

    public RequestResult Handle(AssignLicenseToStaffDataRequest request)
    {


        using (var dataContext = _dataContextFactory())
        {
            var adminConnection = dataContext.GetAdminConnection();

            if(adminConnection is null)
                throw new Exception("unable to acquire db connection");

            // These three steps must run in this order and on one connection: the bulk copy needs
            // the table, and the merge reads and then drops it.
            CreateTempTable(adminConnection);
            PopulateTempTable(adminConnection, request);
            UpdateDatabase(adminConnection);

            return RequestResult.Completed;
        }
    }
}
