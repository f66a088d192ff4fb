/*
 * Reads rows from two admin-database tables, BinderDeleted and BinderHist, matched by file room
 * GUID and binder GUID, and turns each row into a data model. Each query class keeps only a
 * factory delegate. Every GetAll call builds a new data context, takes its admin connection, runs
 * a parameterized select and passes each row through a private mapper into a list. The second
 * BinderHist overload adds one more filter on the history entry GUID. Every catch block rethrows,
 * so errors reach the caller unchanged.
 */
using Galdalin.CommonLibrary.Data;
using Galdalin.CommonLibrary.Data.SqlClient;
using Galdalin.Engagement.Data.DataModels.WmAdmin;
using Galdalin.Engagement.Infrastructure.Guids;
using System;
using System.Collections.Generic;
using System.Data.SqlClient;
using System.Linq;

namespace Galdalin.Engagement.Data.Queries.WmAdmin
{
    /// <summary>
    /// Read-only access to BinderDeleted rows for one binder in one file room.
    /// </summary>
    public class BinderDeletedDataQueries : IBinderDeletedDataQueries
    {
        /// <summary>
        /// The factory is called once per query, so each call gets its own context and disposes it
        /// when its using block ends. The class holds no other state between calls.
        /// </summary>
        private readonly Func<ISqlDataContext> _dataContextFactory;

        public BinderDeletedDataQueries(Func<ISqlDataContext> dataContextFactory)
        {
            try
            {
                _dataContextFactory = dataContextFactory;
            }
            catch
            {
                throw;
            }
        }

