/*
 * Links every requested binder to every requested team in Binder_Team using SQL Server temp
 * tables. Handle runs four steps in a fixed order on one admin connection: create the temp tables,
 * bulk-copy the binder ids, bulk-copy the team ids, then cross-join them and write. Temp tables
 * belong to the connection's session, so every step must use the same SqlConnection.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using Galdalin.CommonLibrary.Infrastructure.Requests;
using Galdalin.Engagement.Infrastructure.Guids;

namespace Galdalin.Engagement.Data.Commands.Binder.TeamAssignment;

public class AssignBinderTeamsDataRequestHandler(Func<ISqlDataContext> dataContextFactory) : 
    IRequestHandler<AssignBinderTeamsDataRequest>
{
    private readonly Func<ISqlDataContext> _dataContextFactory = dataContextFactory;

    /// <summary>
    /// Casts and forwards to the typed overload below.
    /// </summary>
    public RequestResult Handle(object request)
    {
        return Handle(request as AssignBinderTeamsDataRequest);
    }

    /// <summary>
    /// Drops any leftover temp tables in this session before recreating #binder and #team, so
    /// CREATE TABLE does not fail on a reused session. #binder_team_to_assign is only dropped here
    /// because SELECT INTO in UpdateDatabase creates it.
    /// </summary>
    private void CreateTempTables(SqlConnection connection)
    {
        const string createTempTablesSql = @"
IF EXISTS (SELECT * FROM tempdb.sys.objects WHERE object_id = object_id('tempdb..#binder'))
BEGIN
	DROP TABLE #binder
END 

CREATE TABLE #binder (bid UNIQUEIDENTIFIER NOT NULL)

IF EXISTS (SELECT * FROM tempdb.sys.objects WHERE object_id = object_id('tempdb..#team'))
BEGIN
	DROP TABLE #team
END 

CREATE TABLE #team (teamguid UNIQUEIDENTIFIER NOT NULL)

IF EXISTS (SELECT * FROM tempdb.sys.objects WHERE object_id = object_id('tempdb..#binder_team_to_assign'))
BEGIN
	DROP TABLE #binder_team_to_assign
END";

        using (var createTempTablesCommand = new SqlCommand(createTempTablesSql, connection))
        {
            createTempTablesCommand.ExecuteNonQuery();
        }
    }

    private void PopulateBinderTempTable(SqlConnection connection, List<BinderGuid> binderGuids)
    {
        var table = new DataTable();

        var bidColumn = table.Columns.Add("bid", typeof(Guid));
        bidColumn.AllowDBNull = false;
        // Unique makes Rows.Add throw a ConstraintException on a repeated binder guid, before
        // anything is copied to the server.
        bidColumn.Unique = true;            

        foreach (var binderGuid in binderGuids)
        {
            var row = table.NewRow();
            row["bid"] = binderGuid.ToString();
            table.Rows.Add(row);
        }
            
        // No column mappings are set, so the single column is copied by position into #binder.bid.
        using (var bulkCopy = new SqlBulkCopy(connection))
        {
            bulkCopy.DestinationTableName = "#binder";
            bulkCopy.WriteToServer(table);
        }
    }

    /// <summary>
    /// Mirrors PopulateBinderTempTable for #team, including the throw on a duplicate team guid.
    /// </summary>
    private void PopulateTeamTempTable(SqlConnection connection, List<TeamGuid> teamGuids)
    {
        var table = new DataTable();

        var teamguidColumn = table.Columns.Add("teamguid", typeof(Guid));
        teamguidColumn.AllowDBNull = false;
        teamguidColumn.Unique = true;            

        foreach (var teamGuid in teamGuids)
        {
            var row = table.NewRow();
            row["teamguid"] = teamGuid.ToString();
            table.Rows.Add(row);
        }
            
        using (var bulkCopy = new SqlBulkCopy(connection))
        {
            bulkCopy.DestinationTableName = "#team";
            bulkCopy.WriteToServer(table);
        }
    }

    private void UpdateDatabase(SqlConnection connection)
    {
        // ON (1 = 1) is a cross join: 2 binders and 3 teams give 6 pairs, all stamped with one
        // GETUTCDATE value. Pairs already in Binder_Team get dbflag 0 and the new date. The
        // INSERT's LEFT JOIN then adds only the pairs still absent, with dbflag 64, so no link is
        // duplicated. An empty list on either side yields no pairs and no change.
        const string updateSql = @"
SELECT 
    bid, 
    teamGuid, 
    GETUTCDATE() AS lastchangeddate
INTO #binder_team_to_assign
FROM #binder
INNER JOIN #team
    ON (1 = 1)

DROP TABLE #binder
DROP TABLE #team

UPDATE Binder_Team
SET 
    dbflag = 0,
    lastchangeddate = btta.lastchangeddate
FROM Binder_Team
INNER JOIN #binder_team_to_assign btta
    ON (Binder_Team.bid      = btta.bid 
    AND Binder_Team.teamguid = btta.teamGuid)
               
INSERT INTO Binder_Team(bid, teamguid, lastchangeddate, dbflag)
SELECT 
    btta.bid, 
    btta.teamGuid, 
    btta.lastchangeddate, 
    64
FROM #binder_team_to_assign btta
LEFT OUTER JOIN Binder_Team
    ON (btta.bid      = Binder_Team.bid 
    AND btta.teamGuid = Binder_Team.teamguid)
WHERE Binder_Team.bid IS NULL;

DROP TABLE #binder_team_to_assign";

        using (var updateCommand = new SqlCommand(updateSql, connection))
        {
            updateCommand.ExecuteNonQuery();
        }
    }

    public RequestResult Handle(AssignBinderTeamsDataRequest request)
    {
        using (var dataContext = _dataContextFactory())
        {
            var connection = dataContext.GetAdminConnection();
            if(connection is null) throw new Exception("Unable to acquire db connection");

            CreateTempTables(connection);
            PopulateBinderTempTable(connection, request.BinderGuids);
            PopulateTeamTempTable(connection, request.TeamGuids);
            UpdateDatabase(connection);

            return RequestResult.Completed;
        }
    }
}
