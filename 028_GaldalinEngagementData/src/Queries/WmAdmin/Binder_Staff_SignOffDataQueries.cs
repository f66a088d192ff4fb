/*
 * Reads the sign-off rows for one binder and one staff member from Binder_Staff_SignOff and maps
 * each row to a Binder_Staff_SignOffDataModel. Each call opens a data context from the injected
 * factory and runs a single parameterised query on its admin connection. The context is disposed
 * once the list is filled.
 */
using Galdalin.CommonLibrary;
using Galdalin.CommonLibrary.Data;
using Galdalin.Engagement.Data.DataModels.WmAdmin;
using Galdalin.Engagement.Infrastructure.Guids;
using System;
using System.Collections.Generic;
using System.Data.SqlClient;
using Galdalin.CommonLibrary.Data.SqlClient;

namespace Galdalin.Engagement.Data.Queries.WmAdmin
{
    public class Binder_Staff_SignOffDataQueries : IBinder_Staff_SignOffDataQueries
    {
        private readonly Func<ISqlDataContext> _dataContextFactory;

        public Binder_Staff_SignOffDataQueries(Func<ISqlDataContext> dataContextFactory)
        {
            _dataContextFactory = dataContextFactory;
        }

        /// <summary>
        /// Returns a list rather than one row, so every sign-off row for the same binder and staff
        /// pair comes back; if there are none, the list is empty. The staff key is a plain Guid
        /// while the binder key is the typed BinderGuid.
        /// </summary>
        public List<Binder_Staff_SignOffDataModel> GetAll(BinderGuid bid, Guid staffGuid)
        {
            var results = new List<Binder_Staff_SignOffDataModel>();
            using (var dataContext = _dataContextFactory())
            {
                var con = dataContext.GetAdminConnection();
                using (var cmd = new SqlCommand(@"
select 
    * 
from 
    Binder_Staff_SignOff  with (NOLOCK) 
where 
    Bid = @Bid 
    and StaffGuid = @StaffGuid;
", con))
                {
                    cmd.AddWithValue("@Bid", bid);
                    cmd.AddWithValue("@StaffGuid", staffGuid);
                    // Rows are read without locks (NOLOCK), so a sign-off still being written in
                    // another transaction can appear here.
                    using (var reader = cmd.ExecuteReader())
                    {
                        while (reader.Read())
                        {
                            var res = ToDataModel(reader);
                            results.Add(res);
                        }
                    }
                    return results;
                }
            }
        }

        /// <summary>
        /// Columns are looked up by name. SignOff is read as a boolean, and dbflag is read as an
        /// int.
        /// </summary>
        private Binder_Staff_SignOffDataModel ToDataModel(SqlDataReader reader)
        {
            return new Binder_Staff_SignOffDataModel
            {
                Bid                = reader.GetGuid("Bid"),
                dtsignoff          = reader.GetDateTime("dtsignoff"),
                StaffGuid          = reader.GetGuid("StaffGuid"),
                dbflag             = reader.GetInt("dbflag"),
                lastchangeddate    = reader.GetDateTime("lastchangeddate"),
                SignOff            = reader.GetBool("SignOff")
            };
        }
    }
}