        public List<BinderDeletedDataModel> GetAll(FileRoomGuid lfrguid, BinderGuid bid)
        {
            try
            {
                var BinderDeletedDataModelList = new List<BinderDeletedDataModel>();

                using (var sqlDataContext = _dataContextFactory())
                {
                    // The command runs on the connection that the context hands out. The
                    // connection is not disposed here, so it lasts as long as the context does.
                    var sqlConnection = sqlDataContext.GetAdminConnection();
                    // NOLOCK reads without taking shared locks, so results can include changes
                    // that are not yet committed. The select uses *, and the mapper picks columns
                    // by name, so extra columns are ignored.
                    using (var sqlCommand = new SqlCommand(
                                                $@"
select 
    * 
from 
    BinderDeleted  with (NOLOCK) 
where 
    lfrguid = @lfrguid 
    and bid = @bid;
", sqlConnection))
                    {
                        // Both parameter names must match the @ placeholders in the SQL text.
                        // Values are bound, not pasted into the string.
                        sqlCommand.AddWithValue("@lfrguid", lfrguid);
                        sqlCommand.AddWithValue("@bid", bid);
                        using (var dataReader = sqlCommand.ExecuteReader())
                        {
                            // If no row matches, the loop never runs and the caller gets an empty
                            // list, not null.
                            while (dataReader.Read())
                            {
                                var BinderDeletedDataModel = ToBinderDeletedDataModel(dataReader);

                                BinderDeletedDataModelList.Add(BinderDeletedDataModel);
                            }
                        }
                    }
                }
                return BinderDeletedDataModelList;
            }
            catch
            {
                throw;
            }
        }

        /// <summary>
        /// Reads the current row only. The caller must already have advanced the reader with
        /// Read().
        /// </summary>
        private BinderDeletedDataModel ToBinderDeletedDataModel(SqlDataReader reader)
        {
            BinderDeletedDataModel item;
            try
            {
                // bid and lfrguid are read as non-nullable GUIDs, while lastchangeddate and
                // deletedflag may be null.
                item = new BinderDeletedDataModel
                           {
                               lastchangeddate = reader.GetNullableDateTime("lastchangeddate"), 
                               bid = reader.GetGuid("bid"), 
                               deletedflag = reader.GetNullableBool("deletedflag"), 
                               lfrguid = reader.GetGuid("lfrguid")
                           };
            }
            catch
            {
                throw;
            }

            return item;
        }
    }

    /// <summary>
    /// Read-only access to BinderHist rows, either all rows for a binder or those with one history
    /// GUID.
    /// </summary>
    public class BinderHistDataQueries : IBinderHistDataQueries
    {
        private readonly Func<ISqlDataContext> _dataContextFactory;

        public BinderHistDataQueries(Func<ISqlDataContext> dataContextFactory)
        {
            try
            {
                _dataContextFactory = dataContextFactory;
            }
            catch
            {
                throw;
            }
        }

        /// <summary>
        /// Returns every history row for the file room and binder pair, in whatever order the
        /// server gives, since the query has no ORDER BY.
        /// </summary>
        public List<BinderHistDataModel> GetAll(FileRoomGuid lfrguid, BinderGuid bid)
        {
            try
            {
                var BinderHistDataModelList = new List<BinderHistDataModel>();

                using (var sqlDataContext = _dataContextFactory())
                {
                    var sqlConnection = sqlDataContext.GetAdminConnection();
                    using (var sqlCommand = new SqlCommand(
                                                $@"
select 
    * 
from 
    BinderHist  with (NOLOCK) 
where 
    lfrguid = @lfrguid 
    and bid = @bid;
", sqlConnection))
                    {
                        sqlCommand.AddWithValue("@lfrguid", lfrguid);
                        sqlCommand.AddWithValue("@bid", bid);
                        using (var dataReader = sqlCommand.ExecuteReader())
                        {
                            while (dataReader.Read())
                            {
                                var BinderHistDataModel = ToBinderHistDataModel(dataReader);

                                BinderHistDataModelList.Add(BinderHistDataModel);
                            }
                        }
                    }
                }
                return BinderHistDataModelList;
            }
            catch
            {
                throw;
            }
        }

        /// <summary>
        /// Same as the two-argument overload but also filtered on BinderHistGuid. The result is
        /// still a list, empty when nothing matches.
        /// </summary>
        public List<BinderHistDataModel> GetAll(FileRoomGuid lfrguid, BinderGuid bid, Guid binderHistGuid)
        {
            try
            {
                var BinderHistDataModelList = new List<BinderHistDataModel>();

                using (var sqlDataContext = _dataContextFactory())
                {
                    var sqlConnection = sqlDataContext.GetAdminConnection();
                    using (var sqlCommand = new SqlCommand(
                                                $@"
select 
    * 
from 
    BinderHist  with (NOLOCK) 
where 
    lfrguid = @lfrguid 
    and bid = @bid 
    and BinderHistGuid = @BinderHistGuid;
", sqlConnection))
                    {
                        sqlCommand.AddWithValue("@lfrguid", lfrguid);
                        sqlCommand.AddWithValue("@bid", bid);
                        // The third parameter binds a plain Guid, unlike the two wrapper GUID
                        // types bound above it.
                        sqlCommand.AddWithValue("@BinderHistGuid", binderHistGuid);
                        using (var dataReader = sqlCommand.ExecuteReader())
                        {
                            while (dataReader.Read())
                            {
                                var BinderHistDataModel = ToBinderHistDataModel(dataReader);

                                BinderHistDataModelList.Add(BinderHistDataModel);
                            }
                        }
                    }
                }
                return BinderHistDataModelList;
            }
            catch
            {
                throw;
            }
        }

        /// <summary>
        /// Shared by both GetAll overloads, so a column change in BinderHist needs an edit only
        /// here.
        /// </summary>
        private BinderHistDataModel ToBinderHistDataModel(SqlDataReader reader)
        {
            BinderHistDataModel item;
            try
            {
                // Every column here is read as non-nullable. TranType comes back as a short and
                // dtTran as a DateTime. Column names are capitalised differently from the
                // BinderDeleted mapper and must match how this reader looks them up.
                item = new BinderHistDataModel
                           {
                               Bid = reader.GetGuid("Bid"), 
                               BinderHistGuid = reader.GetGuid("BinderHistGuid"), 
                               LfrGuid = reader.GetGuid("LfrGuid"), 
                               PerformedBy = reader.GetGuid("PerformedBy"), 
                               TranType = reader.GetShort("TranType"), 
                               dtTran = reader.GetDateTime("dtTran")
                           };
            }
            catch
            {
                throw;
            }

            return item;
        }
    }

}
