/*
 * Loads the balance type lookup rows from the bin database as BalanceTypeDataModel objects,
 * including the table, view and column names and the formulas attached to each type. GetAll
 * creates a fresh data context from the stored factory. It runs one unparameterised select on the
 * bin connection for the given trial balance and maps each row by column name. The reader, command
 * and context are disposed before the list is returned.
 */
using System;
using System.Collections.Generic;
using System.Data.SqlClient;
using Galdalin.CommonLibrary.Data;
using Galdalin.TrialBalance.Data.DataModels.TbAdmin;
using Galdalin.TrialBalance.Data.DataModels.TbBin;
using PostSharp.Patterns.Diagnostics;

namespace Galdalin.TrialBalance.Data.Queries.TbBin
{
    public class BalanceTypeDataQueries : IBalanceTypeDataQueries
    {
        private readonly Func<ISQLTBDataContext> _dataContextFactory;

        public BalanceTypeDataQueries(Func<ISQLTBDataContext> dataContextFactory)
        {
            _dataContextFactory = dataContextFactory;
        }

        /// <summary>
        /// The trial balance only selects which bin connection to use. The query is not filtered by
        /// it, so every row in the lookup table is returned, or an empty list if the table has
        /// none.
        /// </summary>
        [Log(AttributePriority = 2, AttributeExclude = true)]
        public List<BalanceTypeDataModel> GetAll(TrialBalanceDataModel trialBalance)
        {
            var result = new List<BalanceTypeDataModel>();

            using (var context = _dataContextFactory())
            {
                using (SqlCommand command = context.GetBinConnection(trialBalance).CreateCommand())
                {
                    // Read without shared locks, so uncommitted changes to the lookup table may be
                    // seen.
                    command.CommandText = @"
select
    *
from
    luBalanceType with (NOLOCK)
";
                    using (SqlDataReader rdr = command.ExecuteReader())
                    {
                        while (rdr.Read())
                        {
                            var model = new BalanceTypeDataModel
                            {
                                Abbreviation = rdr.GetString("Abbreviation"),
                                BalanceTypeIntId = rdr.GetShort("BalanceTypeIntId"),
                                CategoryIntId = rdr.GetShort("CategoryIntId"),
                                Formula = rdr.GetString("Formula"),
                                LastUpdatedDtTm = rdr.GetDateTime("LastUpdatedDtTm"),
                                Name = rdr.GetString("Name"),
                                TableColumnName = rdr.GetString("TableColumnName"),
                                TableName = rdr.GetString("TableName"),
                                TableColumnFormula = rdr.GetString("TableColumnFormula"),
                                ViewColumnName = rdr.GetString("ViewColumnName"),
                                ViewName = rdr.GetString("ViewName")
                            };
                            result.Add(model);
                        }
                    }
                }
                return result;
            }
        }
    }
}
