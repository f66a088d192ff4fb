/*
 * Unassigns licenses by staging staff/license-type pairs in a session temp table, then setting
 * dbflag to 1 on every matching License row. Handle passes one admin connection through table
 * creation, bulk copy and the update, in that order, because the # table is visible only to that
 * session. Rows are never deleted or inserted. Pairs with no matching License row change nothing.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using Galdalin.CommonLibrary.Infrastructure.Requests;

namespace Galdalin.Engagement.Data.Commands.Staff.LicenseAssignment;

public class UnassignLicenseFromStaffDataRequestHandler : IRequestHandler<UnassignLicenseFromStaffDataRequest>
{
    private readonly Func<ISqlDataContext> _dataContextFactory;

    public UnassignLicenseFromStaffDataRequestHandler(Func<ISqlDataContext> dataContextFactory)
    {
        _dataContextFactory = dataContextFactory;
    }

    public RequestResult Handle(Object request)
    {
        return Handle(request as UnassignLicenseFromStaffDataRequest);
    }

    private void CreateTempTable(SqlConnection connection)
    {
        // Removes a table left on this session by an earlier call that stopped before its DROP, so
        // that CREATE TABLE can succeed.
        using (var command = new SqlCommand(@"
IF EXISTS (SELECT * FROM tempdb.sys.objects WHERE object_id = object_id('tempdb..#staff_licenses_to_unassign'))
BEGIN
    DROP TABLE #staff_licenses_to_unassign
END

CREATE TABLE #staff_licenses_to_unassign (staffguid UNIQUEIDENTIFIER NOT NULL, licensetypeid UNIQUEIDENTIFIER NOT NULL)", connection))
        {
            command.ExecuteNonQuery();
        }
    }

    private void PopulateTempTable(SqlConnection connection, UnassignLicenseFromStaffDataRequest request)
    {
        var dataTable = new DataTable();

        var userStaffGuid = dataTable.Columns.Add("staffguid", typeof(Guid));
        userStaffGuid.AllowDBNull = false;
        userStaffGuid.Unique = false;

        var licenseTypeId = dataTable.Columns.Add("licensetypeid", typeof(Guid));
        licenseTypeId.AllowDBNull = false;
        licenseTypeId.Unique = false;

        // Item2 goes to staffguid and Item1 to licensetypeid. Duplicate pairs are allowed because
        // neither column is unique.
        foreach (var item in request.StaffLicenses)
        {
            var row = dataTable.NewRow();
            row["staffguid"] = item.Item2.ToString();
            row["licensetypeid"] = item.Item1.ToString();
            dataTable.Rows.Add(row);
        }

        using (var bulkCopy = new SqlBulkCopy(connection))
        {
            bulkCopy.DestinationTableName = "#staff_licenses_to_unassign";
            bulkCopy.WriteToServer(dataTable);
        }

    }

    private void UpdateDatabase(SqlConnection connection)
    {
        // All matched rows get the same UTC lastchangeddate. A row that already has dbflag 1 is
        // still rewritten, and its date moves forward.
        using (var command = new SqlCommand(@"
DECLARE @lastchangeddate DATETIME
SET @lastchangeddate = GETUTCDATE()

UPDATE License
SET 
    dbflag = 1,
    lastchangeddate = @lastchangeddate
FROM License
INNER JOIN #staff_licenses_to_unassign lsa
    ON (License.staffguid     = lsa.staffguid 
    AND License.licensetypeid = lsa.licensetypeid)

DROP TABLE #staff_licenses_to_unassign", connection))
        {
            command.ExecuteNonQuery();
        }
    }

    public RequestResult Handle(UnassignLicenseFromStaffDataRequest request)
    {
        using (var dataContext = _dataContextFactory())
        {
            var adminConnection = dataContext.GetAdminConnection();

            if (adminConnection is null)
                throw new Exception("unable to acquire db connection");

            // The order is fixed: the table must exist before the bulk copy writes to it, and the
            // update both reads and drops it.
            CreateTempTable(adminConnection);
            PopulateTempTable(adminConnection, request);
            UpdateDatabase(adminConnection);

            return RequestResult.Completed;
        }
    }
}
