using System;
using System.Collections.Generic;
using System.Data.SqlClient;
using Galdalin.CommonLibrary.Data;
using Galdalin.CommonLibrary.Data.SqlClient;
using Galdalin.Engagement.Data.DataModels.WmAdmin;


namespace Galdalin.Engagement.Data.Queries.WmAdmin.impl
{
    /// <summary>
    /// The class provides private method ToDataModel and SQL query to get data from Bin table.
    /// </summary>
    public class TBbinDataQueries : ITBbinDataQueries
    {
        /// <summary>
        /// The dataContext Factory.
        /// </summary>
        private readonly Func<ISqlDataContext> dataContextFactory;
        /// <summary>
        /// Initializes a new instance of the <see cref="TBbinDataQueries"/> class.
        /// </summary>
        /// <param name="dataContextFactory">The dataContext factory.</param>
        public TBbinDataQueries(Func<ISqlDataContext> dataContextFactory)
        {
            this.dataContextFactory = dataContextFactory;
        }

        /// <summary>
        /// Gets all <see cref="TBbinDataModel"/>.
        /// </summary>
        /// <returns><see cref="TBbinDataModel"/>.</returns>
        public List<TBbinDataModel> GetAll()
        {
            List<TBbinDataModel> listBinders = new List<TBbinDataModel>();
            using (ISqlDataContext context = this.dataContextFactory())
            {
                // Central contexts query TB_CentralAdmin and local ones TB_LocalAdmin; the name is
                // concatenated into the SQL, so it must come only from these two literals.
                string DbNamePrefix = context.IsCentral ? "TB_CentralAdmin" : "TB_LocalAdmin";
                // The database is named explicitly with the ".." form, so the query reaches that
                // database through the admin connection whatever its default database is.
                SqlConnection connection = context.GetAdminConnection();
                using (SqlCommand cmd = new SqlCommand(@"
SELECT 
    * 
FROM 
    [" + DbNamePrefix + "]..Bin  WITH (NOLOCK)\r\n", connection))
                using (var reader = cmd.ExecuteReader())
                {
                    // All bins are returned in whatever order the server yields them; an empty
                    // table gives an empty list, not null.
                    while (reader.Read())
                    {
                        var bin = this.ToDataModel(reader);
                        listBinders.Add(bin);
                    }
                }
            }

            return listBinders;
        }

        /// <summary>
        /// Gets the <see cref="TBbinDataModel"/> for the specified id.
        /// </summary>
        /// <returns>The <see cref="TBbinDataModel"/> for the specified id.</returns>
        public TBbinDataModel GetBin(int binIntId)
        {
            using (ISqlDataContext context = this.dataContextFactory())
            {
                string DbNamePrefix = context.IsCentral ? "TB_CentralAdmin" : "TB_LocalAdmin";
                SqlConnection connection = context.GetAdminConnection();
                // Same database choice as GetAll, so a bin id is looked up in the central or local
                // admin database according to the context.
                using (SqlCommand cmd = new SqlCommand(
                    "\r\nSELECT *\r\n\r\nFROM \r\n    [" + DbNamePrefix + "]..Bin  WITH (NOLOCK)\r\nWHERE BinIntID = @BinIntID \r\n", connection))
                {
                    // The int id is sent as a string parameter, so the server converts it before
                    // comparing with BinIntID.
                    cmd.Parameters.AddWithValue("@BinIntID", binIntId.ToString());
                    using (var reader = cmd.ExecuteReader())
                    {
                        // Only the first row is mapped; if several rows share the id the rest are
                        // ignored, and no row gives null.
                        while (reader.Read())
                        {
                            return this.ToDataModel(reader);
                        }

                        return null;
                    }
                }
            }
        }

        /// <summary>
        /// Creates a <see cref="TBbinDataModel"/> based on <see cref="SqlDataReader"/>.
        /// </summary>
        /// <param name="reader">SqlDataReader.</param>
        /// <returns><see cref="TBbinDataModel"/> based on the <paramref name="reader"/>.</returns>
        private TBbinDataModel ToDataModel(SqlDataReader reader) => new TBbinDataModel
        {
            BinName = reader.GetString("BinName"),
            BinDbName = reader.GetString("DatabaseName"),
            MaxBinders = reader.GetInt("DatabaseSize"),
            IsFullFlag = reader.GetString("IsFullFlg"),
        };
    }
}
