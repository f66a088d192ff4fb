/*
 * Reads and writes the MapAccountGrouping rows that link accounts to groupings for one trial
 * balance. Each method calls the injected factory for a fresh data context, asks it for a
 * connection suited to the passed model, runs one command on that connection and disposes both
 * before returning. Reads for a whole grouping list run a two-statement batch: a count sizes an
 * array, then the rows are read by column position. Reads for a single grouping read the columns
 * by name. Inserts and deletes by grouping list call stored procedures, while deletes by a single
 * grouping use inline SQL.
 */
using System;
using System.Collections.Generic;
using System.Data.SqlClient;
using Galdalin.CommonLibrary.Data;
using Galdalin.TrialBalance.Data.DataModels.TbBin;
using System.Linq;


namespace Galdalin.TrialBalance.Data.Queries.TbBin
{
    public class MapAccountGroupingDataQueries : IMapAccountGroupDataQueries
    {
        /// <summary>
        /// Only state the class holds; every method calls it once and disposes the context it
        /// returns, so no connection outlives a call.
        /// </summary>
        private readonly Func<ISQLTBDataContext> _dataContextFactory;

        public MapAccountGroupingDataQueries(Func<ISQLTBDataContext> dataContextFactory)
        {
            _dataContextFactory = dataContextFactory;
        }
        /// <summary>
        /// Returns every account mapping under any grouping of the given list, reading the count
        /// first so the result array is allocated once at its final size.
        /// </summary>
        public List<MapAccountGroupingDataModel> GetAll(GroupingListDataModel groupingListDataModel)
        {

            MapAccountGroupingDataModel[] groupModels;

            using (var sqlTb = _dataContextFactory())
            using (var sqlCommand = sqlTb.GetBinConnection(groupingListDataModel).CreateCommand())
            {
                // Both statements use the same joins and filter: GroupingList to Grouping on trial
                // balance and list ids, Grouping to MapAccountGrouping on trial balance and
                // grouping ids. The second lists its four columns explicitly, because the
                // sequential mapper reads them by ordinal 0 to 3 in this order.
                sqlCommand.CommandText =  @"
select count(*) from (
select 
    MAG.*
from 
    GroupingList GL  with (NOLOCK)
    inner join Grouping G  with (NOLOCK) on 
            GL.TrialBalanceIntId = G.TrialBalanceIntId        
        and GL.GroupingListIntId = G.GroupingListIntId
    inner join MapAccountGrouping MAG  with (NOLOCK) on
            G.TrialBalanceIntId = MAG.TrialBalanceIntId
        AND MAG.GroupingIntID = g.GroupingIntID
where
        GL.TrialBalanceIntId = @1
    and GL.GroupingListIntId = @2) as c;

select 
    MAG.TrialBalanceIntID,
    MAG.GroupingIntID,
    MAG.AccountIntID,
    MAG.LastUpdatedDtTm
from 
    GroupingList GL  with (NOLOCK)
    inner join Grouping G  with (NOLOCK) on 
            GL.TrialBalanceIntId = G.TrialBalanceIntId        
        and GL.GroupingListIntId = G.GroupingListIntId
    inner join MapAccountGrouping MAG  with (NOLOCK) on
            G.TrialBalanceIntId = MAG.TrialBalanceIntId
        AND MAG.GroupingIntID = g.GroupingIntID
where
        GL.TrialBalanceIntId = @1
    and GL.GroupingListIntId = @2;
";

                // @1 and @2 are shared by both statements in the batch.
                sqlCommand.Parameters.AddWithValue("@1", groupingListDataModel.TrialBalanceId);
                sqlCommand.Parameters.AddWithValue("@2", groupingListDataModel.Id);

                // With SequentialAccess, columns of a row must be read in increasing ordinal
                // order. The sequential mapper below does this.
                using (var sqlDataReader = sqlCommand.ExecuteReader(System.Data.CommandBehavior.SequentialAccess))
                {
                    // SequentialAccess MUST occur before the first read

                    // read the count out
                    if (!sqlDataReader.Read()) throw new Exception("count not computed");
                    // count(*) yields an int, hence GetInt32 on ordinal 0 of the first result set.
                    var count = sqlDataReader.GetInt32(0);
                    // For example, a count of 3 gives three slots, filled below at i = 0, 1 and 2
                    // in reader order.
                    groupModels = new MapAccountGroupingDataModel[count];

                    // Moves to the second statement's rows. When nothing matches, this result set
                    // still exists but is empty, so a count of 0 gives an empty array and an empty
                    // list.
                    if (!sqlDataReader.NextResult()) throw new Exception("no rows!");

                    int i = 0;
                    // now read the rows                    
                    while (sqlDataReader.Read())
                    {
                        var model = ToMapAccountGroupingDataModelSequential(sqlDataReader);
                        groupModels[i] = model;
                        i++;
                    }
                }
            }

            // The method returns a List, so the filled array is converted here.
            return groupModels.ToList();
        }
        public List<MapAccountGroupingDataModel> GetAll(GroupingDataModel groupingDataModel)
        {
            var models = new List<MapAccountGroupingDataModel>();

            using (var sqlTb = _dataContextFactory())
            using (var sqlCommand = sqlTb.GetBinConnection(groupingDataModel).CreateCommand())
            {
                sqlCommand.CommandText = @"
select 
    MAG.*
from 
    GroupingList GL  with (NOLOCK)
    inner join Grouping G  with (NOLOCK) on 
            GL.TrialBalanceIntId = G.TrialBalanceIntId        
        and GL.GroupingListIntId = G.GroupingListIntId
    inner join MapAccountGrouping MAG  with (NOLOCK) on
            G.TrialBalanceIntId = MAG.TrialBalanceIntId
        and G.GroupingIntId = MAG.GroupingIntId    
where
        GL.TrialBalanceIntId = @1
    and GL.GroupingListIntId = @2
    and G.GroupingIntId = @3";

                // The grouping supplies its trial balance id, its parent list id and its own id,
                // matching @1 to @3 in the WHERE clause.
                sqlCommand.Parameters.AddWithValue("@1", groupingDataModel.TrialBalanceId);
                sqlCommand.Parameters.AddWithValue("@2", groupingDataModel.GroupingListId);
                sqlCommand.Parameters.AddWithValue("@3", groupingDataModel.Id);

                // Default behaviour allows the name-based mapper to read columns in any order.
                using (var sqlDataReader = sqlCommand.ExecuteReader())
                {
                    while (sqlDataReader.Read())
                    {
                        var model = ToMapAccountGroupingDataModel(sqlDataReader);
                        models.Add(model);
                    }
                }
            }

            return models;
        }

