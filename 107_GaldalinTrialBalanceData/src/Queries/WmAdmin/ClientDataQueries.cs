/*
 * Reads client rows from the admin database and maps each one into a ClientDataModel. Each public
 * call opens its own data context from the injected factory, takes the admin connection from it,
 * runs one parameterised query and disposes the context when done. Both queries share the private
 * column-to-property mapping.
 */
using System;
using System.Collections.Generic;
using System.Data.SqlClient;
using Galdalin.CommonLibrary.Data;
using Galdalin.CommonLibrary.Data.SqlClient;
using Galdalin.TrialBalance.Data.DataModels.WmAdmin;
using Galdalin.TrialBalance.Infrastructure;
using Galdalin.TrialBalance.Infrastructure.Attributes;
using Galdalin.TrialBalance.Infrastructure.Extensions;
using Galdalin.TrialBalance.Infrastructure.Logging;

namespace Galdalin.TrialBalance.Data.Queries.WmAdmin
{
    [TraceAspect]
    [ExceptionAspect]
    public class ClientDataQueries : IClientDataQueries
    {
        /// <summary>
        /// The factory is invoked once per query, so each call works on its own context and
        /// disposes it, rather than sharing one context across calls.
        /// </summary>
        private readonly Func<ISQLWMDataContext> _dataContextFactory;
        private readonly ISharedDataReaderTranslations _sharedTranslations;

        public ClientDataQueries(Func<ISQLWMDataContext> dataContextFactory, ISharedDataReaderTranslations sharedTranslations)
        {
            _dataContextFactory = dataContextFactory;
			_sharedTranslations = sharedTranslations;
        }

        /// <summary>
        /// Returns every client linked to the given file room through the lfr_client table, in the
        /// order the server yields them. When no link exists, the result is an empty list, never
        /// null.
        /// </summary>
        public List<ClientDataModel> GetAll(FileRoomGuid lfrGuid)
        {
            var clients = new List<ClientDataModel>();

            using (var context = _dataContextFactory())
            {
 
                    var conn = context.GetAdminConnection();
                    {
						// The NOLOCK hints read without taking shared locks, so rows changed by
						// uncommitted transactions may be returned. Selecting only the client
						// columns means the mapper sees the same column set as in Get.
						var sql = @"
select 
    c.* 
from 
    client c  with (NOLOCK) inner join 
    lfr_client lc  with (NOLOCK)
        on c.clientguid = lc.clientguid 
where
    lc.lfrguid = @lfrguid;
";
                        
                        using (var command = new SqlCommand(sql, conn))
						{
                            command.AddWithValue("@lfrguid", lfrGuid);
							using (var reader = command.ExecuteReader())
							{
								while (reader.Read())
								{
									var client = ToClientDataModel(reader);
									clients.Add(client);
								}
							}
						}
                    }                
            }

            return clients;
        }

        /// <summary>
        /// Looks up one client by its key and returns the first row read, or null when no row
        /// matches. Returning from inside the using blocks still disposes the reader, command and
        /// context.
        /// </summary>
        public ClientDataModel Get(ClientGuid id)
        {
            using (var context = _dataContextFactory())
            {
                {
                    var conn = context.GetAdminConnection();
                    {
						const string sql = @"
select 
    * 
from 
    client with (NOLOCK)
where 
    clientguid = @clientId;
";
                        using (var command = new SqlCommand(sql, conn))
                        {
                            command.AddWithValue("@clientId", id);
                            using (var reader = command.ExecuteReader())
                            {
                                if (reader.Read())
                                {
                                    return ToClientDataModel(reader);
                                }
                            }
                        }
                    }                 
                }
            }

            return null;
        }

        /// <summary>
        /// Builds the model from the reader's current row, so the caller must already have called
        /// Read and got true. Each property is read by column name, so the query must return every
        /// one of these columns. The acquired, fiscal year end, system modified and termination
        /// dates go through nullable getters, while the other dates and the GUID and short columns
        /// use non-nullable getters.
        /// </summary>
        private ClientDataModel ToClientDataModel(SqlDataReader reader)
        {
            return new ClientDataModel
                {
                    accams_acctnum = reader.GetString("accams_acctnum"),
                    acquireddate = reader.GetNullableDateTime("acquireddate"),
                    alternatetaxid = reader.GetString("alternatetaxid"),
                    busactivitycode = reader.GetString("busactivitycode"),
                    clientguid = reader.GetGuid("clientguid"),
                    clientid = reader.GetString("clientid"),
                    createdby = reader.GetGuid("createdby"),
                    createddate = reader.GetDateTime("createddate"),
                    credithold = reader.GetString("credithold"),
                    dbflag = reader.GetShort("dbflag"),
                    entitytypeid = reader.GetShort("entitytypeid"),
                    fedempid = reader.GetString("fedempid"),
                    fiscalyearend = reader.GetNullableDateTime("fiscalyearend"),
                    industrytypeid = reader.GetShort("industrytypeid"),
                    lastchangedby = reader.GetGuid("lastchangedby"),
                    lastchangeddate = reader.GetDateTime("lastchangeddate"),
                    name = reader.GetString("name"),
                    name2 = reader.GetString("name2"),
                    password = reader.GetString("password"),
                    primaryemail = reader.GetString("primaryemail"),
                    prospect = reader.GetString("prospect"),
                    secondaryemail = reader.GetString("secondaryemail"),
                    sortname = reader.GetString("sortname"),
                    staffmanager = reader.GetGuid("staffmanager"),
                    staffpartner = reader.GetGuid("staffpartner"),
                    stateid = reader.GetString("stateid"),
                    systemmodifieddate = reader.GetNullableDateTime("systemmodifieddate"),
                    termdate = reader.GetNullableDateTime("termdate"),
                    url = reader.GetString("url"),
                    userid = reader.GetString("userid")
                };
        }
    }
}
