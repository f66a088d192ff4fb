/*
 * Lists the last-update records of one trial balance from the admin database. Each record gives a
 * table id, the table's name when the left join finds one, a SQL process id and a timestamp. A
 * data context and a command are created for each call and disposed once the reader has been
 * drained. If no rows exist, the list still holds one placeholder entry, so callers always receive
 * at least one element.
 */
using System;
using System.Collections.Generic;
using System.Data.SqlClient;
using System.Linq;
using Galdalin.CommonLibrary.Data;
using Galdalin.TrialBalance.Data.DataModels.TbAdmin;

namespace Galdalin.TrialBalance.Data.Queries.TbAdmin
{
    public class TrialBalanceLastUpdateDataQueries : ITrialBalanceLastUpdateDataQueries
    {
        private readonly Func<ISQLTBDataContext> _dataContextFactory;

        public TrialBalanceLastUpdateDataQueries(Func<ISQLTBDataContext> dataContextFactory)
        {
            _dataContextFactory = dataContextFactory;
        }

        public List<TrialBalanceLastUpdateDataModel> GetAll(TrialBalanceDataModel trialBalance)
        {
            var returnList = new List<TrialBalanceLastUpdateDataModel>();
            using (var db = _dataContextFactory())
            using (var cmd = db.GetAdminConnection().CreateCommand())
            {
                cmd.CommandText = @"
SELECT 
    TrialBalanceLastUpdate.*,
    TrialBalanceTable.TableName
FROM TrialBalanceLastUpdate WITH (NOLOCK)
LEFT JOIN TrialBalanceTable WITH (NOLOCK) 
    ON TrialBalanceTable.TableIntID = TrialBalanceLastUpdate.TableIntID    
WHERE
    TrialBalanceIntID = @1";

                // The id is read from the passed model, so trialBalance must not be null.
                cmd.Parameters.AddWithValue("@1", trialBalance.TrialBalanceIntId);

                using (var reader = cmd.ExecuteReader())
                {
                    while (reader.Read())
                    {
                        var dataModel = new TrialBalanceLastUpdateDataModel
                        {
                            TrialBalanceIntId = reader.GetLong("TrialBalanceIntID"),
                            TableIntId = reader.GetShort("TableIntID"),
                            TableName = reader.GetString("TableName"),
                            SQLProcessIntId = reader.GetInt("SQLProcessIntId"),
                            LastUpdatedDtTm = reader.GetDateTime("LastUpdatedDtTm"),
                        };
                        returnList.Add(dataModel);
                    }

                    // Checked only after the reader is exhausted, so the placeholder appears only
                    // when the query returned nothing.
                    if (!returnList.Any())
                    {
                        // The placeholder carries the trial balance id and DateTime.MinValue, so
                        // it reads as older than any real update; its table and process fields are
                        // left unset.
                        returnList.Add(new TrialBalanceLastUpdateDataModel {TrialBalanceIntId = trialBalance.TrialBalanceIntId, LastUpdatedDtTm = DateTime.MinValue});
                    }
                }
            }
            return returnList;
        }
    }
}