        /// <summary>
        /// Inserts one account-to-grouping link through a stored procedure. Only the three ids are
        /// passed; LastUpdatedDtTm from the model is not sent.
        /// </summary>
        public void AddMappedAccount(MapAccountGroupingDataModel model)
        {
            using (var sqlTb = _dataContextFactory())
            using (var sqlCommand = sqlTb.GetBinConnection(model).CreateCommand())
            {
                sqlCommand.CommandText = "USP_TB_Bin_MapAccountGroupingIns";
                sqlCommand.CommandType = System.Data.CommandType.StoredProcedure;

                sqlCommand.Parameters.AddWithValue("@i_iTrialBalanceIntID", model.TrialBalanceIntId);
                sqlCommand.Parameters.AddWithValue("@i_iGroupingIntID", model.GroupingIntId);
                sqlCommand.Parameters.AddWithValue("@i_iAccountIntID", model.AccountIntId);

                sqlCommand.ExecuteNonQuery();
            }
        }

        /// <summary>
        /// Removes mappings for a grouping list through a stored procedure keyed by trial balance
        /// id and list id.
        /// </summary>
        public void DeleteMapAccountGrouping(GroupingListDataModel model)
        {
            using (var sqlTb = _dataContextFactory())
            using (var sqlCommand = sqlTb.GetBinConnection(model).CreateCommand())
            {
                sqlCommand.CommandText = "USP_TB_Bin_MapAccountGroupingDelByGrpList";
                sqlCommand.CommandType = System.Data.CommandType.StoredProcedure;
                sqlCommand.Parameters.AddWithValue("@i_iTrialBalanceIntID", model.TrialBalanceId);
                sqlCommand.Parameters.AddWithValue("@i_iGroupingListIntID", model.Id);

                sqlCommand.ExecuteNonQuery();
            }
        }

        /// <summary>
        /// Deletes every MapAccountGrouping row for this trial balance and grouping. CommandType is
        /// left at its default, so the text runs as plain SQL with the two named parameters.
        /// </summary>
        public void DeleteMapAccountGrouping(GroupingDataModel model)
        {
            using (var sqlTb = _dataContextFactory())
            using (var sqlCommand = sqlTb.GetBinConnection(model).CreateCommand())
            {
                sqlCommand.CommandText = @"DELETE MapAccountGrouping WHERE TrialBalanceIntID = @i_iTrialBalanceIntID AND GroupingIntID = @i_iGroupingID";

                sqlCommand.Parameters.AddWithValue("@i_iTrialBalanceIntID", model.TrialBalanceId);
                sqlCommand.Parameters.AddWithValue("@i_iGroupingID", model.Id);

                sqlCommand.ExecuteNonQuery();
            }
        }

        /// <summary>
        /// Maps by column name, so it suits the MAG.* query. The trial balance id is read as a
        /// long; the grouping and account ids are read as ints.
        /// </summary>
        private static MapAccountGroupingDataModel ToMapAccountGroupingDataModel(SqlDataReader reader)
        {
            var model = new MapAccountGroupingDataModel
            {
                AccountIntId = reader.GetInt("AccountIntId"),
                GroupingIntId = reader.GetInt("GroupingIntId"),
                LastUpdatedDtTm = reader.GetDateTime("LastUpdatedDtTm"),
                TrialBalanceIntId = reader.GetLong("TrialBalanceIntId")
            };
            return model;
        }
        /// <summary>
        /// Reads ordinals 0 to 3 in ascending order, matching the column list of the batch's second
        /// SELECT. Reordering that list requires reordering these reads.
        /// </summary>
        private static MapAccountGroupingDataModel ToMapAccountGroupingDataModelSequential(SqlDataReader reader)
        {
            var model = new MapAccountGroupingDataModel
            {
                TrialBalanceIntId = reader.GetInt64(0),
                GroupingIntId = reader.GetInt32(1),
                AccountIntId = reader.GetInt32(2),
                LastUpdatedDtTm = reader.GetDateTime(3)
            };
            return model;
        }
    }
}
