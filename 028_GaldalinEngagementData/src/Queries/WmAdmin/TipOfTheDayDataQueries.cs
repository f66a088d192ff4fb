using System;
using System.Collections.Generic;
using System.Data.SqlClient;
using Galdalin.CommonLibrary.Data;
using Galdalin.CommonLibrary.Data.SqlClient;
using Galdalin.Engagement.Data.DataModels.WmAdmin;


namespace Galdalin.Engagement.Data.Queries.WmAdmin
{
    /// <summary>
    /// The class provides private method ToDataModel and SQL query to get data from TipOfTheDay table.
    /// </summary>
    public class TipOfTheDayDataQueries : ITipOfTheDayDataQueries
    {
        /// <summary>
        /// The dataContext factory.
        /// </summary>
        private readonly Func<ISqlDataContext> dataContextFactory;

        /// <summary>
        /// Initializes new instance.
        /// </summary>
        /// <param name="dataContextFactory">The <see cref="ISqlDataContext"/> factory.</param>
        public TipOfTheDayDataQueries(Func<ISqlDataContext> dataContextFactory)
        {
            this.dataContextFactory = dataContextFactory;
        }

        /// <summary>
        /// Gets all <see cref="TipOfTheDayDataModel"/>.
        /// </summary>
        /// <param name="tipId">The tipId of the TipOfTheDayDataModel.</param>
        /// <returns><see cref="TipOfTheDayDataModel"/> based oncontext db.</returns>
        public List<TipOfTheDayDataModel> GetAll(int tipId)
        {
            // An empty list, never null, is returned when no row has the given tipid.
            List<TipOfTheDayDataModel> listTips = new List<TipOfTheDayDataModel>();
            // The context is disposed when the query ends, so the admin connection taken from it
            // must not be used after this block.
            using (ISqlDataContext context = this.dataContextFactory())
            {
                SqlConnection connection = context.GetAdminConnection();
                using (SqlCommand cmd = new SqlCommand(@"
select 
    * 
from 
    TipOfTheDay with (NOLOCK) 
where 
    tipid = @tipid;
", connection))
                {
                    // The int argument is compared with the integer tipid column, which ToDataModel
                    // reads with GetInt.
                    cmd.AddWithValue("@tipid", tipId);
                    using (var reader = cmd.ExecuteReader())
                    {
                        // Every matching row is mapped; duplicates are kept in read order, with no
                        // sorting because the query has no order by.
                        while (reader.Read())
                        {
                            var tip = this.ToDataModel(reader);
                            listTips.Add(tip);
                        }
                    }
                }
            }

            return listTips;
        }

        /// <summary>
        /// Creates <see cref="TipOfTheDayDataModel"/> based on <see cref="SqlDataReader"/>.
        /// </summary>
        /// <param name="reader">The <see cref="SqlDataReader"/>.</param>
        /// <returns><see cref="TipOfTheDayDataModel"/> based on the <paramref name="reader"/>.</returns>
        private TipOfTheDayDataModel ToDataModel(SqlDataReader reader) => new TipOfTheDayDataModel
        {
             body=reader.GetString("body"),
             createdby=reader.GetNullableGuid("createdby"),
             createddate=reader.GetNullableDateTime("createddate"),
             dbflag=reader.GetNullableShort("dbflag"),
             lastchangeddate=reader.GetNullableDateTime("lastchangeddate"),
             lasttip=reader.GetNullableBool("lasttip"),
             subject =reader.GetString("subject"),
             tipid=reader.GetInt("tipid"),
             type = reader.GetNullableShort("type")
        };
    }
}
