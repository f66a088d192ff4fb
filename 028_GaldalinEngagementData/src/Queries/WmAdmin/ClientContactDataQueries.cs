/*
 * Reads rows from the ClientContact table in the admin database and turns each row into a
 * ClientContactDataModel through ToDataModel. The class keeps only a factory. Each public method
 * builds its own data context, connection, command and reader, and disposes them when it returns,
 * so calls share no open connection. Lookups cover the whole table, a list of composite keys, the
 * keys alone, one client, or one contact. The per-client lookup answers from the context's
 * in-memory ClientContact data when that is loaded and otherwise queries the database.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using Galdalin.CommonLibrary.Data;
using Galdalin.CommonLibrary.Data.SqlClient;
using Galdalin.Engagement.Data.DataModels.WmAdmin;
using Galdalin.Engagement.Infrastructure.Guids;

namespace Galdalin.Engagement.Data.Queries.WmAdmin;

///<inheritdoc cref="IClientContactDataQueries"/>
public class ClientContactDataQueries : IClientContactDataQueries
{
    /// <summary>
    /// This factory is invoked at the start of every query method, so each call works on a fresh
    /// ISqlDataContext rather than a shared one.
    /// </summary>
    private readonly Func<ISqlDataContext> _dataContextFactory;

    /// <summary>
    /// Constructor. 
    /// </summary>
    /// <param name="dataContextFactory">
    /// A factory used to create <see cref="ISqlDataContext"/> instances.
    /// </param>
    public ClientContactDataQueries(
        Func<ISqlDataContext> dataContextFactory)
    {
        _dataContextFactory = dataContextFactory;
    }

    /// <inheritdoc />
    public List<ClientContactDataModel> GetAll()
    {
        var rv = new List<ClientContactDataModel>();
        // The using declarations dispose the reader, command, connection and context in reverse
        // order when the method returns, including when a read throws.
        using var dataContext = _dataContextFactory.Invoke();
        using var connection = dataContext.GetAdminConnection();
        // The NOLOCK hint reads without taking shared locks, so the rows returned may include
        // uncommitted changes from other sessions.
        using var command = new SqlCommand("""
        select 
            * 
        from 
            ClientContact with (NOLOCK) 

        """, connection);
        using var reader = command.ExecuteReader();
        while (reader.Read())
        {
            // Parse the row from the database.
            var dm = ToDataModel(reader);

            // Save the parsed row.         
            rv.Add(dm);
        }
        return rv;
    }

    /// <inheritdoc />
    public List<ClientContactDataModel> GetAll(List<(ClientGuid clientGuid, ClientContactGuid clientContactGuid)> keys)
    {
        var rv = new List<ClientContactDataModel>();
        using var dataContext = _dataContextFactory.Invoke();
        using var connection = dataContext.GetAdminConnection();
        // The bulk copy runs on the same connection as the create and select commands. This is
        // required because a SQL Server temp table is visible only to the session that created it.
        using var bulkCopy = new SqlBulkCopy(connection);

        // Create a temp table containing the composite keys to select. 
        var table = new DataTable();
        // Uniqueness is off on both columns. If the same pair is passed twice, #keys holds it
        // twice and the join returns that contact twice.
        var field1 = table.Columns.Add("clientguid", typeof(Guid));
        field1.AllowDBNull = false;
        field1.Unique = false;
        var field2 = table.Columns.Add("clientcontactguid", typeof(Guid));
        field2.AllowDBNull = false;
        field2.Unique = false;
        // The bulk copy and the join below both target #keys, so the table created here has to be
        // that temp table on this connection.
        using (var command = new SqlCommand(table.BuildSqlCreateTableStatement("keys"), connection))
        {
            command.ExecuteNonQuery();
        }

        // Populate the temp table with the composite keys to select. 
        foreach (var key in keys)
        {
            var row = table.NewRow();
            row["clientguid"] = key.clientGuid.ToString();
            row["clientcontactguid"] = key.clientContactGuid.ToString();
            table.Rows.Add(row);
        }
        // The leading # makes the destination the session-local temp table rather than a permanent
        // table.
        bulkCopy.DestinationTableName = "#keys";
        // If keys is empty, no rows are copied, the join matches nothing, and the method returns
        // an empty list.
        bulkCopy.WriteToServer(table);

        // Returns the rows selected composite keys.  
        using var command2 = new SqlCommand(
            """
            SELECT 
                ClientContact.* 
            FROM 
                ClientContact WITH (NOLOCK)
            INNER JOIN #keys ON
                ClientContact.ClientGuid = #keys.ClientGuid AND 
                ClientContact.ClientContactGuid = #keys.ClientContactGuid
            """
            , connection);

        // The query has no ORDER BY, so the results do not follow the order of the input keys.
        // Keys with no matching contact are simply absent.
        using var reader = command2.ExecuteReader();
        while (reader.Read())
        {
            // Parse the row from the database.
            var dm = ToDataModel(reader);

            // Save the parsed row.         
            rv.Add(dm);
        }

        return rv;
    }

    /// <inheritdoc />
    public List<(ClientGuid clientGuid, ClientContactGuid clientContactGuid)> GetAllKeys()
    {
        var rv = new List<(ClientGuid clientGuid, ClientContactGuid clientContactGuid)>();
        using var dataContext = _dataContextFactory.Invoke();
        using var connection = dataContext.GetAdminConnection();
        using var command = new SqlCommand("""
        SELECT 
            ClientGuid, ClientContactGuid
        FROM 
            ClientContact WITH (NOLOCK) 
        """, connection);
        using var reader = command.ExecuteReader();
        while (reader.Read())
        {
            // The columns are read by position, 0 then 1, to match the SELECT list. Reordering
            // that list would swap the two guids without raising an error.
            var key = (
                (ClientGuid) reader.GetGuid(0),
                (ClientContactGuid) reader.GetGuid(1)
            );
            rv.Add(key);
        }
        return rv;
    }

    /// <inheritdoc />
    public List<ClientContactDataModel> GetAll(
        ClientGuid clientGuid
    )
    {
        // Return the data from the WMAdmin.ClientContact table associated with the specified clientGuid parameter. 
        using var dataContext = _dataContextFactory.Invoke();
        // When the context already holds the table in memory, the answer comes from that copy and
        // no query is sent.
        if (dataContext.ClientContact.IsLoaded)
        {
            return dataContext.ClientContact.GetClientContact(clientGuid);
        }

        // GetAllFromDatabase opens its own second context, so the context created above stays
        // undisposed until that call returns.
        return GetAllFromDatabase(clientGuid);
    }

    /// <inheritdoc />
    public ClientContactDataModel? Get(
        ClientContactGuid clientContactGuid
    )
    {
        using var dataContext = _dataContextFactory.Invoke();
        using var connection = dataContext.GetAdminConnection();
        using var command= new SqlCommand("""
            select 
                * 
            from 
                ClientContact with (NOLOCK) 
            where 
                clientcontactguid = @clientContactGuid
            """, connection);
        // The guid is sent as a command parameter rather than placed in the SQL text.
        command.AddWithValue("@clientContactGuid", clientContactGuid);
        using var reader = command.ExecuteReader();
        // Only the first row is read. If several rows share the contact guid, the rest are
        // ignored, and if there are none the method returns null.
        if (reader.Read())
        {
            return ToDataModel(reader);
        }

        return null;
    }

    private List<ClientContactDataModel> GetAllFromDatabase(
        ClientGuid clientGuid
    )
    {
        var rv = new List<ClientContactDataModel>();
        using var dataContext = _dataContextFactory.Invoke();
        using var connection = dataContext.GetAdminConnection();
        using var command = new SqlCommand("""
        select 
            * 
        from 
            ClientContact with (NOLOCK) 
        where 
            clientguid = @clientGuid
        """, connection);
        command.AddWithValue("@clientGuid", clientGuid);
        using var reader = command.ExecuteReader();
        while (reader.Read())
        {
            // Parse the row from the database.
            var dm = ToDataModel(reader);

            // Save the parsed row.         
            rv.Add(dm);
        }
        return rv;
    }

    /// <summary>
    /// Translates the current row from the specified SqlDataReader into a new
    /// <see cref="ClientContactDataModel"/> instance.
    /// </summary>
    /// <param name="reader">
    /// The <see cref="SqlDataReader"/> to translate.
    /// </param>
    /// <returns>
    /// A reference to the newly translated <see cref="ClientContactDataModel"/> instance.
    /// </returns>
    private ClientContactDataModel ToDataModel(SqlDataReader reader)
    {
        // Columns are looked up by name, so the column order of select * does not matter. Birthday
        // and lastchangeddate are the only fields read with nullable getters.
        return new ClientContactDataModel()
        {
            birthday = reader.GetNullableDateTime("birthday"),
            clientcontactguid = reader.GetGuid("clientcontactguid"),
            clientguid = reader.GetGuid("clientguid"),
            contacttypeid = reader.GetShort("contacttypeid"),
            dbflag = reader.GetShort("dbflag"),
            department = reader.GetString("department"),
            email = reader.GetString("email"),
            firstname = reader.GetString("firstname"),
            jobtitle = reader.GetString("jobtitle"),
            lastchangeddate = reader.GetNullableDateTime("lastchangeddate"),
            lastname = reader.GetString("lastname"),
            memo = reader.GetString("memo"),
            middlename = reader.GetString("middlename"),
            personaltitle = reader.GetString("personaltitle"),
            primarycontact = reader.GetString("primarycontact"),
            pwd = reader.GetString("pwd"),
            spouse = reader.GetString("spouse"),
            userid = reader.GetString("userid"),
        };
    }
}
